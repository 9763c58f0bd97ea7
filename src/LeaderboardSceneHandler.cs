/*
 * Drives the end-of-run leaderboard. Start creates a scoreboard submission for the current score,
 * and a coroutine waits for it to finish. It then shows either the submission's info message or
 * one row per result, keeping the current player's row and focusing its name field. Submit sends
 * the name typed in that row and Skip does not; both swap the submit controls for the
 * return-to-menu controls. ReturnToMenu resets the music and loads the menu scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardSceneHandler : MonoBehaviour, IInjectableObject
{
    [SerializeField] private GameObject submitParent;
    [SerializeField] private GameObject returnToMenuParent;

    [SerializeField] private Transform leaderboardParent;
    [SerializeField] private GameObject leaderboardElementPrefab;
    [SerializeField] private string menuSceneName;
    [SerializeField] private TMP_Text infoText;

    private IGameInfo gameInfo;
    private IDatabase database;
    private IGameInstance gameInstance;
    private IMusicPlayer musicPlayer;
    private ScoreboardPackage package;
    private LeaderboardElement playerElement;

    [Inject] public IDatabase InjectDatabase { set { database = value; } }
    [Inject] public IGameInfo InjectGameInfo { set { gameInfo = value; } }
    [Inject] public IGameInstance InjectGameInstance { set { gameInstance = value; } }
    [Inject] public IMusicPlayer InjectMusicPlayer { set { musicPlayer = value; } }

    // Start is called before the first frame update
    void Start()
    {
        package = database.CreateNewScoreboardSubmission(gameInfo.GetScore());

        StartCoroutine(UpdateLeaderboard());
    }

    public void Submit()
    {
        // playerElement stays null while the submission is unfinished, after an error, or when no
        // result row is marked as the current player, so Submit does nothing then.
        if (playerElement == null)
        {
            Debug.LogError("Error, leaderboard building mistake");
            return;
        }

        // Spaces become underscores here; other characters were already filtered by the row's
        // input field.
        string name = CleanUpUsername(playerElement.InputField.text);

        // Names of two characters or fewer are ignored and the submit controls stay visible: "Al"
        // is refused and "Ali" is sent.
        if (name.Length > 2)
        {
            package.Submit(name);
            submitParent.SetActive(false);
            PrepareReturnToMenu();
        }
    }

    public void Skip()
    {
        PrepareReturnToMenu();
    }

    public void ReturnToMenu()
    {
        musicPlayer.ResetMusic();
        gameInstance.LoadScene(menuSceneName);
    }

    private void PrepareReturnToMenu()
    {
        submitParent.SetActive(false);
        returnToMenuParent.SetActive(true);
    }

    public string CleanUpUsername(string name)
    {
        return name.Replace(' ', '_');
    }

    private IEnumerator UpdateLeaderboard()
    {
        // Polls once per frame until the submission reports it is done.
        while (!package.IsDone())
        { yield return null; }

        if (package.HasError())
        {
            SetupErrorDisplay();
        }
        else
        {
            SetupVisualElements();
        }
    }

    private void SetupErrorDisplay()
    {
        infoText.text = package.GetInfoMessage();
    }

    private void SetupVisualElements()
    {
        infoText.gameObject.SetActive(false);
        var leaderboard = package.GetResultFormatted();

        for(int i=0; i < leaderboard.Length; i++)
        {
            var element = GameObject.Instantiate(leaderboardElementPrefab, leaderboardParent);
            LeaderboardElement elementHandler = element.GetComponent<LeaderboardElement>();
            elementHandler.Setup(leaderboard[i]);

            // If more than one row were marked as the current player, the last one would be kept
            // and focused.
            if(leaderboard[i].IsCurrentPlayer)
            {
                playerElement = elementHandler;
                playerElement.InputField.Select();
            }
        }
    }
}
