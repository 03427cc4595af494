/*
 * Pairs a schedule with an item shop and forwards the hook to both in that order, so the shop's
 * goods list is processed too.
 */
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using Gallerex.Sdk.Core.Utility;

namespace Gallerex.MonsterDash.Packet
{
    public class ItemShopSchedulePacket: ApiPacket
    {
	    //スケジュールパケット
	    public SchedulePacket schedulePacket {get; set;}

	    //アイテムショップパケット
	    public ItemShopPacket itemShopPacket {get; set;}


		public override void OnDeserialized()
		{
			schedulePacket.OnDeserialized();
			itemShopPacket.OnDeserialized();
		}
    }
}
