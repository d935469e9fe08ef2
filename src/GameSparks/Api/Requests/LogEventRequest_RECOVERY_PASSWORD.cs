/*
 * Typed request builders that log the RECOVERY_PASSWORD event with a Username string field, either
 * as a plain event or inside a challenge. Each setter adds its field and returns the builder for
 * chaining.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_RECOVERY_PASSWORD : GSTypedRequest<LogEventRequest_RECOVERY_PASSWORD, LogEventResponse>
	{
		public LogEventRequest_RECOVERY_PASSWORD() : base("LogEventRequest")
		{
			request.AddString("eventKey", "RECOVERY_PASSWORD");
		}
		/// <summary>
		/// The value is sent as a plain string under the key Username, and this setter does no
		/// validation of it.
		/// </summary>
		public LogEventRequest_RECOVERY_PASSWORD Set_Username( string value )
		{
			request.AddString("Username", value);
			return this;
		}
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
	}
}

namespace GameSparks.Api.Requests
{
	/// <summary>
	/// Challenge variant: it uses the same event key and Username field, plus a challengeInstanceId
	/// field set through SetChallengeInstanceId.
	/// </summary>
	public class LogChallengeEventRequest_RECOVERY_PASSWORD : GSTypedRequest<LogChallengeEventRequest_RECOVERY_PASSWORD, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_RECOVERY_PASSWORD() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "RECOVERY_PASSWORD");
		}
		public LogChallengeEventRequest_RECOVERY_PASSWORD SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_RECOVERY_PASSWORD Set_Username( string value )
		{
			request.AddString("Username", value);
			return this;
		}
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
	}
}
