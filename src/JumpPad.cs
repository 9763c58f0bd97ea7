/*
 * Sets the jump multiplier of any JumpingComponent entering the trigger and resets it to 1 on
 * exit. Overlapping pads are not counted, so leaving any one of them restores 1.
 */
using UnityEngine;

public class JumpPad : MonoBehaviour
{
    [SerializeField] private float multiplyer = 1;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        JumpingComponent jc = collision.gameObject.GetComponent<JumpingComponent>();
        if (jc != null)
        {
            jc.SetJumpMultiplyer(multiplyer);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        JumpingComponent jc = collision.gameObject.GetComponent<JumpingComponent>();
        if (jc != null)
        {
            jc.SetJumpMultiplyer(1);
        }
    }

}
