/*
 * Holds the per-run game state served through IGameInfo: lives, score, a countdown timer, the
 * player state and first-visit flags, along with inspector settings such as starting lives and the
 * debug switch. Lives and score are stored in AlterationSafeInt wrappers. Every change made to
 * them through the public methods fires the matching change event with the new value. Update polls
 * the timer and raises TimerFinished once, when the remaining time drops below zero; until
 * StartTimer is called, the timer reports 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameInfo : MonoBehaviour, IGameInfo
{
    /// <summary>
    /// The constructor argument serves only as each wrapper's XOR mask.
    /// </summary>
    private AlterationSafeInt lives = new AlterationSafeInt(235826862);
    private AlterationSafeInt score = new AlterationSafeInt(94950902);

    [SerializeField] private int startingLives;
    [SerializeField] private float defaultTimerDuration;
    [SerializeField] private int scorePerSecLeft;
    [SerializeField] private int scorePerHealth;
    [SerializeField] private bool allowDebug;
    [SerializeField] private Material damagerMaterial;

    private PlayerState lastPlayerState = PlayerState.Normal;

    private bool timerSetup;
    private float creationStamp;
    private float timerDuration;

    private bool timerStopped;
    private float timerStopValue;

    private bool timerFinished = false;

    private bool firstTimeInLevel = true;
    private bool firstTimeInBoss = true;

    private event Action TimerFinished;
    private event Action<int> scoreChange;
    private event Action<int> livesChange;

    public void Update()
    {
        if (timerSetup && !timerFinished)
        {
            if (GetTimeLeft() < 0)
            {
                timerFinished = true;
                TimerFinished?.Invoke();
                Debug.Log("Timer Finished");
            }
        }
    }

    public void StartTimer(float timerDuration)
    {
        timerStopped = false;
        timerSetup = true;
        this.timerDuration = timerDuration;
        creationStamp = Time.time;
        timerFinished = false;
    }

    public void StartTimerToDefault()
    {
        StartTimer(defaultTimerDuration);
    }

    public void AddLife()
    {
        // Lives are capped at 10 here, while RemoveLife applies no lower bound.
        lives.Set(Mathf.Clamp(lives.Value + 1, 0, 10));
        livesChange?.Invoke(lives.Value);
    }

    public void AddScore(int amount)
    {
        score.Set(score.Value + amount);
        scoreChange?.Invoke(score.Value);
    }

    public int GetLives()
    {
        return lives.Value;
    }

    public int GetScore()
    {
        return score.Value;
    }

    /// <summary>
    /// Returns true when this removal leaves zero or fewer lives.
    /// </summary>
    public bool RemoveLife()
    {
        lives.Set(lives.Value -1);
        livesChange?.Invoke(lives.Value);

        if (lives.Value <= 0)
        {
            return true;
        }
        return false;
    }

    public void SubscribeToLivesChange(Action<int> method)
    {
        livesChange += method;
    }

    public void SubscribeToScoreChange(Action<int> method)
    {
        scoreChange += method;
    }

    public void UnsubscribeToScoreChange(Action<int> method)
    {
        scoreChange -= method;
    }

    public void UnsubscribeToLivesChange(Action<int> method)
    {
        livesChange -= method;
    }

    /// <summary>
    /// Resets information to default value
    /// </summary>
    public void Reset()
    {
        
        lives.Set( startingLives );
        livesChange?.Invoke(lives.Value);
        ResetPartial();
        firstTimeInBoss = true;
        firstTimeInLevel = true;
        
    }

    /// <summary>
    /// Sets the initial values without firing the change events, unlike Reset and ResetPartial.
    /// </summary>
    private void Start()
    {
        lives.Set(startingLives);
        score.Set(0);
    }

    public void ResetPartial()
    {
        score.Set(0);
        lastPlayerState = PlayerState.Normal;
        scoreChange?.Invoke(score.Value);
    }


    /// <summary>
    /// Gets last non-negative player state
    /// </summary>
    /// <returns>Last non-negative state</returns>
    public PlayerState GetPlayerState()
    {
        return lastPlayerState;
    }

    /// <summary>
    /// Sets last non-negative player state
    /// </summary>
    /// <param name="ps">New player state</param>
    public void SetPlayerState(PlayerState ps)
    {
        lastPlayerState = ps;
    }

    /// <summary>
    /// Gets amount of time left or 0 if no timer was set
    /// </summary>
    /// <returns>Time left, or 0</returns>
    public float GetTimeLeft()
    {
        if (timerFinished)
        {
            return 0;
        }

        if (!timerSetup)
        {
            return 0;
        }

        if (timerStopped)
        {
            return timerStopValue;
        }

        // The result is the duration minus the time elapsed since StartTimer. AddTime therefore
        // extends a running timer but changes nothing once the timer has finished or while it is
        // stopped, because those cases return 0 or the frozen value.
        float timeDiff = Time.time - creationStamp;
        return timerDuration - timeDiff;
    }

    /// <summary>
    /// Only the duration is raised, still measured from the original start; timerSetup is
    /// untouched, so this does not start a countdown if StartTimer was never called.
    /// </summary>
    public void SetUnlimitedTime()
    {
        timerFinished = false;
        timerDuration = 99999f;
    }

    public void SubscribeToTimerFinished(Action method)
    {
        TimerFinished += method;
    }

    public void UnsubscribeFromTimerFinished(Action method)
    {
        TimerFinished -= method;
    }

    public void AddTime(float amount)
    {
        timerDuration += amount;
    }

    public void AddScoreForSpecials()
    {
        // The cast applies to GetTimeLeft alone, so the fraction is dropped first: with 12.7 s
        // left, scorePerSecLeft 10 and 2 lives at scorePerHealth 50, this adds 12*10*3 = 360 and
        // then 2*50*3 = 300.
        AddScore((int)GetTimeLeft() * scorePerSecLeft * 3);
        AddScore(lives.Value * scorePerHealth * 3);
    }


    public bool AllowDebug()
    {
        return allowDebug;
    }

    /// <summary>
    /// Freezes the current remaining time; a later StartTimer clears the stop.
    /// </summary>
    public void StopTimer()
    {
        timerStopValue = GetTimeLeft();
        timerStopped = true;
    }

    public void StartedLevel()
    {
        firstTimeInLevel = false;
    }

    public void StartedBoss()
    {
        firstTimeInBoss = false;
    }

    public bool FirstTimeInLevel()
    {
        return firstTimeInLevel;
    }

    public bool FirstTimeInBoss()
    {
        return firstTimeInBoss;
    }

    /// <summary>
    /// Alternates the renderer between damagerMaterial on even steps and its previous material on
    /// odd steps, each step lasting time / blinks seconds. With the defaults that makes 8 steps of
    /// 0.125 s, four flashes, after which the original material is restored.
    /// </summary>
    public IEnumerator SetMaterialTemp(Renderer renderer, float time = 1, int blinks = 8)
    {
        Material materialBefore = renderer.material;

        float intervalTime = time / blinks;

        for (int i = 0; i < blinks; i++)
        {
            if (i % 2 == 0)
            {
                renderer.material = damagerMaterial;
            }
            else
            {
                renderer.material = materialBefore;
            }

            yield return new WaitForSeconds(intervalTime);
        }
        renderer.material = materialBefore;
    }
}

/// <summary>
/// Keeps an int next to a copy XORed with a mask, so a change to the stored value made outside Set
/// is detected on the next read and undone.
/// </summary>
public class AlterationSafeInt
{ 
    private int value;
    private int checkValue;
    private int password;

    public int Value { get { return GetValue(); } }

    public AlterationSafeInt(int password)
    {
        this.password = password;
        Set(0);
    }
    public void Set(int value)
    {
        this.value = value;
        checkValue = Check(value);
    }
    public int GetValue()
    {
        // With mask P, Set(5) stores 5 and 5^P. If value becomes 9 elsewhere, 9^P no longer
        // matches 5^P, and checkValue^P restores 5.
        if (checkValue != Check(value))
        {
            Debug.LogWarning("Not allowed change detected, reverting value");
            value = Check(checkValue);
        }
        return value;
    }

    public int Check(int value)
    {
        return value ^ password;
    }
}
