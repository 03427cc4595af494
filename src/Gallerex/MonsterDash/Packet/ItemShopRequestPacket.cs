/*
 * Request naming a shop and a slot within it, matching itemShopId and slotId in
 * ItemShopGoodsPacket.
 */
using Gallerex.Sdk.Api;
using Gallerex.Sdk.Core.Utility;
using Gallerex.Sdk.Core.Primitives;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * リクエストパケット.
	 */
    public class ItemShopRequestPacket: RequestPacket
    {
	    public int itemShopId {get; set;}
	    public int slotId {get; set;}
    }
}
