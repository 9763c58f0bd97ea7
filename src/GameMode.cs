/*
 * Base for the per-scene game mode components that GameInstance spawns; they receive the injector
 * and the game instance through [Inject] properties. OnSceneStart registers the mode as IGameMode
 * before injecting every root object of the active scene, so scene objects can receive it, and it
 * logs how long injection took. OnSceneQuit is an empty hook for subclasses and is called before
 * the next scene loads.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

/// <summary>
/// Places object in Unity hierarchy that define rules and roles in current scene and injects dependencies into scene, and does appropriate actions on scene delete
/// </summary>
public abstract class GameMode : MonoBehaviour, IGameMode, IInjectableObject
{
    protected IGameInstance gameInstance;
    protected IDependencyInjector injector;
    protected int checkpointIndex;

    [Inject] public IDependencyInjector InjectDependencyInjector { set => injector = value; }
    [Inject] public IGameInstance InjectGameInstance { set => gameInstance = value; }

    /// <summary>
    /// GameInstance calls this before OnSceneStart with the last recorded checkpoint.
    /// </summary>
    public void SetCheckpoint(int index)
    {
        checkpointIndex = index;
    }

    /// <summary>
    /// Called when the scene is quit - removes dependencies and does environment cleanup
    /// </summary>
    public virtual void OnSceneQuit()
    {
    
    }

    /// <summary>
    /// Sets up the scene by injecting dependencies and do other environment setup
    /// </summary>
    public virtual void OnSceneStart()
    {
        
        injector.AddDefinition(typeof(IGameMode), this);

        Debug.Log("GameMode: Beginning Scene Injection");

        Stopwatch stopwatch = Stopwatch.StartNew();

        Scene scene = SceneManager.GetActiveScene();
        
        GameObject[] gos = scene.GetRootGameObjects();
        foreach (GameObject go in gos)
        {
            injector.TryInjectGameObject(go);
        }

        stopwatch.Stop();

        Debug.Log("GameMode: Scene Injection Ended after " + stopwatch.ElapsedMilliseconds + " milliseconds");
    }
}
