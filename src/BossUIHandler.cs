/*
 * Mirrors a boss's health as a row of child icons under a layout group. It starts from the boss's
 * maximum health and reacts to the boss's health-changed and death events. On damage it swaps one
 * icon to the lost-health sprite; on healing it rebuilds the icons. The execution order of 1000
 * runs Start after scripts with a lower order, such as a default-order boss.
 */
using UnityEngine;
using UnityEngine.UI;

[DefaultExecutionOrder(1000)]
public class BossUIHandler : MonoBehaviour
{
    [SerializeField] private Boss boss;
    [SerializeField] private GameObject bossHealthPartS1;
    [SerializeField] private GameObject bossHealthPartS2;
    [SerializeField] private Sprite lostHealthSprite;

    [SerializeField] private GameObject layoutGroup;
    private int currentBH;

    private void Start()
    {
        currentBH = boss.GetMaxHealth();
        boss.SubscribeToHealthChanged(OnHealthChanged);
        boss.SubscribeToOnDeath(OnDeath);
    }

    private void OnDeath()
    {
        Destroy(gameObject);
    }

    private void OnHealthChanged()
    {
        int health = boss.GetHealth();
        if (health > currentBH)//healed
        {
            // Leaves the first and last child in place and destroys every child between them.
            for (int i = 1; i < layoutGroup.transform.childCount - 1; i++) //reset all hp
            {
                Destroy(layoutGroup.transform.GetChild(i).gameObject);
            }

            for (int i = 0; i < health; i++)
            {
                Instantiate(bossHealthPartS2, layoutGroup.transform);
                if (i == health - 1)
                {
                    Debug.Log("moving "+ layoutGroup.transform.GetChild(1).gameObject.name);
                    layoutGroup.transform.GetChild(4).SetAsLastSibling();
                }
            }
        }

        if (health < currentBH) //lost hp
        {
            // The child index equals the old health, so icons count from child 1: dropping from 5
            // to 4 changes child 5.
            layoutGroup.transform.GetChild(currentBH).gameObject.GetComponent<Image>().sprite = lostHealthSprite;
        }

        // Stored so the next event can tell a heal from a loss by comparing against it.
        currentBH = health;
    }
}
