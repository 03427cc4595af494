/*
 * Reports whether migration data exists, plus an optional migration result whose hook runs only
 * when that result was supplied.
 */
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * 移行データ情報パケット
	 */
    public class DataMigrationInfoPacket : ApiPacket
    {
		/*
		 * 移行データ有無フラグ
		 */
		public bool isMigrationData { get; set;}

		/*
		 * 移行データ更新結果パケット
		 */
		public DataMigrationResultPacket dataMigrationResultPacket { get; set;}

		public override void OnDeserialized()
		{
			// Here the result is allowed to be missing, unlike the unchecked children in most
			// sibling packets.
			if( dataMigrationResultPacket != null )
			{
				dataMigrationResultPacket.OnDeserialized();
			}
		}
	}
}
