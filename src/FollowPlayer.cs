/*
 * Each LateUpdate snaps this object to the player position plus a fixed offset, after that frame's
 * Update movement has happened.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour, IInjectableObject
{
    [Inject] public ILevelInfo InjectLevelInfo { set => levelInfo = value; }
    private ILevelInfo levelInfo;

    [SerializeField] private Vector3 offset;

    private void LateUpdate()
    {
        transform.position = levelInfo.GetPlayerPosition() + offset;
    }
}
