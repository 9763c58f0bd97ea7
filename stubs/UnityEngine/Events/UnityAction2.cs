// Stand-in for Unity's two-argument UnityAction delegate (not the engine).
namespace UnityEngine.Events
{
    /// <summary>
    /// A callback with two arguments.
    /// </summary>
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}
