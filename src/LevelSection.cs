/*
 * Marks a level piece with start and end child transforms and reports their offsets from the
 * piece's pivot. LevelBuilder uses these offsets to chain pieces.
 */
using UnityEngine;

public class LevelSection : MonoBehaviour
{
    [SerializeField]
    private Transform startPoint;
    [SerializeField]
    private Transform endpoint;

    public Vector3 GetDisplacementFromStart() {
        if (startPoint == null) {
            Debug.LogError("No startpoint on " + name);
            return Vector3.zero;
        }
        // Returns pivot minus start, so adding it to a target point puts the start marker on that
        // point. A missing marker logs an error and yields zero, which places the pivot there
        // instead.
        return transform.position - startPoint.position;
    }

    public Vector3 GetDisplacementToEnd() {
        if (endpoint == null) {
            Debug.LogError("No endpoint on " + name);
            return Vector3.zero;
        }
        return endpoint.position - transform.position;
    }

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor. It creates both
    /// markers as children at the pivot, ready to be moved by hand.
    /// </summary>
    void Reset() {
        GameObject startPointObj = CreateObjectAndParent();
        startPointObj.name = "StartPoint";
        startPoint = startPointObj.transform;

        GameObject endPointObj = CreateObjectAndParent();
        endPointObj.name = "EndPoint";
        endpoint= endPointObj.transform;
    }

    GameObject CreateObjectAndParent() {
        return new GameObject() {
            transform = {
                parent = transform,
                localPosition = Vector3.zero
            }
        };
    }

    /// <summary>
    /// The start is drawn green and the end yellow, each with radius 1.
    /// </summary>
    void OnDrawGizmos() {
        if (startPoint != null) {
            Gizmos.color = Color.green;
            Gizmos.DrawWireSphere(startPoint.position, 1);
        }
        if (endpoint != null) {
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireSphere(endpoint.position, 1);
        }
    }
}
