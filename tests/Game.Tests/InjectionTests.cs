/*
 * Builds hierarchies by hand after Host.Reset and registers GameInfo with a DependencyInjector. It
 * then reads the private gameInfo field of a GameOverHandler to see what was injected. The second
 * test also checks the log lines the injector writes for a refused type, an override and a type
 * with no definition.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// J3: the dependency injector fills [Inject] properties through a hierarchy.
/// </summary>
public class InjectionTests
{
    [Fact]
    public void FillsInjectPropertiesOfInactiveChildrenToo()
    {
        Host.Reset();
        GameInfo gameInfo = new GameObject("Services").AddComponent<GameInfo>();
        var menu = new GameObject("Menu");
        var credits = new GameObject("Credits");
        credits.transform.parent = menu.transform;
        // The child is deactivated before the handler is added, so injecting from the active
        // parent has to reach inactive children.
        credits.SetActive(false);
        GameOverHandler handler = credits.AddComponent<GameOverHandler>();

        var injector = new DependencyInjector();
        injector.AddDefinition(typeof(IGameInfo), gameInfo);
        injector.TryInjectGameObject(menu);

        Assert.Same(gameInfo, TestGame.Field(handler, "gameInfo"));
    }

    [Fact]
    public void RefusesNonInjectableTypesAndLetsALaterDefinitionOverride()
    {
        Host.Reset();
        GameInfo first = new GameObject("First").AddComponent<GameInfo>();
        GameInfo second = new GameObject("Second").AddComponent<GameInfo>();
        GameOverHandler handler = new GameObject("GameOver").AddComponent<GameOverHandler>();

        var injector = new DependencyInjector();
        // The concrete GameInfo type is refused. The generic IGameInfo definition, added after the
        // typeof one, replaces it, so second is the one injected.
        injector.AddDefinition(typeof(GameInfo), first);
        injector.AddDefinition(typeof(IGameInfo), first);
        injector.AddDefinition<IGameInfo>(second);
        injector.TryInjectGameObject(handler.gameObject);

        Assert.Same(second, TestGame.Field(handler, "gameInfo"));
        Assert.Contains("Error: DependencyInjector: Cannot add definition for non-Injectable type", Host.Log);
        Assert.Contains("DependencyInjector: Overriding IGameInfo", Host.Log);
        // GameOverHandler also asks for IMusicPlayer, which has no definition here, so this error
        // is logged.
        Assert.Contains("Error: Injection failed, non defined type IMusicPlayer", Host.Log);
    }
}
