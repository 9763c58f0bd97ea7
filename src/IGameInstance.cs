/*
 * Game-wide service that instantiates prefabs with dependency injection and loads scenes starting
 * at a checkpoint; SpawnableObjects lists the keys the utility factory spawns by.
 */
using UnityEngine;

public enum SpawnableObjects
{
    None,
    Kid, 
    Jogger,
    BubbleEffect,
    Item_Facemask,
    Item_ABCSuit,
    Item_CannedFood, 
    Item_Soap,
    Particle_Soap,
    Player_Projectle,
    Player_MainMenuVersion,
    Prepper_Projectile,
    Tissue_Projectile,
    UI_FlyingTime,
    Jogger_Cloud, 
    Death_PS,
    FlyingVirusEnemy
}

[Injectable]
public interface IGameInstance
{
    /// <summary>
    /// With the default null parent, Unity places the new instance at the scene root.
    /// </summary>
    public GameObject InstantiateWithDI(GameObject prefab, Transform parent = null);
    public void LoadScene(string sceneName, int checkpoint = 0);
    void Reset();
}
