/*
 * Base for game objects: it caches the SpriteAnimator and Rigidbody2D in Awake, raises Destroyed
 * when removed except during a scene change, and offers helpers to switch collision layer and
 * mirror facing.
 */
using System;
using UnityEngine;

public class Entity : MonoBehaviour
{
    protected SpriteAnimator spriteAnimator = default;
    protected Rigidbody2D rigidbody = default;

    public SpriteAnimator SpriteAnimator => spriteAnimator;
    public Rigidbody2D Rigidbody => rigidbody;

    public event Action Destroyed = default;

    protected virtual void Awake()
    {
        // Overrides of Awake must call base, or both references stay null.
        spriteAnimator = GetComponent<SpriteAnimator>();
        rigidbody = GetComponent<Rigidbody2D>();
    }

    protected virtual void OnDestroy()
    {
        if (GameInstance.IsChangingScene == false)
        {
            Destroyed?.Invoke();
        }
    }

    protected void MakeNonColliding()
    {
        gameObject.layer = 9;
    }

    protected virtual void TurnTowards(bool right)
    {
        // Facing is mirrored by flipping the x scale, which also flips any children.
        if(right == true)
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }
    }

}
