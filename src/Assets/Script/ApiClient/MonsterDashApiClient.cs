/*
 * Adapts the SDK ApiClient to this game: every request carries headers taken from ApiClientConfig,
 * optional form fields are added before sending, and a nested parser turns response JSON into raw,
 * error, maintenance or typed packets with Newtonsoft.Json. Localized strings supply the network,
 * server and timeout error messages.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Accessor;
using Gallerex.Sdk.Api;
using Gallerex.Sdk.JsonDotNet;
using Gallerex.Sdk.NguiEx;

using Newtonsoft.Json;

namespace Assets.Script.ApiClient
{
	public class MonsterDashApiClient<T> : Gallerex.Sdk.Accessor.ApiClient<T> where T : ApiPacket , new()
	{
		
		/// <summary>
		/// Defaults the timeout to 30, passed unchanged to the base constructor.
		/// </summary>
		public MonsterDashApiClient( string url ) : this (  url , 30f ) {}
		
		public MonsterDashApiClient( string url , float timeout ) : base ( url , timeout )
		{
			// Headers are read once at construction, so ApiClientConfig must be filled in before a
			// client is created.
			httpClient.AddHeader ( "language-code",  ApiClientConfig.languageCodeName );
			httpClient.AddHeader ( "platform",  ApiClientConfig.platformCodeName );
			httpClient.AddHeader ( "uid",  ApiClientConfig.Uid );
			httpClient.AddHeader ( "app-version",  ApiClientConfig.appVersion );
			httpClient.AddHeader ( "player-id",  ApiClientConfig.playerId.ToString() );
		}
		
		public override RawPacketParser<T> GetRawPacketParser()
		{
			MonsterDashRawPacketParser monsterDashRawPacketParser = new MonsterDashRawPacketParser ();
			return monsterDashRawPacketParser;
		}
		
		public void ApiRequest() 
		{
			ApiRequest ( null );
		}
		
		public void ApiRequest ( Dictionary <string , string > fields  ) 
		{
			if( fields != null )
			{
				foreach( string key in fields.Keys )
				{
					// Each dictionary entry becomes one request field; null sends a request
					// without fields.
					httpClient.AddFiled ( key  , fields[key] );
				}
			}
			Request ();
		}
		
		public override string NetworkErrorMessage
		{
			get { 
				return ExLocalization.Get ( "Common_Network_Error_DialogDetail" ) ;
			}
		}
		
		public override string ServerErrorMessage
		{
			get {
				return ExLocalization.Get ( "Common_Server_Error_DialogDetail" ) ;
			}
		}
		
		public override string TimeoutErrorMessage
		{
			get {
				return ExLocalization.Get ( "Common_Network_Error_DialogDetail" ) ;
			}
		}
		
		class MonsterDashRawPacketParser : RawPacketParser<T>
		{
			public override RawPacket DeserializeRawPacket(string json)
			{
				RawPacket rawPacket = JsonConvert.DeserializeObject<RawPacket>(json);
				return rawPacket;
			}
			
			public override ErrorPacket DeserializeErrorPacket(string json)
			{
				ErrorPacket errorPacket = JsonConvert.DeserializeObject<ErrorPacket>(json);
				return errorPacket;
			}
			
			public override MaintenancePacket DeserializeMaintenancePacket(string json)
			{
				MaintenancePacket maintenancePacket = JsonConvert.DeserializeObject<MaintenancePacket>(json);
				return maintenancePacket;
			}
			
			public override T DeserializeObject(string json)
			{
				T packet = JsonConvert.DeserializeObject<T>(json);
				// OnDeserialized gives each packet type a hook that runs after Newtonsoft has
				// filled its fields.
				packet.OnDeserialized ();
				return packet;
			}
			
			protected override string getMobHeight()
			{
				return "MOB_HEIGHT_KEY_PLACEHOLDER";	
			}
			
			protected override string getMobWeight ()
			{
				// Returns the mob string derived in ApiClientConfig's Uid setter, so Uid must be
				// set before responses are parsed.
				return ApiClientConfig.mob;
			}
		}		
	}
}
