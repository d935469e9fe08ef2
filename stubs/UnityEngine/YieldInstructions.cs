// Stand-in for Unity's coroutine yield instructions (Unity engine core): YieldInstruction, Coroutine,
// CustomYieldInstruction, WaitForSeconds (scaled time), WaitForSecondsRealtime, WaitUntil, WaitWhile, WaitForEndOfFrame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Base of the instructions a coroutine yields.
    /// </summary>
    public class YieldInstruction
    {
    }

    /// <summary>
    /// A running coroutine; yielding it waits until it ends.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        /// <summary>The behaviour that runs it.</summary>
        internal MonoBehaviour owner;

        /// <summary>The outer enumerator first, nested ones on top.</summary>
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();

        /// <summary>The first (outer) enumerator.</summary>
        internal IEnumerator routine;

        /// <summary>Ended, or stopped.</summary>
        internal bool done;

        /// <summary>Not resumed before this frame.</summary>
        internal int readyFrame;

        /// <summary>Scaled time to wait for (WaitForSeconds), or NaN.</summary>
        internal double resumeTime = double.NaN;

        /// <summary>Coroutine waited on.</summary>
        internal Coroutine waitingOn;

        /// <summary>Async operation waited on.</summary>
        internal AsyncOperation waitingOp;

        /// <summary>Waits for the end of the frame.</summary>
        internal bool endOfFrame;

        internal Coroutine()
        {
        }
    }

    /// <summary>
    /// A yield instruction that waits while keepWaiting is true.
    /// </summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        /// <summary>True while the coroutine should keep waiting.</summary>
        public abstract bool keepWaiting { get; }

        /// <summary>Always null.</summary>
        public object Current => null;

        /// <summary>keepWaiting.</summary>
        public bool MoveNext()
        {
            return keepWaiting;
        }

        /// <summary>Does nothing.</summary>
        public virtual void Reset()
        {
        }
    }

    /// <summary>
    /// Waits that many seconds of scaled time.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        /// <summary>The seconds to wait.</summary>
        internal readonly float seconds;

        /// <summary>
        /// Waits that many seconds of scaled time.
        /// </summary>
        public WaitForSeconds(float _seconds)
        {
            seconds = _seconds;
        }
    }

    /// <summary>
    /// Waits that many seconds of unscaled time.
    /// </summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private double until = -1;

        /// <summary>The seconds to wait.</summary>
        public float waitTime { get; set; }

        /// <summary>
        /// Waits that many seconds of unscaled time, counted from the first check.
        /// </summary>
        public WaitForSecondsRealtime(float _time)
        {
            waitTime = _time;
        }

        /// <summary>True until the time has passed.</summary>
        public override bool keepWaiting
        {
            get
            {
                if (until < 0)
                {
                    until = Time.realtime + waitTime;
                }
                if (Time.realtime < until - 1e-6)
                {
                    return true;
                }
                until = -1;
                return false;
            }
        }
    }

    /// <summary>
    /// Waits until the predicate is true.
    /// </summary>
    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        /// <summary>
        /// Waits until the predicate is true.
        /// </summary>
        public WaitUntil(Func<bool> _predicate)
        {
            predicate = _predicate;
        }

        /// <summary>True while the predicate is false.</summary>
        public override bool keepWaiting => !predicate();
    }

    /// <summary>
    /// Waits while the predicate is true.
    /// </summary>
    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        /// <summary>
        /// Waits while the predicate is true.
        /// </summary>
        public WaitWhile(Func<bool> _predicate)
        {
            predicate = _predicate;
        }

        /// <summary>True while the predicate is true.</summary>
        public override bool keepWaiting => predicate();
    }

    /// <summary>
    /// Waits until the end of the frame (after OnGUI).
    /// </summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
