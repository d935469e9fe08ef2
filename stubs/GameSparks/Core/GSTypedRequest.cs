// Stand-in for the GameSparks Unity SDK's typed request and response bases (namespace GameSparks.Core): a request
// is answered by the in-process server stand-in (GameSparks.Server.GameSparksServer) and its callback runs on a later
// engine frame, as the real SDK's did.
using System;
using GameSparks.Server;

namespace GameSparks.Core
{
    /// <summary>
    /// A request of one class, answered with a typed response.
    /// </summary>
    public abstract class GSTypedRequest<RequestType, ResponseType> where ResponseType : GSTypedResponse
    {
        /// <summary>
        /// The request's data as it goes to the server.
        /// </summary>
        protected GSRequest request;

        /// <summary>
        /// A request of a class, e.g. "LogEventRequest".
        /// </summary>
        public GSTypedRequest(string _targetType)
        {
            request = new GSRequest(_targetType);
        }

        /// <summary>
        /// Wraps the server's answer in the typed response.
        /// </summary>
        protected abstract GSTypedResponse BuildResponse(GSObject _response);

        /// <summary>
        /// Hands the request to the server now; the callback gets the response on a later engine frame.
        /// </summary>
        public void Send(Action<ResponseType> _callback)
        {
            GSObject answer = GameSparksServer.Answer(request);
            GameSparksDispatcher.Post(delegate ()
            {
                if (_callback != null)
                {
                    _callback((ResponseType)BuildResponse(answer));
                }
            });
        }
    }

    /// <summary>
    /// A response from the server: its errors, if any, and the data its script sent back.
    /// </summary>
    public abstract class GSTypedResponse
    {
        /// <summary>
        /// The whole response.
        /// </summary>
        protected GSData response;

        /// <summary>
        /// Wraps a response.
        /// </summary>
        protected GSTypedResponse(GSData _response)
        {
            response = _response;
        }

        /// <summary>
        /// Whether the server answered with errors.
        /// </summary>
        public bool HasErrors
        {
            get { return response.GetGSData("error") != null; }
        }

        /// <summary>
        /// The errors by field, e.g. {"DETAILS":"UNRECOGNISED"}; null when there are none.
        /// </summary>
        public GSData Errors
        {
            get { return response.GetGSData("error"); }
        }

        /// <summary>
        /// The data the event's script sent back; empty when it sent none.
        /// </summary>
        public GSData ScriptData
        {
            get { return response.GetGSData("scriptData") ?? new GSData(); }
        }
    }
}
