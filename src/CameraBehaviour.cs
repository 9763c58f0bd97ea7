/*
 * Moves a 2D follow camera each LateUpdate, either from the player position read through
 * ILevelInfo or toward a cutscene target while one is set. Outside cutscenes, the player's
 * displacement for the frame is computed once and shared by HorizontalUpdate and VerticalUpdate.
 * Those two add it to the camera, then correct it with a horizontal state machine and a remembered
 * grounded height. EnterCutscene and ExitCutscene switch between the two paths, and SetInClimb and
 * SetGlobalMinimum change the vertical rules. StartShake rolls the camera on its z axis without
 * touching its position.
 */
using System.Collections;
using UnityEngine;

public class CameraBehaviour : MonoBehaviour, IInjectableObject, ICameraBehaviour
{
    [SerializeField] bool debug = false;

    /// <summary>
    /// Offset from the camera that the player must pass while in Center before the camera picks a
    /// side. For example, with 2, a player 2.5 to the right switches the state to Leftbound.
    /// </summary>
    [SerializeField] float beginSideboundDistance;
    [SerializeField] float horizontalCorrectionSpeed;
    [SerializeField] float verticalCorrectionSpeed;

    [SerializeField] float cutsceneTransitionLerpSpeed = 0.8f;

    /// <summary>
    /// Thresholds on diffX, the player's x minus the camera's predicted x, used only in Leftbound.
    /// Above Limit the camera speeds up, below Stay it halts, and below Transition the state flips
    /// to Rightbound. The rightbound fields mirror these with reversed comparisons.
    /// </summary>
    [SerializeField] float leftboundLimit;
    [SerializeField] float leftboundStay;
    [SerializeField] float leftboundTransition;
    [SerializeField] float rightboundLimit;
    [SerializeField] float rightboundStay;
    [SerializeField] float rightboundTransition;
    /// <summary>
    /// Lowest y the camera may move down to; SetGlobalMinimum overwrites it.
    /// </summary>
    [SerializeField] float globalMinimum;

    private ILevelInfo levelInfo;
    [Inject]
    public ILevelInfo InjectLevelInfo {set { levelInfo = value; }}

    /// <summary>
    /// inCutscene selects CutsceneUpdate in LateUpdate. cutsceneLocked turns true once the camera
    /// is within 0.1 of cutsceneTarget, and after that the camera snaps to the target every frame.
    /// </summary>
    private bool inCutscene;
    private Transform cutsceneTarget;
    private bool cutsceneLocked;

    /// <summary>
    /// playerLastPosition is refreshed every LateUpdate, cutscene or not, so displacement covers a
    /// single frame of player movement.
    /// </summary>
    private Vector3 playerLastPosition;
    private Vector3 displacement;

    public enum HorizontalState
    {
        Leftbound,
        Center,
        Rightbound,
        Static
    }

    private HorizontalState horizontalState = HorizontalState.Center;
    /// <summary>
    /// Player y at the last OnGrounded event; VerticalUpdate lifts the camera toward it. It stays 0
    /// until the first grounding.
    /// </summary>
    private float currentHighPoint;

    /// <summary>
    /// Places the camera on the player, no lower than globalMinimum, at z -10. It also seeds
    /// playerLastPosition so the first displacement is not measured from the origin.
    /// GetCameraComponent returns null until this has run.
    /// </summary>
    private void Start() {
        Vector3 playerPos = levelInfo.GetPlayerPosition();
        transform.position = new Vector3(playerPos.x, Mathf.Max(globalMinimum, playerPos.y), -10);
        playerLastPosition = playerPos;
        levelInfo.GetPlayer().SubscribeToOnGrounded(OnGrounded);

        camera = GetComponent<Camera>();
    }

    private void OnGrounded() {
        currentHighPoint = levelInfo.GetPlayerPosition().y;
    }

    /// <summary>
    /// Runs after every Update in the frame, so the player position read here already includes this
    /// frame's movement.
    /// </summary>
    private void LateUpdate()
    {
        if (inCutscene)
        {
            CutsceneUpdate();

        } else
        {
            displacement = levelInfo.GetPlayerPosition() - playerLastPosition;
            HorizontalUpdate();
            VerticalUpdate();
        }

        playerLastPosition = levelInfo.GetPlayerPosition();
    }

