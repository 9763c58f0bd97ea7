/*
 * Drives the level HUD from IGameInfo: remaining time, score and lives, a time pressure mode below
 * a threshold, and flying popups when checkpoints grant time. Start wires the score, lives and
 * checkpoint events and pushes the current values once, while Update polls the timer every frame.
 * Start also captures the time header's base size and font so that leaving time pressure can
 * restore them.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class LevelUI : MonoBehaviour, IInjectableObject {
    [SerializeField] private GameObject timeHeader;
    [SerializeField] private TMP_Text timeText;
    [SerializeField] private float timeToTriggerTimePressure = 30;
    [SerializeField] private TMP_Text scoreText;

    [SerializeField] private Transform livesParentTop;
    [SerializeField] private Transform livesParentBot;
    [SerializeField] private GameObject lifePrefab;

    [SerializeField] private GameObject timeAddedPrefab;
    [SerializeField] private Vector2 timeAddedOffset;
    [SerializeField] private GameObject stopwatch;

    [SerializeField] private GameObject firstTimeObjects;

    private IGameInfo gameInfo;
    [Inject]
    public IGameInfo InjectGameInfo { set { gameInfo = value; } }

    private ILevelInfo levelInfo;
    [Inject]
    public ILevelInfo InjectLevelInfo { set { levelInfo = value; } }

    private IUtilityFactory utilityFactory;
    [Inject]
    public IUtilityFactory InjectUtilityFactory { set { utilityFactory = value; } }

    private IMusicPlayer musicPlayer;
    [Inject]
    public IMusicPlayer InjectMusicPlayer { set { musicPlayer = value; } }

    private void Start() {
        Checkpoint[] checkpoints = FindObjectsOfType<Checkpoint>();
        foreach(Checkpoint checkpoint in checkpoints) {
            checkpoint.CheckPointActivated += OnCheckpointActivated;
        }

        gameInfo.SubscribeToLivesChange(OnLivesChanged);
        gameInfo.SubscribeToScoreChange(OnScoreChanged);
        // Pushed once so the HUD is correct before the first change arrives.
        OnLivesChanged(gameInfo.GetLives());
        OnScoreChanged(gameInfo.GetScore());

        timeSizeDeltaBase = timeHeader.GetComponent<RectTransform>().sizeDelta;
        timeFontSizeBase = timeText.fontSize;

        // FirstTimeInLevel is read before StartedLevel records the visit.
        if (gameInfo.FirstTimeInLevel()) {
            firstTimeObjects.SetActive(true);
        }
        gameInfo.StartedLevel();
    }

    private void OnDestroy() {
        gameInfo.UnsubscribeToLivesChange(OnLivesChanged);
        gameInfo.UnsubscribeToScoreChange(OnScoreChanged);
    }

    private float lastTimeLeft;
    private bool inTimePressure;
    private Vector2 timeSizeDeltaBase;
    private float timeFontSizeBase;
    /// <summary>
    /// Time pressure reacts only when the timer crosses the threshold between two frames. With 30,
    /// going from 30.2 to 29.9 enters it, and a bonus taking 29 to 40 leaves it. lastTimeLeft
    /// starts at 0, so a level that begins below the threshold never enters this mode, and values
    /// exactly equal to the threshold do not count.
    /// </summary>
    private void Update() {
        float time = gameInfo.GetTimeLeft();

        if(lastTimeLeft > timeToTriggerTimePressure && time < timeToTriggerTimePressure && !inTimePressure) {
            TriggerLittleTimeLeft(true);
        } else if (lastTimeLeft < timeToTriggerTimePressure && time > timeToTriggerTimePressure && inTimePressure) {
            TriggerLittleTimeLeft(false);
        }

        // The cast truncates, so 29.9 shows as 29.
        timeText.text = ((int)time).ToString();
        lastTimeLeft = time;
    }

    /// <summary>
    /// On leaving, the text color, header color, size and font are written back to their base
    /// values after the Animator is turned off.
    /// </summary>
    void TriggerLittleTimeLeft(bool status) {
        if (status) {
            musicPlayer.EnterTimePressure();
            timeHeader.GetComponent<Animator>().enabled = status;
        } else {
            musicPlayer.ChangeToNormalLoop();
            timeHeader.GetComponent<Animator>().enabled = status;
            timeText.color = Color.black;
            timeHeader.GetComponent<Image>().color = Color.white;
            timeHeader.GetComponent<RectTransform>().sizeDelta = timeSizeDeltaBase;
            timeText.fontSize = timeFontSizeBase;
        }
        stopwatch.SetActive(status);
        inTimePressure = status;
    }

    #region OnEvents
    private void OnScoreChanged(int val) {
        scoreText.text = val.ToString();
    }

    private void OnLivesChanged(int val) {
        // At most 10 icons are shown.
        UpdateLives(Mathf.Min(val, 10));
    }
    #endregion

    #region lives
    /// <summary>
    /// Destroy takes effect at the end of the frame, so the child counts stay fixed while these
    /// loops run. Icons 0 to 4 go under the top parent and the rest under the bottom one, so 7
    /// lives give 5 on top and 2 below.
    /// </summary>
    private void UpdateLives(int amount) {
        //destroy all
        for (int i = 0; i < livesParentBot.childCount; i++) {
            Destroy(livesParentBot.GetChild(i).gameObject);
        }
        for (int i = 0; i < livesParentTop.childCount; i++) {
            Destroy(livesParentTop.GetChild(i).gameObject);
        }

        for (int i = 0; i < amount; i++) {
            Transform parent = i > 4 ? livesParentBot : livesParentTop;
            Instantiate(lifePrefab, parent);
        }
    }
    #endregion

    /// <summary>
    /// Converts the checkpoint's world position to screen space through the level camera, then
    /// applies timeAddedOffset. A popup starts there and is sent toward the timer text. The handler
    /// then detaches itself, so each checkpoint produces at most one popup.
    /// </summary>
    private void OnCheckpointActivated(Checkpoint checkpoint) {
        if (checkpoint.TimeToAdd > 0) {
            Vector2 addTimeLocation = levelInfo.GetCamera().GetCameraComponent().WorldToScreenPoint(checkpoint.gameObject.transform.position);
            addTimeLocation.x += timeAddedOffset.x;
            addTimeLocation.y += timeAddedOffset.y;

            GameObject flyingTime = utilityFactory.Spawn(SpawnableObjects.UI_FlyingTime);
            flyingTime.transform.SetParent(transform, false);
            flyingTime.GetComponent<RectTransform>().position = addTimeLocation;
            flyingTime.GetComponent<TimeAddPopUp>().SetUp(timeText.transform.position, checkpoint.TimeToAdd);
        }
        checkpoint.CheckPointActivated -= OnCheckpointActivated;
    }
}
