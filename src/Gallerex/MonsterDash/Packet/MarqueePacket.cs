/*
 * Scrolling message text with its banner ID and display location code; it holds no nested packets,
 * so its hook is empty.
 */
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    public sealed class MarqueePacket: ApiPacket
    {
		//バナーID
        public int bannerId { get; set; }
		//表示位置コード
        public DisplayLocationCode displayLocationCode { get; set; }
	    //メッセージ
        public string message { get; set; }

		public override void OnDeserialized(){}
    }
}