    /// <summary>
    /// Starts from the player's x step and then corrects it by state. In Leftbound the result is
    /// clamped to 0 or more, so the camera never moves left; Rightbound mirrors this. Center and
    /// Static leave x unchanged, and Center only checks whether diffX has left the band of plus or
    /// minus beginSideboundDistance.
    /// </summary>
    private void HorizontalUpdate()
    {
        float newX = displacement.x;
        // diffX is where the player will be relative to the camera if the camera follows exactly
        // this frame.
        float diffX = levelInfo.GetPlayerPosition().x - (transform.position.x + displacement.x);

        if (horizontalState == HorizontalState.Leftbound) {
            // Example: leftboundLimit 3, camera at 0, and a player step of +0.5 to x 5 give diffX
            // 4.5. newX then becomes 0.5 plus the correction speed times deltaTime, and the camera
            // catches up.
            if (diffX > leftboundLimit) {
                newX += horizontalCorrectionSpeed * Time.deltaTime;
            } else if (diffX < leftboundStay) {
                newX = 0;
                if (diffX < leftboundTransition) {
                    horizontalState = HorizontalState.Rightbound;
                }
            }

            if (newX < 0) { 
                newX = 0;
            }
            transform.position = new Vector3(transform.position.x + newX, transform.position.y, transform.position.z);
        } else if (horizontalState == HorizontalState.Rightbound) {
            if (diffX < rightboundLimit) {
                newX -= horizontalCorrectionSpeed * Time.deltaTime;
            } else if (diffX > rightboundStay) {
                newX = 0;
                if (diffX > rightboundTransition) {
                    horizontalState = HorizontalState.Leftbound;
                }
            }

            if (newX > 0) {
                newX = 0;
            }
            transform.position = new Vector3(transform.position.x + newX, transform.position.y, transform.position.z);
        } else if (horizontalState == HorizontalState.Center) {
            if (diffX > beginSideboundDistance) {
                horizontalState = HorizontalState.Leftbound;
                return;
            }
            if (diffX < -beginSideboundDistance) {
                horizontalState = HorizontalState.Rightbound;
            }
        }
    }

    /// <summary>
    /// Outside a climb the camera follows only the player's downward steps. Upward movement comes
    /// from easing toward highPoint, the lower of the player's y and the last grounded y, so a jump
    /// does not raise the camera until the player lands higher.
    /// </summary>
    private void VerticalUpdate()
    {
        //dont let camera go down when you are going down. 
        float newY = inClimb ? displacement.y : Mathf.Min(0, displacement.y);

        //if below high point, go towards it
        float highPoint = Mathf.Min(levelInfo.GetPlayerPosition().y, currentHighPoint);

        if (transform.position.y < highPoint) {
            newY += verticalCorrectionSpeed * Time.deltaTime;
        /*
         * if you are going from a climb, don't adjust for down acceleration.
        */
        } else if ((levelInfo.GetPlayerPosition().y - (transform.position.y + displacement.y)) > 0 && !inClimb) {
            newY = 0;
        }

        // Example: globalMinimum 0, camera y 0.2 and newY -0.5 would put the camera at -0.3, so
        // newY is zeroed. A camera already below the minimum climbs at verticalCorrectionSpeed
        // instead.
        if (newY < 0 && transform.position.y + newY < globalMinimum) {
            newY = 0;
        } else if (transform.position.y < globalMinimum) {
            newY += verticalCorrectionSpeed * Time.deltaTime;
        }

        transform.position = new Vector3(transform.position.x, transform.position.y + newY, transform.position.z);

    }

    /// <summary>
    /// The Lerp factor is applied once per frame, so the default 0.8 closes 80% of the remaining
    /// gap each frame. A 10 unit gap becomes 2, then 0.4, then 0.08, and the next frame locks onto
    /// the target. cutsceneTarget must be set.
    /// </summary>
    private void CutsceneUpdate()
    {
        Vector3 newPos = cutsceneTarget.position;
        if (cutsceneLocked)
        {
            transform.position = newPos;
        }else
        {
            if (Vector3.Distance(newPos, transform.position) < 0.1f)
            {
                cutsceneLocked = true;
            } else
            {
                transform.position = Vector3.Lerp(transform.position, newPos, cutsceneTransitionLerpSpeed);
            }
        }
    }

