/*
 * A pot that starts falling when a player enters its trigger and breaks on the next trigger
 * contact. While enabled, Update adds speedPerSec to its velocity over each second and moves it by
 * that velocity. Once breaking, it stops moving and destroys itself when the break animation is
 * done.
 */
using UnityEngine;

public class FallingFlowerpot : MonoBehaviour, IInjectableObject
{
    [SerializeField] private Vector3 startSpeed;
    [SerializeField] private Vector3 speedPerSec;
    [SerializeField] private SpriteAnimation breakingAnim;

    private SpriteAnimator animator;
    private Vector3 speed = Vector3.zero;
    private bool potEnabled = false;
    private bool breaking = false;

    private ISoundLibrary soundLibrary;

    [Inject] public ISoundLibrary InjectSoundLibrary { set { soundLibrary = value; } }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // After the pot is enabled, a collider of any kind breaks it, not only the player.
        if (potEnabled)
        {
            animator.Play(breakingAnim, true);
            breaking = true;
            soundLibrary.Play(PlayableSounds.FlowerPotBreak);
        }
        else if (collision.GetComponent<IPlayer>() != null)
        {
            // The animator is fetched only here; breaking can only be set after this branch has
            // run, so Update's animator check relies on it.
            animator = gameObject.GetComponent<SpriteAnimator>();
            potEnabled = true;
            gameObject.layer = 15; //set layer to platform (gotta love some more magic numbers)
            speed = startSpeed;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        if (potEnabled)
        {
            speed += speedPerSec * Time.deltaTime;
            transform.position += speed*Time.deltaTime;
        }
        if (breaking)
        {
            potEnabled = false;

            if(animator.IsDone())
                Destroy(gameObject);
        }
    }
}
