// Stand-in for Unity's one-argument UnityAction delegate (not the engine).
namespace UnityEngine.Events
{
    /// <summary>
    /// A callback with one argument.
    /// </summary>
    public delegate void UnityAction<T0>(T0 arg0);
}
