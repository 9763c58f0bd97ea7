/*
 * Gathers two asynchronous leaderboard replies, the player's rank and the top list, through
 * callbacks, and IsDone turns true once both have arrived, in either order. GetResultFormatted
 * then merges the current score into the top list at its rank. A bad rank or wrong entry count
 * sets the error flag and info message read through HasError and GetInfoMessage. Submit passes the
 * name and score to the constructor's action, with SubmitScoreCallback as the reply handler.
 */
using System;
using UnityEngine;

public class ScoreboardPackage
{
    private bool receivedTop = false;
    private bool receivedRank = false;
    private ScoreboardElement[] topResults;
    private int score;
    private int rankResult;
    private bool error = false;
    private Action<string, int, Action<string>> sumbitAction;
    private string infoMessage = "";

    public ScoreboardPackage(int score, Action<string, int, Action<string>> action)
    {
        this.score = score;
        sumbitAction = action;
    }

    public bool IsDone()
    {
        return receivedTop && receivedRank;
    }

    /// <summary>
    /// A non-numeric reply stores rank 999, which GetResultFormatted clamps to the end of the list.
    /// </summary>
    public void GetRankCallback(string result)
    {
        receivedRank = true;

        if(int.TryParse(result, out int res))
        {
            rankResult = res;
        } else 
        {
            rankResult = 999;
            Debug.LogError("GetRank from leaderboard returned invalid value");
            error = true;
            infoMessage = "ComunicationError";
        }
    }

    public void GetTopCallback(string result)
    {
        receivedTop = true;

        // Splits on any line-ending style and drops blank lines, so a trailing newline adds no
        // entry.
        var split = result.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        topResults = new ScoreboardElement[Mathf.Min(split.Length, 10)];

        // A wrong count is reported but the entries that did arrive are still parsed, up to 10.
        if(split.Length != 10)
        {
            Debug.LogError("ERROR: did not receive 10 top highscore results, instead received " + split.Length);
            error = true;
            infoMessage = "ComunicationError";
        }

        for(int i =0; i < topResults.Length; i++)
        {
            topResults[i] = ScoreboardElement.FromString(split[i]);
        }
    }

    public void SubmitScoreCallback(string result)
    {
    }

    /// <summary>
    /// Call only after IsDone, since topResults is set by GetTopCallback. rankResult is 0-based:
    /// with rank 2 and 10 entries, the player is inserted at position 2, shown as 3rd, and later
    /// entries become 4 to 11.
    /// </summary>
    public ScoreboardElement[] GetResultFormatted()
    {
        var list = new System.Collections.Generic.List<ScoreboardElement>(topResults);
        
        ScoreboardElement current = new ScoreboardElement();
        current.Name = "";
        current.Score = score;
        current.IsCurrentPlayer = true;

        int indexClamped = Mathf.Clamp(rankResult, 0, topResults.Length);
        list.Insert(indexClamped, current);

        for(int i = 0; i < list.Count; i++)
        {
            // List entries take their position as Index, but the player's entry shows rankResult +
            // 1 even when the clamp moved it; rank 999 is placed last and shows 1000.
            list[i].Index = list[i].IsCurrentPlayer ? rankResult + 1 : i + 1;
        }

        return list.ToArray();
    }

    public void Submit(string name)
    {
        sumbitAction(name, score, SubmitScoreCallback);
    }

    public bool HasError()
    {
        return error;
    }

    public string GetInfoMessage()
    {
        return infoMessage;
    }

    public class ScoreboardElement
    {
        public string Name;
        public int Score;
        public bool IsCurrentPlayer;
        public int Index;

        /// <param name="s"> Space seperated String with the layout: 'name' 'score' </param>
        public static ScoreboardElement FromString(string s)
        {
            ScoreboardElement res = new ScoreboardElement();

            // An empty separator array makes Split break on whitespace. Any element count other
            // than two logs an error and returns an entry with a null Name and Score 0.
            string[] arr = s.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);
            if (arr.Length != 2)
            {
                Debug.LogError(s + " does not have 2 elements instead it has " + arr.Length);
            }
            else
            {
                res.Name = arr[0];
                res.Score = int.Parse(arr[1]);
            }

            return res;
        }
    }
}
