/*
 * Feeds the level camera a minimum height read from a polyline made of this object's children,
 * which need to be ordered by ascending x. Each LateUpdate finds the segment under the player's x
 * and interpolates its y, and OnDrawGizmos draws the same polyline in the editor.
 */
using UnityEngine;

public class CameraMinDefiner : MonoBehaviour, IInjectableObject
{
    [Inject] public ILevelInfo InjectLevelInfo { set => levelInfo = value; }
    private ILevelInfo levelInfo;

    private void Start()
    {

    }

    private void LateUpdate()
    {
        if (GetMinimum(out float minimum))
        {
            levelInfo.GetCamera().SetGlobalMinimum(minimum);
        }
    }

    /// <summary>
    /// Returns false, leaving height 0, when the player is left of the first child or at or right
    /// of the last. Example: children at (0,2) and (10,6) with the player at x 5 give lerp 0.5 and
    /// height 4.
    /// </summary>
    private bool GetMinimum(out float height)
    {
        float playerPos = levelInfo.GetPlayerPosition().x;
        height = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Vector3 pos = transform.GetChild(i).position;
            if (playerPos < pos.x)
            {
                if(i == 0)
                {
                    return false;
                } else
                {
                    Vector3 prev = transform.GetChild(i - 1).position;
                    float lerp = (playerPos - prev.x) / (pos.x - prev.x);
                    height = prev.y + (pos.y - prev.y) * lerp;
                    return true;
                }
            }
        }

        return false;
    }

    private void OnDrawGizmos()
    {
        for(int i = 0; i < transform.childCount - 1; i++)
        {
            Gizmos.DrawLine(transform.GetChild(i).position, transform.GetChild(i + 1).position);
        }
    }
}
