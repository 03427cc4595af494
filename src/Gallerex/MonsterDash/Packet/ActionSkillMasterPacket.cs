/*
 * Holds one action-skill master record as the API delivers it. Json.NET maps the short keys p0 to
 * p53 and l0 onto typed properties and reads the code enums by name. The three cool-down values
 * are stored internally as millisecond integers XORed with one static key, and only their
 * float-second properties read or write them. ClonePacket builds a second instance by copying
 * every property through these accessors, so the masked fields are decoded from the source and
 * re-encoded in the copy. Rocket-boost details arrive as a separate list of small entity objects
 * rather than as inline values.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
	/// <summary>
	/// Derives from ApiPacket and overrides OnDeserialized with an empty body. Apart from the
	/// masked cool-down trio, every member is a plain auto-property, so values read from JSON are
	/// stored exactly as they arrive.
	/// </summary>
	public class ActionSkillMasterPacket : ApiPacket
	{
		/// <summary>
		/// XOR key for the three cool-down fields. XOR with the same key is its own inverse, so the
		/// getter recovers exactly the integer the setter stored. Changing this constant changes
		/// how every stored value is encoded, but not what the properties return.
		/// </summary>
		private static readonly int NECK = 390765598;		//!< パケット機密化用key

		/// <summary>
		/// Starts at the key rather than 0, so an instance whose cool-down was never set decodes to
		/// 0 (NECK ^ NECK == 0) and coolDownTime reads 0 seconds.
		/// </summary>
		private int _coolDownTime = NECK;					//!< クールダウン時間
		/// <summary>
		/// Both bonus fields follow the same rule as _coolDownTime: they start at the key and so
		/// read back as 0 until their property setter runs.
		/// </summary>
		private int _levelCoolDownTimeBonus = NECK;			//!< レベル1上がるごとのクールダウン時間加算値
		private int _maxLevelCoolDownTimeBonus = NECK;		//!< レベルMAX時点の加算値

		////////////////////////////// アクションスキルマスター定義

		/// <summary>アクションスキルマスターID</summary>
		[JsonProperty("p0")]
		public int actionSkillId { get; set; }
		/// <summary>アクションスキル名</summary>
		[JsonProperty("p1")]
		public string actionSkillName { get; set; }
		/// <summary>アクションスキルテキスト</summary>
		[JsonProperty("p2")]
		public string actionSkillText { get; set; }
		/// <summary>スキルレベルの最大値</summary>
		[JsonProperty("p3")]
		public int maxLevel { get; set; }
		/// <summary>効果発動タイプ</summary>
		[JsonProperty("p4"), JsonConverter(typeof(StringEnumConverter))]
		public ActionSkillEffectTypeCode actionSkillEffectTypeCode { get; set; }
		/// <summary>効果対象タイプ</summary>
		[JsonProperty("p5"), JsonConverter(typeof(StringEnumConverter))]
		public ActionSkillEffectTargetCode actionSkillEffectTargetCode { get; set; }
		/// <summary>スキルクールダウン時間(秒)</summary>
		[JsonProperty("p6")]
		public float coolDownTime
		{
			get
			{
				// Removes the mask, then turns milliseconds into seconds: a stored value of 2500 ^
				// NECK gives 2500, and 2500 / 1000.0f is 2.5 seconds. The division is in float, so
				// fractional seconds survive.
				return (float)((_coolDownTime ^ NECK) / 1000.0f);
			}
			set
			{
				// Converts seconds to whole milliseconds before masking. The cast truncates toward
				// zero, so 1.2345 becomes 1234 and reads back as 1.234; any precision finer than a
				// millisecond is lost.
				_coolDownTime = (int)(value * 1000.0f) ^ NECK;
			}
		}
		/// <summary>スキルレベル1ごとのクールダウン時間加算値</summary>
		[JsonProperty("p7")]
		public float levelCoolDownTimeBonus
		{
			get
			{
				// Same unmask-and-divide as coolDownTime, applied to the per-level bonus field.
				return (float)((_levelCoolDownTimeBonus ^ NECK) / 1000.0f);
			}
			set
			{
				// Same truncation to whole milliseconds as the coolDownTime setter.
				_levelCoolDownTimeBonus = (int)(value * 1000.0f) ^ NECK;
			}
		}
		/// <summary>スキルレベル最大値時点のクールダウン時間加算値</summary>
		[JsonProperty("p8")]
		public float maxLevelCoolDownTimeBonus
		{
			get
			{
				return (float)((_maxLevelCoolDownTimeBonus ^ NECK) / 1000.0f);
			}
			set
			{
				_maxLevelCoolDownTimeBonus = (int)(value * 1000.0f) ^ NECK;
			}
		}
		/// <summary>演出ID・エフェクトマスターID</summary>
		[JsonProperty("p9")]
		public int effectId { get; set; }
		/// <summary>効果時間</summary>
		[JsonProperty("p10")]
		public float effectDuration { get; set; }
		/// <summary>速度UP率</summary>
		[JsonProperty("p11")]
		public float speedUpRate { get; set; }
		/// <summary>スタミナ消費増加率</summary>
		[JsonProperty("p12")]
		public float staminaCostUpRate { get; set; }
		/// <summary>速度DOWN率</summary>
		[JsonProperty("p13")]
		public float speedDownRate { get; set; }
		/// <summary>自身のスタミナ減少率</summary>
		[JsonProperty("p14")]
		public float selfStaminaDownRate { get; set; }
		/// <summary>他メンバのスタミナ回復率</summary>
		[JsonProperty("p15")]
		public float memberStaminaRecoveryRate { get; set; }
		/// <summary>スキルゲージ回復率</summary>
		[JsonProperty("p16")]
		public float skillGaugeRecoveryRate { get; set; }
		/// <summary>属性相性差による範囲変化時の相性上昇値倍率</summary>
		[JsonProperty("p17")]
		public int attributeMatchUp { get; set; }
		/// <summary>属性相性差による範囲変化時の相性下降値倍率</summary>
		[JsonProperty("p18")]
		public int attributeMatchDown { get; set; }
		/// <summary>とうぞくの効果 スタミナ減少量</summary>
		[JsonProperty("p19")]
		public float staminaDrainRate { get; set; }
		/// <summary>シールド回数</summary>
		[JsonProperty("p20")]
		public int shieldCount { get; set; }
		/// <summary>トグルスイッチブロック使用可能数</summary>
		[JsonProperty("p21")]
		public int switchBlockRange { get; set; }
		/// <summary>全体攻撃発生効果タイプ</summary>
		[JsonProperty("p22")]
		public ActionSkillBurstEffectCode actionSkillBurstEffectCode { get; set; }
		/// <summary>効果発動範囲</summary>
		[JsonProperty("p23")]
		public float effectRange { get; set; }
		/// <summary>ロケットブースト効果明細</summary>
		/// 毎回生成されるとガベージが発生するので、entityListは別のパケットにしています
		[JsonProperty("l0")]
		public List<ActionSkillRocketBoostEntity> rocketBoostEntityList { get; set; }
		/// <summary>スキルorブロック判定タイプ</summary>
		[JsonProperty("p24"), JsonConverter(typeof(StringEnumConverter))]
		public ActionSkillSkillOrSwitchBlockCode actionSkillSkillOrSwitchBlockCode { get; set; }
		/// <summary>スキルゲージ減少率</summary>
		[JsonProperty("p25")]
		public float skillGaugeDecreaseRate { get; set; }
		/// <summary>速度DOWN率(1段階 疲れ知らず)</summary>
		[JsonProperty("p26")]
		public float speedDownRate1st { get; set; }
		/// <summary>速度DOWN率(2段階 ス美味しかった)</summary>
		[JsonProperty("p27")]
		public float speedDownRate2nd { get; set; }
		/// <summary>速度DOWN率(3段階 MP格上げMAX)</summary>
		[JsonProperty("p28")]
		public float speedDownRate3rd { get; set; }
		/// <summary>速度DOWN率(4段階 チョベリグMAX)</summary>
		[JsonProperty("p29")]
		public float speedDownRate4th { get; set; }
		/// <summary>速度UP率(1段階 疲れ知らず)</summary>
		[JsonProperty("p30")]
		public float speedUpRate1st { get; set; }
		/// <summary>速度UP率(2段階 ス美味しかった)</summary>
		[JsonProperty("p31")]
		public float speedUpRate2nd { get; set; }
		/// <summary>速度UP率(3段階 MP格上げMAX)</summary>
		[JsonProperty("p32")]
		public float speedUpRate3rd { get; set; }
		/// <summary>速度UP率(4段階 チョベリグMAX)</summary>
		[JsonProperty("p33")]
		public float speedUpRate4th { get; set; }
		/// <summary>スタミナ消費増加率(全てのモンスター)</summary>
		[JsonProperty("p34")]
		public float staminaConsumeIncreaseRate { get; set; }
		/// <summary>スタミナ減少量(レッドアタック時倍率加算)</summary>
		[JsonProperty("p35")]
		public float staminaDecreaseRate { get; set; }
		/// <summary>自身のスタミナ減少率(1段階 疲れ知らず)</summary>
		[JsonProperty("p36")]
		public float staminaDownRate1st { get; set; }
		/// <summary>自身のスタミナ減少率(2段階 ス美味しかった)</summary>
		[JsonProperty("p37")]
		public float staminaDownRate2nd { get; set; }
		/// <summary>自身のスタミナ減少率(3段階 MP格上げMAX)</summary>
		[JsonProperty("p38")]
		public float staminaDownRate3rd { get; set; }
		/// <summary>自身のスタミナ減少率(4段階 チョベリグMAX)</summary>
		[JsonProperty("p39")]
		public float staminaDownRate4th { get; set; }
		/// <summary>スタミナ回復率</summary>
		[JsonProperty("p40")]
		public float staminaRecoveryRate { get; set; }
		/// <summary>属性相性差による範囲変化時の相性値倍率</summary>
		[JsonProperty("p41")]
		public int attributeMatch { get; set; }
		/// <summary>シールド属性</summary>
		[JsonProperty("p42"), JsonConverter(typeof(StringEnumConverter))]
		public AttributeTypeCode attributeTypeCode { get; set; }
		/// <summary>ダメージ演出マスターID</summary>
		[JsonProperty("p43")]
		public int damageEffectId { get; set; }
		/// <summary>ぶつかり時相手効果タイプ</summary>
		[JsonProperty("p44"), JsonConverter(typeof(StringEnumConverter))]
		public PartyPlayEffectTypeCode partyPlayEffectTypeCode { get; set; }
		/// <summary>自身速度減少率</summary>
		[JsonProperty("p45")]
		public float antiStaminaDownRate { get; set; }
		/// <summary>自身速度上昇率(振り出し時の最大値)</summary>
		[JsonProperty("p46")]
		public float maxSpeedUpRate { get; set; }
		/// <summary>自身速度上昇率(振り出し時の最小値)</summary>
		[JsonProperty("p47")]
		public float minSpeedUpRate { get; set; }
		/// <summary>他のメンバスキルゲージ回復率</summary>
		[JsonProperty("p48")]
		public float memberSkillRecoveryRate { get; set; }
		/// <summary>自身スタミナ回復率</summary>
		[JsonProperty("p49")]
		public float selfStaminaRecoveryRate { get; set; }
		/// <summary>速度UP増加間隔(振り出し時の速度増加間隔)</summary>
		[JsonProperty("p50")]
		public float speedUpInterval { get; set; }
		/// <summary>加速有効時間(つきのろけっと)</summary>
		[JsonProperty("p51")]
		public float speedUpTime { get; set; }
		/// <summary>パワーUP増分値</summary>
		[JsonProperty("p52")]
		public int powerUp { get; set; }
		/// <summary>バフアイコン表示にして全体クールタイムに影響を与えない</summary>
		[JsonProperty("p53")]
		public bool statusBuffIcon { get; set; }

		/// <summary>
		/// Has no JsonProperty attribute, so unlike its neighbours it is not bound to a short pN
		/// key. ClonePacket still copies it.
		/// </summary>
		public float skillGaugeDrainRate { get; set; }

		/// <summary>
		/// Empty: nothing is derived here once the fields are filled. By contrast,
		/// AiTableMasterPacket builds its weights array at this point.
		/// </summary>
		public override void OnDeserialized()
		{
		}

		/// <summary>
		/// パケットの新しいインスタンスを生成する
		/// 値まで引き継ぐので厳密にはDeepCopyに相違なし
		/// </summary>
		/// <returns>新しいインスタンス</returns>
		public static ActionSkillMasterPacket ClonePacket(ActionSkillMasterPacket src)
		{
			// Each property is assigned through its public setter, so coolDownTime and the two
			// bonus fields are decoded from src to seconds and re-masked into dest.
			// rocketBoostEntityList is assigned by reference, so both packets share one list, and
			// changes to its entries show in both. src must not be null, or the first member
			// access throws NullReferenceException.
			var dest = new ActionSkillMasterPacket()
			{
				actionSkillId = src.actionSkillId,
				actionSkillName = src.actionSkillName,
				actionSkillText = src.actionSkillText,
				maxLevel = src.maxLevel,
				actionSkillEffectTypeCode = src.actionSkillEffectTypeCode,
				actionSkillEffectTargetCode = src.actionSkillEffectTargetCode,
				coolDownTime = src.coolDownTime,
				levelCoolDownTimeBonus = src.levelCoolDownTimeBonus,
				maxLevelCoolDownTimeBonus = src.maxLevelCoolDownTimeBonus,
				effectId = src.effectId,
				effectDuration = src.effectDuration,
				speedUpRate = src.speedUpRate,
				speedDownRate = src.speedDownRate,
				staminaCostUpRate = src.staminaCostUpRate,
				selfStaminaDownRate = src.selfStaminaDownRate,
				memberStaminaRecoveryRate = src.memberStaminaRecoveryRate,
				skillGaugeRecoveryRate = src.skillGaugeRecoveryRate,
				attributeMatchUp = src.attributeMatchUp,
				attributeMatchDown = src.attributeMatchDown,
				skillGaugeDrainRate = src.skillGaugeDrainRate,
				staminaDrainRate = src.staminaDrainRate,
				shieldCount = src.shieldCount,
				switchBlockRange = src.switchBlockRange,
				actionSkillBurstEffectCode = src.actionSkillBurstEffectCode,
				effectRange = src.effectRange,
				rocketBoostEntityList = src.rocketBoostEntityList,
				actionSkillSkillOrSwitchBlockCode = src.actionSkillSkillOrSwitchBlockCode,
				skillGaugeDecreaseRate = src.skillGaugeDecreaseRate,
				speedDownRate1st = src.speedDownRate1st,
				speedDownRate2nd = src.speedDownRate2nd,
				speedDownRate3rd = src.speedDownRate3rd,
				speedDownRate4th = src.speedDownRate4th,
				speedUpRate1st = src.speedUpRate1st,
				speedUpRate2nd = src.speedUpRate2nd,
				speedUpRate3rd = src.speedUpRate3rd,
				speedUpRate4th = src.speedUpRate4th,
				staminaConsumeIncreaseRate = src.staminaConsumeIncreaseRate,
				staminaDecreaseRate = src.staminaDecreaseRate,
				staminaDownRate1st = src.staminaDownRate1st,
				staminaDownRate2nd = src.staminaDownRate2nd,
				staminaDownRate3rd = src.staminaDownRate3rd,
				staminaDownRate4th = src.staminaDownRate4th,
				staminaRecoveryRate = src.staminaRecoveryRate,
				attributeMatch = src.attributeMatch,
				damageEffectId = src.damageEffectId,
				attributeTypeCode = src.attributeTypeCode,
				partyPlayEffectTypeCode = src.partyPlayEffectTypeCode,
				antiStaminaDownRate = src.antiStaminaDownRate,
				maxSpeedUpRate = src.maxSpeedUpRate,
				minSpeedUpRate = src.minSpeedUpRate,
				memberSkillRecoveryRate = src.memberSkillRecoveryRate,
				selfStaminaRecoveryRate = src.selfStaminaRecoveryRate,
				speedUpInterval = src.speedUpInterval,
				speedUpTime = src.speedUpTime,
				powerUp = src.powerUp,
				statusBuffIcon = src.statusBuffIcon
			};

			// dest holds only what the initializer set. Anything not listed there keeps the value
			// a newly constructed instance starts with.
			return dest;
		}
	}

	/// <summary>
	/// Element type of rocketBoostEntityList. It uses public fields without JsonProperty, so
	/// Json.NET binds them by their own names, speedUpRate and effectDuration. It does not derive
	/// from ApiPacket.
	/// </summary>
	public class ActionSkillRocketBoostEntity
	{
		public float speedUpRate;		//!< 速度加算率
		public float effectDuration;    //!< 発動時間
	}
}
