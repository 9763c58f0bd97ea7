/*
 * Boot tests: GameInstance reads GameInstanceInfo and spawns the configured instance type and its
 * services once, and each scene then gets a game mode wired to those services.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// J1 and J2: the boot through GameInstance and each scene's game mode.
/// </summary>
public class StartTests
{
    [Fact]
    public void BootSpawnsInstanceObjectsOnceAndKeepsThemAcrossLoads()
    {
        TestGame.Boot();

        Assert.IsType<CovidGameInstance>(TestGame.Instance);
        Assert.Equal("MainMenu", TestGame.Scene);
        Assert.NotNull(TestGame.Find<EmptyGameMode>());
        GameInfo services = TestGame.Find<GameInfo>();
        Assert.StartsWith("__GameInstance_", services.gameObject.name);
        // The menu handler's private gameInfo field must already be filled at boot.
        Assert.NotNull(TestGame.Field(TestGame.Find<MainManuHandler>(), "gameInfo"));

        TestGame.Find<MainManuHandler>().Play();
        Host.Step();
        Host.Step();

        Assert.Equal("Intro", TestGame.Scene);
        // Exactly one GameInfo exists after the load, and it is the same one spawned at boot.
        Assert.Same(services, Object.FindObjectsOfType<GameInfo>().Single());
        Assert.Null(TestGame.Find<MainManuHandler>());
    }

    [Fact]
    public void LevelSceneGetsItsGameModeAndTheOldModeQuits()
    {
        TestGame.Boot();
        TestGame.Load("Level1", 1);

        LevelGameMode mode = TestGame.Find<LevelGameMode>();
        Assert.NotNull(mode);
        Assert.Null(TestGame.Find<EmptyGameMode>());
        Assert.Equal(1, TestGame.Field(mode, "checkpointIndex"));
        // Loading with checkpoint 1 puts the player near x 14, compared to one decimal place.
        Assert.Equal(14, TestGame.Find<Player>().transform.position.x, 1);
        Assert.NotNull(TestGame.Field(TestGame.Find<Kid>(), "levelInfo"));
    }

    [Theory]
    [InlineData(false, "Could not find GameInstanceInfo")]
    [InlineData(true, "GameInfo is not a Subclass of GameInstance")]
    public void MissingInfoOrWrongTypeShutsDownWithoutSpawning(bool withInfo, string error)
    {
        TestGame.Fresh();
        if (withInfo)
        {
            Prefabs.Create();
            ((GameInstanceInfo)Resources.Load("Core/GameInstanceInfo")).GameInstanceTypeName = "GameInfo";
        }

        GameInstance.Initialize();
        // Both entry points run in boot order; the expected outcome is a quit request, the error
        // in the log, and no GameInfo spawned.
        GameInstance.InitializeSceneBefore();

        Assert.True(Host.QuitRequested);
        Assert.Contains(Host.Log, l => l.Contains(error));
        Assert.Null(TestGame.Find<GameInfo>());
    }
}
