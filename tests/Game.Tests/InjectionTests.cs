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
        credits.transform.SetParent(menu.transform);
        credits.SetActive(false);
        GameOverHandler handler = credits.AddComponent<GameOverHandler>();

        var injector = new DependencyInjector();
        injector.AddDefinition(typeof(IGameInfo), gameInfo);
        injector.TryInjectGameObject(menu);

        Assert.Same(gameInfo, TestGame.Field(handler, "gameInfo"));
    }
}
