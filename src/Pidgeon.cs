/*
 * A pigeon that idles until a player touches its trigger, then flies off and removes itself. Its
 * idle animation starts after a random delay between 0 and 1 second. On contact it picks a target
 * 20 units higher, shifted sideways by a random offset, and Update moves it there at flySpeed.
 * Once it reaches that height, it is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pidgeon : MonoBehaviour
{
    [SerializeField] private SpriteAnimation idleAnim;
    [SerializeField] private SpriteAnimation flyAnim;
    [SerializeField] private float flySpeed;
    [SerializeField] private Vector2 xOffsetRange;

    private SpriteAnimator spriteAnimator;
    private bool flying = false;
    private Vector3 targetFlyPos;


    private void Awake()
    {
        spriteAnimator = GetComponent<SpriteAnimator>();
    }

    void Start()
    {
        StartCoroutine(RandomDelay());   
    }

    // Update is called once per frame
    void Update()
    {
        if(flying)
        {
            // MoveTowards lands exactly on the target, so on a later frame this check fails and
            // the bird is destroyed.
            if (transform.position.y < targetFlyPos.y)
            {
                transform.position = Vector3.MoveTowards(transform.position, targetFlyPos, flySpeed * Time.deltaTime);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.GetComponent<IPlayer>() != null)
        {
            CalculateFlyPos();
            spriteAnimator.Play(flyAnim, true);
            flying = true;
        }
    }

    IEnumerator RandomDelay()
    {
        float delay = Random.Range(0f,1f);
        yield return new WaitForSeconds(delay);
        spriteAnimator.Play(idleAnim, true);
    }

    private void CalculateFlyPos()
    {
        // xOffsetRange.x and .y are the minimum and maximum sideways offset; for example, a range
        // of (-3, 3) from x 0 targets an x between -3 and 3.
        float randX = Random.Range(xOffsetRange.x, xOffsetRange.y);
        float y = 20f;
        // z is forced to 0, whatever the bird's own depth.
        targetFlyPos = new Vector3(transform.position.x + randX, transform.position.y + y, 0);
    }
}
