/*
 * Supplies the platform services PlatformBase asks for: a new timer, HMAC signing delegated to
 * GameSparksUtil, and a web socket. Each call creates a fresh object and keeps no state between
 * calls.
 */
using GameSparks.Core;
using System;

namespace GameSparks.Platforms
{
    public class DefaultPlatform : PlatformBase
    {
        public DefaultPlatform() : base()
        { }

        public override IGameSparksTimer GetTimer()
        {
            return new GameSparksTimer();
        }

        public override string MakeHmac(string stringToHmac, string secret)
        {
            return GameSparksUtil.MakeHmac(stringToHmac, secret);
        }

        public override IGameSparksWebSocket GetSocket(string url, Action<string> messageReceived, Action closed, Action opened, Action<string> error)
        {
            // The socket receives its URL and all four callbacks through Initialize before it is
            // returned, so the caller gets it already wired.
            GameSparksWebSocket websocket = new GameSparksWebSocket();
            websocket.Initialize(url, messageReceived, closed, opened, error);
            return websocket;
        }
    }
}
