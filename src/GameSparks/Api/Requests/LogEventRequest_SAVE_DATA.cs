/*
 * Typed request builder that logs the SAVE_DATA event. It has only a plain-event form and no
 * challenge variant. Each setter adds one string field named after the setter, such as
 * DeckBuilder, PlayerStats or Achievements, and returns the builder, so a save is built by
 * chaining the setters that are wanted.
 */
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

namespace GameSparks.Api.Requests{
	public class LogEventRequest_SAVE_DATA : GSTypedRequest<LogEventRequest_SAVE_DATA, LogEventResponse>
	{
		public LogEventRequest_SAVE_DATA() : base("LogEventRequest")
		{
			request.AddString("eventKey", "SAVE_DATA");
		}
		/// <summary>
		/// Every value is passed as a string, so any structured data must already be serialized
		/// into text before it is set here.
		/// </summary>
		public LogEventRequest_SAVE_DATA Set_DeckBuilder( string value )
		{
			request.AddString("DeckBuilder", value);
			return this;
		}
		public LogEventRequest_SAVE_DATA Set_DungeonChoose( string value )
		{
			request.AddString("DungeonChoose", value);
			return this;
		}
		public LogEventRequest_SAVE_DATA Set_DungeonGame( string value )
		{
			request.AddString("DungeonGame", value);
			return this;
		}
		public LogEventRequest_SAVE_DATA Set_Inn( string value )
		{
			request.AddString("Inn", value);
			return this;
		}
		public LogEventRequest_SAVE_DATA Set_InventoryShop( string value )
		{
			request.AddString("InventoryShop", value);
			return this;
		}
		public LogEventRequest_SAVE_DATA Set_PlayerAbilities( string value )
		{
			request.AddString("PlayerAbilities", value);
			return this;
		}
		public LogEventRequest_SAVE_DATA Set_PlayerEconomy( string value )
		{
			request.AddString("PlayerEconomy", value);
			return this;
		}
		public LogEventRequest_SAVE_DATA Set_PlayerStats( string value )
		{
			request.AddString("PlayerStats", value);
			return this;
		}
		public LogEventRequest_SAVE_DATA Set_Credentials( string value )
		{
			request.AddString("Credentials", value);
			return this;
		}
		public LogEventRequest_SAVE_DATA Set_DungeonSettings( string value )
		{
			request.AddString("DungeonSettings", value);
			return this;
		}
		public LogEventRequest_SAVE_DATA Set_SecretDungeonSettings( string value )
		{
			request.AddString("SecretDungeonSettings", value);
			return this;
		}
		public LogEventRequest_SAVE_DATA Set_Slot( string value )
		{
			request.AddString("Slot", value);
			return this;
		}
		/// <summary>
		/// Count is also sent as a string rather than a number, for example "3".
		/// </summary>
		public LogEventRequest_SAVE_DATA Set_Count( string value )
		{
			request.AddString("Count", value);
			return this;
		}
		public LogEventRequest_SAVE_DATA Set_Achievements( string value )
		{
			request.AddString("Achievements", value);
			return this;
		}
		/// <summary>
		/// The raw response is cast to GSData and wrapped in a LogEventResponse. An incompatible
		/// object would throw at the cast.
		/// </summary>
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			return new LogEventResponse((GSData)response);
		}
	}
}
