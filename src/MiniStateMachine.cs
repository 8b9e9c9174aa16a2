/*
 * Tracks the current and previous value of an enum-like struct. ChangeState ignores a value equal
 * to the current one. RestorePreviousState copies previous into current but leaves previous
 * unchanged, so restoring twice gives the same state.
 */
using UnityEngine;

public class MiniStateMachine<T> where T : struct,System.IComparable, System.IFormattable, System.IConvertible
{
    /// <summary>
    ///当前状态
    /// </summary>
    public T CurrentState { get; protected set; }
    /// <summary>
    /// 上一次状态
    /// </summary>
    public T PreviousState { get; protected set; }
    //修改状态
    public virtual void ChangeState(T newState)
    {
        if(newState.Equals(CurrentState)) return;
        PreviousState=CurrentState;
        CurrentState=newState;
    }
    //恢复到前一个状态
    public virtual void RestorePreviousState()
    {
        CurrentState=PreviousState;
    }
}
