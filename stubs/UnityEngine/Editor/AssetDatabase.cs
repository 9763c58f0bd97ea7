// Stand-in for Unity's AssetDatabase (not the editor): the assets the host registers by path; a GUID is the asset's path.
using System.Linq;
using UnityEngine;

namespace UnityEditor
{
    /// <summary>
    /// Finds and loads the registered assets by path; FindAssets("t:Prefab", folders) gives the GameObjects under the folders.
    /// </summary>
    public static class AssetDatabase
    {
        public static string[] FindAssets(string filter, string[] searchInFolders)
        {
            return Host.assets
                .Where(a => filter != "t:Prefab" || a.Value is GameObject)
                .Where(a => searchInFolders.Any(f => a.Key.StartsWith(f.TrimEnd('/') + "/")))
                .Select(a => a.Key)
                .ToArray();
        }

        public static string GUIDToAssetPath(string guid)
        {
            return guid;
        }

        public static T LoadAssetAtPath<T>(string assetPath) where T : Object
        {
            return Host.assets.Where(a => a.Key == assetPath).Select(a => a.Value).OfType<T>().FirstOrDefault();
        }
    }
}
