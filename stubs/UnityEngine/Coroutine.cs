// Stand-in for UnityEngine: coroutines and the yield instructions they wait on.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal bool waitEndOfFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal bool Ready()
        {
            if (wait is WaitForSeconds) return Time.time + 1e-6f >= resumeAt;
            if (wait is Coroutine) return ((Coroutine)wait).done;
            if (wait is WWW) return ((WWW)wait).isDone;
            if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
            return true;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;

        /// <summary>
        /// Here progress jumps from 0 to 1, while Unity's progress rises by degrees as the
        /// operation runs.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
    }
}
