/*
 * Builds a LogChallengeEventRequest fixed to the SEND_EMAIL event key, targeted at one challenge
 * instance. Chained setters add the SUB, BODY and TO attributes as strings, each returning the
 * same instance. The reply data is cast to GSData and wrapped as a LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Responses;
	
	public class LogChallengeEventRequest_SEND_EMAIL : GSTypedRequest<LogChallengeEventRequest_SEND_EMAIL, LogChallengeEventResponse>
	{
		/// <summary>
		/// Every instance starts with eventKey SEND_EMAIL, so the setters only add the message
		/// fields.
		/// </summary>
		public LogChallengeEventRequest_SEND_EMAIL() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "SEND_EMAIL");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		/// <summary>
		/// The instance of the challenge that this event should be sent
		/// to
		/// </summary>
		public LogChallengeEventRequest_SEND_EMAIL SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		/// <summary>
		/// SUB, BODY and TO are uppercase attribute keys, and the strings passed here are copied
		/// into the request data unchanged.
		/// </summary>
		public LogChallengeEventRequest_SEND_EMAIL Set_SUB( string value )
		{
			request.AddString("SUB", value);
			return this;
		}
		
		public LogChallengeEventRequest_SEND_EMAIL Set_BODY( string value )
		{
			request.AddString("BODY", value);
			return this;
		}
		
		public LogChallengeEventRequest_SEND_EMAIL Set_TO( string value )
		{
			request.AddString("TO", value);
			return this;
		}
	}
}
