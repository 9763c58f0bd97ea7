/*
 * Human-controlled player that feeds PlayerBase from Unity's legacy Input manager, using axis and
 * button names set in the inspector. Every reader returns zero or false while lockedState is
 * anything but None, which freezes control. There are two jump bindings: the first counts only
 * while vertical input is positive, and the second counts on its own. An editor-only OnGUI overlay
 * draws the current values when debugInput is on.
 */
using NaughtyAttributes;
using UnityEngine;

public class Player : PlayerBase
{
    [BoxGroup("Input")]
    [SerializeField] private string moveInputName = default;
    [BoxGroup("Input")]
    [SerializeField] private string jumpInputName = default;
    [BoxGroup("Input")]
    [SerializeField] private string jump2InputName = default;
    [BoxGroup("Input")]
    [SerializeField] private string verticalInputName = default;
    [BoxGroup("Input")]
    [SerializeField] private string shootingInputName = default;
    [SerializeField] private bool debugInput = default;

    protected override float GetHorizontal()
    {
        if(lockedState != PlayerLockedState.None)
        {
            return 0;
        }

        return Input.GetAxis(moveInputName);
    }

    protected override float GetVertical()
    {
        if (lockedState != PlayerLockedState.None)
        {
            return 0;
        }
        float jump2 = Input.GetAxis(jump2InputName);
        float jump = Input.GetAxis(jumpInputName);

        // The second binding wins once it passes a 0.2 deadzone; with jump2 at 0.1 and jump at 0.8
        // the result is 0.8.
        if (jump2 > 0.2f)
        {
            return jump2;
        }

        return jump;
    }

    protected override bool GetJump()
    {
        if (lockedState != PlayerLockedState.None)
        {
            return false;
        }

        return (Input.GetButton(jumpInputName) && GetVertical() > 0)
            || Input.GetButton(jump2InputName);
    }

    protected override bool GetJumpDown()
    {
        if (lockedState != PlayerLockedState.None)
        {
            return false;
        }

        // Same rule as GetJump, but true only on the frame a button goes down.
        return (Input.GetButtonDown(jumpInputName) && GetVertical() > 0)
            || Input.GetButtonDown(jump2InputName);
    }

    protected override float GetShoot()
    {
        if (lockedState != PlayerLockedState.None)
        {
            return 0;
        }

        // Shooting is digital: 1 while held, 0 when released.
        return Input.GetButton(shootingInputName) ? 1 : 0;
    }

    private void OnGUI()
    {
        if (debugInput && Application.isEditor)
        {
            // Bars scale by 100 pixels per input unit; the vertical bar gets a negative height, so
            // positive input draws upward from y 150.
            GUI.DrawTexture(new Rect(140, 150, GetHorizontal() * 100, 20), Texture2D.whiteTexture);
            GUI.DrawTexture(new Rect(10, 150, 20, GetVertical() * -100), Texture2D.whiteTexture);

            if(GetJump())
            {
                GUI.DrawTexture(new Rect(40, 200, 20, 20), Texture2D.whiteTexture);
            }
            
            if(GetJumpDown())
            {
                GUI.DrawTexture(new Rect(70, 200, 20, 20), Texture2D.whiteTexture);
            }
            
            GUI.DrawTexture(new Rect(100, 200, 20, GetShoot() * 20), Texture2D.whiteTexture);
        }
    }
}

/// <summary>
/// Inspector-editable set of the player's sprite animations, one for each movement or transition
/// pose.
/// </summary>
[System.Serializable]
public class PlayerAnimationGroup
{
    public SpriteAnimation Idle;
    public SpriteAnimation Walk;
    public SpriteAnimation Jump;
    public SpriteAnimation CrouchJump;
    public SpriteAnimation CrouchFall;
    public SpriteAnimation Crouch;
    public SpriteAnimation Fall;
    public SpriteAnimation Slide;
    public SpriteAnimation Die;
    public SpriteAnimation ClimbIdle;
    public SpriteAnimation ClimbMove;
    public SpriteAnimation Growing;
    public SpriteAnimation Shrinking;
}
