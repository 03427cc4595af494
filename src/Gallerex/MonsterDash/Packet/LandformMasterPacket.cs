/*
 * Describes one terrain type: the attribute it applies to, its effect and pulse-rate codes, a
 * model id, and rate multipliers for match, power, acceleration, grip, stamina, skill gauge, guts
 * and speed.
 */
using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Codes;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace Gallerex.MonsterDash.Packet
{
	/// <summary>
	/// A plain class outside ApiPacket with no JsonProperty attributes. Json.NET binds values by
	/// property name, and StringEnumConverter reads and writes the three code enums as names.
	/// </summary>
	public class LandformMasterPacket
	{
		/// <summary>地形ID</summary>
		public int landformId { get; set; }
		/// <summary>対象属性</summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public AttributeTypeCode attributeTypeCode { get; set; }
		/// <summary>地形効果タイプ</summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public LandformEffectTypeCode landformEffectTypeCode { get; set; }
		/// <summary>脈動の起こりやすさ</summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public LandformPulseRateCode landformPulseRateCode { get; set; }
		/// <summary>地形モデルID</summary>
		public int modelId { get; set; }
		/// <summary>相性値増加率</summary>
		public float attributeMatchRate { get; set; }
		/// <summary>パワー増加率</summary>
		public float powerRate { get; set; }
		/// <summary>加速増加率</summary>
		public float accelerateRate { get; set; }
		/// <summary>グリップ増加率</summary>
		public float gripRate { get; set; }
		/// <summary>スタミナ軽減率</summary>
		public float staminaDownRate { get; set; }
		/// <summary>スキル必要ゲージ軽減率</summary>
		public float skillRecoveryRate { get; set; }
		/// <summary>度胸増加率</summary>
		public float gutsRate { get; set; }
		/// <summary>速度増加率</summary>
		public float speedRate { get; set; }
	}
}
