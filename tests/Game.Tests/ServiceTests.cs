/*
 * The services spawned at boot are tested here. SoundLibrary turns a PlayableSounds value into a
 * short-lived AudioSource, and MusicPlayer moves between music states, handing intro clips over to
 * loops when they end. TextLibrary and LocalizedText map TextType values to the current language,
 * and SceneTransitionEffects drives a curtain material. Some tests replace a service's definitions
 * on the Services prefab inside the Boot callback, so the library is built from those entries when
 * it spawns.
 */
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// J4 to J6: sound and music, texts and the curtain, as the services the boot spawns.
/// </summary>
public class ServiceTests
{
    [Fact]
    public void SoundPlaysATemporarySourceAndMusicLoopsAfterItsIntro()
    {
        TestGame.Boot();
        SoundLibrary sounds = TestGame.Find<SoundLibrary>();
        AudioSource music = (AudioSource)TestGame.Field(TestGame.Find<MusicPlayer>(), "audioSource");

        AudioSource source = sounds.PlayWithPitch(PlayableSounds.PlayerJump, 1.5f);

        Assert.Equal(("PlayerJump", 1f, 1.5f), (source.clip.name, source.volume, source.pitch));
        // PlayableSounds.None yields no source at all.
        Assert.Null(sounds.Play(PlayableSounds.None));
        Assert.Equal("MusicIntro", music.clip.name);
        Host.Run(1.1f);
        // The check uses == null because a destroyed Unity object still exists as a C# reference;
        // the temporary source must be gone by 1.1 s.
        Assert.True(source == null);
        Host.Run(1f);
        // By 2.1 s the intro has ended, and the loop clip has taken its place and is playing.
        Assert.Equal("MusicLoop", music.clip.name);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void SoundLibraryKeepsTheFirstDefinitionPlaysOneWithoutAClipAndWarnsOnAnUndefinedSound()
    {
        TestGame.Boot(() => Host.SetField(Prefabs.Services.GetComponent<SoundLibrary>(), "definitions", new[]
        {
            new SoundLibrary.DefinitionInfo { Type = PlayableSounds.PlayerJump, Clip = Prefabs.Clip("A", 1), Volume = 0.3f },
            new SoundLibrary.DefinitionInfo { Type = PlayableSounds.PlayerJump, Clip = Prefabs.Clip("B", 1) },
            new SoundLibrary.DefinitionInfo { Type = PlayableSounds.CollectItem },
        }));
        SoundLibrary sounds = TestGame.Find<SoundLibrary>();

        // Of the two PlayerJump entries, the first one (clip A at volume 0.3) is used.
        Assert.Equal(("A", 0.3f), (sounds.Play(PlayableSounds.PlayerJump).clip.name, sounds.Play(PlayableSounds.PlayerJump).volume));
        Assert.Null(sounds.Play(PlayableSounds.StateUp));
        Assert.Contains("Warning: No definition of sound: StateUp", Host.Log);
        // A definition without a clip still returns a source, and that source is removed within
        // 0.6 s.
        AudioSource silent = sounds.Play(PlayableSounds.CollectItem);
        Host.Run(0.6f);
        Assert.True(silent == null);
    }

    [Theory]
    [InlineData("EnterTimePressure", MusicPlayer.State.Double, "MusicOutOfTime", "MusicFast", true)]
    [InlineData("EnterTimePressure EnterBossPrewarm", MusicPlayer.State.BossPrewarm, "BossPrewarm", "BossPrewarm", true)]
    [InlineData("EnterBoss EnterTimePressure EnterBossPrewarm", MusicPlayer.State.Boss, "BossIntro", "BossLoop", true)]
    [InlineData("EnterOutro EnterTimePressure", MusicPlayer.State.Outro, "Outro", "Outro", false)]
    [InlineData("EnterKilled EnterBossPrewarm", MusicPlayer.State.Killed, "Killed", "Killed", false)]
    [InlineData("EnterDeath ResetMusic", MusicPlayer.State.Normal, "MusicIntro", "MusicLoop", true)]
    [InlineData("EnterBossPrewarm ChangeToNormalLoop", MusicPlayer.State.Normal, "MusicLoop", "MusicLoop", true)]
    public void MusicStatesChangeOnlyFromTheirStatesAndLoopWhenTheClipRunsOut(string calls, MusicPlayer.State state, string clip, string after, bool playing)
    {
        TestGame.Boot();
        MusicPlayer music = TestGame.Find<MusicPlayer>();
        AudioSource source = (AudioSource)TestGame.Field(music, "audioSource");

        // Each space-separated word names a public MusicPlayer method, invoked by reflection in
        // order. A call not allowed from the current state, such as EnterTimePressure after
        // EnterOutro, must leave the state unchanged.
        foreach (string call in calls.Split(' '))
        {
            typeof(MusicPlayer).GetMethod(call).Invoke(music, null);
        }

        Assert.Equal((state, clip), (music.GetState(), source.clip.name));
        // Runs past the current clip's length to see what follows: intros hand over to loops,
        // while Outro and Killed stop playing instead.
        Host.Run(source.clip.length + 0.1f);
        Assert.Equal((after, playing), (source.clip.name, source.isPlaying));
    }

    [Fact]
    public void LocalizedTextFollowsTheLanguage()
    {
        TestGame.Boot();
        TMP_Text label = TestGame.Find<LocalizedText>().GetComponent<TMP_Text>();
        Assert.Equal("Play", label.text);

        TestGame.Find<TextLibrary>().ChangeLanguageTo(Language.Deutsch);

        Assert.Equal("Spielen", label.text);
    }

    [Fact]
    public void TextLibraryKeepsTheFirstDuplicateAndWarnsOnAnUndefinedText()
    {
        TestGame.Boot(() => Host.SetField(Prefabs.Services.GetComponent<TextLibrary>(), "definitions", new[]
        {
            new TextLibrary.TextBlock { Type = TextType.WinText, GermanText = "Sieg", EnglishText = "Won" },
            new TextLibrary.TextBlock { Type = TextType.WinText, GermanText = "X", EnglishText = "Y" },
        }));
        TextLibrary texts = TestGame.Find<TextLibrary>();

        // The first WinText block wins and a duplicate warning is logged; Scoreboard_Skip has no
        // block, so it comes back without text and a warning is logged.
        Assert.Equal(("Won", ""), (texts.GetText(TextType.WinText), texts.GetText(TextType.Scoreboard_Skip)));
        Assert.Contains("Warning: Duplicated definition for Type: WinText", Host.Log);
        Assert.Contains("Warning: Undefined text for: Scoreboard_Skip", Host.Log);
    }

    [Fact]
    public void CurtainClosesAndOpensOnUnscaledTime()
    {
        TestGame.Boot();
        SceneTransitionEffects curtain = TestGame.Find<SceneTransitionEffects>();
        Material material = (Material)TestGame.Field(curtain, "closureMaterial");
        // With timeScale at 0 the curtain must still move, so its progress runs on unscaled time.
        Time.timeScale = 0;

        foreach (float end in new[] { 1f, 0f })
        {
            if (end == 1)
            {
                curtain.StartCloseCurtain();
            }
            else
            {
                curtain.StartOpenCurtain();
            }
            // At 0.24 s _Percent is near halfway; by 0.54 s it sits exactly at the end value and
            // IsDone is true. The loop checks closing to 1 first, then opening to 0.
            Host.Run(0.24f);
            Assert.InRange(material.GetFloat("_Percent"), 0.4f, 0.6f);
            Assert.False(curtain.IsDone());
            Host.Run(0.3f);
            Assert.Equal(end, material.GetFloat("_Percent"));
            Assert.True(curtain.IsDone());
        }
    }
}
