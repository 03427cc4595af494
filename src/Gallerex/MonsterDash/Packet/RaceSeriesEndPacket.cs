using System.Collections.Generic;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * レースシリーズ終了通知パケット
	 */
	public class RaceSeriesEndPacket : RequestPacket
	{
		/*
		 * マルチプレイトークン
		 * 通常プレイ時はnull
		 * マルチプレイ
		 * 0～9の乱数、日時文字列(YYYYMMDDHHMMSSmmm)、逆順にした残り時間(mmssHHDDMMYY)
		 * それぞれ0埋めの20桁、プレイヤー毎
		 */
		public string multiToken {get; set;}

		// RaceSeriesStartResultPacketのrsuidと同じものを設定する
		public string rsuid { get; set;}

		/*
		 * マルチプレイ参加メンバー
		 * MultiSeriesのplayerRoleIdと同等
		 */
		public List<int> activePlayerIdList {get; set;}
	}
}
