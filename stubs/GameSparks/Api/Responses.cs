// Stand-in for the GameSparks Unity SDK's responses (namespace GameSparks.Api.Responses) to the requests the game sends.
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
    /// <summary>
    /// The answer to an AuthenticationRequest.
    /// </summary>
    public class AuthenticationResponse : GSTypedResponse
    {
        /// <summary>
        /// Wraps a response.
        /// </summary>
        public AuthenticationResponse(GSData _data) : base(_data)
        {
        }
    }

    /// <summary>
    /// The answer to a RegistrationRequest.
    /// </summary>
    public class RegistrationResponse : GSTypedResponse
    {
        /// <summary>
        /// Wraps a response.
        /// </summary>
        public RegistrationResponse(GSData _data) : base(_data)
        {
        }

        /// <summary>
        /// True when the account was created, false when the user name was taken.
        /// </summary>
        public bool? NewPlayer
        {
            get { return response.GetBoolean("newPlayer"); }
        }
    }

    /// <summary>
    /// The answer to a ChangeUserDetailsRequest.
    /// </summary>
    public class ChangeUserDetailsResponse : GSTypedResponse
    {
        /// <summary>
        /// Wraps a response.
        /// </summary>
        public ChangeUserDetailsResponse(GSData _data) : base(_data)
        {
        }
    }

    /// <summary>
    /// The answer to a LogEventRequest.
    /// </summary>
    public class LogEventResponse : GSTypedResponse
    {
        /// <summary>
        /// Wraps a response.
        /// </summary>
        public LogEventResponse(GSData _data) : base(_data)
        {
        }
    }

    /// <summary>
    /// The answer to a LogChallengeEventRequest.
    /// </summary>
    public class LogChallengeEventResponse : GSTypedResponse
    {
        /// <summary>
        /// Wraps a response.
        /// </summary>
        public LogChallengeEventResponse(GSData _data) : base(_data)
        {
        }
    }
}
