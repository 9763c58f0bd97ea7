/*
 * UI element that shows whatever score value it is given.
 */
using UnityEngine;

public interface IScoreDisplayer
{
    void SetScoreDisplayed(int score);
}
