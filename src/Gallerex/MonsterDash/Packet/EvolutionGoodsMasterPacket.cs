/*
 * Holds one evolution goods master row: an id, a name and a text mapped from keys p0 to p2, with
 * nothing derived after loading.
 */
using Gallerex.Sdk.Api;
using Newtonsoft.Json;

namespace Gallerex.MonsterDash.Packet
{
	public class EvolutionGoodsMasterPacket : ApiPacket
	{
		[JsonProperty("p0")]
		public int evolutionGoodsId { get; set; }

		[JsonProperty("p1")]
		public string evolutionGoodsName { get; set; }

		[JsonProperty("p2")]
		public string evolutionGoodsText { get; set; }

		public override void OnDeserialized()
		{
		}
	}
}
