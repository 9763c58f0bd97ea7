/*
 * Builds a flat test level with one or more world blocks and drives the player with jump and
 * horizontal inputs. It checks that a spawner block above the start releases a single item and
 * turns to its used animation, that a teleporter moves the player, and that a scene-loading block
 * reacts only to a hit from below.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// J21: blocks the player bumps from below.
/// </summary>
public class BlockTests
{
    /// <summary>
    /// Boot takes the scene builder, a floor plus the test's own pieces, and Load then opens it
    /// under the name Test.
    /// </summary>
    private static void Level(Action build)
    {
        TestGame.Boot(() => TestLevel.Scene(() =>
        {
            Scenes.Place(Prefabs.Floor, 20);
            build();
        }));
        TestGame.Load("Test");
    }

    /// <summary>
    /// Holds jump for 0.6 s and releases it for 0.6 s, so the player rises, bumps what is above and
    /// lands before the next input.
    /// </summary>
    private static void Jump()
    {
        Host.SetButton("Jump", true);
        Host.Run(0.6f);
        Host.SetButton("Jump", false);
        Host.Run(0.6f);
    }

    [Fact]
    public void SpawnerBlockSpawnsItsItemOnceSlidesItUpAndShowsItUsed()
    {
        Level(() => Scenes.Place(WorldPrefabs.SpawnerBlock, 0, 2.5f));

        // 0.4 s into the first jump the item exists and is between y 2.5 and 3.4, still sliding up
        // out of the block.
        Host.SetButton("Jump", true);
        Host.Run(0.4f);
        PlayerStateChangerItem item = TestGame.Find<PlayerStateChangerItem>();
        Assert.InRange(item.transform.position.y, 2.5f, 3.4f);
        Host.SetButton("Jump", false);
        Host.Run(0.8f);
        // The second bump must not spawn again: Single fails on two items, and the first item has
        // come to rest at y 3.5.
        Jump();

        Assert.Equal(new Vector3(0, 3.5f, 0), UnityEngine.Object.FindObjectsOfType<PlayerStateChangerItem>().Single().transform.position);
        Assert.Equal("BlockUsed", TestGame.Find<SpawnerBlock>().GetComponent<SpriteAnimator>().Animation.SpriteAnimation.name);
    }

    [Fact]
    public void TeleporterMovesThePlayerAndLoadBlockLoadsTheNextSceneButNotFromTheSide()
    {
        Level(() =>
        {
            // Walking left, the player meets this low block from the side and must stop at x -1.1
            // under the teleporter without leaving the Test scene.
            Scenes.Place(WorldPrefabs.LoadSceneBlock, -2, 0.5f);
            Scenes.Place(WorldPrefabs.TeleporterBlock, -1.1f, 2.5f);
            // The teleporter sends the player to x -7.1, under this block, and a jump into it from
            // below loads Outro.
            Scenes.Place(WorldPrefabs.LoadSceneBlock, -7.1f, 2.5f);
        });
        Player player = TestGame.Find<Player>();

        Host.SetAxis("Horizontal", -1);
        Host.Run(1);
        Host.SetAxis("Horizontal", 0);
        Assert.Equal(-1.1f, player.transform.position.x, 1);
        Assert.Equal("Test", TestGame.Scene);
        Jump();
        Assert.Equal(-7.1f, player.transform.position.x, 1);
        Jump();

        Assert.Equal("Outro", TestGame.Scene);
    }
}
