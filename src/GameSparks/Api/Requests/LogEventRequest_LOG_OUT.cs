/*
 * Typed request builders that log the LOG_OUT event with an ID string field, either as a plain
 * event or inside a challenge. Each setter adds its field and returns the builder for chaining.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_LOG_OUT : GSTypedRequest<LogEventRequest_LOG_OUT, LogEventResponse>
	{
		public LogEventRequest_LOG_OUT() : base("LogEventRequest")
		{
			request.AddString("eventKey", "LOG_OUT");
		}
		public LogEventRequest_LOG_OUT Set_ID( string value )
		{
			request.AddString("ID", value);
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
	/// Challenge variant: it uses the same event key and ID field, plus challengeInstanceId.
	/// Because every setter returns this, the two setters can be called in either order on one
	/// expression.
	/// </summary>
	public class LogChallengeEventRequest_LOG_OUT : GSTypedRequest<LogChallengeEventRequest_LOG_OUT, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_LOG_OUT() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "LOG_OUT");
		}
		public LogChallengeEventRequest_LOG_OUT SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_LOG_OUT Set_ID( string value )
		{
			request.AddString("ID", value);
			return this;
		}
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
	}
}