    /// <summary>
    /// Clears the lock so each new target is approached smoothly before the camera snaps to it.
    /// </summary>
    public void EnterCutscene(Transform target)
    {
        cutsceneTarget = target;
        cutsceneLocked = false;
        inCutscene = true;
    }

    /// <summary>
    /// Follow mode resumes from the camera's current position, and the horizontal state and
    /// currentHighPoint keep their previous values.
    /// </summary>
    public void ExitCutscene() {
        cutsceneTarget = null;
        inCutscene = false;
    }

    public Vector3 GetPosition() {
        return transform.position;
    }

    #region debug 
    /// <summary>
    /// Debug overlay showing the state and the raw player-to-camera offsets, drawn only when debug
    /// is set.
    /// </summary>
    void OnGUI()
    {
        if (!debug) { return; }
        GUI.Label(new Rect(10, Screen.height - 200, 300, 30), "HorizontalState: " + horizontalState);
        GUI.Label(new Rect(10, Screen.height - 160, 300, 30), "DispX: " + ((levelInfo.GetPlayerPosition().x - transform.position.x)));
        GUI.Label(new Rect(10, Screen.height - 140, 300, 30), "DispY: " + ((levelInfo.GetPlayerPosition().y - transform.position.y)));
    }

    /// <summary>
    /// Each zero-width cube draws as a line. Vertical lines mark the thresholds of the current
    /// state, and horizontal 20 unit lines mark currentHighPoint and globalMinimum.
    /// </summary>
    private void OnDrawGizmos()
    {
        if (!debug) { return; }
        Vector3 c = transform.position;
        c.z = 0;
        if (horizontalState == HorizontalState.Center) {
            Gizmos.DrawWireCube(c + beginSideboundDistance * Vector3.right, new Vector3(0, 10, 0));
            Gizmos.DrawWireCube(c - beginSideboundDistance * Vector3.right, new Vector3(0, 10, 0));
        } else if (horizontalState == HorizontalState.Leftbound) {
            Gizmos.DrawWireCube(c + leftboundLimit * Vector3.right, new Vector3(0, 10, 0));
            Gizmos.DrawWireCube(c + leftboundStay * Vector3.right, new Vector3(0, 10, 0));
            Gizmos.DrawWireCube(c + leftboundTransition * Vector3.right, new Vector3(0, 10, 0));
        } else if (horizontalState == HorizontalState.Rightbound) {
            Gizmos.DrawWireCube(c + rightboundLimit * Vector3.right, new Vector3(0, 10, 0));
            Gizmos.DrawWireCube(c + rightboundStay * Vector3.right, new Vector3(0, 10, 0));
            Gizmos.DrawWireCube(c + rightboundTransition * Vector3.right, new Vector3(0, 10, 0));
        }

        c.y = currentHighPoint;
        Gizmos.DrawWireCube(c, new Vector3(20, 0, 0));
        c.y = globalMinimum;
        Gizmos.DrawWireCube(c, new Vector3(20, 0, 0));
    }
    #endregion

    public void StartShake(float duration, float magnitude) {
        StartCoroutine(Shake(duration, magnitude));
    }

    /// <summary>
    /// Each frame picks a fresh roll between -magnitude/2 and magnitude/2 degrees, so magnitude 4
    /// gives -2 to 2. elapsed uses scaled deltaTime, so the shake stalls while timeScale is 0. The
    /// rotation returns to zero at the end.
    /// </summary>
    private IEnumerator Shake(float duration, float magnitude) {
        for (float elapsed = 0.0f; elapsed < duration; elapsed += Time.deltaTime) {
            transform.localEulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(-magnitude / 2, magnitude / 2));
            yield return null;
        }
        transform.localEulerAngles = Vector3.zero;
    }

    public void SetGlobalMinimum(float height) {
        //for some reason I can't get it to show at the same height as the death floor.
        globalMinimum = height + 5;
    }
    #region in climb
    /// <summary>
    /// When true, VerticalUpdate also follows upward steps and skips the branch that holds the
    /// camera still.
    /// </summary>
    bool inClimb;
    public void SetInClimb(bool b) {
        inClimb = b;
    }
    #endregion in climb

    /// <summary>
    /// Assigned in Start.
    /// </summary>
    Camera camera;
    public Camera GetCameraComponent() {
        return camera;
    }
}
