/*
 * A named item shop with a description and its list of goods.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Api;
using Gallerex.Sdk.Core.Utility;
using Gallerex.Sdk.Core.Primitives;

namespace Gallerex.MonsterDash.Packet
{
    public class ItemShopPacket: ApiPacket
    {
	    //回復アイテムショップID
	    public int itemShopId {get; set;}

	    //商品一覧
	    public List<ItemShopGoodsPacket> itemShopGoodsPacketList {get; set;}

	    //アイテムショップ名
	    public string itemShopName {get; set;}

	    //アイテムショップ説明
	    public string itemShopText {get; set;}


		public override void OnDeserialized()
		{
			// Forwards the hook to each goods entry; the list is not null-checked, so a shop with
			// no goods must still send an empty list.
			itemShopGoodsPacketList.ForEach( delegate( ItemShopGoodsPacket itemShopGoodsPacket ){
				itemShopGoodsPacket.OnDeserialized();
			} );
		}
    }
}
