/*
 * Plays a sequence of slides. Start hides them all and shows the first without a fade-out. Each
 * advance fades the current slide's images and texts out, activates the next slide, fades it in
 * and then shows the continue button again. After the last slide it can start the timer before
 * loading the next scene. Advancing comes from the button or from holding Space, Right Arrow or D
 * while the button is visible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using TMPro;

public class IntroCutsceneHandler : MonoBehaviour, IInjectableObject
{
    [SerializeField] private List<GameObject> slides = new List<GameObject>();
    [SerializeField] private GameObject cotinueButton;
    [SerializeField] private string sceneToLoad;
    [SerializeField] private float fadeDuration = 0.5f;
    [SerializeField] private bool startTimer;

    /// <summary>
    /// -1 means no slide is shown yet; the first transition raises it to 0.
    /// </summary>
    private int activeSlideId = -1;
    private IGameInfo gameInfo;
    private IGameInstance gameInstance;

    [Inject] public IGameInfo InjectGameInfo { set { gameInfo = value; } }
    [Inject] public IGameInstance InjectGameInstance { set { gameInstance = value; } }

    void Start()
    {
        foreach( GameObject go in slides)
        {
            go.SetActive(false);
        }
        ShowNextSlide(true);
    }


    void FixedUpdate()
    {
        // The button is hidden for the whole transition, so held keys cannot start another
        // transition until the fade-in ends.
        if( cotinueButton != null && cotinueButton.activeSelf)
        {
            if (Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
            {
                ShowNextSlide();
            }
        }
    }

    public void ShowNextSlide(bool skipFadeOut = false)
    {
        StartCoroutine(SlideTransition(skipFadeOut));
    }

    private IEnumerator SlideTransition(bool skipFadeOut)
    {
        if(cotinueButton!=null)
        { 
            cotinueButton.SetActive(false);
        }

        // The first call must skip this step, because activeSlideId is still -1 and
        // GetCurrentGraphics would index slides[-1].
        if (!skipFadeOut)
        {
            yield return new FadeRoutine(GetCurrentGraphics(), 255f, 0f, -1f, fadeDuration);
        }

        foreach (GameObject go in slides)
        {
            go.SetActive(false);
        }
        // Example: with 3 slides and activeSlideId at 2, 3 > 3 fails, so the slides are finished
        // and the scene is left.
        if (slides.Count > activeSlideId +1)
        {
            activeSlideId++;
            slides[activeSlideId].SetActive(true);

            yield return new FadeRoutine(GetCurrentGraphics(), 0f, 255f, 1f, fadeDuration);

            if (cotinueButton != null)
            {
                cotinueButton.SetActive(true);
            }
        }
        else
        {
            FinishedSlides();
        }
    }

    private Graphic[] GetCurrentGraphics()
    {
        // Only Image and TMP_Text children are faded; other graphic types keep their alpha.
        Image[] imgs = slides[activeSlideId].GetComponentsInChildren<Image>();
        TMP_Text[] txts = slides[activeSlideId].GetComponentsInChildren<TMP_Text>();
        List<Graphic> graphics = new List<Graphic>();
        graphics.AddRange(imgs);
        graphics.AddRange(txts);
        return graphics.ToArray();
    }

    private void FinishedSlides()
    {
        if (startTimer)
        {
            gameInfo.StartTimerToDefault();
        }

        gameInstance.LoadScene(sceneToLoad);
    }
}
