// Stand-in for Unity's coroutine types: Coroutine, YieldInstruction, WaitForSeconds, AsyncOperation. Stepped by
// EngineLoop once per frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float s; public WaitForSeconds(float seconds) { s = seconds; } }
    /// <summary>
    /// This AsyncOperation has no isDone or progress, and yielding one resumes on the next frame,
    /// because Ready treats any value other than WaitForSeconds or Coroutine like null. Unity
    /// instead waits for the operation to finish.
    /// </summary>
    public class AsyncOperation : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal Coroutine() { }
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float waitUntil;
        internal bool done;
        internal int stepped;

        internal void Stop() { done = true; stack.Clear(); }

        // Can the coroutine go on now?
        internal bool Ready()
        {
            if (wait is WaitForSeconds) return Time.time >= waitUntil;
            if (wait is Coroutine c) return c.done;
            return true;
        }

        internal void Step()
        {
            stepped = Time.frameCount;
            while (!done)
            {
                if (stack.Count == 0) { done = true; return; }
                var top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); return; }
                if (done) return;
                if (!moved) { stack.Pop(); continue; }
                var cur = top.Current;
                if (cur is IEnumerator && !(cur is YieldInstruction)) { stack.Push((IEnumerator)cur); continue; }
                wait = cur;
                if (cur is WaitForSeconds w) waitUntil = Time.time + w.s;
                return;
            }
        }
    }
}
