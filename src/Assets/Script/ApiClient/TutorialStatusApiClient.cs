/*
 * Sends a TutorialStatusPacket to the tutorial-status command. The packet is serialized into one
 * parameter under PARAM_PACKET, and each Request creates a new MonsterDashApiClient whose result
 * type is PlayerStatusPacket.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.Sdk.Api;
using Gallerex.Sdk.JsonDotNet;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Api;
using Gallerex.MonsterDash.Api.Utility;

namespace Assets.Script.ApiClient
{
	/// <summary>
	/// チュートリアルステータスAPI
	/// </summary>
	public class TutorialStatusApiClient : BaseApiClient<PlayerStatusPacket>
	{
		const string API_NAME = "tutorial-api";
		const string CMD_NAME = "tutorial-status";

		public TutorialStatusApiClient()
		{
		}

		private string createURL()
		{
			string url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_NAME;
			return url;
		}

		private Dictionary<string, string> createParam(TutorialStatusPacket tutorialStatusPacket)
		{
			// パケットクラスシリアライザ生成
			PacketSerializer<TutorialStatusPacket> packetSerializer = new CommonPacketSerializer<TutorialStatusPacket>();

			// パケット作成
			string strMstkParam = packetSerializer.SerializeObject(tutorialStatusPacket);

			Dictionary<string, string> param = new Dictionary<string, string>()
			{
				{ PARAM_PACKET, strMstkParam },
			};

			return param;
		}

		public void Request(TutorialStatusPacket tutorialStatusPacket)
		{
			// URL生成
			string url = createURL();
			// パラメータ生成
			Dictionary<string, string> param = createParam(tutorialStatusPacket);

			// 通信開始
			monsterDashApiClient = new MonsterDashApiClient<PlayerStatusPacket>(url);
			monsterDashApiClient.ApiRequest(param);
		}
	}
}
