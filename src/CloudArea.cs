/*
 * Defines a horizontal strip, taken from its box collider's x extent at Start, in which child
 * clouds drift. Clouds read their speed and direction from it, and when one leaves the strip it
 * supplies the edge to wrap back to.
 */
using UnityEngine;

public class CloudArea : MonoBehaviour
{
    [SerializeField] private float speed = 1f;
    [SerializeField] private Vector3 direction = Vector3.right;
    /// <summary>
    /// x holds the left edge and y the right edge.
    /// </summary>
    private Vector2 bounds;
    void Start()
    {
        BoxCollider2D col = GetComponent<BoxCollider2D>();
        if(col!=null)
        {
            bounds = new Vector2(col.bounds.min.x, col.bounds.max.x);
            Destroy(col); //destroying the surrounding collider since it has no use
        }
    }

    internal float GetCloudSpeed()
    {
        return speed;
    }

    internal Vector3 GetCloudDirection()
    {
        return direction;
    }

    internal bool Contains(CloudBehaviour cloud)
    {
        return cloud.transform.position.x < bounds.y && cloud.transform.position.x > bounds.x;
    }

    internal Vector3 ResetX(CloudBehaviour cloud)
    {
        // Example with bounds (-10, 10): a cloud at x -12 moves to x 10, and a cloud at x 12 moves
        // to x -10; y and z are kept.
        return cloud.transform.position.x < bounds.x ? new Vector3(bounds.y, cloud.transform.position.y, cloud.transform.position.z) : new Vector3(bounds.x, cloud.transform.position.y, cloud.transform.position.z);
    }
}
