// Stand-in for the GameSparks Unity SDK's built-in requests (namespace GameSparks.Api.Requests) that the game sends:
// AuthenticationRequest, RegistrationRequest, ChangeUserDetailsRequest and LogEventRequest.
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
    /// <summary>
    /// Signs a player in with a user name and password.
    /// </summary>
    public class AuthenticationRequest : GSTypedRequest<AuthenticationRequest, AuthenticationResponse>
    {
        /// <summary>
        /// An empty sign-in request.
        /// </summary>
        public AuthenticationRequest() : base("AuthenticationRequest")
        {
        }

        /// <summary>
        /// Sets the user name.
        /// </summary>
        public AuthenticationRequest SetUserName(string _userName)
        {
            request.AddString("userName", _userName);
            return this;
        }

        /// <summary>
        /// Sets the password.
        /// </summary>
        public AuthenticationRequest SetPassword(string _password)
        {
            request.AddString("password", _password);
            return this;
        }

        /// <inheritdoc/>
        protected override GSTypedResponse BuildResponse(GSObject _response)
        {
            return new AuthenticationResponse(_response);
        }
    }

    /// <summary>
    /// Creates an account and signs it in.
    /// </summary>
    public class RegistrationRequest : GSTypedRequest<RegistrationRequest, RegistrationResponse>
    {
        /// <summary>
        /// An empty registration request.
        /// </summary>
        public RegistrationRequest() : base("RegistrationRequest")
        {
        }

        /// <summary>
        /// Sets the name shown to other players.
        /// </summary>
        public RegistrationRequest SetDisplayName(string _displayName)
        {
            request.AddString("displayName", _displayName);
            return this;
        }

        /// <summary>
        /// Sets the user name.
        /// </summary>
        public RegistrationRequest SetUserName(string _userName)
        {
            request.AddString("userName", _userName);
            return this;
        }

        /// <summary>
        /// Sets the password.
        /// </summary>
        public RegistrationRequest SetPassword(string _password)
        {
            request.AddString("password", _password);
            return this;
        }

        /// <inheritdoc/>
        protected override GSTypedResponse BuildResponse(GSObject _response)
        {
            return new RegistrationResponse(_response);
        }
    }

    /// <summary>
    /// Changes the signed-in player's details.
    /// </summary>
    public class ChangeUserDetailsRequest : GSTypedRequest<ChangeUserDetailsRequest, ChangeUserDetailsResponse>
    {
        /// <summary>
        /// An empty change request.
        /// </summary>
        public ChangeUserDetailsRequest() : base("ChangeUserDetailsRequest")
        {
        }

        /// <summary>
        /// Sets the new password.
        /// </summary>
        public ChangeUserDetailsRequest SetNewPassword(string _newPassword)
        {
            request.AddString("newPassword", _newPassword);
            return this;
        }

        /// <inheritdoc/>
        protected override GSTypedResponse BuildResponse(GSObject _response)
        {
            return new ChangeUserDetailsResponse(_response);
        }
    }

    /// <summary>
    /// Sends one of the game's events, with its attributes, to the server's script for that event.
    /// </summary>
    public class LogEventRequest : GSTypedRequest<LogEventRequest, LogEventResponse>
    {
        /// <summary>
        /// An empty event request.
        /// </summary>
        public LogEventRequest() : base("LogEventRequest")
        {
        }

        /// <summary>
        /// Sets the event's key, e.g. "SAVE_DATA".
        /// </summary>
        public LogEventRequest SetEventKey(string _eventKey)
        {
            request.AddString("eventKey", _eventKey);
            return this;
        }

        /// <summary>
        /// Sets a string attribute of the event.
        /// </summary>
        public LogEventRequest SetEventAttribute(string _key, string _value)
        {
            request.AddString(_key, _value);
            return this;
        }

        /// <inheritdoc/>
        protected override GSTypedResponse BuildResponse(GSObject _response)
        {
            return new LogEventResponse(_response);
        }
    }
}
