/*
 * Shows the score as text and grows it by scaleIncreasePer10 for every 10 points, capped at
 * biggestScale. Example: with 0.5 per 10 and a score of 30, the scale is 1 + 0.05 * 30 = 2.5.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScoreDisplayer : MonoBehaviour, IScoreDisplayer
{
    [SerializeField] private TMP_Text scoreText;
    [SerializeField] private float biggestScale;
    [SerializeField] private float scaleIncreasePer10;

    public void SetScoreDisplayed(int score)
    {
        float perScore = scaleIncreasePer10 / 10f;
        Vector3 scale = new Vector3(1+perScore*score, 1 + perScore * score, 1 + perScore * score);
        if( scale.x > biggestScale )
        {
            scale = new Vector3(biggestScale, biggestScale, biggestScale);
        }

        scoreText.GetComponent<RectTransform>().localScale = scale;
        scoreText.text = score.ToString();
    }
}
