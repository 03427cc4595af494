using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Codes;   // 「Gallerex.MonsterDash.Codes」の参照を追加

using Newtonsoft.Json;   // 「Newtonsoft.Json」の参照を追加
using Newtonsoft.Json.Converters;   // 「Newtonsoft.Json.Converters」の参照を追加

namespace Gallerex.MonsterDash.Packet {
	/// <summary>
	/// モンスターパッシブスキルAPIパケット
	/// </summary>
	public class MonsterPassiveSkillPacket : ApiPacket {

		/// <summary>
		/// パッシブスキルマスターID
		/// </summary>
		[JsonProperty("p0")]
		public int passiveSkillId { get; set; }

		/// <summary>
		/// パッシブスキルレベル
		/// </summary>
		[JsonProperty("p1")]
		public int level { get; set; }

		/// <summary>
		/// パース完了後の処理
		/// </summary>
		public override void OnDeserialized() {
			
		}
	}
}
