/*
 * Scoring is exercised through real levels: stomps and item pickups call LevelInfo.AddScore, which
 * raises GameInfo's total and spawns a ScoreDisplayer pop-up at the scored position. Each test
 * boots through TestGame, loads a scene and then steers the player with Host input, so Boot comes
 * before Load and Find. Within one airborne streak the awarded amounts and pop-up scales grow, and
 * landing resets the streak.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// J20: score from stomps and pickups, its streak and pop-ups, lives from one-ups, and GameInfo's guard.
/// </summary>
public class ScoreTests
{
    [Fact]
    public void StompingTheKidScoresWithAPopUpAndBouncesThePlayer()
    {
        TestGame.Boot();
        TestGame.Load("Level1");
        Player player = TestGame.Find<Player>();
        Kid kid = TestGame.Find<Kid>();
        Host.SetAxis("Horizontal", 1);
        // Walks right until the Kid is within 4.1 units, then holds Jump so the arc comes down on
        // it.
        Assert.True(TestGame.Until(() => kid.transform.position.x - player.transform.position.x < 4.1f));
        Host.SetButton("Jump", true);

        Assert.True(TestGame.Until(() => kid.GetStateMachine().CurrentState.Name == "Knockout"));
        Assert.Equal(30, TestGame.Find<GameInfo>().GetScore());
        ScoreDisplayer popUp = TestGame.Find<ScoreDisplayer>();
        TMPro.TMP_Text text = popUp.GetComponentInChildren<TMPro.TMP_Text>();
        Assert.Equal("30", text.text);
        // A first score in a streak gets a pop-up at scale 1.3; the streak test shows the scale
        // rising with each further score.
        Assert.Equal(1.3f, text.transform.localScale.x, 3);
        Assert.Equal(kid.transform.position, popUp.transform.position);
        Assert.Equal("Jumping", player.GetStateMachine().CurrentState.Name);
        Assert.Equal(9, player.Rigidbody.velocity.y, 0);
        Assert.Equal(PlayerState.Normal, player.GetPlayerState());
    }

    [Fact]
    public void StreakMultipliesScoreInTheAirAndLandingResetsIt()
    {
        TestGame.Boot(() => TestLevel.Register(null));
        TestGame.Load("Test");
        var levelInfo = (LevelInfo)TestGame.Field(TestGame.Find<LevelGameMode>(), "levelInfo");
        GameInfo info = TestGame.Find<GameInfo>();
        Host.SetButton("Jump", true);
        // Jump plus 0.2 s of running puts the player in the air, so the three AddScore calls below
        // fall into one streak.
        Host.Run(0.2f);

        levelInfo.AddScore(10, Vector3.zero);
        levelInfo.AddScore(10, Vector3.zero);
        levelInfo.AddScore(50, Vector3.zero);
        // The expected sums read as 10×3, 10×6 and 50×9: each base amount is scaled by a factor
        // that rises by three with every score in the streak.
        Assert.Equal(30 + 60 + 450, info.GetScore());
        var popUps = UnityEngine.Object.FindObjectsOfType<ScoreDisplayer>().Select(d => d.GetComponentInChildren<TMPro.TMP_Text>());
        Assert.Equal(new[] { "30", "60", "450" }, popUps.Select(t => t.text));
        Assert.Equal(new[] { 1.3, 1.6, 2 }, popUps.Select(t => Math.Round(t.transform.localScale.x, 2)));
        // After 1.5 s the player has landed, so the next 10 starts a fresh streak and adds 30,
        // giving 540 + 30 = 570.
        Host.Run(1.5f);
        levelInfo.AddScore(10, Vector3.zero);
        Assert.Equal(570, info.GetScore());
        // Once SetStopAddingScore(true) is set, AddScore leaves the total unchanged.
        levelInfo.SetStopAddingScore(true);
        levelInfo.AddScore(10, Vector3.zero);
        Assert.Equal(570, info.GetScore());
    }

    [Theory]
    [InlineData(3, 4)]
    [InlineData(10, 10)]
    public void ScoreItemGivesScoreAndItsEffectAndAOneUpAddsALifeUpToTen(int lives, int after)
    {
        TestGame.Boot(() =>
        {
            // startingLives is set on the Services prefab before the boot spawns it, so GameInfo
            // starts with the theory's life count.
            Host.SetField(Prefabs.Services.GetComponent<GameInfo>(), "startingLives", lives);
            TestLevel.Register(() =>
            {
                Scenes.Place(ItemPrefabs.Foodcan, 2);
                Scenes.Place(ItemPrefabs.OneUp, 4);
            });
        });
        TestGame.Load("Test");
        Host.SetAxis("Horizontal", 1);

        Assert.True(TestGame.Until(() => TestGame.Find<GameInfo>().GetScore() > 0));
        Assert.Equal(30, TestGame.Find<GameInfo>().GetScore());
        Assert.Equal(new Vector3(2, 0, 0), Array.Find(UnityEngine.Object.FindObjectsOfType<ParticleSystem>(), p => p.name == "Bubbles(Clone)").transform.position);
        Assert.True(TestGame.Until(() => TestGame.Find<OneUpItem>() == null));
        // Lives go from 3 to 4 but stay at 10, because a one-up only adds a life while the count
        // is below ten.
        Assert.Equal(after, TestGame.Find<GameInfo>().GetLives());
        Assert.Null(TestGame.Find<ScoreGivingItem>());
    }

    [Fact]
    public void ItemsTakenInOneJumpCountOnceEachWithTheStreak()
    {
        TestGame.Level(() =>
        {
            for (int i = 0; i < 4; i++)
            {
                Scenes.Place(ItemPrefabs.Foodcan, -0.3f, 1.1f + i * 0.6f);
            }
        });
        int pickups = 0;
        TestGame.Find<PickupComponent>().Pickup += _ => pickups++;
        Host.SetButton("Jump", true);
        Host.Run(1.5f);

        Assert.Equal(4, pickups);
        // Each can counts once, and the streak turns four equal pickups into 30, 60, 90 and 120.
        Assert.Equal(30 + 60 + 90 + 120, TestGame.Find<GameInfo>().GetScore());
    }

    [Fact]
    public void GameInfoRevertsOutsideChangesToLivesAndScore()
    {
        TestGame.Boot();
        GameInfo info = TestGame.Find<GameInfo>();
        info.AddScore(40);

        // Overwrites the inner "value" fields of GameInfo's lives and score by reflection; later
        // reads must still give 3 and 40, and a revert warning must be logged.
        Host.SetField(TestGame.Field(info, "lives"), "value", 99);
        Host.SetField(TestGame.Field(info, "score"), "value", 99999);

        Assert.Equal(3, info.GetLives());
        Assert.Equal(40, info.GetScore());
        Assert.Contains("Warning: Not allowed change detected, reverting value", Host.Log);
    }
}
