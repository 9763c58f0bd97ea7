/*
 * Runs a "+N" UI popup: SetUp writes the text and starts a flight that waits 0.4 s and moves
 * toward targetPos by flySpeed units per frame. On arrival it adds the time to the game info and
 * destroys the object 0.1 s later. Nothing happens until SetUp is called.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class TimeAddPopUp : MonoBehaviour, IInjectableObject
{
    [SerializeField] private float flySpeed = 5;

    private RectTransform myTransform;
    [Inject] public IGameInfo InjectGameInfo { set => gameInfo = value; }
    private IGameInfo gameInfo;

    public void SetUp(Vector3 targetPos, float timeToAdd)
    {
        myTransform = gameObject.GetComponent<RectTransform>();
        gameObject.GetComponent<TextMeshProUGUI>().text = "+" + timeToAdd.ToString();

        StartCoroutine(FlyToPos(targetPos, timeToAdd));
    }

    private IEnumerator FlyToPos(Vector3 targetPos, float timeToAdd)
    {
        yield return new WaitForSeconds(0.4f);

        // Ends because MoveTowards returns the exact target once it is within flySpeed.
        while(myTransform.position != targetPos)
        {
            myTransform.position = Vector3.MoveTowards(myTransform.position, targetPos, flySpeed);
            yield return new WaitForEndOfFrame();
        }

        gameInfo.AddTime(timeToAdd);

        yield return new WaitForSeconds(0.1f);
        Destroy(gameObject);
    }
}
