/*
 * Music controller switching between normal, time-pressure, boss, death and outro music, with its
 * current state readable.
 */
using UnityEngine;

[Injectable]
public interface IMusicPlayer
{
    public void EnterTimePressure();
    public void EnterBoss();
    public void ResetMusic();
    public void EnterOutro();
    void EnterBossPrewarm();
    void ChangeToNormalLoop();
    void EnterKilled();
    void EnterDeath();

    MusicPlayer.State GetState();
}
