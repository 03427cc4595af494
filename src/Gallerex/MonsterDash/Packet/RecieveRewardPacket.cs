/*
 * Reward receipt result: crystals gained, updated player status, and lists of player monsters and
 * evolution goods.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * 報酬受け取りパケット.
	 */
	public class RecieveRewardPacket : ApiPacket
	{
		//貰った帰ンタルポイント
		public int crystal {get; set;}

		public PlayerStatusPacket playerStatusPacket {get; set;}

		public List<PlayerMonsterPacket> playerMonsterPacketList {get; set;}

		public List<PlayerEvolutionGoodsPacket> evolutionGoodsPacketList {get; set;}


		public override void OnDeserialized()
		{
			// None of the three children is null-checked, so status, monster list and goods list
			// must all be present, with empty lists when nothing was granted.
			playerStatusPacket.OnDeserialized();
			playerMonsterPacketList.ForEach( delegate( PlayerMonsterPacket playerMonsterPacket ){
				playerMonsterPacket.OnDeserialized();
			} );
			evolutionGoodsPacketList.ForEach( delegate( PlayerEvolutionGoodsPacket playerEvolutionGoodsPacket ){
				playerEvolutionGoodsPacket.OnDeserialized();
			} );
		}
	}
}
