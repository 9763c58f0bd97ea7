/*
 * Boots the game, loads each menu scene and calls the handlers' public button methods directly. It
 * checks scene changes, GameInfo resets, music states and settings. Clicks counts the AudioSources
 * with the MenuClick clip, so a click shows up as one more such source after a call. Mixer reads
 * an exposed volume from Prefabs.Mixer and returns NaN if the name is not exposed. Volume levels
 * step down, wrap around, and are read back from the mixer by the next scene's settings bar.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// J7 to J11: the main menu, its settings bar, the slides, the pause menu and the game-over screen.
/// </summary>
public class MenuTests
{
    [Fact]
    public void MainMenuResetsGameInfoShowsCreditsPlaysAndQuits()
    {
        TestGame.Boot();
        GameInfo info = TestGame.Find<GameInfo>();
        info.AddScore(50);
        info.RemoveLife();
        info.StartedLevel();
        TestGame.Load("MainMenu");
        // Loading MainMenu resets lives to 3, score to 0 and the first-visit flag after all three
        // were changed.
        Assert.Equal((3, 0, true), (info.GetLives(), info.GetScore(), info.FirstTimeInLevel()));

        MainManuHandler menu = TestGame.Find<MainManuHandler>();
        GameObject credits = (GameObject)TestGame.Field(menu, "credits");
        menu.EnterCredits();
        Assert.True(credits.activeSelf);
        menu.ExitCredits();
        Assert.False(credits.activeSelf);
        menu.Quit();
        Assert.True(Host.QuitRequested);
        int clicks = Clicks();
        menu.Play();
        // Play adds a click at once, but Intro becomes the current scene only after the next step.
        Assert.Equal(clicks + 1, Clicks());
        Host.Step();
        Assert.Equal("Intro", TestGame.Scene);
    }

    [Fact]
    public void SettingsBarSwitchesLanguageAndStepsVolumes()
    {
        TestGame.Boot();
        SettingsBarHandler bar = TestGame.Find<SettingsBarHandler>();
        Image sfx = (Image)TestGame.Field(bar, "sfxImage");
        Assert.Equal("SFXLevel3", sfx.sprite.name);
        int clicks = Clicks();

        bar.SwitchToGerman();
        bar.ChangeSFXVolume();
        bar.ChangeMusicVolume();

        Assert.Equal("Spielen", TestGame.Find<LocalizedText>().GetComponent<TMP_Text>().text);
        Assert.Equal(("SFXLevel2", "MusicLevel2"), (sfx.sprite.name, ((Image)TestGame.Field(bar, "musicImage")).sprite.name));
        // Going one level down from the top gives -4 for SFX and -8 for music. Of the three calls,
        // only two add a click source.
        Assert.Equal((-4f, -8f), (Mixer("SFXVolume"), Mixer("MusicVolume")));
        Assert.Equal(clicks + 2, Clicks());
    }

    [Fact]
    public void VolumeLevelsWrapAroundAndAreReadBackFromTheMixer()
    {
        TestGame.Boot();
        SettingsBarHandler bar = TestGame.Find<SettingsBarHandler>();
        var volumes = new List<float>();
        for (int i = 0; i < 4; i++)
        {
            bar.ChangeMusicVolume();
            volumes.Add(Mixer("MusicVolume"));
        }
        // Music starts at level 3. Successive steps give -8, -18 and -83 for levels 2, 1 and 0,
        // and the next step wraps back to -3.
        Assert.Equal(new[] { -8f, -18f, -83f, -3f }, volumes);
        // Two SFX steps from level 3 reach level 1. Three music steps from the wrapped level 3
        // reach level 0.
        bar.ChangeSFXVolume();
        bar.ChangeSFXVolume();
        bar.ChangeMusicVolume();
        bar.ChangeMusicVolume();
        bar.ChangeMusicVolume();

        TestGame.Load("MainMenu");

        bar = TestGame.Find<SettingsBarHandler>();
        Assert.Equal(("SFXLevel1", "MusicLevel0"), (((Image)TestGame.Field(bar, "sfxImage")).sprite.name, ((Image)TestGame.Field(bar, "musicImage")).sprite.name));
        // The new scene's bar shows SFXLevel1 and MusicLevel0, matching the mixer values of -14
        // and -83.
        Assert.Equal((-14f, -83f), (Mixer("SFXVolume"), Mixer("MusicVolume")));
    }

    [Fact]
    public void SlidesFadeInOneByOneThenStartTheTimerAndLoadTheLevel()
    {
        TestGame.Boot();
        TestGame.Load("Intro");
        IntroCutsceneHandler intro = TestGame.Find<IntroCutsceneHandler>();
        var slides = (List<GameObject>)TestGame.Field(intro, "slides");
        GameObject next = (GameObject)TestGame.Field(intro, "cotinueButton");
        // At first only the first slide is active, still nearly transparent, and the continue
        // button is hidden.
        Assert.Equal((true, false, false), (slides[0].activeSelf, slides[1].activeSelf, next.activeSelf));
        Assert.True(slides[0].GetComponent<Image>().color.a < 0.2f);

        Host.Run(0.3f);
        Assert.True(next.activeSelf);
        Assert.Equal(1f, slides[0].GetComponent<Image>().color.a);
        // Holding Space for 0.1 s moves on to the second slide, and the button shows again.
        Host.SetKey(KeyCode.Space, true);
        Host.Run(0.1f);
        Host.SetKey(KeyCode.Space, false);
        Host.Run(0.5f);
        Assert.Equal((false, true, true), (slides[0].activeSelf, slides[1].activeSelf, next.activeSelf));
        // Passing the last slide loads Level1 with a 100 s timer already started, just under 100
        // once some time has passed.
        intro.ShowNextSlide();
        Host.Run(0.3f);

        Assert.Equal("Level1", TestGame.Scene);
        Assert.InRange(TestGame.Find<GameInfo>().GetTimeLeft(), 99, 100);
    }

    [Fact]
    public void OutroEntersOutroMusicAndLoadsItsSceneAfterTheDelay()
    {
        TestGame.Boot();
        TestGame.Load("Outro");

        Assert.Equal(MusicPlayer.State.Outro, TestGame.Find<MusicPlayer>().GetState());
        // Outro waits 30 s before loading: the scene is still Outro at 29.9 s and Leaderboard by
        // 30.1 s.
        Host.Run(29.9f);
        Assert.Equal("Outro", TestGame.Scene);
        Host.Run(0.2f);
        Assert.Equal("Leaderboard", TestGame.Scene);
    }

    [Fact]
    public void PauseButtonTogglesPanelAndTimeAndBackToMenuResumes()
    {
        TestGame.Boot();
        TestGame.Load("Level1");
        PauseMenuHandler pause = TestGame.Find<PauseMenuHandler>();
        GameObject panel = (GameObject)TestGame.Field(pause, "objectInPause");
        Assert.False(panel.activeSelf);

        PressCancel();
        Assert.Equal((true, 0f), (panel.activeSelf, Time.timeScale));
        PressCancel();
        Assert.Equal((false, 1f), (panel.activeSelf, Time.timeScale));
        // BackToMenu from the paused state also hides the panel and restores a time scale of 1
        // before the menu loads on the next step.
        PressCancel();
        pause.BackToMenu();
        Assert.Equal((false, 1f), (panel.activeSelf, Time.timeScale));
        Host.Step();
        Assert.Equal("MainMenu", TestGame.Scene);
    }

    [Fact]
    public void GameOverPlaysDeathMusicAndBackToMenuResetsInfoAndMusic()
    {
        TestGame.Boot();
        GameInfo info = TestGame.Find<GameInfo>();
        MusicPlayer music = TestGame.Find<MusicPlayer>();
        TestGame.Load("GameOver");
        Assert.Equal(MusicPlayer.State.Death, music.GetState());
        // Score and a life are changed after GameOver loads, so BackToMenu's reset is what brings
        // them back to 3 and 0.
        info.AddScore(20);
        info.RemoveLife();
        GameOverHandler handler = TestGame.Find<GameOverHandler>();

        handler.QuitGame();
        handler.BackToMenu();

        Assert.True(Host.QuitRequested);
        Assert.Equal((3, 0), (info.GetLives(), info.GetScore()));
        Assert.Equal((MusicPlayer.State.Normal, "MusicIntro"), (music.GetState(), ((AudioSource)TestGame.Field(music, "audioSource")).clip.name));
        Host.Step();
        Assert.Equal("MainMenu", TestGame.Scene);
    }

    private static int Clicks() => Object.FindObjectsOfType<AudioSource>().Count(s => s.clip.name == "MenuClick");

    private static float Mixer(string name) => Prefabs.Mixer.GetFloat(name, out float value) ? value : float.NaN;

    /// <summary>
    /// Holds Cancel for one step and releases it for one, which makes a single fresh press each
    /// time.
    /// </summary>
    private static void PressCancel()
    {
        Host.SetButton("Cancel", true);
        Host.Step();
        Host.SetButton("Cancel", false);
        Host.Step();
    }
}
