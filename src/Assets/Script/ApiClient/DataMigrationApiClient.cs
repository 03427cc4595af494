/*
 * Sends a data migration request to system-api. Request builds the command URL and serializes the
 * DataMigrationPacket into one PARAM_PACKET entry. It then hands both to a new
 * MonsterDashApiClient typed to DataMigrationResultPacket, stored in the inherited
 * monsterDashApiClient field.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;


namespace Assets.Script.ApiClient
{
	public class DataMigrationApiClient : BaseApiClient<DataMigrationResultPacket>
	{
		private const string API_NAME = "system-api";
		
		private const string CMD_NAME = "data-migration";
		
		public DataMigrationApiClient()
		{
		}
		
		/// <summary>
		/// Plain concatenation gives ApiClientConfig.server followed directly by
		/// system-api?cmd=data-migration, so server must already end with any separator the path
		/// needs.
		/// </summary>
		private string createURL()
		{
			var url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_NAME;
			
			return url;
		}

		private Dictionary<string, string> createParam(DataMigrationPacket dataMigrationPacket)
		{
			PacketSerializer<DataMigrationPacket> packetSerializer = new CommonPacketSerializer<DataMigrationPacket>();
			string paket = packetSerializer.SerializeObject(dataMigrationPacket);
			
			Dictionary<string, string> param = new Dictionary<string, string> {
				{PARAM_PACKET, paket}
			};
			return param;
		}
		
		public void Request(DataMigrationPacket dataMigrationPacket)
		{
			string url = this.createURL();
			Dictionary<string, string> param = createParam(dataMigrationPacket);
			
			// The URL and parameters are built before the client is created because its
			// constructor takes the URL. Each call replaces whatever instance an earlier Request
			// left in the field.
			this.monsterDashApiClient = new MonsterDashApiClient<DataMigrationResultPacket>(url);
			this.monsterDashApiClient.ApiRequest(param);
		}
	}
}
