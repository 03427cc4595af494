/*
 * Holds one item master row: an id, a name and a text under keys p0 to p2, stored as received,
 * with an empty OnDeserialized.
 */
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
	public class ItemMasterPacket : ApiPacket
	{



		/// <summary>アイテムマスターID</summary>
		[JsonProperty("p0")]
		public int itemId { get; set; }
		/// <summary>アイテム名称</summary>
		[JsonProperty("p1")]
		public string itemName { get; set; }
		/// <summary>アイテムテキスト</summary>
		[JsonProperty("p2")]
		public string itemText { get; set; }


		public override void OnDeserialized()
		{
		}
	}
}
