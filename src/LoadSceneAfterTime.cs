/*
 * Waits DelaybeforeLoading seconds of scaled frame time, ten by default, and then asks the
 * injected game instance to load SceneToLoad.
 */
using UnityEngine;

public class LoadSceneAfterTime : MonoBehaviour, IInjectableObject
{
    public float DelaybeforeLoading= 10;
    private IGameInstance gameinstance;

    public string SceneToLoad;
    private float timeElapsed;
    [Inject] public IGameInstance InjectGameinstance { set { gameinstance = value; } }

    // Update is called once per frame
    void Update()
    {
        timeElapsed += Time.deltaTime;
        if(timeElapsed> DelaybeforeLoading)
        {
            gameinstance.LoadScene(SceneToLoad);

        }
    }
}
