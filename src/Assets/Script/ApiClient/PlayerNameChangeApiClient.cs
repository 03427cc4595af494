/*
 * Sends the name-change command to player-api. Request builds the URL and serializes the
 * PlayerNameChangePacket to JSON under PARAM_PACKET. It passes the map to ApiRequest on a new
 * MonsterDashApiClient typed for PlayerProfilePacket. The class has no access modifier, so it is
 * internal and visible only within its own assembly.
 */
using System.Collections.Generic;
using gallerex.coreextension.api;
using UnityEngine;
using Gallerex.MonsterDash.Packet;

namespace Assets.Script.ApiClient
{
    /// <summary>
    /// 名前を変更するのリクエストクライアント
    /// </summary>
    class PlayerNameChangeApiClient : BaseApiClient<PlayerProfilePacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "player-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_NAME = "name-change";

        public PlayerNameChangeApiClient()
			: base()
        {

        }

        /// <summary>
        /// URL生成
        /// </summary>
        /// <returns></returns>
        private string createURL()
        {
            // No separator is added after the server prefix, so with a prefix P the URL is P +
            // "player-api?cmd=name-change".
            string url = ApiClientConfig.server + API_NAME;
            url += "?cmd=" + CMD_NAME;
            return url;
        }

		/// <summary>
		/// リクエストデータ生成
		/// </summary>
        /// <param name="playerNameChangePacket">変更名</param>
		/// <returns></returns>
		private Dictionary<string, string> createParam(Gallerex.MonsterDash.Packet.PlayerNameChangePacket playerNameChangePacket)
        {
            // Whatever the packet holds travels only inside this JSON string; the URL carries just
            // the command.
            Gallerex.Sdk.Api.PacketSerializer<Gallerex.MonsterDash.Packet.PlayerNameChangePacket> serializer = new Gallerex.Sdk.JsonDotNet.CommonPacketSerializer<Gallerex.MonsterDash.Packet.PlayerNameChangePacket>();
            string jsonPacket = serializer.SerializeObject(playerNameChangePacket);

            Dictionary<string, string> dic = new Dictionary<string, string>{
                {PARAM_PACKET, jsonPacket}
            };

			return dic;
		}

    	/// <summary>
        /// 名前を変更するのリクエスト
		/// </summary>
        public void Request(Gallerex.MonsterDash.Packet.PlayerNameChangePacket playerNameChangePacket)
        {
            string urlPlayerNameChange = createURL();
            Dictionary<string, string> param = createParam(playerNameChangePacket);
            // The response is typed as PlayerProfilePacket, matching the BaseApiClient argument,
            // rather than a name-change result type.
            monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.PlayerProfilePacket>(urlPlayerNameChange);
			monsterDashApiClient.ApiRequest(param);
        }
    }
}
