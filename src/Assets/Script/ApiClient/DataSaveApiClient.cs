/*
 * Sends save data to system-api's data-save command. The DataSavePacket is serialized by
 * CommonPacketSerializer into a single PARAM_PACKET entry. A new MonsterDashApiClient typed to
 * DataSaveResultPacket is then created for the URL and given that dictionary.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;

namespace Assets.Script.ApiClient
{
	public class DataSaveApiClient : BaseApiClient<DataSaveResultPacket>
	{
		private const string API_NAME = "system-api";
		
		private const string CMD_NAME = "data-save";
		
		public DataSaveApiClient()
		{
		}
		
		private string createURL()
		{
			var url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_NAME;
			
			return url;
		}
		
		/// <summary>
		/// The returned dictionary always holds exactly one entry, keyed by the PARAM_PACKET
		/// constant that the class inherits rather than declares.
		/// </summary>
		private Dictionary<string, string> createParam(DataSavePacket dataSavePacket)
		{
			PacketSerializer<DataSavePacket> packetSerializer = new CommonPacketSerializer<DataSavePacket>();
			string paket = packetSerializer.SerializeObject(dataSavePacket);
			
			Dictionary<string, string> param = new Dictionary<string, string> {
				{PARAM_PACKET, paket}
			};
			return param;
		}
		
		public void Request(DataSavePacket dataSavePacket)
		{
			string url = this.createURL();
			Dictionary<string, string> param = createParam(dataSavePacket);
			
			// A new instance is made on every call, replacing any earlier one in the inherited
			// field.
			this.monsterDashApiClient = new MonsterDashApiClient<DataSaveResultPacket>(url);
			this.monsterDashApiClient.ApiRequest(param);
		}
	}
}
