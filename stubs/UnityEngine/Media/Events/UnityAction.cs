// Stand-in for Unity's UnityAction delegate (not the engine).
namespace UnityEngine.Events
{
    /// <summary>
    /// A callback without arguments.
    /// </summary>
    public delegate void UnityAction();
}
