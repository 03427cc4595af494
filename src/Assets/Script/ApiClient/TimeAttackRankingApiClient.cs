/*
 * Requests a slice of the time attack ranking. The URL carries only the command, and the request
 * packet is serialized into a single parameter under the base class's PARAM_PACKET key.
 * RequestRanking and RequestRankingAtFirst both build a packet with inclusive start and end
 * indexes and hand it to Request, which creates a new MonsterDashApiClient on every call.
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
	/// <summary>.
	/// タイムアタック平均タイムランキング取得API（期間限定戦ランキングAPI）
	/// </summary>
	public class TimeAttackRankingApiClient : BaseApiClient<TimeAttackRankingResponsePacket>
	{
		const string API_NAME = "time-attack-api";
		const string CMD_NAME = "ranking";

		// タイムアタックランキングを取得する件数のデフォルト
		public const int DEFAULT_NUM_RANKING_GET_LIMIT = 30;
		// タイムアタックランキングの取得開始位置
		public const int DEFAULT_NUM_FROM_RANKING = 0;

		/// <summary>
		/// ランキング上限数
		/// </summary>
		public const int MAX_RANKING_NUM = 100 * 100;

		public TimeAttackRankingApiClient()
		{
		}

		private string createURL()
		{
			string url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_NAME;
			return url;
		}

		private Dictionary<string, string> createParam(TimeAttackRankingRequestPacket timeAttackRankingRequestPacket)
		{
			// パケットクラスシリアライザ生成
			PacketSerializer<TimeAttackRankingRequestPacket> packetSerializer = new CommonPacketSerializer<TimeAttackRankingRequestPacket>();

			// パケット作成
			string strMstkParam = packetSerializer.SerializeObject(timeAttackRankingRequestPacket);

			Dictionary<string, string> param = new Dictionary<string, string>()
			{
				{ PARAM_PACKET, strMstkParam },
			};

			return param;
		}

		public void Request(TimeAttackRankingRequestPacket timeAttackRankingRequestPacket)
		{
			// URL生成
			string url = createURL();
			// パラメータ生成
			Dictionary<string, string> param = createParam(timeAttackRankingRequestPacket);

			// 通信開始
			monsterDashApiClient = new MonsterDashApiClient<TimeAttackRankingResponsePacket>(url);
			// The client is typed on TimeAttackRankingResponsePacket, not on the request packet
			// type.
			monsterDashApiClient.ApiRequest(param);
		}

		/// <summary>
		/// ランキングリクエスト
		/// </summary>
		/// <param name="timeattackId"></param>
		/// <param name="fromNum"></param>
		/// <param name="toNum"></param>
		public void RequestRanking(int timeattackId, int fromNum, int toNum)
		{
			TimeAttackRankingRequestPacket param = new TimeAttackRankingRequestPacket();
			param.timeAttackId = timeattackId;
			param.startIndex = fromNum;
			// endIndex is inclusive and toNum is used as a count, e.g. fromNum 30 and toNum 30
			// give indexes 30 to 59.
			param.endIndex = fromNum + toNum - 1;
			// 取得する件数を、ランキングの上限数までに調整する
			if (param.endIndex >= MAX_RANKING_NUM)
			{
				param.endIndex = MAX_RANKING_NUM - 1;
			}

			Request(param);
		}

		/// <summary>
		/// ランキング一覧表示から最初のランキングリクエスト
		/// </summary>
		/// <param name="timeattackId"></param>
		public void RequestRankingAtFirst(int timeattackId)
		{
			TimeAttackRankingRequestPacket param = new TimeAttackRankingRequestPacket();
			param.timeAttackId = timeattackId;
			param.startIndex = 0;
			// Requests indexes 0 to 29, which is DEFAULT_NUM_RANKING_GET_LIMIT (30) entries.
			param.endIndex = TimeAttackRankingApiClient.DEFAULT_NUM_RANKING_GET_LIMIT - 1;

			Request(param);
		}
	}
}
