using UnityEngine;

/// <summary>
/// A projectile gets its launch force once, through Setup.
/// </summary>
public interface IProjctile
{
    /// <summary>
    /// Setup is called to initialize values before the new gameobject has been added to the scene. 
    /// </summary>
    void Setup(Vector3 force);
}
