/*
 * Sets up a level scene and handles how it ends. OnSceneStart builds a LevelInfo and registers it
 * as ILevelInfo, spawns the player and moves it to the current checkpoint, then spawns the camera
 * and the level prefabs through the game instance. Player death, the timer running out and the
 * cheat methods all end in a scene load, and most go through a coroutine that freezes time while
 * the curtain closes. Player state passes to the next scene through IGameInfo.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelGameMode : GameMode, ICheatDefiner
{
    [SerializeField] private GameObject playerPrefab;
    [SerializeField] private GameObject cameraPrefab;
    [SerializeField] private GameObject[] levelPrefabs;
    [SerializeField] private float timerDuration;
    [SerializeField] private string gameOverScene;
    [SerializeField] private string nextScene;
    [SerializeField] private GameObject scoreDisplayerPrefab;

    private IGameInfo gameInfo;
    [Inject]
    public IGameInfo InjectGameInfo { set { gameInfo = value; } }

    private ISceneTransitionEffects transitionEffects;
    [Inject]
    public ISceneTransitionEffects InjectSceneTransitionEffects { set { transitionEffects = value; } }

    private IMusicPlayer musicPlayer;
    [Inject]
    public IMusicPlayer InjectMusicPlayer { set { musicPlayer = value; } }

    private LevelInfo levelInfo;

    /// <summary>
    /// Matches the subscription made in OnSceneStart.
    /// </summary>
    private void OnDestroy() {
        gameInfo.UnsubscribeFromTimerFinished(OnTimerFinished);
    }

    #region GameMode
    public override void OnSceneStart() {
        // setup level info
        levelInfo = new LevelInfo(scoreDisplayerPrefab);
        // LevelInfo is a plain object, so its IGameInfo is injected here by hand before AddScore
        // can use it.
        injector.TryInjectObject(levelInfo);
        gameInfo.SubscribeToTimerFinished(OnTimerFinished);
        // Registered before anything is spawned, so the player, camera and level prefabs created
        // afterwards can have ILevelInfo injected.
        injector.AddDefinition(typeof(ILevelInfo), levelInfo);

        // spawn player
        Player player = SpawnPlayer();
        if (player != null) {
            // The player is assigned before the camera is spawned because the camera's Start reads
            // the player's position and grounded event through ILevelInfo.
            levelInfo.AssignPlayer(player);
            SetupCheckpoints(player);
        }

        //spawn camera
        Debug.Log("LevelGameMode: Spawning level prefabs");
        ICameraBehaviour camera = gameInstance.InstantiateWithDI(cameraPrefab).GetComponentInChildren<ICameraBehaviour>();
        if (camera != null) {
            levelInfo.AssignCamera(camera);
        }

        // Spawn stuff
        foreach (GameObject prefab in levelPrefabs) {
            gameInstance.InstantiateWithDI(prefab);
        }

        // signal gamemode finished
        base.OnSceneStart();

        transitionEffects.StartOpenCurtain();
    }
    #endregion

    #region checkpoints
    /// <summary>
    /// Numbers the checkpoints left to right by x and marks each one up to checkpointIndex. With
    /// index 2 and four checkpoints, 0 and 1 get SetTo(false), 2 gets SetTo(true) and 3 is
    /// untouched. The player then moves to the current checkpoint, or stays at its spawn with a
    /// warning when the index is past the end.
    /// </summary>
    private void SetupCheckpoints(Player player) {
        List<Checkpoint> checkpoints = new List<Checkpoint>(FindObjectsOfType<Checkpoint>());
        checkpoints = checkpoints.OrderBy(o => o.transform.position.x).ToList();

        for (int i = 0; i < checkpoints.Count; i++) {
            checkpoints[i].SetCheckpoint(i);
            if (i <= checkpointIndex) {
                checkpoints[i].SetTo(i == checkpointIndex);
            }
        }

        if (checkpoints.Count <= checkpointIndex) {
            Debug.LogWarning("No checkpoint found for index " + checkpointIndex);
            return;
        }

        player.transform.position = checkpoints[checkpointIndex].GetPosition();
    }
    #endregion

    private void OnTimerFinished() {
        GameOver();
    }

    private Player SpawnPlayer() {
        if (playerPrefab == null) {
            Debug.LogError("LevelGameMode: No playerprefab assigned");
            return null;
        }

        Player player = gameInstance.InstantiateWithDI(playerPrefab).GetComponentInChildren<Player>();
        if (player == null) {
            Debug.LogError("LevelGameMode: no player component on playerPrefab");
        } else {
            player.SubscribeToOnDeath(OnPlayerDeath);
        }
        return player;
    }

    /// <summary>
    /// LevelInfo is told first so it keeps the last player position for readers such as the camera.
    /// A true result from RemoveLife ends the game; otherwise the scene reloads at the current
    /// checkpoint.
    /// </summary>
    private void OnPlayerDeath() {
        levelInfo.NotifyPlayerDeath();
        Debug.Log("LevelGameMode: player died");
        if (gameInfo.RemoveLife()) {
            GameOver();
        } else {
            ReloadScene();
        }
    }

    #region Scene loading

    private void StartLoadSceneAfterTransition(string sceneName, int checkpoint = 0) {
        StartCoroutine(LoadSceneAfterTransition(sceneName, checkpoint));
    }

    /// <summary>
    /// timeScale is 0 while the curtain closes, so gameplay stops. It is set back to 1 before
    /// loading so the next scene does not start frozen, which also clears any cheat time scale.
    /// </summary>
    private IEnumerator LoadSceneAfterTransition(string sceneName, int checkpoint = 0) {
        Time.timeScale = 0;
        yield return transitionEffects.CloseCurtain();
        Time.timeScale = 1;
        gameInstance.LoadScene(sceneName, checkpoint);
    }

    private void GameOver() {
        musicPlayer.EnterKilled();
        LoadGameOverScene();
    }

    public void LoadNextScene() {
        // Carries the player's current state into the next scene.
        gameInfo.SetPlayerState(levelInfo.GetPlayer().GetPlayerState());
        StartLoadSceneAfterTransition(nextScene);
    }

    [Cheat]
    public void LoadGameOverScene() {
        StartLoadSceneAfterTransition(gameOverScene);
    }

    [Cheat]
    public void ReloadScene() {
        // A reload always restarts the player in its Normal state.
        gameInfo.SetPlayerState(PlayerState.Normal);
        StartLoadSceneAfterTransition(SceneManager.GetActiveScene().name, checkpointIndex);
    }

    [Cheat]
    public void LoadNextCheckpoint() {
        // Loads at once, with no curtain and no timeScale change.
        gameInstance.LoadScene(SceneManager.GetActiveScene().name, checkpointIndex + 1);
    }

    [Cheat]
    public void LoadPreviousCheckpoint() {
        gameInstance.LoadScene(SceneManager.GetActiveScene().name, checkpointIndex - 1);
    }
    #endregion

    #region cheats
    [Cheat]
    public void DoubleTimeScale() {
        // Multiplies rather than sets, so repeated calls compound: two calls give 4x.
        Time.timeScale *= 2;
    }

    [Cheat]
    public void HalfTimeScale() {
        Time.timeScale *= 0.5f;
    }

    [Cheat]
    public void ResetTimeScale() {
        Time.timeScale = 1;
    }

    [Cheat]
    public void SetUnlimitedTime() {
        gameInfo.SetUnlimitedTime();
    }
    #endregion
}
