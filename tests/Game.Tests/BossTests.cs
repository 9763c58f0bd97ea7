using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// J26: the boss fight from its intro to the next scene.
/// </summary>
public class BossTests
{
    private static GameInfo Arena(PlayerState state, bool firstVisit)
    {
        TestGame.Boot(() =>
        {
            BossPrefabs.Create();
            Host.Scene("Assets/Scenes/Boss.unity", () =>
            {
                Scenes.Place(Prefabs.Floor, 20);
                Scenes.Place(BossPrefabs.Arena);
            });
        });
        GameInfo info = TestGame.Find<GameInfo>();
        info.StartTimer(100);
        info.SetPlayerState(state);
        if (!firstVisit)
        {
            info.StartedBoss();
        }
        TestGame.Load("Boss");
        return info;
    }

    /// <summary>
    /// Plays as a person would: in stage 1 waits mid-arena and jumps as the boss comes near, in
    /// stage 2 walks under it; gives the boss states seen and "Flyer" once a flyer is out.
    /// </summary>
    private static HashSet<string> Fight(Player player, Boss boss)
    {
        var seen = new HashSet<string>();
        for (int i = 0; i < 2000 && TestGame.Scene == "Boss"; i++)
        {
            float dx = boss.transform.position.x - player.transform.position.x;
            bool stage1 = boss.gameObject.layer == Prefabs.EnemyLayer;
            Host.SetButton("Jump", stage1 && Mathf.Abs(dx) > 1.3f && Mathf.Abs(dx) < 1.7f && boss.Rigidbody.velocity.x * dx < 0);
            Host.SetAxis("Horizontal", stage1 ? (player.transform.position.x < 7 ? 1 : 0) : Mathf.Abs(dx) > 0.3f ? Math.Sign(dx) : 0);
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
        GameInfo info = Arena(PlayerState.ABCSuit, true);
        MusicPlayer music = TestGame.Find<MusicPlayer>();
        Player player = TestGame.Find<Player>();

        Host.SetAxis("Horizontal", 1);
        Host.Run(0.4f);
        Assert.Equal(MusicPlayer.State.BossPrewarm, music.GetState());
        Host.Run(0.6f);
        Assert.Equal(MusicPlayer.State.Boss, music.GetState());
        Assert.InRange(player.transform.position.x, 2.5f, 3.2f);
        Assert.Equal(new Vector3(8, 3, 0), TestGame.Find<CameraBehaviour>().transform.position);
        Assert.Null(TestGame.Find<Boss>());
        Host.Run(0.7f);
        Boss boss = TestGame.Find<Boss>();
        Assert.NotNull(TestGame.Find<BossUIHandler>());
        float timeLeft = info.GetTimeLeft();
        HashSet<string> seen = Fight(player, boss);

        Assert.Subset(seen, new HashSet<string> { "S1 Walk", "S1 Turn", "S1 Hurt", "S2 Intro", "S2 Fly Up", "S2 Flomiting", "S2 Fly Down", "S2 Flexing", "S2 Chop", "Flyer", "Death" });
        Assert.Equal("MainMenu", TestGame.Scene);
        Assert.Equal((int)timeLeft * 3 + 3 * 10 * 3, info.GetScore());
    }

    [Fact]
    public void LaterVisitFightsAtOnceAndOnlyThePlayerHurtsStageOneOnlyTheWeakspotStageTwo()
    {
        GameInfo info = Arena(PlayerState.Normal, false);
        Boss boss = TestGame.Find<Boss>();
        GameObject player = TestGame.Find<Player>().gameObject;
        Transform bar = ((GameObject)TestGame.Field(TestGame.Find<BossUIHandler>(), "layoutGroup")).transform;
        float timeLeft = info.GetTimeLeft();
        Host.Run(0.5f);
        Assert.Equal(MusicPlayer.State.Boss, TestGame.Find<MusicPlayer>().GetState());
        Assert.Equal(timeLeft, info.GetTimeLeft());

        boss.TakeDamage(boss.gameObject);
        boss.TakeDamage(player);
        boss.TakeDamage(player);
        Assert.Equal(2, boss.GetHealth());
        Assert.Equal("HealthLost", bar.GetChild(3).GetComponent<Image>().sprite.name);
        for (int i = 0; i < 2; i++)
        {
            Host.Run(0.3f);
            boss.TakeDamage(player);
        }
        Assert.Equal("S2 Intro", boss.GetStateMachine().CurrentState.Name);
        boss.TakeDamage(player);
        Host.Run(0.5f);
        Assert.Equal(3, boss.GetHealth());
        Assert.DoesNotContain(bar.GetComponentsInChildren<Image>(), i => i.sprite != null);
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
    public void VomitFillsThePoolAndSpawnsAnEnemyUnlessThePlayerWearsTheSuit(PlayerState state, bool spawns)
    {
        Arena(state, false);
        Boss boss = TestGame.Find<Boss>();
        SpriteRenderer pool = TestGame.Find<VomitArea>().GetComponent<SpriteRenderer>();
        Host.Run(0.5f);
        float filled = pool.size.y;
        for (int i = 0; i < 3; i++)
        {
            boss.TakeDamage(TestGame.Find<Player>().gameObject);
            Host.Run(0.3f);
        }
        Host.Run(6);

        Assert.True(pool.size.y > filled);
        Assert.Equal(spawns, TestGame.Find<Kid>() != null);
    }
}
