/*
 * Game over screen behaviour: on Start it switches the injected music player to death music, and
 * its public methods either return to the menu or quit.
 */
using UnityEngine;

public class GameOverHandler : MonoBehaviour, IInjectableObject
{
    [SerializeField] private string sceneName = "MainMenu";
    [SerializeField] private GameObject quitButton;

    private IGameInfo gameInfo;
    private IGameInstance gameInstance;
    private IMusicPlayer musicPlayer;

    [Inject]
    public IGameInfo InjectGameInfo { set => gameInfo = value; }
    [Inject]
    public IGameInstance InjectGameInstance { set => gameInstance = value; }
    [Inject]
    public IMusicPlayer InjectMusicPlayer { set => musicPlayer = value; }

    private void Start()
    {
        musicPlayer.EnterDeath();
    }


    /// <summary>
    /// Returns the player back to the main menu
    /// </summary>
    public void BackToMenu()
    {
        // Game state and music are reset before the load so the next run starts fresh; the load
        // passes checkpoint 0.
        gameInfo.Reset();
        musicPlayer.ResetMusic();
        gameInstance.LoadScene(sceneName, 0);
    }

    /// <summary>
    /// Quits the application
    /// </summary>
    public void QuitGame()
    {
        Application.Quit();
        Debug.Log("Quitting App");
    }
}
