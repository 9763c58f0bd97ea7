// Stand-in for Unity's SceneUtility (not the engine).
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Build scene paths.
    /// </summary>
    public static class SceneUtility
    {
        public static string GetScenePathByBuildIndex(int buildIndex) => Host.buildScenes[buildIndex].Key;
    }
}
