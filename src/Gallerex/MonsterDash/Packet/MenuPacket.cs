/*
 * Menu state: a button identifier from ButtonNameDefine.BUTTON and a status code. Both are read
 * and written as enum names through StringEnumConverter, so renaming members of either enum
 * changes the wire format.
 */
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * メニューパケット.
	 */
    public sealed class MenuPacket: ApiPacket
    {
		/*
		 * メニューID
		 */
        [JsonConverter(typeof(StringEnumConverter))]
        public ButtonNameDefine.BUTTON menuIdCode { get; set; }

		/*
		 * メニュー表示状態コード
		 */
		[JsonConverter(typeof(StringEnumConverter))]
		public MenuStatusCode menuStatusCode { get; set; }

		public override void OnDeserialized(){}
    }
}
