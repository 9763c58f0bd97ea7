/*
 * Runs global game logic as a plain C# singleton created before any scene loads. Initialize loads
 * the GameInstanceInfo asset, creates the configured GameInstance subclass by reflection and loads
 * all SceneInfo assets. InitializeSceneBefore then builds the dependency injector and spawns the
 * persistent instance objects. On every active scene change the instance spawns that scene's
 * GameMode prefab with injection, hands it the last checkpoint and starts it. LoadScene quits the
 * current GameMode, optionally records a checkpoint and flags a scene change until the new scene
 * becomes active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Object that handles global game logic between and within scenes
/// </summary>
public class GameInstance : IGameInstance
{
    /// <summary>
    /// Static so the runtime-initialize hooks and scene events can reach the single instance and
    /// its setup data; shutdown blocks later setup after a critical error.
    /// </summary>
    protected static GameInstance instance;
    protected static bool shutdown;
    protected static GameInstanceInfo info;
    protected static SceneInfo[] sceneInfos;
    protected static bool changingScene;

    protected IGameMode currentGameMode;
    protected IDependencyInjector injector;
    protected List<GameObject> instanceObjects;
    protected int lastCheckpoint;

    public static bool IsChangingScene { get { return changingScene; } }

    protected static bool firstScene = true;

    /// <summary>
    /// Loads the GameInstance object and sets up game Information
    /// </summary>
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSplashScreen)]
    public static void Initialize()
    {
        string path = "Core/GameInstanceInfo";
        info = Resources.Load(path) as GameInstanceInfo;
        if (info == null)
        {
            CriticalShutdown("Could not find GameInstanceInfo at " + path);
            return;
        }

        // Type.GetType with a name that is not assembly-qualified finds types only in the calling
        // assembly or mscorlib, and Activator.CreateInstance needs a public parameterless
        // constructor.
        System.Type type = System.Type.GetType(info.GameInstanceTypeName);
        if (type == null)
        {
            CriticalShutdown("Could not find Type " + info.GameInstanceTypeName);
            return;
        }
        if (!type.IsSubclassOf(typeof(GameInstance)))
        {
            CriticalShutdown(info.GameInstanceTypeName + " is not a Subclass of GameInstance");
            return;
        }

        instance = System.Activator.CreateInstance(type) as GameInstance;

        Debug.Log("GameInstance: Created GameInstance of Type " + info.GameInstanceTypeName);

        SceneManager.activeSceneChanged += instance.OnActiveSceneChanged;

        // An empty path loads every SceneInfo asset under any Resources folder.
        sceneInfos = Resources.LoadAll<SceneInfo>("");
        Debug.Log("GameInstance: Loaded " + sceneInfos.Length + " scene Infos");
    }

    protected virtual void OnActiveSceneChanged(Scene prevScene, Scene newScene)
    {
        changingScene = false;
        Debug.Log("GameInstance: Scene changed, setting up GameMode");
        instance.SpawnGameMode();
    }

    /// <summary>
    /// Sets up the dependency injector and spawns the game instance objects
    /// </summary>
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    public static void InitializeSceneBefore()
    {
        // After a failed Initialize, instance is null, so this guard keeps the rest from throwing.
        if (shutdown)
        {
            return;
        }
        
        Debug.Log("GameInstance: Setting up DependencyInjector");
        instance.injector = new DependencyInjector();
        // Registers the instance itself so injected objects can call back into it, for example to
        // load scenes.
        instance.injector.AddDefinition(typeof(IGameInstance), instance);

        instance.SpawnGameInstanceObjects();
    }

    /// <summary>
    /// Spawns instance objects in the Resources folder specified by GameInstanceInfo.GameInstanceObjectsPath
    /// </summary>
    protected virtual void SpawnGameInstanceObjects()
    {
        Object[] objs = Resources.LoadAll(info.GameInstanceObjectsPath);
       
        Debug.Log("GameInstance: Spawning " + objs.Length + " GameInstance Object(s) at" + info.GameInstanceObjectsPath);
        
        instanceObjects = new List<GameObject>();
        
        foreach (Object obj in objs)
        {
            // Every asset in the folder must be a GameObject, since the cast throws for anything
            // else; DontDestroyOnLoad keeps the copies alive across scene loads.
            GameObject instance = Instantiate((GameObject)obj, null);
            Object.DontDestroyOnLoad(instance);
            instance.name = "__GameInstance_" + instance.name;
            instanceObjects.Add(instance);
        }
        OnInstanceObjectsSpawned();
    }

    /// <summary>
    /// Called after game instance objects have been instanced - used for setting up dependency injector after objects have been created
    /// </summary>
    protected virtual void OnInstanceObjectsSpawned()
    {

    }

    /// <summary>
    /// Instantiates an object and injects its dependencies
    /// </summary>
    public GameObject InstantiateWithDI(GameObject obj, Transform t = null)
    {
        if (obj == null)
        {
            return null;
        }
        GameObject go = Instantiate(obj, t);
        injector.TryInjectGameObject(go);
        return go;
    }

    public GameObject Instantiate(GameObject obj, Transform t = null)
    {
        if (obj == null)
        {
            return null;
        }
        return Object.Instantiate(obj, t);
    }

    /// <summary>
    /// Spawns the gamemode for the current scene, found by searching through SceneInfo objects for a path matching the current scene
    /// </summary>
    protected virtual void SpawnGameMode()
    {
        GameMode[] gameModes = Object.FindObjectsOfType<GameMode>();
        
        SceneInfo sceneInfo = null;
        // The first SceneInfo whose SceneName equals the active scene's name wins; a match whose
        // GameMode is null spawns nothing and logs nothing.
        foreach (SceneInfo info in sceneInfos)
        {
            if (info.SceneName == SceneManager.GetActiveScene().name)
            {
                sceneInfo = info;
                break;
            }
        }

        GameObject go = null;
        if (sceneInfo == null)
        {
            Debug.LogWarning("GameInstance: No appropriate SceneInfo found for Current Scene, loading default GameMode");
            if (info.DefaultGameMode == null)
            {
                Debug.LogWarning("GameInstance: Default Gamemode is null");
            }
            else
            {
                go = InstantiateWithDI(info.DefaultGameMode);
            }
        }
        else
        {
            if (sceneInfo.GameMode != null)
            {
                go = InstantiateWithDI(sceneInfo.GameMode);
                Debug.Log("GameInstance: Spawned GameMode " + sceneInfo.GameMode.name);
            }
        }
        if (go != null)
        {
            currentGameMode = go.GetComponent<GameMode>();
            if (currentGameMode == null)
            {
                Debug.LogError("GameInstance: Spawned GameMode without GameMode component");
            }
            else
            {
                // The checkpoint is set before OnSceneStart so the scene setup can already read
                // it.
                OnGameModeSet();
                currentGameMode.OnSceneStart();
            }
        }
    }

    /// <summary>
    /// Called after GameMode has been set
    /// </summary>
    protected virtual void OnGameModeSet()
    {
        currentGameMode.SetCheckpoint(lastCheckpoint);
    }

    public static void CriticalShutdown(string reason)
    {
        Debug.LogError("GameInstance: Critical Error: " + reason);
        // Application.Quit does nothing in the editor, so there the shutdown flag is what stops
        // later initialization.
        Application.Quit();
        shutdown = true;
    }

    
    public void LoadScene(string sceneName, int checkpoint = -1)
    {
        if (currentGameMode != null)
        {
            Debug.Log("GameInstance: Quitting old gameMode");
            currentGameMode.OnSceneQuit();
            currentGameMode = null;
        }

        // A negative checkpoint keeps the previous one: after LoadScene("A", 2), the -1 passed by
        // Reset still leaves lastCheckpoint at 2 for the next GameMode.
        if (checkpoint >= 0)
        {
            lastCheckpoint = checkpoint;
        }

        // Stays true until OnActiveSceneChanged runs for the loaded scene, which happens on a
        // later frame than this call.
        changingScene = true;
        Debug.Log("GameInstance: Loading Scene " + sceneName + " checkpoint " + checkpoint);
        SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
    }

    public void Reset()
    {
        LoadScene(info.StartSceneName, -1);
    }
}
