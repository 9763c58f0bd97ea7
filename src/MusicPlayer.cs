/*
 * Plays the game's music through one AudioSource and tracks progress in a State value. The Enter
 * methods switch the state and start a clip. Whenever the source is no longer playing, Update
 * picks the follow-up for the current state: the fast track after the out-of-time clip, the normal
 * loop after the intro, the boss loop after the boss intro, or a replay of the prewarm clip.
 * Outro, Killed and Death have no follow-up.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour, IMusicPlayer
{
    public enum State
    {
        Normal,
        Double,
        BossPrewarm,
        Boss,
        Outro,
        Killed,
        Death,
    }

    [SerializeField] private AudioSource audioSource;

    [SerializeField] private AudioClip musicIntro;
    [SerializeField] private AudioClip musicLoop;
    [SerializeField] private AudioClip musicOutOfTime;
    [SerializeField] private AudioClip musicFast;
    [SerializeField] private AudioClip bossPrewarm;
    [SerializeField] private AudioClip bossIntro;
    [SerializeField] private AudioClip bossLoop;
    [SerializeField] private AudioClip outro;
    [SerializeField] private AudioClip killed;
    [SerializeField] private AudioClip deathMusic;

    private State state = State.Normal;

    public State GetState()
    {
        return state;
    }

    private void Start()
    {
        audioSource.clip = musicIntro;
        audioSource.Play();
        
    }

    private void Update()
    {
        if (!audioSource.isPlaying)
        {
            if (state == State.Double)
            {
                audioSource.clip = musicFast;
                audioSource.Play();
            }
            else if (state == State.Normal)
            {
                audioSource.clip = musicLoop;
                audioSource.Play();
            }
            else if (state == State.BossPrewarm)
            {
                audioSource.Play();
            }
            else if (state == State.Boss)
            {
                audioSource.clip = bossLoop;
                audioSource.Play();
            }
        }
    }

    public void EnterTimePressure()
    {
        // Only the normal state moves to time pressure, so repeated calls, or calls during boss or
        // end states, change nothing.
        if (state == State.Normal)
        {
            state = State.Double;
            audioSource.clip = musicOutOfTime;
            audioSource.Play();
        }
    }

    public void EnterOutro()
    {
        audioSource.clip = outro;
        audioSource.Play();
        state = State.Outro;
    }

    public void EnterBoss()
    {
        // Unlike the other boss-related transitions, this one applies from any state.
        state = State.Boss;
        audioSource.clip = bossIntro;
        audioSource.Play();
    }

    public void EnterBossPrewarm()
    {
        // Boss and end states are left alone, so prewarm cannot interrupt them.
        if (state == State.Normal || state == State.Double)
        {
            state = State.BossPrewarm;
            audioSource.clip = bossPrewarm;
            audioSource.Play();
        }
    }

    public void ResetMusic()
    {
        state = State.Normal;
        // Start is reused to restart the intro clip.
        Start();
    }

    public void ChangeToNormalLoop()
    {
        //in rare cases the boss will die early and the state will be BossPrewarm at the end, therefore this method was created
        state = State.Normal; 
        audioSource.clip = musicLoop;
        audioSource.Play();
    }

    public void EnterKilled()
    {
        state = State.Killed;
        audioSource.clip = killed;
        audioSource.Play();
    }
    public void EnterDeath()
    {
        state = State.Death;
        audioSource.clip = deathMusic;
        audioSource.Play();
    }
}
