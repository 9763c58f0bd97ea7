// Stand-in for Unity's Resources (not the engine): the assets the host registers by path.
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Loads registered assets by path; a folder path gives the assets under it, "" gives all.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Host.assets.FirstOrDefault(a => a.Key == path).Value;
        }

        public static Object[] LoadAll(string path)
        {
            return LoadAll<Object>(path);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = path == "" || path.EndsWith("/") ? path : path + "/";
            return Host.assets.Where(a => a.Key.StartsWith(folder)).Select(a => a.Value).OfType<T>().ToArray();
        }
    }
}
