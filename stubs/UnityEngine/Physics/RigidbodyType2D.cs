// Stand-in for Unity's RigidbodyType2D (not the engine): how a body takes part in the physics step.
namespace UnityEngine
{
    /// <summary>
    /// Dynamic bodies fall and are pushed out; Kinematic ones move by their velocity only; Static ones stay.
    /// </summary>
    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2
    }
}
