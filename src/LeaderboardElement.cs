/*
 * Fills one leaderboard row from a scoreboard element: the rank, the score padded to five digits,
 * and either the name text or an input field. The input field is used for the current player's
 * row, which is tinted in the player colour. Every edit to that field is filtered so that only
 * ASCII letters, digits, dots and underscores remain.
 */
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardElement : MonoBehaviour
{
    [SerializeField] private TMP_Text index;
    [SerializeField] private TMP_Text score;
    [SerializeField] private TMP_Text name;
    [SerializeField] private TMP_InputField nameInputField;
    [SerializeField] private Color playerColor;

    public TMP_InputField InputField => nameInputField;

    public void Setup(ScoreboardPackage.ScoreboardElement element)
    {
        index.text = element.Index.ToString();
        score.text = ScoreToString(element.Score, 5);
        if(element.IsCurrentPlayer)
        {
            name.gameObject.SetActive(false);

            index.color = playerColor;
            score.color = playerColor;
            nameInputField.onValueChanged.AddListener(OnValueChanged);
        }
        else
        {
            name.text = element.Name;
            nameInputField.gameObject.SetActive(false);
        }
    }
    private void OnValueChanged(string txt)
    {
        string cleaned = RemoveSpecialCharacters(txt);
        // Writes back only when something was removed, so already-clean text leads to no further
        // write.
        if (cleaned != txt)
        {
            nameInputField.text = cleaned;
        }
    }

    public static string RemoveSpecialCharacters(string str)
    {
        StringBuilder sb = new StringBuilder();
        foreach (char c in str)
        {
            // Spaces and accented letters are dropped as well; for example "Al ice!" becomes
            // "Alice".
            if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || c == '_')
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }

    private string ScoreToString(int score, int length)
    {
        string convertedScore = score.ToString();
        // Left-pads with zeros, so 42 becomes "00042"; scores with five or more digits are left as
        // they are.
        while(convertedScore.Length < length)
        {
            convertedScore = '0' + convertedScore;
        }
        return convertedScore;
    }
}
