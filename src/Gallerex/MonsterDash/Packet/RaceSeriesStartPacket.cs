using System.Collections.Generic;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * レースシリーズ開始通知パケット
	 */
	public class RaceSeriesStartPacket : RequestPacket
	{
		/*
		 * シリーズ開始一意ID
		 */
		public string rsuid {get; set;}

		/*
		 * マルチプレイトークン
		 * 通常プレイ時はnull
		 * マルチプレイ
		 * 0～9の乱数、日時文字列(YYYYMMDDHHMMSSmmm)、逆順にした残り時間(mmssHHDDMMYY)
		 * それぞれ0埋めの20桁、プレイヤー毎
		 */
		public string multiToken {get; set;}

		/*
		 * レースシリーズ
		 */
		public int raceSeriesId {get; set;}

		/*
		 * プレイヤーごとのパーティ情報
		 */
		public List<RaceSeriesStartTeamPacket> raceSeriesStartTeamPacketList {get; set;}

		/*
		 * フレンドフラグ
		 */
		public bool isFriend {get; set;}
	}
}
