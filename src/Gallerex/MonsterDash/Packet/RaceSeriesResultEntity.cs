using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * レースシリーズリザルトプレイパケット
	 */
	public class RaceSeriesResultEntity
	{
		/*
		 * プレイヤーID
		 */
		public int playerId { set; get; }

		/*
		 * シリーズ総合ラップタイム
		 */
		public float totalClearTime {set; get;}

		/*
		 * リザルトキー(リザルト結果)
		 */
		[JsonConverter(typeof(StringEnumConverter))]
		public RaceResultCode raceResultCode {set; get;}

		/*
		 * シリーズトロフィー
		 */
		[JsonConverter(typeof(StringEnumConverter))]
		public RaceSeriesTrophyCode raceSeriesTrophyCode {set; get;}

		/*
		 * レース終了結果パケットリスト
		 */
		public List<RaceResultPacket> raceResultPacketList {set; get;}

		/*
		 * 獲得したランクポイント
		 */
		public int rankPoint {set; get;}
	}
}
