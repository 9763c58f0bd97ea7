/*
 * Collectible object told when a PickupComponent takes it, and reporting its kind as a
 * PickupObject.
 */
using UnityEngine;

public enum PickupObject
{
    Foodcan, 
    ToiletPaper,
    Mask,
    ABC,
    None
}

public interface IPickupable
{
    void NotifyPickup(PickupComponent picker);
    PickupObject GetPickupObject();
    Transform GetTransform();
}
