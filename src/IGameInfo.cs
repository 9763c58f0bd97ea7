/*
 * Injectable store of run-wide game state: lives, score, the player's current state, a level
 * countdown with a finish event, and first-visit flags for levels and boss fights. Score and lives
 * changes are pushed to subscribers as integers, so displays can listen instead of polling. A
 * second timer governs faster score adding, and AddScoreForSpecials and AddTime work alongside it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Values returned by GetPlayerState and stored with SetPlayerState; Normal is first, so it is the
/// enum's default value.
/// </summary>
public enum PlayerState
{
    Normal,
    Facemask,
    ABCSuit
}

[Injectable]
public interface IGameInfo
{
    public void AddLife();
    public bool RemoveLife();
    public int GetLives();

    public int GetScore();
    public void AddScore(int amount);

    /// <summary>
    /// Returns an IEnumerator, so it must be run as a coroutine; the defaults give a one-second
    /// effect with eight blinks.
    /// </summary>
    public IEnumerator SetMaterialTemp(Renderer renderer, float time = 1.0f, int blinks = 8);

    public PlayerState GetPlayerState();
    public void SetPlayerState(PlayerState ps);

    public void SubscribeToScoreChange(Action<int> method);
    public void SubscribeToLivesChange(Action<int> method);

    public void UnsubscribeToScoreChange(Action<int> method);
    public void UnsubscribeToLivesChange(Action<int> method);

    /// <summary>
    /// Resets all the game info to it's default.
    /// </summary>
    public void Reset();

    public void ResetPartial();

    public bool AllowDebug();

    //timer of the level
    public float GetTimeLeft();
    public void SubscribeToTimerFinished(Action method);
    public void UnsubscribeFromTimerFinished(Action method);
    public void SetUnlimitedTime();

    //timer for faster scoreadding for player skill
    public void StartTimerToDefault();
    public void StartTimer(float duration);
    public void AddTime(float amount);
    public void AddScoreForSpecials();

    public void StopTimer();

    void StartedLevel();
    void StartedBoss();
    bool FirstTimeInLevel();
    bool FirstTimeInBoss();
}
