/*
 * Typed request builders that log the GET_ONLINE_STATUS event with a PLAYER_ID string field,
 * either as a plain event or inside a challenge. Each setter returns the builder for chaining.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_GET_ONLINE_STATUS : GSTypedRequest<LogEventRequest_GET_ONLINE_STATUS, LogEventResponse>
	{
		public LogEventRequest_GET_ONLINE_STATUS() : base("LogEventRequest")
		{
			request.AddString("eventKey", "GET_ONLINE_STATUS");
		}
		public LogEventRequest_GET_ONLINE_STATUS Set_PLAYER_ID( string value )
		{
			request.AddString("PLAYER_ID", value);
			return this;
		}
		/// <summary>
		/// The raw response is cast to GSData before it is wrapped, so a response object of any
		/// other type would throw an InvalidCastException here.
		/// </summary>
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
	}
}

namespace GameSparks.Api.Requests
{
	/// <summary>
	/// Challenge variant: it uses the same event key and PLAYER_ID field, plus a
	/// challengeInstanceId field set through SetChallengeInstanceId.
	/// </summary>
	public class LogChallengeEventRequest_GET_ONLINE_STATUS : GSTypedRequest<LogChallengeEventRequest_GET_ONLINE_STATUS, LogChallengeEventResponse>
	{
		public LogChallengeEventRequest_GET_ONLINE_STATUS() : base("LogChallengeEventRequest")
		{
			request.AddString("eventKey", "GET_ONLINE_STATUS");
		}
		public LogChallengeEventRequest_GET_ONLINE_STATUS SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}
		public LogChallengeEventRequest_GET_ONLINE_STATUS Set_PLAYER_ID( string value )
		{
			request.AddString("PLAYER_ID", value);
			return this;
		}
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
	}
}
