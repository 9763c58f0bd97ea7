// Stand-in for Unity's LoadSceneMode (not the engine).
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Single replaces the loaded scene.
    /// </summary>
    public enum LoadSceneMode
    {
        Single,
        Additive
    }
}
