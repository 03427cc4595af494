/*
 * Groups banner items under one banner ID and display location, and forwards the deserialization
 * hook to every item in its list.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * バナーパケット
	 */
    public sealed class BannerPacket: ApiPacket
    {
		/*
		 * バナーアイテムID
		 */
        public int bannerId { get; set; }

		/*
		 * 表示位置コード
		 */
        public DisplayLocationCode displayLocationCode { get; set; }

		/*
		 * バナーアイテムパケットリスト
		 */
        public List<BannerItemPacket> bannerItemPacketList { get; set; }


		public override void OnDeserialized()
		{
			// The list is not null-checked, so the payload must carry it, even as an empty array.
			bannerItemPacketList.ForEach( delegate( BannerItemPacket bannerItemPacket ){
				bannerItemPacket.OnDeserialized();
			} );
		}
    }
}
