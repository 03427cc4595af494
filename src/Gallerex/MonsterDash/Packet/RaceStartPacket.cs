using System.Collections.Generic;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * レース開始通知パケット
	 */
	public class RaceStartPacket : RequestPacket
	{
		/*
		 * マルチプレイトークン
		 * 通常プレイ時はnull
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
