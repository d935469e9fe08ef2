// Stand-in for the GameSparks Unity SDK's GameSparks.Platforms.PlatformBase: the behaviour that adapts the SDK to the
// device (the game's DefaultPlatform derives from it and is added at run time).
using System;
using GameSparks.Core;
using GameSparks.Server;
using UnityEngine;

namespace GameSparks.Platforms
{
    /// <summary>
    /// The device adapter: timers, signing and sockets come from the subclass; the player id from the session.
    /// </summary>
    public abstract class PlatformBase : MonoBehaviour, IGSPlatform
    {
        /// <summary>
        /// A new adapter.
        /// </summary>
        protected PlatformBase()
        {
        }

        /// <summary>
        /// The id of the player signed in on this device, or null.
        /// </summary>
        public string UserId
        {
            get { return GameSparksServer.SignedInPlayerId(); }
        }

        /// <summary>
        /// A new timer for the core.
        /// </summary>
        public abstract IGameSparksTimer GetTimer();

        /// <summary>
        /// The HMAC of a text under a secret.
        /// </summary>
        public abstract string MakeHmac(string _stringToHmac, string _secret);

        /// <summary>
        /// A socket to the server, with its callbacks.
        /// </summary>
        public abstract IGameSparksWebSocket GetSocket(string _url, Action<string> _messageReceived, Action _closed, Action _opened, Action<string> _error);
    }
}
