/*
 * Injectable sound service that plays effects selected by the PlayableSounds enum.
 */
using UnityEngine;

public enum PlayableSounds
{
    /// <summary>
    /// None is the first value, so it is the enum's default (zero).
    /// </summary>
    None,
    PlayerJump, 
    JumpOn,
    PlayerDeath,
    //General gamemechanics 
    StateDown, 
    StateUp, 
    SoapPickUp,
    ToiletPaperPickUp,
    CollectItem,
    MenuClick,
    //BOSS SOUNDS, 
    CheckpointSpray,
    BossSmash,
    BossPuke, 
    BossHeartbeat,
    BossWingFlap, 
    BossSmallHeadSquish,
    BossStomp,
    BossSmallCharge,
    BossDeath,
    BossHeartHit,
    PrepperToss,
    TissueDudeToss,
    ABCSuitToss,
    ABCSuitPickUp,
    ABCSuitProjectileHit,
    EScooterFall,
    Cheering, 
    JumpPad,
    SpawnBlockHit,
    FlowerPotBreak,
    BossTransformation, 
    SmallBossPuke

}

[Injectable]
public interface ISoundLibrary
{
    /// <summary>
    /// Both methods hand back an AudioSource, giving callers a handle on the playback;
    /// PlayWithPitch also takes a pitch value.
    /// </summary>
    public AudioSource Play(PlayableSounds type);
    public AudioSource PlayWithPitch(PlayableSounds type, float pitch);
}
