/*
 * Carries one mission master row: its id, type and kind codes, sort order, key mission and reward
 * model ids, name and text, transViewCode with its stage, gacha and URL fields, and a Google
 * achievement id. The post-parse hook is empty.
 */
using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Codes;   // 「Gallerex.MonsterDash.Codes」の参照を追加

using Newtonsoft.Json;   // 「Newtonsoft.Json」の参照を追加
using Newtonsoft.Json.Converters;   // 「Newtonsoft.Json.Converters」の参照を追加

namespace Gallerex.MonsterDash.Packet {
	/// <summary>
	/// ミッションマスターAPIパケット
	/// </summary>
	public class MissionMasterPacket : ApiPacket {

		/// <summary>
		/// No member has a JsonProperty attribute, so unlike the other packets here, the JSON keys
		/// follow the property names rather than short codes like p0.
		/// </summary>
		public int missionId { get; set; }

		/// <summary>
		/// Enum codes in this class are read by name through StringEnumConverter.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public MissionTypeCode missionTypeCode { get; set; }

		[JsonConverter(typeof(StringEnumConverter))]
		public MissionKindCode missionKindCode { get; set; }

		public int sortOrder { get; set; }

		public int keyMissionId { get; set; }

		public int rewardModelId { get; set; }
		[JsonConverter(typeof(StringEnumConverter))]
		public TransViewCode transViewCode { get; set; }

		public string missionName { get; set; }
		public string missionText { get; set; }

		public int transViewStageId { get; set; }
		public int transViewGachaId { get; set; }
		public string transViewUrl { get; set; }
		public string googleAchievementId { get; set; }
		public string rewardText { get; set; }

		/// <summary>
		/// パース完了後の処理
		/// </summary>
		public override void OnDeserialized() {
			
		}
	}
}
