/*
 * Backs the main menu buttons. Start resets the game info for a new run, Play loads the configured
 * scene with a click sound, Quit exits the application, and the credits methods show and hide the
 * credits panel.
 */
using UnityEngine;

public class MainManuHandler : MonoBehaviour, IInjectableObject
{
    [SerializeField] private string sceneToLoad;
    [SerializeField] private GameObject quitObject;
    [SerializeField] private GameObject credits;
    private IGameInstance gameInstance;
    private ISoundLibrary soundLibrary;
    private IGameInfo gameInfo;

    [Inject] public IGameInstance InjectGameInstance { set { gameInstance = value; } }
    [Inject] public ISoundLibrary InjectSoundLibrary { set { soundLibrary = value; } }
    [Inject] public IGameInfo InjectGameInfo { set { gameInfo = value; } }

    private void Start()
    {
        gameInfo.Reset();
    }

    public void Play()
    {
        gameInstance.LoadScene(sceneToLoad);
        soundLibrary.Play(PlayableSounds.MenuClick);
    }

    public void Quit()
    {
        // Application.Quit has no effect in the editor, so the log line is the visible sign that
        // the call was made.
        Application.Quit();
        Debug.Log("Quit Application");
    }

    public void EnterCredits()
    {
        credits.SetActive(true);
    }

    public void ExitCredits()
    {
        credits.SetActive(false);
    }
}
