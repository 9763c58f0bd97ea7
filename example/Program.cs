/*
 * Main runs setup in a fixed order: reset, assets, scenes, then boot, so the game finds what it
 * loads. It then drives frames itself with Host.Step. It presses Play in the menu and steps until
 * Level1 is active. Next it plays 300 level frames holding right and jumping once near a kid,
 * printing a status line every 25 frames. Find returns the first live object of a type or null,
 * and the level loop looks up the player and kid afresh each frame, checking them for null.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part: registers the assets and scenes, boots the game, presses Play and plays
/// the level for a few seconds with scripted input, printing what the game's objects report.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Reset();
        Prefabs.Create();
        Scenes.Register();
        Host.Boot(typeof(GameInstance).Assembly);
        // Running half a second lets the start scene load before the menu handler is searched for.
        Host.Run(0.5f);
        Console.WriteLine("== Scene: " + SceneManager.GetActiveScene().name);

        // If no MainManuHandler exists yet, Find returns null and this call throws.
        Find<MainManuHandler>().Play();
        while (SceneManager.GetActiveScene().name != "Level1")
        {
            // Space is held only on frames where frameCount is a multiple of 40 while in Intro,
            // giving single-frame presses that step through the slides. The loop has no frame
            // limit.
            Host.SetKey(KeyCode.Space, SceneManager.GetActiveScene().name == "Intro" && Time.frameCount % 40 == 0);
            Host.Step();
        }
        Host.SetKey(KeyCode.Space, false);
        Console.WriteLine("== Scene: " + SceneManager.GetActiveScene().name);

        IGameInfo gameInfo = Find<GameInfo>();
        // The horizontal axis stays at 1 for the whole level run, so the player keeps moving
        // right.
        Host.SetAxis("Horizontal", 1);
        bool jumped = false;
        for (int frame = 1; frame <= 300; frame++)
        {
            Player player = Find<Player>();
            Kid kid = Find<Kid>();
            // The test is on the signed gap. It also holds when the kid is behind the player,
            // since the gap is then negative. jumped latches after the first true, so Jump is
            // pressed for exactly one frame.
            bool jump = !jumped && player != null && kid != null && kid.transform.position.x - player.transform.position.x < 4.1f;
            jumped |= jump;
            Host.SetButton("Jump", jump);
            Host.Step();
            // With 300 frames this prints 12 status lines, at frames 25, 50 and so on up to 300.
            if (frame % 25 == 0 && player != null)
            {
                Console.WriteLine($"== t={Time.time:0.00} x={player.transform.position.x:0.0} y={player.transform.position.y:0.0} " +
                    $"state={player.GetStateMachine().CurrentState.Name} form={player.GetPlayerState()} score={gameInfo.GetScore()} " +
                    $"lives={gameInfo.GetLives()} timeLeft={gameInfo.GetTimeLeft():0.0}");
            }
        }
    }

    private static T Find<T>() where T : UnityEngine.Object
    {
        // FirstOrDefault gives null when no object of that type exists.
        return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault();
    }
}
