/*
 * Tells the level camera to enter a cutscene aimed at targetPos whenever a player collider enters
 * the trigger, on every entry, not just the first.
 */
using UnityEngine;

public class CutsceneTrigger : MonoBehaviour, IInjectableObject
{
    [Inject] public ILevelInfo InjectLevelInfo { set => levelInfo = value; }
    [SerializeField] private Transform targetPos;

    private ILevelInfo levelInfo;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.GetComponent<IPlayer>() != null)
        {
            levelInfo.GetCamera().EnterCutscene(targetPos);
        }
    }
}
