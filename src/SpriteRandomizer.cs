/*
 * Once, at Start, gives the object's SpriteRenderer a random sprite from the list when at least
 * one is given, then removes this component.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteRandomizer : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;

    [SerializeField] private List<Sprite> sprites;

    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        if(spriteRenderer != null && sprites != null && sprites.Count >= 1)
        {
            spriteRenderer.sprite = sprites[Random.Range(0, sprites.Count)];
        }

        Destroy(this);
    }
}
