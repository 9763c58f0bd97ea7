/*
 * Moves a cloud each frame by the speed and direction copied from its parent area, and once a
 * second wraps it to the opposite edge when it drifts out.
 */
using UnityEngine;

public class CloudBehaviour : MonoBehaviour
{
    private float speed = 1f;
    private Vector3 direction = Vector3.right;
    private CloudArea area;

    // Start is called before the first frame update
    void Start()
    {
        area = GetComponentInParent<CloudArea>();
        GetComponent<SpriteRenderer>().sortingOrder = Random.Range(-99,99); //randomizing sortingOrder to increase randomness
        if (area!=null)
        {
            // SlowUpdate is scheduled only when an area was found, since it reads the area without
            // a null check.
            InvokeRepeating("SlowUpdate",1f,1f);
            speed = area.GetCloudSpeed();
            direction = area.GetCloudDirection();
        }
    }

    void Update()
    {
        transform.Translate(direction * speed * Time.deltaTime);
    }

    void SlowUpdate()
    {
        if (!area.Contains(this))
        {
            transform.position = area.ResetX(this);
        }
    }
}
