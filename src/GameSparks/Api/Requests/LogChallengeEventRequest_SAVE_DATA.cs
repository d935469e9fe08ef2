/*
 * Builds a LogChallengeEventRequest whose event key is fixed to SAVE_DATA, then lets the caller
 * fill its attributes through chained setters. Each setter writes one string under a fixed
 * attribute key into the inherited request data and returns the same instance, so calls can be
 * strung together before sending. When a reply arrives, BuildResponse wraps its data as a
 * LogChallengeEventResponse.
 */
namespace GameSparks.Api.Requests{
	using GameSparks.Core;
	using GameSparks.Api.Responses;
	
	public class LogChallengeEventRequest_SAVE_DATA : GSTypedRequest<LogChallengeEventRequest_SAVE_DATA, LogChallengeEventResponse>
	{
		/// <summary>
		/// The base receives the request type, and the event key is added straight after it. No
		/// setter touches eventKey, so every instance of this class targets SAVE_DATA.
		/// </summary>
		public LogChallengeEventRequest_SAVE_DATA() : base("LogChallengeEventRequest"){
			request.AddString("eventKey", "SAVE_DATA");
		}
		
		protected override GSTypedResponse BuildResponse(GSObject response)
		{
			// The cast assumes the object handed in is a GSData; any other GSObject subtype would
			// throw InvalidCastException here.
			return new LogChallengeEventResponse((GSData)response);
		}
		
		/// <summary>
		/// The instance of the challenge that this event should be sent
		/// to
		/// </summary>
		public LogChallengeEventRequest_SAVE_DATA SetChallengeInstanceId(string challengeInstanceId)
		{
			request.AddString("challengeInstanceId", challengeInstanceId);
			return this;
		}

		/// <summary>
		/// The attribute setters all take strings, so structured data such as deck contents must
		/// already be serialized by the caller before it is passed in.
		/// </summary>
		public LogChallengeEventRequest_SAVE_DATA Set_DeckBuilder( string value )
		{
			request.AddString("DeckBuilder", value);
			return this;
		}
		
		public LogChallengeEventRequest_SAVE_DATA Set_DungeonChoose( string value )
		{
			request.AddString("DungeonChoose", value);
			return this;
		}
		
		public LogChallengeEventRequest_SAVE_DATA Set_DungeonGame( string value )
		{
			request.AddString("DungeonGame", value);
			return this;
		}
		
		public LogChallengeEventRequest_SAVE_DATA Set_Inn( string value )
		{
			request.AddString("Inn", value);
			return this;
		}
		
		public LogChallengeEventRequest_SAVE_DATA Set_InventoryShop( string value )
		{
			request.AddString("InventoryShop", value);
			return this;
		}
		
		public LogChallengeEventRequest_SAVE_DATA Set_PlayerAbilities( string value )
		{
			request.AddString("PlayerAbilities", value);
			return this;
		}
		
		public LogChallengeEventRequest_SAVE_DATA Set_PlayerEconomy( string value )
		{
			request.AddString("PlayerEconomy", value);
			return this;
		}
		
		public LogChallengeEventRequest_SAVE_DATA Set_PlayerStats( string value )
		{
			request.AddString("PlayerStats", value);
			return this;
		}
		
		public LogChallengeEventRequest_SAVE_DATA Set_Credentials( string value )
		{
			request.AddString("Credentials", value);
			return this;
		}
		
		public LogChallengeEventRequest_SAVE_DATA Set_DungeonSettings( string value )
		{
			request.AddString("DungeonSettings", value);
			return this;
		}
		
		public LogChallengeEventRequest_SAVE_DATA Set_SecretDungeonSettings( string value )
		{
			request.AddString("SecretDungeonSettings", value);
			return this;
		}
		
		/// <summary>
		/// Slot is sent as text, not as a number, so the caller formats it, for example slot 2
		/// becomes "2".
		/// </summary>
		public LogChallengeEventRequest_SAVE_DATA Set_Slot( string value )
		{
			request.AddString("Slot", value);
			return this;
		}
		
		/// <summary>
		/// Count is also a string attribute; a count of 15 must be passed as "15".
		/// </summary>
		public LogChallengeEventRequest_SAVE_DATA Set_Count( string value )
		{
			request.AddString("Count", value);
			return this;
		}
		
		public LogChallengeEventRequest_SAVE_DATA Set_Achievements( string value )
		{
			request.AddString("Achievements", value);
			return this;
		}
	}
}
