/*
 * Holds data shared across one level: the player and camera references, and a score streak that
 * multiplies points until the player touches the ground. LevelGameMode assigns the player and
 * camera and reports the death, while other objects read positions and add score through
 * ILevelInfo.
 */
using UnityEngine;

public class LevelInfo : ILevelInfo, IInjectableObject
{
    public LevelInfo(GameObject scoreDisplayer)
    {
        this.scoreDisplayer = scoreDisplayer;
    }

    IPlayer player;
    ICameraBehaviour camera;

    Vector3 lastPlayerPosition;

    private GameObject scoreDisplayer;
    private int scoreInARow = 0;
    private bool stopScoreAdding;

    private IGameInfo gameInfo;
    [Inject]
    public IGameInfo InjectGameInfo { set { gameInfo = value; } }

    public void AssignPlayer(IPlayer player) {
        this.player = player;
        this.player.SubscribeToOnGrounded(OnPlayerGrouded);
    }

    private void OnPlayerGrouded() {
        scoreInARow = 0;
    }

    public void AssignCamera(ICameraBehaviour camera)
    {
        this.camera = camera;
    }

    public void NotifyPlayerDeath()
    {
        // Caches the last position and drops the player. Afterwards GetPlayerPosition keeps
        // returning where the player died and GetPlayer returns null. A player must be assigned
        // when this is called.
        lastPlayerPosition = player.GetPosition();
        player = null;
    }
    #region GetInfo
    public Vector3 GetPlayerPosition()
    {
        if (player != null)
        {
            return player.GetPosition();
        } else
        {
            return lastPlayerPosition;
        }
    }

    public IPlayer GetPlayer() {
        return player;
    }

    public ICameraBehaviour GetCamera()
    {
        return camera;
    }
    #endregion

    /// <summary>
    /// Each award raises the streak before scoring. For example, amount 10 as the third award since
    /// landing gives 10 × 3 × 3 = 90, and the popup at location shows that multiplied amount. While
    /// stopped, neither the score nor the streak changes.
    /// </summary>
    public void AddScore(int amount, Vector3 location)
    {
        if (stopScoreAdding) { return; }

        scoreInARow++;
        amount = amount * scoreInARow * 3;
        gameInfo.AddScore(amount);

        if (scoreDisplayer != null)
        {
            IScoreDisplayer displayer = GameObject.Instantiate(scoreDisplayer, location, Quaternion.identity).GetComponent<IScoreDisplayer>();
            if (displayer != null)
            {
                displayer.SetScoreDisplayed(amount);
            }
        }
    }

    public int GetScoreInARow()
    {
        return scoreInARow;
    }

    public void SetStopAddingScore(bool val) {
        stopScoreAdding = val;
    }
}
