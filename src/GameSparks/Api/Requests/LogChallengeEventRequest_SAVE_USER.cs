/*
 * Builds a LogChallengeEventRequest fixed to the SAVE_USER event key, with chained setters for the
 * challenge instance and for Username and Password attributes. Each setter adds one string to the
 * request data and returns the same instance. Replies are wrapped as LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Responses;
	
	public class LogChallengeEventRequest_SAVE_USER : GSTypedRequest<LogChallengeEventRequest_SAVE_USER, LogChallengeEventResponse>
	{
		/// <summary>
		/// The event key is set once at construction and no setter here changes it.
		/// </summary>
		public LogChallengeEventRequest_SAVE_USER() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "SAVE_USER");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogChallengeEventResponse((GSData)response);
		}
		
		/// <summary>
		/// The instance of the challenge that this event should be sent
		/// to
		/// </summary>
		public LogChallengeEventRequest_SAVE_USER SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		public LogChallengeEventRequest_SAVE_USER Set_Username( string value )
		{
			request.AddString("Username", value);
			return this;
		}
		
		/// <summary>
		/// The password goes into the request data exactly as given, as a plain string; nothing in
		/// this class transforms it.
		/// </summary>
		public LogChallengeEventRequest_SAVE_USER Set_Password( string value )
		{
			request.AddString("Password", value);
			return this;
		}
	}
}
