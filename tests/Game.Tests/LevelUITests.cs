/*
 * Loads a level and reads LevelUI's private parts by reflection through Part. It checks the texts,
 * the life icons and the first-visit objects, and how crossing the time threshold switches the
 * music state, the header animator and the stopwatch.
 */
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// J23: the level UI's time, score, lives, time pressure and first-visit objects.
/// </summary>
public class LevelUITests
{
    private static T Part<T>(string field) => (T)TestGame.Field(TestGame.Find<LevelUI>(), field);

    [Fact]
    public void ShowsTimeScoreAndLivesAndTheFirstTimeObjectsOnlyOnTheFirstVisit()
    {
        TestGame.Boot();
        GameInfo info = TestGame.Find<GameInfo>();
        info.StartTimer(100);
        TestGame.Load("Level1");
        Host.Run(1);

        Assert.Equal("98", Part<TMP_Text>("timeText").text);
        Assert.Equal("0", Part<TMP_Text>("scoreText").text);
        Assert.Equal(3, Part<Transform>("livesParentTop").childCount);
        Assert.True(Part<GameObject>("firstTimeObjects").activeSelf);
        info.AddScore(30);
        // Nine lives are added on top of three, but each row still shows five icons, so the
        // display is capped at five.
        for (int i = 0; i < 9; i++)
        {
            info.AddLife();
        }
        Host.Step();
        Assert.Equal("30", Part<TMP_Text>("scoreText").text);
        Assert.Equal(5, Part<Transform>("livesParentTop").childCount);
        Assert.Equal(5, Part<Transform>("livesParentBot").childCount);

        // Loading the level a second time hides the first-time objects.
        TestGame.Load("Level1");
        Assert.False(Part<GameObject>("firstTimeObjects").activeSelf);
    }

    [Theory]
    [InlineData(30.25f, true)]
    [InlineData(29.75f, false)]
    public void TimePressureStartsOnlyOnCrossingTheThresholdAndEndsWhenTimeIsAdded(float start, bool crosses)
    {
        TestGame.Boot(() => TestLevel.Scene(() => Scenes.Place(Prefabs.LevelUI)));
        GameInfo info = TestGame.Find<GameInfo>();
        MusicPlayer music = TestGame.Find<MusicPlayer>();
        info.StartTimer(start);
        TestGame.Load("Test");
        Host.Run(1);

        Assert.Equal(crosses ? MusicPlayer.State.Double : MusicPlayer.State.Normal, music.GetState());
        Assert.Equal(crosses, Part<GameObject>("timeHeader").GetComponent<Animator>().enabled);
        Assert.Equal(crosses, Part<GameObject>("stopwatch").activeSelf);
        // Adding 10 s lifts the time back above the threshold and ends the pressure.
        info.AddTime(10);
        Host.Step();

        Assert.Equal(MusicPlayer.State.Normal, music.GetState());
        Assert.False(Part<GameObject>("timeHeader").GetComponent<Animator>().enabled);
        Assert.False(Part<GameObject>("stopwatch").activeSelf);
    }
}
