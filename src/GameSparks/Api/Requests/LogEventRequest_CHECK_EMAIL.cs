/*
 * Typed request builders that log the CHECK_EMAIL event, either as a plain event or inside a
 * challenge. Each setter adds one named string field and returns the builder, so calls can be
 * chained, and BuildResponse wraps the raw reply in the matching event-response type.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_CHECK_EMAIL : GSTypedRequest<LogEventRequest_CHECK_EMAIL, LogEventResponse>
	{
		public LogEventRequest_CHECK_EMAIL() : base("LogEventRequest")
		{
			request.AddString("eventKey", "CHECK_EMAIL");
		}
		public LogEventRequest_CHECK_EMAIL Set_Username( string value )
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
	/// Same event key, but sent as a challenge event, with SetChallengeInstanceId adding a
	/// challengeInstanceId field next to Username.
	/// </summary>
	public class LogChallengeEventRequest_CHECK_EMAIL : GSTypedRequest<LogChallengeEventRequest_CHECK_EMAIL, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_CHECK_EMAIL() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "CHECK_EMAIL");
		}
		public LogChallengeEventRequest_CHECK_EMAIL SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_CHECK_EMAIL Set_Username( string value )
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
