/*
 * Score item that also grants one life before the usual score, effect and pickup handling run.
 */
using UnityEngine;

public class OneUpItem : ScoreGivingItem, IInjectableObject
{
    private IGameInfo gameInfo;
    [Inject]
    public IGameInfo InjectGameInfo { set { gameInfo = value; } }

    public override void NotifyPickup(PickupComponent picker)
    {
        gameInfo.AddLife();
        base.NotifyPickup(picker);
    }
}
