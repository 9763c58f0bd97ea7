/*
 * Talks to a web scoreboard through HTTP GET requests run as coroutines.
 * CreateNewScoreboardSubmission builds a ScoreboardPackage and starts two requests right away, one
 * for the top scores and one for the rank of the given score, and each delivers its text result to
 * a package callback. The package also receives PostScores so it can send the final name and score
 * later. Each request reports the response text, or "ERROR" when Unity flags a network error, and
 * the posted score carries an MD5 hash of name, score and secretKey.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

public class DatabaseComunicator : MonoBehaviour, IDatabase, ICheatDefiner
{
    string secretKey = "YOUR_SECRET_KEY";
    public string addScoreURL = "http://localhost/unity_test/addscore.php?"; //be sure to add a ? to your url
    public string highscoreURL = "http://localhost/unity_test/display.php";
    public string getRankURL;

   
    IEnumerator PostScoresRoutine(string name, int score, Action<string> callback)
    {
        string result = "ERROR";
        // The hash input is a plain concatenation: name "Ann" with score 120 hashes "Ann120"
        // followed by the key.
        string hash = Md5Sum(name + score + secretKey);
        string postUrl = addScoreURL + "name=" + UnityWebRequest.EscapeURL(name) + "&score=" + score + "&hash=" + hash;

        //send request
        using (UnityWebRequest webRequest = UnityWebRequest.Get(postUrl))
        {
            //wait for request to complete
            yield return webRequest.SendWebRequest();

            if (webRequest.isNetworkError)
            {
                Debug.LogError("DB: There was an error posting the high score: " + webRequest.error);
            }
            else
            {
                result = webRequest.downloadHandler.text;
            }
        }

        // The callback runs after the request is disposed. It receives "ERROR" only on a network
        // error; any other response body, including an HTTP error page, is passed on unchanged.
        callback(result);
    }

    /// <summary>
    /// Runs callback method and is given the high scores get request output
    /// </summary>
    /// <returns>Output from the get request</returns>
    IEnumerator GetScores(Action<string> callback)
    {
        string result = "ERROR";
        using (UnityWebRequest webRequest = UnityWebRequest.Get(highscoreURL))
        {
            yield return webRequest.SendWebRequest();

            if (webRequest.isNetworkError)
            {
                Debug.LogError("DB: There was an error getting the high scores: " + webRequest.error);
            }
            else
            {
                result = webRequest.downloadHandler.text;
            }
        }

        callback(result);
    }

    IEnumerator GetRank(int score, Action<string> callback)
    {
        string result = "ERROR";
        // "&score=" is appended directly, so getRankURL is expected to already contain a query
        // string.
        string url = getRankURL + "&score=" + score;
        using (UnityWebRequest webRequest = UnityWebRequest.Get(url))
        {
            yield return webRequest.SendWebRequest();

            if (webRequest.isNetworkError)
            {
                Debug.LogError("DB: There was an error getting the rank: " + webRequest.error);
            }
            else
            {
                result = webRequest.downloadHandler.text;
            }
        }

        callback(result);
    }

    public string Md5Sum(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hash bytes to a string (base 16)
        string hashString = "";

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes two lowercase hex digits (10 gives "a", padded to "0a"), so the 16
            // MD5 bytes always yield 32 characters and the final PadLeft changes nothing.
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }

    public ScoreboardPackage CreateNewScoreboardSubmission(int score)
    {
        ScoreboardPackage package = new ScoreboardPackage(score, PostScores);
        StartCoroutine(GetScores(package.GetTopCallback));
        StartCoroutine(GetRank(score, package.GetRankCallback));

        return package;
    }

    void PostScores(string name, int score, Action<string> callback)
    {
        StartCoroutine(PostScoresRoutine(name, score, callback));
    }

    [Cheat]
    [NaughtyAttributes.Button]
    public void TestSubmission()
    {
        CreateNewScoreboardSubmission(1).Submit("Test");
    }
}
