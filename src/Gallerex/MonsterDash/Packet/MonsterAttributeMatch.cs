using Gallerex.MonsterDash.Codes;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet {
	/// <summary>
	/// モンスター属性マッチ情報
	/// </summary>
	public class MonsterAttributeMatch  {

		/// <summary>
		/// 属性タイプコード
		/// </summary>
		[JsonProperty("p0")]
		[JsonConverter(typeof(StringEnumConverter))]
		public AttributeTypeCode attributeTypeCode { get; set; }

		/// <summary>
		/// 属性マッチコード
		/// </summary>
		[JsonProperty("p1")]
		[JsonConverter(typeof(StringEnumConverter))]
		public AttributeMatchCode attributeMatchCode { get; set; }

	}
}
