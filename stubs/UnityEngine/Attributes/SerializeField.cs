// Stand-in for Unity's SerializeField (not the engine): marks a private field as serialized.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Marks a non-public field that Unity serializes and Instantiate copies.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
