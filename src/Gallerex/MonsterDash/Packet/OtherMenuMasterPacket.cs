/*
 * Holds one other-menu entry, an id, title and URL read from p0 to p2, listed under m11 of the
 * master data; nothing is derived after parsing.
 */
using Gallerex.Sdk.Api;
using Gallerex.Sdk.Asset;
using Gallerex.MonsterDash.Codes;   // 「Gallerex.MonsterDash.Codes」の参照を追加
using Newtonsoft.Json;   // 「Newtonsoft.Json」の参照を追加
using Newtonsoft.Json.Converters;   // 「Newtonsoft.Json.Converters」の参照を追加


namespace Gallerex.MonsterDash.Packet
{
	public class OtherMenuMasterPacket : ApiPacket
	{
		/// <summary>
		/// サイトマスターId
		/// </summary>
		[JsonProperty("p0")]
		public int itemId { get; set; }

		/// <summary>
		/// タイトル
		/// </summary>
		[JsonProperty("p1")]
		public string title { get; set; }

		/// <summary>
		/// URL
		/// </summary>
		[JsonProperty("p2")]
		public string url { get; set; }


		/// <summary>
		/// The hook is empty, but MasterDataPacket still calls it for each entry.
		/// </summary>
		public override void OnDeserialized()
		{
		}
	}
}
