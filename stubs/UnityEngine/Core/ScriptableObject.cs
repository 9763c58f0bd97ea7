// Stand-in for Unity's ScriptableObject (not the engine): a data asset.
namespace UnityEngine
{
    /// <summary>
    /// A data asset outside any scene.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)System.Activator.CreateInstance(typeof(T), true);
        }
    }
}
