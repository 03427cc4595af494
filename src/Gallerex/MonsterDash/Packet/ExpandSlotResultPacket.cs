/*
 * Result of a slot expansion: crystals spent, the updated player status and a list of player
 * monsters.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * 拡張結果パケット.
	 */
	public sealed class ExpandSlotResultPacket : ApiPacket
	{
		//消費したクリスタル(ポイント)
	    public CrystalEntity crystalEntity { get; set;}

		//プレイヤーのステータス
	    public PlayerStatusPacket playerStatusPacket { get; set;}

	    public List<PlayerMonsterPacket> playerMonsterPacketList { get; set;}


		public override void OnDeserialized()
		{
			if( playerStatusPacket != null ){
				playerStatusPacket.OnDeserialized();
			}
			// The status may be absent, but the monster list is not null-checked and must be
			// present, even as an empty list.
			playerMonsterPacketList.ForEach( delegate( PlayerMonsterPacket playerMonsterPacket ){
				playerMonsterPacket.OnDeserialized();
			} );
		}
	}
}
