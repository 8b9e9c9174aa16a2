/*
 * Defines the player's eight FSM states, a move state and an idle state for each direction. Move
 * states start their direction's move animation on entry. On each update they either drop to the
 * matching idle state once the button is neither down nor pressed, or call the controller's move
 * for that direction. Idle states start the idle animation, and only PlayerDownIdle also calls the
 * controller each update. Entry into the move states comes from PlayerController.EveryFrame.
 */
using MoreMountains.Tools;
/// <summary>
/// Empty base that fixes the FSM owner type to PlayerEntity, giving every state access to
/// fsm.Owner's input, controller and animController.
/// </summary>
public class BasePlayerState : FSMBaseState<PlayerEntity>
{

}
#region 玩家下
public class PlayerDownIdle : BasePlayerState
{
    public override void OnEnter(object data)
    {
        base.OnEnter(data);
        fsm.Owner.animController.PlayIdleDown();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        // IdleDown moves by zero and keeps the facing; the other idle states skip this call.
        fsm.Owner.controller.IdleDown();
    }
}
public class PlayerDownMove : BasePlayerState
{
    public override void OnEnter(object data)
    {
        base.OnEnter(data);
        fsm.Owner.animController.PlayMoveDown();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        // Any button state other than ButtonDown or ButtonPressed, such as ButtonUp on the release
        // frame, counts as released.
        if (fsm.Owner.input.S__.State.CurrentState != MMInput.ButtonStates.ButtonPressed &&
            fsm.Owner.input.S__.State.CurrentState != MMInput.ButtonStates.ButtonDown)
        {
            fsm.ChangeState<PlayerDownIdle>();
            // Returning here means no movement is applied on the frame the button is released.
            return;
        }
        fsm.Owner.controller.MoveDown();
    }

}
#endregion
#region 玩家左
public class PlayerLeftIdle : BasePlayerState
{
    public override void OnEnter(object data)
    {
        base.OnEnter(data);
        fsm.Owner.animController.PlayIdleLeft();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }
}
public class PlayerLeftMove : BasePlayerState
{
    public override void OnEnter(object data)
    {
        base.OnEnter(data);
        fsm.Owner.animController.PlayMoveLeft();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        // Same release test as PlayerDownMove, applied to the A__ button.
        if (fsm.Owner.input.A__.State.CurrentState != MMInput.ButtonStates.ButtonPressed &&
           fsm.Owner.input.A__.State.CurrentState != MMInput.ButtonStates.ButtonDown)
        {
            fsm.ChangeState<PlayerLeftIdle>();
            return;
        }
        fsm.Owner.controller.MoveLeft();
    }
}
#endregion
#region 玩家右
public class PlayerRightIdle : BasePlayerState
{
    public override void OnEnter(object data)
    {
        base.OnEnter(data);
        fsm.Owner.animController.PlayIdleRight();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }

}

public class PlayerRightMove : BasePlayerState
{
    public override void OnEnter(object data)
    {
        base.OnEnter(data);
        fsm.Owner.animController.PlayMoveRight();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        // Same release test, applied to the D__ button.
        if (fsm.Owner.input.D__.State.CurrentState != MMInput.ButtonStates.ButtonPressed &&
            fsm.Owner.input.D__.State.CurrentState != MMInput.ButtonStates.ButtonDown)
        {
            fsm.ChangeState<PlayerRightIdle>();
            return;
        }
        fsm.Owner.controller.MoveRight();
    }
}
#endregion
#region 玩家上
public class PlayerUpIdle : BasePlayerState
{
    public override void OnEnter(object data)
    {
        base.OnEnter(data);
        fsm.Owner.animController.PlayIdleUp();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }

}
public class PlayerUpMove : BasePlayerState
{
    public override void OnEnter(object data)
    {
        base.OnEnter(data);
        fsm.Owner.animController.PlayMoveUp();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        // Same release test, applied to the W__ button.
        if (fsm.Owner.input.W__.State.CurrentState != MMInput.ButtonStates.ButtonPressed &&
            fsm.Owner.input.W__.State.CurrentState != MMInput.ButtonStates.ButtonDown)
        {
            fsm.ChangeState<PlayerUpIdle>();
            return;
        }
        fsm.Owner.controller.MoveUp();
    }
}
#endregion
