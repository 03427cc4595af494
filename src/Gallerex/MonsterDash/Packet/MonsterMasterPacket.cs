using System.Collections.Generic;
using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Codes;   // 「Gallerex.MonsterDash.Codes」の参照を追加

using Newtonsoft.Json;   // 「Newtonsoft.Json」の参照を追加
using Newtonsoft.Json.Converters;   // 「Newtonsoft.Json.Converters」の参照を追加

namespace Gallerex.MonsterDash.Packet {
	/// <summary>
	/// モンスターマスターAPIパケット
	/// </summary>
	public class MonsterMasterPacket : ApiPacket {

		/// <summary>
		/// モンスターID
		/// </summary>
		[JsonProperty("p0")]
		public int monsterId { get; set; }

		/// <summary>
		/// レアコード
		/// </summary>
		[JsonProperty("p1")]
		[JsonConverter(typeof(StringEnumConverter))]
		public RareCode rareCode { get; set; }

		/// <summary>
		/// モンスター種族コード
		/// </summary>
		[JsonProperty("p2")]
		[JsonConverter(typeof(StringEnumConverter))]
		public MonsterFamilyCode monsterFamilyCode { get; set; }

		/// <summary>
		/// モンスターカテゴリコード
		/// </summary>
		[JsonProperty("p3")]
		[JsonConverter(typeof(StringEnumConverter))]
		public MonsterCategoryCode monsterCategoryCode { get; set; }

		/// <summary>
		/// モンスタータイプコード
		/// </summary>
		[JsonProperty("p4")]
		[JsonConverter(typeof(StringEnumConverter))]
		public MonsterTypeCode monsterTypeCode { get; set; }

		/// <summary>
		/// モンスター強化タイプコード
		/// </summary>
		[JsonProperty("p5")]
		[JsonConverter(typeof(StringEnumConverter))]
		public MonsterPowerUpTypeCode monsterPowerUpTypeCode { get; set; }

		/// <summary>
		/// 属性タイプコード
		/// </summary>
		[JsonProperty("p6")]
		[JsonConverter(typeof(StringEnumConverter))]
		public AttributeTypeCode attributeTypeCode { get; set; }


		/// <summary>
		/// モデルID
		/// </summary>
		[JsonProperty("p7")]
		public int modelId { get; set; }

		/// <summary>
		/// SEセットID
		/// </summary>
		[JsonProperty("p8")]
		public int seSetId { get; set; }

		/// <summary>
		/// スタミナ回復量
		/// </summary>
		[JsonProperty("p9")]
		public float staminaRecovery { get; set; }

		/// <summary>
		/// 速度低下限界
		/// </summary>
		[JsonProperty("p10")]
		public float speedDownLimit { get; set; }

		/// <summary>
		/// モンスター名
		/// </summary>
		[JsonProperty("p11")]
		public string monsterName { get; set; }

		/// <summary>
		/// モンスター説明文
		/// </summary>
		[JsonProperty("p12")]
		public string monsterText { get; set; }

		/// <summary>
		/// 経験値テーブルマスターID
		/// </summary>
		[JsonProperty("p13")]
		public int expTableId { get; set; }

		/// <summary>
		/// リーダースキルマスターID
		/// </summary>
		[JsonProperty("p14")]
		public int leaderSkillId { get; set; }

		/// <summary>
		/// アクションスキルマスターID
		/// </summary>
		[JsonProperty("p15")]
		public int actionSkillId { get; set; }

		/// <summary>
		/// 基本強化ゴールド消費量
		/// </summary>
		[JsonProperty("p16")]
		public int basePowerUpCost {get; set; }

		/// <summary>
		/// 基本売却ゴールド獲得量
		/// </summary>
		[JsonProperty("p17")]
		public int basePrice {get; set; }

		/// <summary>
		/// 基本強化経験値獲得量
		/// </summary>
		[JsonProperty("p18")]
		public int basePowerUpExp {get; set; }

		/// <summary>
		/// 進化系統ID
		/// </summary>
		[JsonProperty("p19")]
		public int evolutionLineId { get; set; }

		/// <summary>
		/// 速度強化限界ステータス
		/// </summary>
		[JsonProperty("p20")]
		public float speedPowerUpLimit { get; set; }

		/// <summary>
		/// スタミナ強化限界ステータス
		/// </summary>
		[JsonProperty("p21")]
		public float staminaPowerUpLimit { get; set; }

		/// <summary>
		/// アイコンID
		/// </summary>
		[JsonProperty("p22")]
		public int iconId { get; set; }

		/// <summary>
		/// 速度成長レベルリスト
		/// </summary>
		[JsonProperty("l0")]
		public List<float> speedEachLevelList { get; set; }

		/// <summary>
		/// スタミナ成長レベル_リスト
		/// </summary>
		[JsonProperty("l1")]
		public List<float> staminaEachLevelList { get; set; }

		/// <summary>
		/// 属性マッチコードマップ
		/// </summary>
		[JsonIgnore]
		public Dictionary<AttributeTypeCode, AttributeMatchCode> attributeMatchCodeMap { get; set; }

		/// <summary>
		/// モンスター属性マッチ情報リスト
		/// </summary>
		[JsonProperty("l2")]
		public List<MonsterAttributeMatch> monsterAttributeMatchList { get; set; }

		/// <summary>
		/// モンスターパッシブスキル情報リスト
		/// </summary>
		[JsonProperty("l3")]
		public List<MonsterPassiveSkillPacket> passiveSkillPacketList { get; set; }

		/// <summary>
		/// モンスター進化情報リスト
		/// </summary>
		[JsonProperty("l4")]
		public List<MonsterEvolutionEntity> monsterEvolutionEntityList { get; set; }

        /// <summary>
        /// 廃盤格納
        /// </summary>
        [JsonIgnore]
        public bool deactive { get; set; }

        /// <summary>
        /// スキルID
        /// </summary>
        [JsonIgnore]
        public int skillId { get; set; }

		/// <summary>
		/// パース完了後の処理
		/// </summary>
		public override void OnDeserialized() {
			// Turns l2 into a lookup keyed by attribute. The map is built in a local and assigned
			// only at the end. If the loop throws, attributeMatchCodeMap keeps its earlier value
			// (null on a fresh packet) instead of a half-filled map.
			var attributeMatchCodeMap = new Dictionary<AttributeTypeCode, AttributeMatchCode>();
			// l2 must be present. A missing key leaves the list null and this loop throws
			// NullReferenceException. An empty list yields an empty map.
			foreach( var monsterAttributeMatch in this.monsterAttributeMatchList ) {
				// Add throws ArgumentException when two entries share an attribute type, so each
				// attribute may appear at most once in l2. Example: entries (A, M1) and (B, M2)
				// give a two-entry map, and a third entry for A fails the whole parse.
				attributeMatchCodeMap.Add( monsterAttributeMatch.attributeTypeCode, monsterAttributeMatch.attributeMatchCode );
			}
			// Attributes not listed in l2 have no key. Reading them with the indexer throws
			// KeyNotFoundException.
			this.attributeMatchCodeMap = attributeMatchCodeMap;
		}
	}
}
