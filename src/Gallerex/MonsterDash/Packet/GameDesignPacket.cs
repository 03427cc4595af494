/*
 * Holds the game-wide tuning values sent as one packet under keys p0 to p24. These cover the
 * stamina recovery interval, level and unlock thresholds, monster box limits, fusion and gacha
 * rates, and per-attribute starting monsters and tutorial stages. Every value is stored exactly as
 * received; nothing is parsed, checked or derived here.
 */
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
	/// <summary>
	/// Fire, water and wood each get the same four entries: a leader monster id, two member monster
	/// ids and a tutorial stage id. Adding an attribute therefore means adding a matching set of
	/// four properties with new keys. daySeparateDate stays a string and is not parsed in this
	/// class.
	/// </summary>
	public class GameDesignPacket : ApiPacket
	{
		//////////////////////// ゲームデザイン全般
		/// <summary>レース日付での日替わり時刻</summary>
		[JsonProperty("p0")]
		public string daySeparateDate { get; set; }
		/// <summary>スタミナの自然回復間隔</summary>
		[JsonProperty("p1")]
		public int staminaRecoverySeconds { get; set; }
		/// <summary>レベルの最大上限値）</summary>
		[JsonProperty("p2")]
		public int levelLimit { get; set; }
		/// <summary>マルチアンロック解除強制値</summary>
		[JsonProperty("p3")]
		public int multiUnlockLevel { get; set; }
		/// <summary>モンスターボックス空き数加算単位</summary>
		[JsonProperty("p4")]
		public int monsterBoxPerCrystal { get; set; }
		/// <summary>モンスターボックス空き数最大値</summary>
		[JsonProperty("p5")]
		public int maxMonsterBox { get; set; }
		/// <summary>最高値合成時の獲得経験値倍率</summary>
		[JsonProperty("p6")]
		public float superFusionExpRate { get; set; }
		/// <summary>同属性合成時の獲得経験値倍率</summary>
		[JsonProperty("p7")]
		public float sameAttributeFusionExpRate { get; set; }
		/// <summary>最大ガチャ運ボーナス・ガチャ抽選時</summary>
		[JsonProperty("p8")]
		public float maxGachaLuckBonusRate { get; set; }
		/// <summary>0Pで最大ガチャ運ボーナス・ガチャ抽選時</summary>
		[JsonProperty("p9")]
		public float gachaLuckBonusPower { get; set; }
		/// <summary>0Pで最大合成運ボーナス・新モンスター作成時</summary>
		[JsonProperty("p10")]
		public float fusionLuckBonusPower { get; set; }
		/// <summary>火属性の初期レーサー1モンスターID</summary>
		[JsonProperty("p11")]
		public int fireLeaderMonsterId { get; set; }
		/// <summary>火属性の初期モンスター1</summary>
		[JsonProperty("p12")]
		public int fireMember1MonsterId { get; set; }
		/// <summary>火属性の初期モンスター2</summary>
		[JsonProperty("p13")]
		public int fireMember2MonsterId { get; set; }
		/// <summary>水属性の初期レーサー1モンスターID</summary>
		[JsonProperty("p14")]
		public int waterLeaderMonsterId { get; set; }
		/// <summary>水属性の初期モンスター1</summary>
		[JsonProperty("p15")]
		public int waterMember1MonsterId { get; set; }
		/// <summary>水属性の初期モンスター2</summary>
		[JsonProperty("p16")]
		public int waterMember2MonsterId { get; set; }
		/// <summary>木属性の初期レーサー1モンスターID</summary>
		[JsonProperty("p17")]
		public int woodLeaderMonsterId { get; set; }
		/// <summary>木属性の初期モンスター1</summary>
		[JsonProperty("p18")]
		public int woodMember1MonsterId { get; set; }
		/// <summary>木属性の初期モンスター2</summary>
		[JsonProperty("p19")]
		public int woodMember2MonsterId { get; set; }
		/// <summary>火属性のチュートリアルステージID</summary>
		[JsonProperty("p20")]
		public int fireTutorialStageId { get; set; }
		/// <summary>水属性のチュートリアルステージID</summary>
		[JsonProperty("p21")]
		public int waterTutorialStageId { get; set; }
		/// <summary>木属性のチュートリアルステージID</summary>
		[JsonProperty("p22")]
		public int woodTutorialStageId { get; set; }
		/// <summary>フレンド機能アンロック解放レベル</summary>
		[JsonProperty("p23")]
		public int friendUnlockLevel { get; set; }
		/// <summary>パーティプレイ機能アンロック解放レベル</summary>
		[JsonProperty("p24")]
		public int partyUnlockLevel { get; set; }

		/// <summary>
		/// Left empty, so the packet keeps no derived state beyond the raw fields.
		/// </summary>
		public override void OnDeserialized()
		{
		}
	}
}
