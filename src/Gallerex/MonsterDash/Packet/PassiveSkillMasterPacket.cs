using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Codes;   // 「Gallerex.MonsterDash.Codes」の参照を追加

using Newtonsoft.Json;   // 「Newtonsoft.Json」の参照を追加
using Newtonsoft.Json.Converters;   // 「Newtonsoft.Json.Converters」の参照を追加

using System.Collections.Generic;

namespace Gallerex.MonsterDash.Packet {
	/// <summary>
	/// パッシブスキルマスターAPIパケット
	/// </summary>
	public class PassiveSkillMasterPacket : ApiPacket {

		/// <summary>
		/// パッシブスキルマスターID
		/// </summary>
		[JsonProperty("p0")]
		public int passiveSkillId { get; set; }

		/// <summary>
		/// パッシブスキル効果
		/// </summary>
		[JsonProperty("p1")]
		[JsonConverter( typeof( StringEnumConverter ) )]
		public PassiveSkillEffectTypeCode passiveSkillEffectTypeCode { get; set; }

		/// <summary>
		/// パッシブスキル名
		/// </summary>
		[JsonProperty("p2")]
		public string passiveSkillName { get; set; }

		/// <summary>
		/// パッシブスキル説明文
		/// </summary>
		[JsonProperty("p3")]
		public string passiveSkillText { get; set; }

		/// <summary>
		/// スタミナ回復率
		/// </summary>
		[JsonProperty("p4")]
		public float staminaRecoverRate { get; set; }

		/// <summary>
		/// パワーアップ補正値
		/// </summary>
		[JsonProperty("p5")]
		public int powerUp { get; set; }

		/// <summary>
		/// ダッシュ力アップ補正値
		/// </summary>
		[JsonProperty("p6")]
		public int dashUp { get; set; }

		/// <summary>
		/// 根性アップ補正値
		/// </summary>
		[JsonProperty("p7")]
		public int gutsUp { get; set; }

		/// <summary>
		/// 冷静さアップ補正値
		/// </summary>
		[JsonProperty("p8")]
		public int calmUp { get; set; }

		/// <summary>
		/// スキルゲージ回復量
		/// </summary>
		[JsonProperty("p9")]
		public int skillGaugeRecovery { get; set; }

		/// <summary>
		/// 速度低下対策
		/// </summary>
		[JsonProperty("p10")]
		public float antiSpeedDownRate { get; set; }

		/// <summary>
		/// スタミナ減少対策
		/// </summary>
		[JsonProperty("p11")]
		public float antiStaminaDownRate { get; set; }

		/// <summary>
		/// 足場滑り対策
		/// </summary>
		[JsonProperty("p12")]
		public float antiSlipFloor { get; set; }

		/// <summary>
		/// ライフ減少対策
		/// </summary>
		[JsonProperty("p13")]
		public float antiDamageFloor { get; set; }

		/// <summary>
		/// パッシブスキル効果範囲コード
		/// </summary>
		[JsonProperty("p14")]
		public PassiveSkillEffectRangeCode passiveSkillEffectRangeCode { get; set; }

		/// <summary>
		/// スタミナ減少床対策率
		/// </summary>
		[JsonProperty("p15")]
		public float antiStaminaDownFloorRate { get; set; }

		/// <summary>
		/// 速度増加率
		/// </summary>
		[JsonProperty("p16")]
		public float speedUpRate { get; set; }

		/// <summary>
		/// スタミナ消費減少率
		/// </summary>
		[JsonProperty("p17")]
		public float staminaCostDownRate { get; set; }

		/// <summary>
		/// 速度低下軽減値
		/// </summary>
		[JsonProperty("p18")]
		public int speedDownReduce { get; set; }

        /// <summary>
        /// 経験値増加率
        /// </summary>
        [JsonProperty("p19")]
        public float expUpRate { get; set; }

        /// <summary>
        /// ゴールド増加率
        /// </summary>
        [JsonProperty("p20")]
        public float goldUpRate { get; set; }

        /// <summary>
        /// 名誉ポイント増加率
        /// </summary>
        [JsonProperty("p21")]
        public float honorPointUpRate { get; set; }

        /// <summary>
        /// レアカード出現率増加率
        /// </summary>
        [JsonProperty("p22")]
        public float rewardBoxDropRateUpRate { get; set; }

        /// <summary>
        /// スタート補助効果発動率アップ
        /// </summary>
        [JsonProperty("p23")]
        public float startDashEffectUpRate { get; set; }

        /// <summary>
        /// スタート補助効果範囲アップ
        /// </summary>
        [JsonProperty("p24")]
        public float startDashEffectRangeUpRate { get; set; }


        /// <summary>
        /// 属性タイプコードリスト
        /// </summary>
        [JsonProperty("l0")]
		public List<AttributeTypeCode> attributeTypeCodeList { get; set; }

		/// <summary>
		/// This value is excluded from JSON in both directions. No payload key sets it, and it is
		/// not written out. The getter always returns 0f, so it contributes nothing to any sum or
		/// product whatever the server sends for this skill. Every other rate and correction here
		/// comes from a p-key. A key missing from the payload leaves its field at 0, and a missing
		/// l0 leaves attributeTypeCodeList null. Keys p0 to p24 and l0 must keep matching the
		/// server's names.
		/// </summary>
		[JsonIgnore]
		/// スキル回復
		public float skillRecovery { get { return 0f;} }

		/// <summary>
		/// パース完了後の処理
		/// </summary>
		public override void OnDeserialized() {
			
		}
	}
}
