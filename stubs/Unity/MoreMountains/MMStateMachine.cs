// Stand-in for MoreMountains.Tools MMStateMachine: remembers the current state of something (here a button).
using System;

namespace MoreMountains.Tools
{
    public class MMStateMachine<T> where T : struct, IComparable, IConvertible, IFormattable
    {
        public T CurrentState { get; protected set; }

        public virtual void ChangeState(T newState)
        {
            CurrentState = newState;
        }
    }
}
