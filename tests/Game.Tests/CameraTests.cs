/*
 * Builds a test level with a floor at a chosen height, a camera target at x 8, a camera minimum
 * and a follower. It then moves the player and checks the camera: it follows sideways but keeps
 * ground height during a jump, settles on the target, shakes by turning briefly, holds its x when
 * the player turns, and stays at or above the minimum.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// J24: the level camera following the player, its bounds, cutscenes and shake.
/// </summary>
public class CameraTests
{
    private static (Transform player, Transform camera) Level(float floorY)
    {
        TestGame.Boot(() => TestLevel.Scene(() =>
        {
            Scenes.Place(Prefabs.Floor, 20, floorY);
            Scenes.Place(WorldPrefabs.CameraTarget, 8, floorY);
            Scenes.Place(WorldPrefabs.CameraMin);
            Scenes.Place(WorldPrefabs.Follower);
        }));
        TestGame.Load("Test");
        return (TestGame.Find<Player>().transform, TestGame.Find<CameraBehaviour>().transform);
    }

    [Fact]
    public void FollowsThePlayerAtGroundHeightThenMovesToTheCutsceneTargetAndShakes()
    {
        var (player, camera) = Level(0);

        Host.SetAxis("Horizontal", 1);
        Host.Run(0.2f);
        // After 0.2 s of walking the camera has not moved yet.
        Assert.Equal(0, camera.position.x);
        Host.SetButton("Jump", true);
        Host.Run(0.4f);
        Assert.True(player.position.y > 1.5f);
        // The player is above 1.5 while the camera stays within 0.1 of 0, so a jump does not move
        // the camera up.
        Assert.InRange(camera.position.y, -0.1f, 0.1f);
        Assert.InRange(player.position.x - camera.position.x, 1, 2);
        Host.Run(1.5f);
        // Once the player reaches the target at x 8, the camera sits exactly at (11, 4, -10).
        Assert.Equal(new Vector3(11, 4, -10), camera.position);
        Assert.Equal(player.position + new Vector3(0, 2), TestGame.Find<FollowPlayer>().transform.position);

        TestGame.Find<CameraBehaviour>().StartShake(0.2f, 10);
        Host.Step();
        // A shake shows as a non-zero local rotation; 0.3 s later, past its 0.2 s length, the
        // rotation is back to zero.
        Assert.NotEqual(Vector3.zero, camera.localEulerAngles);
        Host.Run(0.3f);
        Assert.Equal(Vector3.zero, camera.localEulerAngles);
    }

    [Fact]
    public void SwitchesSideOnlyPastTheTransitionAndKeepsAboveTheDefinersMinimum()
    {
        var (player, camera) = Level(-6);

        Host.SetAxis("Horizontal", 1);
        Host.Run(1);
        Assert.Equal(-6, player.position.y, 1);
        // With the floor and the player at -6, the camera is held at y -4.2 and does not follow
        // down.
        Assert.Equal(-9.2f + 5, camera.position.y, 1);
        Host.SetAxis("Horizontal", -1);
        Host.Step();
        float held = camera.position.x;
        Host.Run(0.7f);
        // Just after the player turns, the camera keeps its x for 0.7 s.
        Assert.Equal(held, camera.position.x);
        Host.Run(1.5f);

        // After 1.5 s more it has moved left, to lie between the player and 0.
        Assert.InRange(camera.position.x, player.position.x, 0);
    }
}
