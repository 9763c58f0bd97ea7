/*
 * Configuration asset that GameInstance loads from Resources, holding the instance type name, the
 * persistent-object folder, the start scene and the fallback GameMode prefab.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Core/GameInstanceInfo")]
public class GameInstanceInfo : ScriptableObject
{
    public GameObject DefaultGameMode;
    public string GameInstanceTypeName = "GameInstance";
    public string GameInstanceObjectsPath = "Core/GameInstanceObjects/";
    public string StartSceneName = "MainMenu";
}
