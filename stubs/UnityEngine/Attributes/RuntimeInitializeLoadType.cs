// Stand-in for Unity's RuntimeInitializeLoadType (not the engine): when a start-up method runs.
namespace UnityEngine
{
    /// <summary>
    /// The boot phase in which a [RuntimeInitializeOnLoadMethod] method is called.
    /// </summary>
    public enum RuntimeInitializeLoadType
    {
        AfterSceneLoad = 0,
        BeforeSceneLoad = 1,
        BeforeSplashScreen = 3
    }
}
