/*
 * Base state with empty hooks for enter, update and exit; OnInit stores the owning machine, so an
 * override that skips the base leaves fsm null.
 */
using UnityEngine;
/// <summary>
/// 状态机基类
/// </summary>
/// <typeparam name="T"></typeparam>
public class FSMBaseState<T> {
    public FSM<T> fsm;

    public FSMBaseState()
    {

    }
    public virtual void OnInit(FSM<T> fsm)
    {
        this.fsm = fsm;
    }


    public virtual void OnEnter(object data)
    {

    }

    public virtual void OnUpdate()
    {

    }

    public virtual void OnExit()
    {

    }
}
