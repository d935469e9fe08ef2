// Stand-in for UnityEngine.AsyncOperation (Unity engine core): a scene load or unload that completes over the following
// frames (progress stops at 0.9 while allowSceneActivation is false).
using System;

namespace UnityEngine
{
    /// <summary>
    /// A scene load or unload in progress; yield it to wait until it is done.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>Frames this operation has been pending.</summary>
        internal int frames;

        /// <summary>Done.</summary>
        public bool isDone { get; internal set; }

        /// <summary>0 to 0.9 while loading, 1 when done.</summary>
        public float progress { get; internal set; }

        /// <summary>When false, the load stops at 0.9 until it is set true.</summary>
        public bool allowSceneActivation { get; set; } = true;

        /// <summary>Raised when the operation is done.</summary>
        public event Action<AsyncOperation> completed;

        /// <summary>Marks the operation done and raises completed.</summary>
        internal void Finish()
        {
            progress = 1f;
            isDone = true;
            completed?.Invoke(this);
        }
    }
}
