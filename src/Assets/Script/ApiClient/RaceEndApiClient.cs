/*
 * Sends the race-end command through race-api. Request builds the URL and turns the RaceEndPacket
 * into JSON. It sends that JSON as the one PARAM_PACKET parameter through a new
 * MonsterDashApiClient typed for RaceEndResultPacket.
 */
using System.Collections.Generic;
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    /// <summary>
    /// レース終了
    /// </summary>
    public class RaceEndApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.RaceEndResultPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "race-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_GACHA = "race-end";

        public RaceEndApiClient()
			: base()
        {

        }

        /// <summary>
        /// URL生成
        /// </summary>
        /// <returns></returns>
        private string createURL()
        {
            string url = ApiClientConfig.server + API_NAME;
            // Here CMD_GACHA is "race-end"; no other query parameter is added, so race details
            // reach the server only inside the JSON.
            url += "?cmd=" + CMD_GACHA;
            return url;
        }

		/// <summary>
		/// リクエストデータ生成
		/// </summary>
		/// <returns></returns>
        private Dictionary<string, string> createParam(Gallerex.MonsterDash.Packet.RaceEndPacket raceEndPacket)
        {
            // The serializer is rebuilt on every call rather than cached.
            Gallerex.Sdk.Api.PacketSerializer<Gallerex.MonsterDash.Packet.RaceEndPacket> serializer = new Gallerex.Sdk.JsonDotNet.CommonPacketSerializer<Gallerex.MonsterDash.Packet.RaceEndPacket>();
            string jsonPacket = serializer.SerializeObject(raceEndPacket);

            Dictionary<string, string> dic = new Dictionary<string, string>{
                {PARAM_PACKET, jsonPacket}
            };

			return dic;
		}

		/// <summary>
		/// リクエスト
		/// </summary>
        public void Request(Gallerex.MonsterDash.Packet.RaceEndPacket raceEndPacket)
        {
            string urlRaceEnd = createURL();
            Dictionary<string, string> param = createParam(raceEndPacket);
            // Each call stores a new client in the inherited member, so the previous client is no
            // longer referenced from this object.
            monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.RaceEndResultPacket>(urlRaceEnd);
			monsterDashApiClient.ApiRequest(param);
        }
    }
}
