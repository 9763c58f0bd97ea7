// Stand-in engine internals (not the engine): a loaded scene and its root objects.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A loaded scene's name and root objects.
    /// </summary>
    internal sealed class SceneData
    {
        internal static SceneData Active;
        internal static SceneData DontDestroy;

        internal readonly string name;
        internal readonly List<GameObject> roots = new List<GameObject>();

        internal SceneData(string path)
        {
            name = System.IO.Path.GetFileNameWithoutExtension(path);
        }
    }
}
