/*
 * Stamina recovery result: crystals consumed and updated player status; only the status gets the
 * hook, and it must be present.
 */
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    public class ShopStaminaRecoverPacket: ApiPacket
    {
	    //消費クリスタル
	    public CrystalEntity crystalEntity {get; set;}

	    //プレイヤーのステータス
	    public PlayerStatusPacket playerStatusPacket {get; set;}

		public override void OnDeserialized()
		{
			playerStatusPacket.OnDeserialized();
		}
    }
}
