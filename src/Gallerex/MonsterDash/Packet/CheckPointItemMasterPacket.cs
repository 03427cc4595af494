/*
 * Describes the effect of one checkpoint item slot: an effect type, recovery, speed, duration,
 * area and stamina values, and the reward box and bomb target that go with it.
 */
using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Codes;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace Gallerex.MonsterDash.Packet
{
	/// <summary>
	/// Unlike the ApiPacket classes, it has no short-key JsonProperty attributes and no
	/// OnDeserialized. Json.NET therefore binds each value by its property name, and the three code
	/// enums are read and written as names.
	/// </summary>
	public class CheckPointItemMasterPacket
	{
		/// <summary>チェックポイントスロットID</summary>
		public int slotId { get; set; }
		/// <summary>チェックポイントアイテム効果タイプ</summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public CheckPointItemEffectTypeCode checkPointItemEffectTypeCode { get; set; }
		/// <summary>スキルゲージ回復率</summary>
		public float skillGaugeRecoveryRate { get; set; }
		/// <summary>スタミナ回復率</summary>
		public float staminaRecoveryRate { get; set; }
		/// <summary>速度上昇率</summary>
		public float speedUpRate { get; set; }
		/// <summary>効果時間</summary>
		public float effectDuration { get; set; }
		/// <summary>効果範囲</summary>
		public float effectArea { get; set; }
		/// <summary>スタミナ減少率</summary>
		public float staminaDownRate { get; set; }
		/// <summary>宝箱タイプコード</summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public RewardBoxTypeCode rewardBoxTypeCode { get; set; }
		/// <summary>宝箱id</summary>
		public int rewardBoxId { get; set; }
		/// <summary>効果対象コード</summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public CheckPointItemBombEffectTargetCode bombEffectTargetCode { get; set; }
	}
}
