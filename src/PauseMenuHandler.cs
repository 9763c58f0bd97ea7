/*
 * Toggles a pause menu on the configured input button. Pausing shows the pause object and sets the
 * time scale to 0; resuming hides it and sets the time scale back to 1. BackToMenu resumes first,
 * so the menu scene does not load with time stopped.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenuHandler : MonoBehaviour, IInjectableObject
{
    [SerializeField] private GameObject objectInPause;
    [SerializeField] private string pauseInputName;
    [SerializeField] private string mainMenuSceneName;

    private IGameInstance gameInstance;
    /// <summary>
    /// Mirrors whether objectInPause is shown, and decides whether the button pauses or resumes.
    /// </summary>
    private bool paused;

    [Inject] public IGameInstance InjectGameInstance { set { gameInstance = value; } }

    void Start()
    {
        objectInPause.SetActive(false);
        paused = false;
    }

    void Update()
    {
        if (Input.GetButtonDown(pauseInputName))
        {
            if (paused)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }

    [Cheat]
    public void Pause()
    {
        paused = true;
        objectInPause.SetActive(true);
        Time.timeScale = 0;
    }
    [Cheat]
    public void Resume()
    {
        paused = false;
        objectInPause.SetActive(false);
        Time.timeScale = 1;
    }
    public void BackToMenu()
    {
        Resume();
        gameInstance.LoadScene(mainMenuSceneName);
    }
}
