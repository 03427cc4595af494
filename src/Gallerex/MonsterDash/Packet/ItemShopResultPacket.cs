/*
 * Purchase result holding a player packet and a crystal entity; only the player packet gets the
 * hook, and it must be present.
 */
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    public class ItemShopResultPacket: ApiPacket
    {
		//ユーザーのステータス
		public PlayerPacket playerPacket { set; get; }

		//衝動した帰ンタルポイント
		public CrystalEntity crystalEntity { get; set;}


		public override void OnDeserialized()
		{
			playerPacket.OnDeserialized();
		}
    }
}
