/*
 * Plays the boss fight at the end of the real Level1 scene, started from checkpoint index 1 with a
 * 100 s timer and a chosen player state. The first test uses only inputs and checks the music,
 * where the player and camera are held during the intro, the boss states seen and the final score.
 * The second calls the boss's damage methods directly to check who can hurt it in each stage and
 * what the health bar shows. The third checks that the vomit pool grows, that an enemy spawns only
 * without the suit, and the colour of the splash on a player standing in the pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// J26: the boss fight at the end of Level1, from its intro to the next scene.
/// </summary>
public class BossTests
{
    /// <summary>
    /// Positions in the tests are offsets from this x.
    /// </summary>
    private const float Arena = BossPrefabs.ArenaX;

    /// <summary>
    /// Level1 from its second checkpoint, before the arena; on a later visit the fight starts only
    /// once the player walks in, and the player stays free to move.
    /// </summary>
    private static GameInfo Level(PlayerState state, bool firstVisit)
    {
        TestGame.Boot();
        GameInfo info = TestGame.Find<GameInfo>();
        info.StartTimer(100);
        info.SetPlayerState(state);
        if (!firstVisit)
        {
            // Marking the boss as started before the load is what makes this a later visit.
            info.StartedBoss();
        }
        TestGame.Load("Level1", 1);
        if (!firstVisit)
        {
            Host.Run(0.5f);
            Assert.Null(TestGame.Find<Boss>());
            Host.SetAxis("Horizontal", 1);
            Assert.True(TestGame.Until(() => TestGame.Find<Boss>() != null, 5));
            Host.SetAxis("Horizontal", 0);
            Host.Step();
            Player player = TestGame.Find<Player>();
            Assert.Equal(PlayerLockedState.None, TestGame.Field(player, "lockedState"));
            float x = player.transform.position.x;
            Host.SetAxis("Horizontal", -1);
            Host.Run(0.3f);
            Host.SetAxis("Horizontal", 0);
            // Left for 0.3 s must move the player over 0.5 units, which shows its input is not
            // locked.
            Assert.True(player.transform.position.x < x - 0.5f);
        }
        return info;
    }

    /// <summary>
    /// Plays as a person would: in stage 1 waits mid-arena and jumps as the boss comes near, in
    /// stage 2 walks under it; gives the boss states seen and "Flyer" once a flyer is out.
    /// </summary>
    private static HashSet<string> Fight(Player player, Boss boss)
    {
        var seen = new HashSet<string>();
        // Capped at 2000 steps; leaving Level1, as happens when the defeated boss sends the game
        // to the next scene, also ends the loop.
        for (int i = 0; i < 2000 && TestGame.Scene == "Level1"; i++)
        {
            float dx = boss.transform.position.x - player.transform.position.x;
            // The boss is in stage 1 while it is still on the enemy layer.
            bool stage1 = boss.gameObject.layer == Prefabs.EnemyLayer;
            // Jump is held only in stage 1, 1.3 to 1.7 units from the boss, with its x velocity
            // opposite in sign to dx, so it is closing in: for example, dx 1.5 and velocity -2
            // give -3 < 0.
            Host.SetButton("Jump", stage1 && Mathf.Abs(dx) > 1.3f && Mathf.Abs(dx) < 1.7f && boss.Rigidbody.velocity.x * dx < 0);
            // Stage 1: walk right until 7 units past Arena, then stand. Stage 2: walk toward the
            // boss's x and stop within 0.3 units of it.
            Host.SetAxis("Horizontal", stage1 ? (player.transform.position.x < Arena + 7 ? 1 : 0) : Mathf.Abs(dx) > 0.3f ? Math.Sign(dx) : 0);
            seen.Add(boss.GetStateMachine().CurrentState.Name);
            if (TestGame.Find<FlyingEnemy>() != null)
            {
                seen.Add("Flyer");
            }
            Host.Step();
        }
        return seen;
    }

    [Fact]
    public void IntroLocksThePlayerThenTheBossIsStompedTransformedHitOnItsWeakspotAndDies()
    {
        GameInfo info = Level(PlayerState.ABCSuit, true);
        MusicPlayer music = TestGame.Find<MusicPlayer>();
        Player player = TestGame.Find<Player>();

        // While right is held, the music must reach BossPrewarm within 5 s and then Boss within 1
        // s.
        Host.SetAxis("Horizontal", 1);
        Assert.True(TestGame.Until(() => music.GetState() == MusicPlayer.State.BossPrewarm, 5));
        Assert.True(TestGame.Until(() => music.GetState() == MusicPlayer.State.Boss, 1));
        Host.Run(0.3f);
        // Right is still held, yet the player is kept between Arena+2.5 and Arena+3.2 and the
        // camera is fixed at (Arena+8, 3, -10).
        Assert.InRange(player.transform.position.x, Arena + 2.5f, Arena + 3.2f);
        Assert.Equal(new Vector3(Arena + 8, 3, -10), TestGame.Find<CameraBehaviour>().transform.position);
        Assert.Null(TestGame.Find<Boss>());
        Assert.True(TestGame.Until(() => TestGame.Find<Boss>() != null, 1));
        Host.Step();
        Boss boss = TestGame.Find<Boss>();
        Assert.NotNull(TestGame.Find<BossUIHandler>());
        // The time left at the start of the fight is the one scored, since the timer does not run
        // during the fight, as the next test checks.
        float timeLeft = info.GetTimeLeft();
        HashSet<string> seen = Fight(player, boss);

        Assert.Subset(seen, new HashSet<string> { "S1 Walk", "S1 Turn", "S1 Hurt", "S2 Intro", "S2 Fly Up", "S2 Flomiting", "S2 Fly Down", "S2 Flexing", "S2 Chop", "Flyer", "Death" });
        Assert.Equal("Outro", TestGame.Scene);
        // Whole seconds are scored before multiplying: 87.6 s left gives 87*3 + 90 = 351.
        Assert.Equal((int)timeLeft * 3 + 3 * 10 * 3, info.GetScore());
    }

    [Fact]
    public void LaterVisitFightsAtOnceAndOnlyThePlayerHurtsStageOneOnlyTheWeakspotStageTwo()
    {
        GameInfo info = Level(PlayerState.Normal, false);
        Boss boss = TestGame.Find<Boss>();
        GameObject player = TestGame.Find<Player>().gameObject;
        // The health bar is read through the private layoutGroup field.
        Transform bar = ((GameObject)TestGame.Field(TestGame.Find<BossUIHandler>(), "layoutGroup")).transform;
        float timeLeft = info.GetTimeLeft();
        Host.Run(0.5f);
        Assert.Equal(MusicPlayer.State.Boss, TestGame.Find<MusicPlayer>().GetState());
        // After 0.5 s of fighting the time left is unchanged, so the timer is paused.
        Assert.Equal(timeLeft, info.GetTimeLeft());

        // The boss hitting itself must not count: only the two player hits bring health to 2, and
        // the slot at index 3 turns HealthLost.
        boss.TakeDamage(boss.gameObject);
        boss.TakeDamage(player);
        boss.TakeDamage(player);
        Assert.Equal(2, boss.GetHealth());
        Assert.Equal("HealthLost", bar.GetChild(3).GetComponent<Image>().sprite.name);
        // Two more player hits 0.3 s apart end stage 1, so the boss goes into S2 Intro.
        for (int i = 0; i < 2; i++)
        {
            Host.Run(0.3f);
            boss.TakeDamage(player);
        }
        Assert.Equal("S2 Intro", boss.GetStateMachine().CurrentState.Name);
        // A hit during the intro is ignored: after 0.5 s stage 2 starts at 3 health and every bar
        // slot is cleared of its sprite.
        boss.TakeDamage(player);
        Host.Run(0.5f);
        Assert.Equal(3, boss.GetHealth());
        Assert.DoesNotContain(bar.GetComponentsInChildren<Image>(), i => i.sprite != null);
        // In stage 2 a player hit changes nothing, while each TakeInstantDamage takes one: 3
        // becomes 2, and two more end in Death.
        boss.TakeDamage(player);
        boss.TakeInstantDamage();
        Assert.Equal(2, boss.GetHealth());
        boss.TakeInstantDamage();
        boss.TakeInstantDamage();

        Assert.Equal("Death", boss.GetStateMachine().CurrentState.Name);
    }

    [Theory]
    [InlineData(PlayerState.Normal, true)]
    [InlineData(PlayerState.ABCSuit, false)]
    public void VomitFillsThePoolSpawnsAnEnemyUnlessThePlayerWearsTheSuitAndColoursWhoStandsInIt(PlayerState state, bool spawns)
    {
        Level(state, false);
        Boss boss = TestGame.Find<Boss>();
        SpriteRenderer pool = TestGame.Find<VomitArea>().GetComponent<SpriteRenderer>();
        Host.Run(0.5f);
        // The pool height is sampled before the hits and the 6 s run, so a bigger height shows it
        // was filled.
        float filled = pool.size.y;
        for (int i = 0; i < 3; i++)
        {
            boss.TakeDamage(TestGame.Find<Player>().gameObject);
            Host.Run(0.3f);
        }
        Host.Run(6);

        Assert.True(pool.size.y > filled);
        // Only Kids right of Arena count, so enemies elsewhere in Level1 do not affect the result.
        Assert.Equal(spawns, UnityEngine.Object.FindObjectsOfType<Kid>().Any(k => k.transform.position.x > Arena));

        Player player = TestGame.Find<Player>();
        // The player's splash is read through the private particleSystem field.
        var splash = (ParticleSystem)TestGame.Field(player.GetComponent<ParticleEffectComponent>(), "particleSystem");
        Assert.False(splash.isPlaying);
        // Two steps pass after placing the player one unit above the pool before the splash is
        // expected to play.
        player.SetPosition(pool.transform.position + Vector3.up);
        Host.Step();
        Host.Step();
        Assert.True(splash.isPlaying);
        Assert.Equal(Color.green, splash.GetComponent<ParticleSystemRenderer>().material.color);
    }
}
