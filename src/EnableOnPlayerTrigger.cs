/*
 * Shows an object while a collider with an IPlayer component is inside this trigger, and hides it
 * when such a collider leaves.
 */
using UnityEngine;

public class EnableOnPlayerTrigger : MonoBehaviour
{
    [SerializeField] private GameObject toEnable;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<IPlayer>() != null)
        {
            toEnable.SetActive(true);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.GetComponent<IPlayer>() != null)
        {
            toEnable.SetActive(false);
        }
    }
}
