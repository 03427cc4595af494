/*
 * Result of a data save: the player ID, a serial code and the migration data expiry as a DateTime;
 * its hook is empty.
 */
using System;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * データセーブ結果パケット
	 */
	public class DataSaveResultPacket : ApiPacket
	{
		/*
		 * プレイヤーID
		 */
		public int playerId { get; set;}

		/*
		 * シリアルコード
		 */
		public string serialCodeId { get; set;}

		/*
		 * 移行データ有効期限
		 */
		public DateTime limitDate { get; set;}

		public override void OnDeserialized(){}
	}
}
