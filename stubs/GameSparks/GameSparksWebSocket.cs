// Stand-in for the GameSparks Unity SDK's timer and web-socket contracts (namespace GameSparks): the stand-in SDK
// reaches its server in-process, so no socket is ever opened.
using System;

namespace GameSparks
{
    /// <summary>
    /// A timer that the SDK core drives.
    /// </summary>
    public interface IGameSparksTimer
    {
    }

    /// <summary>
    /// A web socket that the SDK core talks through.
    /// </summary>
    public interface IGameSparksWebSocket
    {
    }

    /// <summary>
    /// The SDK's web socket; it keeps the address and callbacks it is given and opens nothing.
    /// </summary>
    public class GameSparksWebSocket : IGameSparksWebSocket
    {
        private string url;
        private Action<string> onMessage;
        private Action onClose;
        private Action onOpen;
        private Action<string> onError;

        /// <summary>
        /// Keeps the address and the callbacks.
        /// </summary>
        public void Initialize(string _url, Action<string> _messageReceived, Action _closed, Action _opened, Action<string> _error)
        {
            url = _url;
            onMessage = _messageReceived;
            onClose = _closed;
            onOpen = _opened;
            onError = _error;
        }
    }
}
