/*
 * Sends a serial request to serial-api's reward command. A SerialRequestPacket is serialized into
 * one PARAM_PACKET entry, and the reply is read as SerialResultPacket.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;


namespace Assets.Script.ApiClient
{
	/// <summary>
	/// Declared without an access modifier, so this class is internal to its assembly, unlike the
	/// public clients alongside it.
	/// </summary>
	class SerialApiClient : BaseApiClient<SerialResultPacket>
	{
		private const string API_NAME = "serial-api";
		
		private const string CMD_NAME = "reward";
		
		public SerialApiClient()
		{
		}
		
		/// <summary>
		/// Concatenation yields ApiClientConfig.server followed by serial-api?cmd=reward.
		/// </summary>
		private string createURL()
		{
			var url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_NAME;
			
			return url;
		}
		
		private Dictionary<string, string> createParam(SerialRequestPacket serialRequestPacket)
		{
			PacketSerializer<SerialRequestPacket> packetSerializer = new CommonPacketSerializer<SerialRequestPacket>();
			string paket = packetSerializer.SerializeObject(serialRequestPacket);
			
			Dictionary<string, string> param = new Dictionary<string, string> {
				{PARAM_PACKET, paket}
			};
			return param;
		}
		
		/// <summary>
		/// Each call stores a fresh client in the inherited field before starting the request.
		/// </summary>
		public void Request(SerialRequestPacket serialRequestPacket)
		{
			string url = this.createURL();
			Dictionary<string, string> param = createParam(serialRequestPacket);
			
			this.monsterDashApiClient = new MonsterDashApiClient<SerialResultPacket>(url);
			this.monsterDashApiClient.ApiRequest(param);
		}
	}
}
