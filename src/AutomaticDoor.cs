/*
 * Swaps the door between its open and close sprite animations as any collider enters or leaves its
 * trigger.
 */
using UnityEngine;

public class AutomaticDoor : MonoBehaviour
{
    [SerializeField] private SpriteAnimator spriteAnim;
    [SerializeField] private SpriteAnimation doorOpenAnim;
    [SerializeField] private SpriteAnimation doorCloseAnim;

    /// <summary>
    /// Tracks which animation last played, so a second collider entering does not restart the open
    /// animation.
    /// </summary>
    private bool doorOpen = false;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(!doorOpen)
        {
            spriteAnim.Play(doorOpenAnim, true);
            doorOpen = true;
        } 
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if(doorOpen)
        {
            spriteAnim.Play(doorCloseAnim, true);
            doorOpen = false;
        } 
    }
}
