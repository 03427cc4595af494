using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using Gallerex.Sdk.Core.Primitives;
using Gallerex.Sdk.Core.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * レース参加チーム情報
	 */
	public class RaceTeamPacket
	{
		/*
		 * プレイヤーID
		 */
		public int playerId {get; set;}

		/*
		 * パーティID
		 */
		public int teamId {get; set;}

		/*
		 * ブラー処理も用にプレイヤー名を送る
		 */
		public string playerName {get; set;}

		/*
		 * 初期レーン
		 */
		[JsonConverter(typeof(StringEnumConverter))]
		public CourseLaneCode courseLaneCode {get; set;}

		/*
		 * レースで使う特訓レベル(ダッシュ)
		 */
		public int startDashLevel {get; set;}

		/*
		 * レースで使う特訓レベル(欲しい入手)
		 */
		public int niceTouchLevel {get; set;}

		/*
		 * モンスター一覧
		 */
		public List<RaceMonsterPacket> raceMonsterPacketList {get; set;}

		/*
		 * レースグループ
		 */
		[JsonConverter(typeof(StringEnumConverter))]
		public RaceGroupCode raceGroupCode {get; set;}
	}
}
