/*
 * Typed request builders that log the LOAD_DATA event. Apart from the event key, they carry no
 * fields, and BuildResponse wraps the reply in the matching response type.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_LOAD_DATA : GSTypedRequest<LogEventRequest_LOAD_DATA, LogEventResponse>
	{
		public LogEventRequest_LOAD_DATA() : base("LogEventRequest")
		{
			request.AddString("eventKey", "LOAD_DATA");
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
	/// Challenge variant of the same event. Its only extra field is challengeInstanceId, added by
	/// SetChallengeInstanceId, which returns the builder so calls can be chained.
	/// </summary>
	public class LogChallengeEventRequest_LOAD_DATA : GSTypedRequest<LogChallengeEventRequest_LOAD_DATA, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_LOAD_DATA() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "LOAD_DATA");
		}
		public LogChallengeEventRequest_LOAD_DATA SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
	}
}
