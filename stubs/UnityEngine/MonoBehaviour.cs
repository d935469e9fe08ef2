// Stand-in for UnityEngine.MonoBehaviour (Unity engine core): the game's scripts. The engine calls their messages
// (Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy) by reflection; coroutines run on the engine clock.
using System.Collections;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Base of the game's scripts.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Unity's IMGUI layout switch (kept only).</summary>
        public bool useGUILayout { get; set; } = true;

        /// <summary>
        /// Starts a coroutine: runs it at once to its first yield, then on the engine clock. Null when the object is inactive.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator _routine)
        {
            return Scheduler.Start(this, _routine);
        }

        /// <summary>
        /// Stops a coroutine started by this behaviour.
        /// </summary>
        public void StopCoroutine(Coroutine _routine)
        {
            Scheduler.Stop(_routine);
        }

        /// <summary>
        /// Stops the coroutine running that enumerator.
        /// </summary>
        public void StopCoroutine(IEnumerator _routine)
        {
            Scheduler.Stop(this, _routine);
        }

        /// <summary>
        /// Stops every coroutine of this behaviour.
        /// </summary>
        public void StopAllCoroutines()
        {
            Scheduler.StopAll(this);
        }
    }
}
