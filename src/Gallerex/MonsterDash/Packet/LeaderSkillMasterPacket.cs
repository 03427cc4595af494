/*
 * Holds one leader skill master row: an id, effect and target codes, a name and a text, then rate
 * values under keys p5 to p22 and a list of attribute codes under l0. All values are stored as
 * received, and OnDeserialized does nothing.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Codes;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
	/// <summary>
	/// Keys p13 to p22 are public fields, not properties. Json.NET binds both kinds the same way
	/// through JsonProperty, but code that reflects over properties alone will miss those ten
	/// values. The elements of attributeTypeCodeList have no StringEnumConverter, so they are
	/// serialized as numbers, unlike the two code properties, which are written as names.
	/// </summary>
	public class LeaderSkillMasterPacket : ApiPacket
	{




		/// <summary>アシストスキルマスターID</summary>
		[JsonProperty("p0")]
		public int leaderSkillId { get; set; }
		/// <summary>アシストスキル効果タイプ</summary>
		[JsonProperty("p1"), JsonConverter(typeof(StringEnumConverter))]
		public LeaderSkillEffectTypeCode leaderSkillEffectTypeCode { get; set; }
		/// <summary>アシストスキル対象コード</summary>
		[JsonProperty("p2"), JsonConverter(typeof(StringEnumConverter))]
		public LeaderSkillEffectTargetCode leaderSkillEffectTargetCode { get; set; }
		/// <summary>アシストスキル名</summary>
		[JsonProperty("p3")]
		public string leaderSkillName { get; set; }
		/// <summary>アシストスキルテキスト</summary>
		[JsonProperty("p4")]
		public string leaderSkillText { get; set; }
		/// <summary>スタミナ回復率</summary>
		[JsonProperty("p5")]
		public float staminaRecoveryUpRate { get; set; }
		/// <summary>スキルゲージ回復率</summary>
		[JsonProperty("p6")]
		public float skillGaugeRecoveryUpRate { get; set; }
		/// <summary>度胸上昇</summary>
		[JsonProperty("p7")]
		public float gutsUpRate { get; set; }
		/// <summary>属性相性アップ倍率</summary>
		[JsonProperty("p8")]
		public int attributeMatchUp { get; set; }
		/// <summary>スキル効果時間アップ率</summary>
		[JsonProperty("p9")]
		public float skillEffectTimeBonusRate { get; set; }
		/// <summary>スキル効果量アップ率</summary>
		[JsonProperty("p10")]
		public float skillEffectUpBonusRate { get; set; }
		/// <summary>パワーUP倍率</summary>
		[JsonProperty("p11")]
		public float powerUpRate { get; set; }
		/// <summary>他レーサー速度減少量軽減倍率</summary>
		[JsonProperty("p12")]
		public float antiSpeedDownRate { get; set; }
		/// <summary>超ラッキータッチ効果量倍率</summary>
		[JsonProperty("p13")]
		public float niceTouchEffectUpRate;
		/// <summary>超ラッキータッチ成功範囲拡大値倍率</summary>
		[JsonProperty("p14")]
		public float niceTouchSuccessRangeUpRate;
		/// <summary>回復アップ倍率</summary>
		[JsonProperty("p15")]
		public float recoveryUpRate;
		/// <summary>スピードアップ倍率</summary>
		[JsonProperty("p16")]
		public float speedUpRate;
		/// <summary>スタミナ消費軽減倍率</summary>
		[JsonProperty("p17")]
		public float staminaCostDownRate;
		/// <summary>ドロップ出現率アップ倍率</summary>
		[JsonProperty("p18")]
		public float dropRateUpRate;
		/// <summary>獲得経験値倍率</summary>
		[JsonProperty("p19")]
		public float expUpRate;
		/// <summary>いっぱいコイン加算値</summary>
		[JsonProperty("p20")]
		public float goldUp;
		/// <summary>おきにいりボーナス追加獲得ポイント倍率</summary>
		[JsonProperty("p21")]
		public float honorPointUpRate;
		/// <summary>のぶつかりスピードUP倍率</summary>
		[JsonProperty("p22")]
		public float teamworkSpeedUpRate;
		/// <summary>属性List</summary>
		[JsonProperty("l0")]
		public List<AttributeTypeCode> attributeTypeCodeList { get; set; }

		/// <summary>
		/// Empty, so attributeTypeCodeList stays null, rather than becoming an empty list, when l0
		/// is absent from the input.
		/// </summary>
		public override void OnDeserialized()
		{
		}
	}
}
