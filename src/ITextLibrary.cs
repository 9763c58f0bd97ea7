/*
 * Injectable localisation service that maps TextType keys to strings in the current language and
 * notifies subscribers when the language changes, so displayed text can be refreshed.
 */
using System;
using UnityEngine;

/// <summary>
/// Deutsch is listed first, so it is the default value of an unassigned Language.
/// </summary>
public enum Language
{
    Deutsch,
    English,
}

public enum TextType
{
    /// <summary>
    /// None is the zero value, so it is the default of an unassigned TextType field.
    /// </summary>
    None,
    MainMenu_Play,
    MainMenu_Options,
    IntroContinue,
    //Story Slides
    IntroSlide1,
    IntroSlide2,
    IntroSlide3,
    IntroSlide4Headline,
    IntroSlide4Text,
    //PauseMenu
    PauseMenu_Resume,
    PauseMenu_Quit,
    PauseMenu_Paused,
    //Gameover Menu
    GameOver_Replay,
    //Boss Intro
    BossIntro_Headline,
    BossIntro_Name,
    //Outro Slides
    OutroSlide1,
    OutroSlide2,
    //Scoreboard Slides
    Scoreboard_Skip,
    Scoreboard_Submit,
    Scoreboard_ReturnToMenu,
    Scoreboard_Scoreboard,
    Scoreboard_Loading,

    WinText,
    //MainMenu
    MainMenu_Credits
}

[Injectable]
public interface ITextLibrary
{
    void ChangeLanguageTo(Language l);
    string GetText(TextType t);

    void SubscribeToLanguageChange(Action action);
    void UnsubscribeFromLanguageChange(Action action);

    Language GetLanguage();
}
