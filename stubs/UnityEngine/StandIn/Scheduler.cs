// Stand-in for the Unity player's coroutine scheduler: runs each coroutine to its next yield and resumes it on the
// engine clock (null: next frame; WaitForSeconds: scaled time; custom instructions: keepWaiting; nested IEnumerator and
// Coroutine: when they end). A coroutine dies with its behaviour's object (destroyed or deactivated).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    /// <summary>
    /// The running coroutines.
    /// </summary>
    internal static class Scheduler
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();

        /// <summary>
        /// Starts a coroutine and runs it to its first yield; null when the object is inactive.
        /// </summary>
        internal static Coroutine Start(MonoBehaviour _owner, IEnumerator _routine)
        {
            if (_routine == null)
            {
                return null;
            }
            if (!_owner.gameObject.activeInHierarchy || _owner.destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + _owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.owner = _owner;
            c.routine = _routine;
            c.stack.Push(_routine);
            running.Add(c);
            Step(c);
            return c;
        }

        /// <summary>Stops a coroutine.</summary>
        internal static void Stop(Coroutine _c)
        {
            if (_c != null)
            {
                _c.done = true;
            }
        }

        /// <summary>Stops the coroutine of that behaviour running that enumerator.</summary>
        internal static void Stop(MonoBehaviour _owner, IEnumerator _routine)
        {
            foreach (Coroutine c in running)
            {
                if (c.owner == (object)_owner && c.routine == _routine)
                {
                    c.done = true;
                }
            }
        }

        /// <summary>Stops every coroutine of that behaviour.</summary>
        internal static void StopAll(MonoBehaviour _owner)
        {
            foreach (Coroutine c in running)
            {
                if (ReferenceEquals(c.owner, _owner))
                {
                    c.done = true;
                }
            }
        }

        /// <summary>Forgets every coroutine.</summary>
        internal static void Clear()
        {
            foreach (Coroutine c in running)
            {
                c.done = true;
            }
            running.Clear();
        }

        /// <summary>
        /// Resumes the coroutines whose wait is over (the end-of-frame ones, or the others).
        /// </summary>
        internal static void ResumeAll(bool _endOfFrame)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.done)
                {
                    continue;
                }
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                    continue;
                }
                if (c.endOfFrame == _endOfFrame && IsReady(c))
                {
                    Step(c);
                }
            }
            running.RemoveAll(c => c.done);
        }

        private static bool IsReady(Coroutine _c)
        {
            if (_c.endOfFrame)
            {
                return true;
            }
            if (_c.waitingOn != null)
            {
                return _c.waitingOn.done;
            }
            if (_c.waitingOp != null)
            {
                return _c.waitingOp.isDone;
            }
            if (Time.frameCount < _c.readyFrame)
            {
                return false;
            }
            return double.IsNaN(_c.resumeTime) || Time.scaled >= _c.resumeTime - 1e-6;
        }

        /// <summary>
        /// Resumes at once the coroutines that wait on one that just ended.
        /// </summary>
        private static void ResumeWaiters(Coroutine _ended)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.waitingOn == _ended && !c.done && !c.owner.destroyed && c.owner.gameObject.activeInHierarchy)
                {
                    Step(c);
                }
            }
        }

        private static void Step(Coroutine _c)
        {
            _c.resumeTime = double.NaN;
            _c.waitingOn = null;
            _c.waitingOp = null;
            _c.endOfFrame = false;
            while (!_c.done)
            {
                if (_c.stack.Count == 0)
                {
                    _c.done = true;
                    ResumeWaiters(_c);
                    return;
                }
                IEnumerator top = _c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Messages.Log(e);
                    _c.done = true;
                    return;
                }
                if (_c.done)
                {
                    return;
                }
                if (!moved)
                {
                    _c.stack.Pop();
                    continue;
                }
                if (top is CustomYieldInstruction)
                {
                    _c.readyFrame = Time.frameCount + 1;
                    return;
                }
                object y = top.Current;
                switch (y)
                {
                    case IEnumerator nested:
                        _c.stack.Push(nested);
                        continue;
                    case Coroutine other:
                        if (other.done)
                        {
                            continue;
                        }
                        _c.waitingOn = other;
                        return;
                    case WaitForSeconds wait:
                        _c.resumeTime = Time.scaled + wait.seconds;
                        _c.readyFrame = Time.frameCount + 1;
                        return;
                    case WaitForEndOfFrame _:
                        _c.endOfFrame = true;
                        return;
                    case AsyncOperation op:
                        if (op.isDone)
                        {
                            continue;
                        }
                        _c.waitingOp = op;
                        return;
                    default:
                        _c.readyFrame = Time.frameCount + 1;
                        return;
                }
            }
        }
    }
}
