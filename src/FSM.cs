/*
 * A generic finite-state machine that holds one instance per state class, keyed by that class's
 * full type name, plus the owner the states act on. The expected order is AddState for every
 * state, Init to hand the machine to each state, Start to enter the first state, then ChangeState
 * for transitions and UpdateFSM once per tick. ChangeState runs the old state's OnExit before the
 * new state's OnEnter and passes along an optional data object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FSM<T>
{
    /// <summary>
    /// 状态字典
    /// </summary>
    Dictionary<string, FSMBaseState<T>> stateDic = new Dictionary<string, FSMBaseState<T>>();
    /// <summary>
    /// 当前状态
    /// </summary>
    public FSMBaseState<T> curState;
    /// <summary>
    /// 所属状态机的物体
    /// </summary>
    public T Owner;
    /// <summary>
    /// 初始化状态机的状态字典载入状态
    /// </summary>
    /// <param name="owner"></param>
    public void Init(T owner)
    {

        Owner = owner;
        // Only states already added get initialized, so every AddState call must come before Init.
        foreach (FSMBaseState<T> state in stateDic.Values)
        {
            //将状态机传进去
            state.OnInit(this);
        }
    }
    /// <summary>
    /// 开始执行状态
    /// </summary>
    /// <param name="t"></param>
    public void Start(Type t)
    {

        FSMBaseState<T> _state = GetState(t);
        if (_state != null)
        {
            // Entering through Start runs no OnExit on any state that is already current, and
            // OnEnter always gets null data; an unknown type is silently ignored.
            SetCurState(_state);
        }
    }
    /// <summary>
    /// 添加状态
    /// </summary>
    /// <param name="state"></param>
    public void AddState(FSMBaseState<T> state)
    {

        // The key is the runtime type, so a second instance of the same class is ignored and the
        // first one kept.
        var key = state.GetType().FullName;
        if (!stateDic.ContainsKey(key))
        {
            stateDic.Add(key, state);

        }
    }

    /// <summary>
    /// 获取状态
    /// </summary>
    /// <returns></returns>
    public FSMBaseState<T> GetCurState()
    {
        return curState;
    }
    void SetCurState(FSMBaseState<T> state)
    {
        if (state == null) { return; }
        curState = state;
        //切换状态
        curState.OnEnter(null);
    }



    /// <summary>
    /// 切换状态
    /// </summary>
    /// <typeparam name="State"></typeparam>
    public void ChangeState<State>(object data = null) where State : FSMBaseState<T>
    {
        ChangeState(typeof(State), data);
    }
    public void ChangeState(Type next, object data = null)
    {


        // Start must have set a current state first, or this throws.
        if (curState == null)
        {
            throw new Exception("Current state is invalid.");
        }

        if (next == null)
        {

            throw new Exception($"目标状态类型为空");
        }

        if (!typeof(FSMBaseState<T>).IsAssignableFrom(next))
        {
            throw new Exception("类型无效" + next.FullName);
        }

        FSMBaseState<T> destState = GetState(next);

        if (destState == null)
        {
            throw new Exception("没有该状态" + next.FullName);
        }


        // Changing to the state that is already current does nothing: there is no OnExit and no
        // OnEnter, and the data is dropped.
        if (destState != curState)
        {
            curState.OnExit();
            Debug.Log($"{curState.GetType().FullName}=>{destState.GetType().FullName}");

            curState = destState;
            destState.OnEnter(data);
        }
    }

    public State GetState<State>() where State : FSMBaseState<T>
    {
        FSMBaseState<T> state;
        if (stateDic.TryGetValue(typeof(State).FullName, out state))
        {
            // Returns null when the type was never added; a subclass has its own full name, so it
            // is looked up as its own entry and not as its base.
            return (State)state;
        }
        return default(State);
    }

    public FSMBaseState<T> GetState(Type t)
    {
        FSMBaseState<T> state;
        if (stateDic.TryGetValue(t.FullName, out state))
        {
            return state;
        }
        return null;
    }

    /// <summary>
    /// 状态机上执行其状态方法
    /// </summary>
    public void UpdateFSM()
    {
        if (curState != null)
        {
            curState.OnUpdate();
        }
    }

}
