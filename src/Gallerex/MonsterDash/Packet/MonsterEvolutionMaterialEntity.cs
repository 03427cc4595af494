using Gallerex.MonsterDash.Codes;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet {
	/// <summary>
	/// モンスター進化素材情報
	/// </summary>
	public class MonsterEvolutionMaterialEntity  {

		/// <summary>
		/// 進化素材タイプコード
		/// </summary>
		[JsonProperty("p0")]
		[JsonConverter(typeof(StringEnumConverter))]
		public EvolutionMaterialTypeCode evolutionMaterialTypeCode { get; set; }

		/// <summary>
		/// 素材ID
		/// </summary>
		[JsonProperty("p1")]
		public int materialId { get; set; }

		/// <summary>
		/// 需要素材数
		/// </summary>
		[JsonProperty("p2")]
		public int numMaterial { get; set; }
	}
}
