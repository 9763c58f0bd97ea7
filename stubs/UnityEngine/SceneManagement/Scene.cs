// Stand-in for Unity's Scene (not the engine): a handle on a loaded scene.
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A loaded scene.
    /// </summary>
    public struct Scene
    {
        private readonly SceneData data;

        internal Scene(SceneData data)
        {
            this.data = data;
        }

        public string name => data?.name;

        public GameObject[] GetRootGameObjects() => data == null ? new GameObject[0] : data.roots.ToArray();
    }
}
