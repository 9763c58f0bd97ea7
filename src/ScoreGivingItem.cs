/*
 * Item that spawns a pickup effect and adds score before the standard Item pickup runs.
 */
using UnityEngine;

public class ScoreGivingItem : Item, IInjectableObject
{
    [SerializeField] private int scoreAmount = default;
    [SerializeField] private SpawnableObjects effectOnDestroy = default;

    private ILevelInfo levelInfo;
    [Inject]
    public ILevelInfo InjectInfo { set { levelInfo = value; } }

    private IUtilityFactory utilityFactory;
    [Inject]
    public IUtilityFactory InjectUtilityFactory { set { utilityFactory = value; } }

    public override void NotifyPickup(PickupComponent picker)
    {
        // The effect uses the item's position before base reparents it onto the picker.
        utilityFactory.SpawnAt(effectOnDestroy, this.gameObject.transform.position);

        // A zero or negative scoreAmount gives no score.
        if (scoreAmount > 0)
        {
            levelInfo.AddScore(scoreAmount, this.transform.position);
        }
        
        base.NotifyPickup(picker);
    }
}
