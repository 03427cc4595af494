/*
 * Migration result holding a player ID and a save data string; it is nested in
 * DataMigrationInfoPacket, and its hook is empty.
 */
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
	public class DataMigrationResultPacket : ApiPacket
	{
		/*
		 * プレイヤーID
		 */
		public int playerId { get; set;}

		/*
		 * セーブデータ
		 */
		public string saveData { get; set;}

		public override void OnDeserialized(){}
	}
}
