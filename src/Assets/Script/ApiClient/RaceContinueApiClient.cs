/*
 * Sends the race-continue command to race-api. Request builds the URL and createParam serializes
 * the RaceContinuePacket to JSON. Request then calls ApiRequest with the single PARAM_PACKET entry
 * on a new MonsterDashApiClient typed for RaceContinueResultPacket. The race-end,
 * friend-match-enter and last-entry-team clients share race-api and differ only by cmd.
 */
using System.Collections.Generic;
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    /// <summary>
    /// レースコンティニュー
    /// </summary>
    public class RaceContinueApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.RaceContinueResultPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "race-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_GACHA = "race-continue";

        public RaceContinueApiClient()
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
            // CMD_GACHA holds "race-continue" in this class, so with a prefix P the URL is P +
            // "race-api?cmd=race-continue".
            url += "?cmd=" + CMD_GACHA;
            return url;
        }

		/// <summary>
		/// リクエストデータ生成
		/// </summary>
        /// <param name="raceContinuePacket">リクエストパケット</param>
		/// <returns></returns>
		private Dictionary<string, string> createParam(Gallerex.MonsterDash.Packet.RaceContinuePacket raceContinuePacket)
        {
            Gallerex.Sdk.Api.PacketSerializer<Gallerex.MonsterDash.Packet.RaceContinuePacket> serializer = new Gallerex.Sdk.JsonDotNet.CommonPacketSerializer<Gallerex.MonsterDash.Packet.RaceContinuePacket>();
            string jsonPacket = serializer.SerializeObject(raceContinuePacket);

            // The map always has exactly one key.
            Dictionary<string, string> dic = new Dictionary<string, string>{
                {PARAM_PACKET, jsonPacket}
            };

			return dic;
		}

		/// <summary>
		/// リクエスト
		/// </summary>
        /// <param name="raceContinuePacket">リクエストパケット</param>
        public void Request(Gallerex.MonsterDash.Packet.RaceContinuePacket raceContinuePacket)
        {
            // URL and parameters are built first because the client needs the URL at construction
            // and receives the parameters only at ApiRequest.
            string urlRaceContinue = createURL();
            Dictionary<string, string> param = createParam(raceContinuePacket);
            monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.RaceContinueResultPacket>(urlRaceContinue);
			monsterDashApiClient.ApiRequest(param);
        }
    }
}
