// Stand-in for the GameSparks Unity SDK's hidden behaviour that hands responses to the game on the main thread:
// queued callbacks run from its Update, one engine frame or more after the request was sent.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

namespace GameSparks.Core
{
    /// <summary>
    /// A persistent hidden behaviour that runs the queued response callbacks.
    /// </summary>
    internal class GameSparksDispatcher : MonoBehaviour
    {
        private static readonly List<Action> pending = new List<Action>();
        private static GameSparksDispatcher runner;

        static GameSparksDispatcher()
        {
            Engine.Resetting += delegate ()
            {
                pending.Clear();
                runner = null;
            };
        }

        /// <summary>
        /// Queues a callback for the next Update of the runner, creating the runner when there is none.
        /// </summary>
        public static void Post(Action _callback)
        {
            pending.Add(_callback);
            if (runner == null)
            {
                GameObject host = new GameObject("GameSparksDispatcher");
                DontDestroyOnLoad(host);
                runner = host.AddComponent<GameSparksDispatcher>();
            }
        }

        private void Update()
        {
            Action[] due = pending.ToArray();
            pending.Clear();
            foreach (Action callback in due)
            {
                try
                {
                    callback();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
        }
    }
}
