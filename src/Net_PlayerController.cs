/*
 * Turns held WASD buttons into a facing, an animation change, and smoothed grid-aligned movement
 * for a networked player. EveryFrame does nothing unless the fight is in progress, the top UI
 * allows keys, and the player can be controlled. Each facing change is written both to the entity
 * and to Net_EnterKeyRequest, so interaction rays follow movement. Releasing J runs the
 * interaction locally for the room owner; other clients send a message carrying the object id
 * instead. Move eases velocity toward the target and passes one frame's displacement to
 * ProCharacterController2D.
 */
using UnityEngine;
using MoreMountains.Tools;

public partial class Net_PlayerController : MonoBehaviour
{
    Net_EnterKeyRequest _enterKeyRequest;
    Net_PlayerEntity player;
    Net_PlayerAnimController _PlayerAnimController;
    [Range(1, 5)]
    public float runSpeed = 3;
    /// <summary>
    /// Used as the Lerp fraction multiplied by deltaTime. At 60 fps that is about 0.67. Mathf.Lerp
    /// clamps the fraction to 1, so at a deltaTime of 0.025 or more, velocity jumps straight to its
    /// target.
    /// </summary>
    float smoothedMovementFactor = 40;
    float normalizedHorizontalSpeed;
    float normalizedVerticalSpeed;
    ProCharacterController2D _controller;
    RaycastHit2D _lastControllerColliderHit;
    public KeyCode curKeyCode;
    public KeyCode lastKeyCode;
    void Awake()
    {
        _controller = GetComponent<ProCharacterController2D>();
        _enterKeyRequest = GetComponent<Net_EnterKeyRequest>();
        player = GetComponent<Net_PlayerEntity>();
        _PlayerAnimController = GetComponent<Net_PlayerAnimController>();

    }
    /// <summary>
    /// This is not a Unity message, so it runs only when something calls it.
    /// </summary>
    public void EveryFrame()
    {
        if (CommonFightManager.Instance.FightState != FightState.Fighting)
            return;

        if (Singleton<uiMgr>.Instance.getTopUi() != null &&
        Singleton<uiMgr>.Instance.getTopUi().DisableKeys)
            return;
        if (CanCtr())
        {
            // Resetting to None each frame means releasing every button yields the idle animation
            // and a stop.
            curKeyCode = KeyCode.None;
            // Checks run in the order A, S, D, W, so when several are held the first in that order
            // wins. With none held, the previous orientation is kept.
            if (player.input.A__.State.CurrentState == MMInput.ButtonStates.ButtonPressed)
            {
                curKeyCode = KeyCode.LeftArrow;
                player.Orientation = Vector2.left;
                _enterKeyRequest.orientation = Vector2.left;
            }
            else if (player.input.S__.State.CurrentState == MMInput.ButtonStates.ButtonPressed)
            {
                curKeyCode = KeyCode.DownArrow;
                player.Orientation = Vector2.down;
                _enterKeyRequest.orientation = Vector2.down;
            }
            else if (player.input.D__.State.CurrentState == MMInput.ButtonStates.ButtonPressed)
            {
                curKeyCode = KeyCode.RightArrow;
                player.Orientation = Vector2.right;
                _enterKeyRequest.orientation = Vector2.right;
            }
            else if (player.input.W__.State.CurrentState == MMInput.ButtonStates.ButtonPressed)
            {
                curKeyCode = KeyCode.UpArrow;
                player.Orientation = Vector2.up;
                _enterKeyRequest.orientation = Vector2.up;
            }
            // Acts on the button's release, not its press, so holding J triggers once.
            if (player.input.J__.State.CurrentState == MMInput.ButtonStates.ButtonUp)
            {
                if (ty.tyConfig.isRoomOwer())
                {
                    KeyEnter();
                }
                else
                {
                    msgRoomPlayerEnterKey.getMe().Send(player.syncobj.m_objectId);
                }
            }
            // Animation and network messages go out only when the key changes. Holding D over many
            // frames sends one message, not one per frame.
            if (curKeyCode != lastKeyCode)
            {
                lastKeyCode = curKeyCode;
                _PlayerAnimController.SetAnim(curKeyCode, player.Orientation);

                if (ty.tyConfig.isRoomOwer())
                {
                    msgServerPlayerAnimControllerKey.getMe().Send(player.syncobj.m_objectId, curKeyCode, player.Orientation);
                }
                else
                {
                    msgRoomPlayerAnimControllerKey.getMe().Send(player.syncobj.m_objectId, curKeyCode, player.Orientation);
                }
            }
            Move(curKeyCode);
        }

    }

    public void Move(KeyCode key)
    {
        switch (key)
        {
            case KeyCode.RightArrow:
                normalizedHorizontalSpeed = 1;
                normalizedVerticalSpeed = 0;
                break;
            case KeyCode.LeftArrow:
                normalizedHorizontalSpeed = -1;
                normalizedVerticalSpeed = 0;
                break;
            case KeyCode.UpArrow:
                normalizedHorizontalSpeed = 0;
                normalizedVerticalSpeed = 1;
                break;
            case KeyCode.DownArrow:
                normalizedHorizontalSpeed = 0;
                normalizedVerticalSpeed = -1;
                break;
            default:
                normalizedHorizontalSpeed = 0;
                normalizedVerticalSpeed = 0;
                break;
        }

        // Example: with velocity.x at 0, a target of 1 × 3 and deltaTime 0.01, the fraction is
        // 0.4, so velocity.x becomes 1.2.
        _velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);
        _velocity.y = Mathf.Lerp(_velocity.y, normalizedVerticalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);

        // Velocity is in units per second, so multiplying by deltaTime turns it into this frame's
        // displacement.
        _controller.move(_velocity * Time.deltaTime);
    }

    public bool GetKeyDownEnter()
    {
        bool isKeyEnter = false;
        // Returns true only on the frame one of these keys goes down.
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)
         || Input.GetKeyDown((KeyCode)10) || Input.GetKeyDown(KeyCode.Joystick1Button0)
          || Input.GetKeyDown(KeyCode.JoystickButton0))
        {
            isKeyEnter = true;
        }

        return isKeyEnter;
    }
    public void KeyEnter()
    {
        // When no ray target with a responder is in reach, the player sees a tip instead.
        if (!_enterKeyRequest.Request(player.GetObjId()))
        {
            Singleton<TipUIManager>.Instance.Open<OperationTips>(false).SetTipsText("请正面走到桌子前！");
        }
    }

    /// <summary>
    /// Defers to the entity, which decides whether input is accepted.
    /// </summary>
    public bool CanCtr()
    {
        return player.CanCtr();
    }
}
