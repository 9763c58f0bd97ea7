/*
 * Asset pairing a scene name with the GameMode prefab that GameInstance spawns for that scene.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Core/SceneInfo")]
public class SceneInfo : ScriptableObject
{
    public string SceneName;
    public GameObject GameMode;
}
