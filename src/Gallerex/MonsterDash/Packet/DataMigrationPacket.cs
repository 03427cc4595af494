/*
 * Request body for data migration: a player ID, a serial code, model data and a migration token,
 * with no deserialization hook.
 */
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
	public class DataMigrationPacket : RequestPacket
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
		 * モデルデータ
		 */
		public string modelData { get; set;}

		/*
		 * 移行トークン
		 */
		public string dataMigrationToken { get; set;}
	}
}
