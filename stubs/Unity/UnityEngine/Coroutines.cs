// Stand-in for Unity's coroutine types: YieldInstruction, Coroutine, WaitForSeconds, WaitForEndOfFrame, AsyncOperation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, endOfFrame;
        internal int resumeFrame;
        internal double waitTime = -1;
        internal Coroutine waitFor;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>Everything here completes at once.</summary>
    public class AsyncOperation : YieldInstruction { }
}
