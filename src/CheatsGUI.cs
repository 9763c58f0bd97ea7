/*
 * Draws a debug overlay with Unity's immediate-mode GUI: an FPS counter, one button per scene in
 * the build settings and one button per cheat returned by CheatFinder. The C key toggles the
 * overlay, and so does a button that is always drawn in debug builds and the editor. Scene names
 * are worked out once in Start. The cheat list is fetched only when requested and is cleared on
 * every active scene change, so it gets rebuilt for the new scene. The component destroys itself
 * in Start when IGameInfo does not allow debugging.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheatsGUI : MonoBehaviour, IInjectableObject
{
    private IGameInstance gameInstance;
    private IGameInfo gameInfo;

    private CheatInfo[] cheatInfos;
    private string[] sceneNames;
    
    private bool enabled = false;

    [Inject]
    public IGameInstance InjectGameInstance { set => gameInstance = value; }

    [Inject]
    public IGameInfo InjectGameInfo { set => gameInfo = value; }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            enabled = !enabled;
        }
    }
    private void Start()
    {
        SceneManager.activeSceneChanged += OnSceneChanged;

        sceneNames = new string[SceneManager.sceneCountInBuildSettings];
        
        for (int i = 0; i < sceneNames.Length; i++)
        {
            sceneNames[i] = NameFromIndex(i);
        }

        // gameInfo arrives by injection, so injection has to happen before Start; if it is still
        // null this call throws instead of destroying the object.
        if (!gameInfo.AllowDebug())
        {
            Destroy(gameObject);
        }
    }

    private void OnDestroy()
    {
        SceneManager.activeSceneChanged -= OnSceneChanged;
    }

    /// <summary>
    /// Strips the folder and the extension from the build path: for "Assets/Scenes/Level1.unity"
    /// the text after the last '/' is "Level1.unity", and cutting at the last '.' gives "Level1".
    /// </summary>
    private static string NameFromIndex(int BuildIndex)
    {
        string path = UnityEngine.SceneManagement.SceneUtility.GetScenePathByBuildIndex(BuildIndex);
        int slash = path.LastIndexOf('/');
        string name = path.Substring(slash + 1);
        int dot = name.LastIndexOf('.');
        return name.Substring(0, dot);
    }

    private void OnSceneChanged(Scene arg0, Scene arg1)
    {
        cheatInfos = null;
    }

    private void OnGUI()
    {
        if (Debug.isDebugBuild || Application.isEditor)
        {
            GUI.backgroundColor = Color.white;

            if (GUI.Button(new Rect(10, 10, 300, 25), "Open Cheat Window"))
            {
                enabled = !enabled;
            }
        }
        
        if (enabled)
        {
            int Y = 40;
            int X = 10;

            Rect labelRect = new Rect(Screen.width - 100, Screen.height - 100, 100, 100);
            float fps = 1.0f / Time.smoothDeltaTime;
            GUI.Label(labelRect, ((int)fps).ToString());


            GUI.contentColor = Color.white;
           
            if (GUI.Button(new Rect(X, Y, 300, 25), "Find/Update Cheats"))
            {
                cheatInfos = CheatFinder.FindAllCheats();
            }
            MoveGUILayoutPosition(ref X, ref Y);

            foreach (string sceneName in sceneNames)
            {
                if (GUI.Button(new Rect(X, Y, 300, 25), "Load: " + sceneName))
                {
                    gameInstance.LoadScene(sceneName, 0);
                }
                MoveGUILayoutPosition(ref X, ref Y);
            }

            if (cheatInfos != null)
            {
                foreach (CheatInfo info in cheatInfos)
                {
                    if (GUI.Button(new Rect(X, Y, 300, 25), info.ToString()))
                    {
                        info.Invoke();
                    }
                    MoveGUILayoutPosition(ref X, ref Y);
                }
            }
        }
    }

    /// <summary>
    /// Moves down 30 pixels per button and starts a new 320-pixel column at y = 10 once y passes
    /// Screen.height - 40; on a 400-pixel screen y runs 40, 70, … 340, then 370 exceeds 360 and the
    /// next button goes into the next column.
    /// </summary>
    private void MoveGUILayoutPosition(ref int x, ref int y)
    {
        y += 30;
        if (y > Screen.height - 40)
        {
            x += 320; y = 10;
        }
    }
}
