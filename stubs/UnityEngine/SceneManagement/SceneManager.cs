// Stand-in for Unity's SceneManager (not the engine): loads the host's build scenes at the end of the frame.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// The loaded scene and scene loading.
    /// </summary>
    public static class SceneManager
    {
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static int sceneCount => SceneData.Active == null ? 0 : 1;

        public static int sceneCountInBuildSettings => Host.buildScenes.Count;

        public static Scene GetActiveScene() => new Scene(SceneData.Active);

        public static Scene GetSceneAt(int index) => new Scene(SceneData.Active);

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            int index = Host.buildScenes.FindIndex(s => System.IO.Path.GetFileNameWithoutExtension(s.Key) == sceneName);
            if (index < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Host.pendingScene = index;
        }

        /// <summary>
        /// Replaces the active scene: old objects destroyed (DontDestroyOnLoad ones stay), the builder run, then the change raised.
        /// </summary>
        internal static void Load(int index)
        {
            Scene old = GetActiveScene();
            if (SceneData.Active != null)
            {
                foreach (GameObject go in SceneData.Active.roots.ToArray())
                {
                    go.DestroyNow();
                }
            }
            SceneData.Active = new SceneData(Host.buildScenes[index].Key);
            Host.buildScenes[index].Value();
            activeSceneChanged?.Invoke(old, GetActiveScene());
        }

        internal static void Reset()
        {
            activeSceneChanged = null;
        }
    }
}
