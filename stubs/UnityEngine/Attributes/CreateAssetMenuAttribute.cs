// Stand-in for Unity's CreateAssetMenuAttribute (not the engine): an editor menu entry, no behaviour.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Lists a ScriptableObject type in the editor's create-asset menu.
    /// </summary>
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }
}
