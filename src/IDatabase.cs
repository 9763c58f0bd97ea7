/*
 * Injectable service that builds a scoreboard submission package from a score.
 */
using UnityEngine;

[Injectable]
public interface IDatabase
{
    public ScoreboardPackage CreateNewScoreboardSubmission(int score);
}
