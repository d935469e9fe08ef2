/*
 * Builds a plain LogEventRequest fixed to the SAVE_USER event key, with no challenge instance.
 * Chained setters add Username and Password as strings, and replies become LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Responses;
	
	public class LogEventRequest_SAVE_USER : GSTypedRequest<LogEventRequest_SAVE_USER, LogEventResponse>
	{
		public LogEventRequest_SAVE_USER() : base("LogEventRequest"){
			// eventKey is fixed here, so the two setters only add the user fields.
			request.AddString("eventKey", "SAVE_USER");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_SAVE_USER Set_Username( string value )
		{
			request.AddString("Username", value);
			return this;
		}
		
		public LogEventRequest_SAVE_USER Set_Password( string value )
		{
			request.AddString("Password", value);
			return this;
		}
	}
}
