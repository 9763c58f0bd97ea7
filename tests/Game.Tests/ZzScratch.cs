using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ZzScratch
{
    private readonly ITestOutputHelper o;
    public ZzScratch(ITestOutputHelper o) { this.o = o; }
    static string F(Vector3 v) => $"({v.x:0.00},{v.y:0.00})";
    [Fact]
    public void Run()
    {
        TestGame.Boot(() => { WorldPrefabs.Create(); Host.Scene("Assets/Scenes/Boss.unity", () => {
            Scenes.Place(Prefabs.Floor, 20); Scenes.Place(WorldPrefabs.JumpPad, 0);
            Scenes.Place(WorldPrefabs.Bouncer, -3); Scenes.Place(WorldPrefabs.ShowZone, 2); }); });
        TestGame.Find<GameInfo>().SetPlayerState(PlayerState.Facemask);
        TestGame.Load("Boss");
        var p = TestGame.Find<Player>();
        for (int i = 0; i < 150; i++) {
            Host.SetAxis("Horizontal", i < 40 ? -1 : 1);
            Host.Step(); o.WriteLine(i + " p " + F(p.transform.position) + " v " + F(p.GetRigidbody().velocity) + " " + p.GetStateMachine().CurrentState.Name + " " + TestGame.Find<EnableOnPlayerTrigger>().transform.GetChild(0).gameObject.activeSelf); }
    }
}
