/*
 * Every delay seconds, sets the x scale so the object faces the player: 1 when the player is left
 * of it, -1 otherwise. The loop runs until the object is disabled or destroyed.
 */
using System.Collections;
using UnityEngine;

public class ScaleToPlayerDirection : MonoBehaviour, IInjectableObject
{
    [SerializeField] private float delay = 0.5f;

    [Inject] public ILevelInfo InjectLevelInfo { set => levelInfo = value; }
    private ILevelInfo levelInfo;

    private void Start()
    {
        StartCoroutine(WaitRoutine());
    }

    private IEnumerator WaitRoutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(delay);
            transform.localScale = new Vector3((levelInfo.GetPlayerPosition().x < transform.position.x) ? 1 : -1, 1, 1);
        }
    }
}
