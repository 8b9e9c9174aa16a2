/*
 * Turns button states from player.input into state changes on the player's FSM, and supplies the
 * per-direction movement the states call back into. Move converts a direction key into a velocity
 * of runSpeed and records the facing on both PlayerEntity and EnterKeyRequest. It then passes a
 * frame-scaled displacement to ProCharacterController2D. Releasing J__ runs KeyEnter, which asks
 * EnterKeyRequest for an interaction in front of the player.
 */
using System;
using UnityEngine;
using MoreMountains.Tools;
public partial class PlayerController : MonoBehaviour
{
    [Range(1, 25f)]
    public float runSpeed = 3;
    /// <summary>
    /// Never read.
    /// </summary>
    private float smoothedMovementFactor = 40f;
    EnterKeyRequest _enterKeyRequest;
    PlayerEntity player;
    private float normalizedHorizontalSpeed;
    private float normalizedVerticalSpeed;
    private ProCharacterController2D _controller;
    private RaycastHit2D _lastControllerColliderHit;
    public KeyCode curKeyCode;
    private void Awake()
    {
        _controller = GetComponent<ProCharacterController2D>();
        _enterKeyRequest = GetComponent<EnterKeyRequest>();
        player = GetComponent<PlayerEntity>();
    }
    public void EveryFrame()
    {
        // When the topmost UI sets DisableKeys, the whole frame's input is ignored, including the
        // J__ interaction.
        if(Singleton<uiMgr>.Instance.getTopUi()!= null && Singleton<uiMgr>.Instance.getTopUi().DisableKeys)
        {
            return;
        }
        // The four checks have no else, so holding several keys makes several ChangeState calls in
        // one frame, in the order A, S, D, W, with the W request issued last.
        if (player.input.A__.State.CurrentState == MMInput.ButtonStates.ButtonDown
                || player.input.A__.State.CurrentState == MMInput.ButtonStates.ButtonPressed)
        {
            player.fsm.ChangeState<PlayerLeftMove>();
        }
        if (player.input.S__.State.CurrentState == MMInput.ButtonStates.ButtonDown
               || player.input.S__.State.CurrentState == MMInput.ButtonStates.ButtonPressed)
        {
            player.fsm.ChangeState<PlayerDownMove>();
        }
        if (player.input.D__.State.CurrentState == MMInput.ButtonStates.ButtonDown
               || player.input.D__.State.CurrentState == MMInput.ButtonStates.ButtonPressed)
        {
            player.fsm.ChangeState<PlayerRightMove>();
        }
        if (player.input.W__.State.CurrentState == MMInput.ButtonStates.ButtonDown
               || player.input.W__.State.CurrentState == MMInput.ButtonStates.ButtonPressed)
        {
            player.fsm.ChangeState<PlayerUpMove>();
        }

        // The interaction fires when J__ is released, not when it is pressed.
        if (player.input.J__.State.CurrentState == MMInput.ButtonStates.ButtonUp)
        {
            KeyEnter();
        }
    }
    public void MoveLeft()
    {
        Move(KeyCode.LeftArrow);
    }
    public void MoveRight()
    {
        Move(KeyCode.RightArrow);
    }
    public void MoveUp()
    {
        Move(KeyCode.UpArrow);
    }
    public void MoveDown()
    {
        Move(KeyCode.DownArrow);
    }
    /// <summary>
    /// All four Idle methods call Move(KeyCode.None), which moves by zero and keeps the last
    /// facing, so EnterKeyRequest keeps aiming where the player last walked.
    /// </summary>
    public void IdleLeft()
    {
        Move(KeyCode.None);
    }
    public void IdleRight()
    {
        Move(KeyCode.None);
    }
    public void IdleUp()
    {
        Move(KeyCode.None);
    }
    public void IdleDown()
    {
        Move(KeyCode.None);
    }
    public void Move(KeyCode key)
    {

        if (key == KeyCode.RightArrow)
        {
            normalizedHorizontalSpeed = 1;
            normalizedVerticalSpeed = 0;
            player.Orientation = Vector2.right;

            _enterKeyRequest.orientation = Vector2.right;
        }
        else if (key == KeyCode.LeftArrow)
        {
            normalizedHorizontalSpeed = -1;
            normalizedVerticalSpeed = 0;
            player.Orientation = Vector2.left;
            _enterKeyRequest.orientation = Vector2.left;
        }
        else if (key == KeyCode.UpArrow)
        {
            normalizedHorizontalSpeed = 0;
            normalizedVerticalSpeed = 1;
            player.Orientation = Vector2.up;
            _enterKeyRequest.orientation = Vector2.up;
        }
        else if (key == KeyCode.DownArrow)
        {
            normalizedHorizontalSpeed = 0;
            normalizedVerticalSpeed = -1;
            player.Orientation = Vector2.down;
            _enterKeyRequest.orientation = Vector2.down;
        }
        else
        {
            normalizedHorizontalSpeed = 0;
            normalizedVerticalSpeed = 0;
        }
        // For example, runSpeed 3 moving right gives velocity (3, 0); with deltaTime 0.02 the
        // controller is asked to move (0.06, 0). Speed is set directly, with no acceleration.
        _velocity.x = normalizedHorizontalSpeed * runSpeed;
        _velocity.y = normalizedVerticalSpeed * runSpeed;
        _controller.move(_velocity * Time.deltaTime);
        curKeyCode = KeyCode.None;
    }
    public bool GetKeyDownEnter()
    {
        bool isKeyDown = false;
        // Returns true when any of these keys went down this frame; the else chain stops at the
        // first match without changing the result.
        if (Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            isKeyDown = true;
        }
        else if (Input.GetKeyDown(KeyCode.Return))
        {
            isKeyDown = true;
        }
        else if (Input.GetKeyDown((KeyCode)10))
        {
            isKeyDown = true;
        }
        else if (Input.GetKeyDown(KeyCode.Joystick1Button0))
        {
            isKeyDown = true;
        }
        else if (Input.GetKeyDown(KeyCode.JoystickButton0))
        {
            isKeyDown = true;
        }
        return isKeyDown;
    }
    public void KeyEnter()
    {
        // The player's object id is forwarded as the entity id to whichever BaseRespond is chosen;
        // a false result opens an OperationTips tip with a fixed text.
        if (!_enterKeyRequest.Request(player.GetObjId()))
        {
            Singleton<TipUIManager>.Instance.Open<OperationTips>(false)
                .SetTipsText("请正面走到桌子前！");
        }
    }
}
