/*
 * Builds a plain LogEventRequest fixed to the SEND_EMAIL event key, not tied to any challenge.
 * Chained setters add SUB, BODY and TO as strings. The reply data is cast to GSData and wrapped as
 * a LogEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Responses;
	
	public class LogEventRequest_SEND_EMAIL : GSTypedRequest<LogEventRequest_SEND_EMAIL, LogEventResponse>
	{
		public LogEventRequest_SEND_EMAIL() : base("LogEventRequest"){
			request.AddString("eventKey", "SEND_EMAIL");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// The cast requires the incoming object to be a GSData; otherwise it throws
			// InvalidCastException.
			return new LogEventResponse((GSData)response);
		}
		
		public LogEventRequest_SEND_EMAIL Set_SUB( string value )
		{
			request.AddString("SUB", value);
			return this;
		}
		
		public LogEventRequest_SEND_EMAIL Set_BODY( string value )
		{
			request.AddString("BODY", value);
			return this;
		}
		
		public LogEventRequest_SEND_EMAIL Set_TO( string value )
		{
			request.AddString("TO", value);
			return this;
		}
	}
}
