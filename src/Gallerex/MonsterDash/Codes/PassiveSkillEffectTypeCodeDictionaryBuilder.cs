/*
 * Builds lookup tables that map each passive skill effect type code to a DocCode pairing that code
 * with display text in Japanese, English or Korean. Build chooses one of three private table
 * builders by the language code and returns that table, or null for any other language. Each
 * builder allocates a new dictionary on every call and fills it with the same 24 codes in the same
 * order, so the tables share no state and callers receive a dictionary they can change without
 * affecting later calls. No caching happens here, so repeated calls repeat the allocation.
 */
using System.Collections.Generic;

using Gallerex.MonsterDash;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk;
using Gallerex.Sdk.Codes;


namespace Gallerex.MonsterDash.Codes {

	/// <summary>
	/// 説明文用コードディクショナリビルダー
	/// パッシブ技能エフェクト種別
	/// </summary>
	class PassiveSkillEffectTypeCodeDictionaryBuilder : CodeDictionaryBuilder<PassiveSkillEffectTypeCode> {

		/// <summary>
		/// Entry point that turns a language code into its description table; the three checks
		/// cover mutually exclusive values, so their order does not change the result, and only the
		/// matching builder runs. For example, LanguageCode.EN skips the JA check, matches the
		/// second test and returns the 24-entry English table.
		/// </summary>
		public Dictionary<PassiveSkillEffectTypeCode, DocCode<PassiveSkillEffectTypeCode>> Build(LanguageCode languageCode) {
			// Japanese is tested first; its table is the only one whose text is not English.
			if (languageCode == LanguageCode.JA) {
				return BuildJA();
			}
			if (languageCode == LanguageCode.EN) {
				return BuildEN();
			}
			if (languageCode == LanguageCode.KO) {
				return BuildKO();
			}
			// Any language other than JA, EN or KO reaches this line, so callers must handle a
			// null table before looking up a code rather than expecting an empty dictionary.
			return null;
		}

		/// <summary>
		/// Produces the English table, keyed by effect code, where each value repeats its key
		/// inside the DocCode together with a short lower-case label.
		/// </summary>
		private Dictionary<PassiveSkillEffectTypeCode, DocCode<PassiveSkillEffectTypeCode>> BuildEN() {
			// A fresh dictionary is made on each call, so a caller that adds or removes entries
			// changes only its own copy.
			var dictionary = new Dictionary<PassiveSkillEffectTypeCode, DocCode<PassiveSkillEffectTypeCode>>();
			// INVALID is given an entry too, so looking up the invalid code yields the placeholder
			// "--" instead of failing for a missing key.
			dictionary.Add(PassiveSkillEffectTypeCode.INVALID, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.INVALID, "--"));
			// Dictionary.Add throws ArgumentException on a repeated key, so each code may appear
			// only once here; adding a code twice makes the whole Build call fail rather than
			// overwrite the earlier text.
			dictionary.Add(PassiveSkillEffectTypeCode.STAMINA_RECOVERY, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.STAMINA_RECOVERY, "stamina recovery"));
			dictionary.Add(PassiveSkillEffectTypeCode.POWER_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.POWER_UP, "power up"));
			dictionary.Add(PassiveSkillEffectTypeCode.DASH_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.DASH_UP, "dash up"));
			dictionary.Add(PassiveSkillEffectTypeCode.GUTS_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.GUTS_UP, "guts up"));
			dictionary.Add(PassiveSkillEffectTypeCode.QUICK_BRAKING, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.QUICK_BRAKING, "quick braking"));
			dictionary.Add(PassiveSkillEffectTypeCode.SKILL_GAUGE_RECOVERY, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.SKILL_GAUGE_RECOVERY, "skill recovery"));
			// Labels for effects that cancel a hindrance use the pattern "anti : " followed by the
			// hindrance, for example "anti : not switch" for ANTI_NOT_SWITCH; new cancelling
			// effects following the same pattern keep the list uniform.
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_NOT_SWITCH, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_NOT_SWITCH, "anti : not switch"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_NOT_USE_SKILL, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_NOT_USE_SKILL, "anti : not use skill"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_SPEED_DOWN, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_SPEED_DOWN, "anti : speed down"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_ATTRIBUTE_MATCH_DOWN, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_ATTRIBUTE_MATCH_DOWN, "anti : attribute match down"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_STAMINA_DOWN, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_STAMINA_DOWN, "anti : stamina down"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_STAMINA_DOWN_FLOOR, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_STAMINA_DOWN_FLOOR, "anti : stamina down floor"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_SHIELD, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_SHIELD, "anti : shield"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_SLIP_FLOOR, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_SLIP_FLOOR, "anti : slip floor"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_DAMAGE_FLOOR, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_DAMAGE_FLOOR, "anti : damage floor"));
			dictionary.Add(PassiveSkillEffectTypeCode.SPEED_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.SPEED_UP, "spped up"));
			dictionary.Add(PassiveSkillEffectTypeCode.STAMINA_COST_DOWN, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.STAMINA_COST_DOWN, "stamina cost down"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_SPEED_DOWN_AT_LOW_STAMINA, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_SPEED_DOWN_AT_LOW_STAMINA, "anti : speed down at low stamina"));
			// The last group of codes concerns rewards (experience, gold, honor points, reward box
			// drop rate) rather than movement or stamina, but they sit in the same table and are
			// looked up the same way.
			dictionary.Add(PassiveSkillEffectTypeCode.EXP_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.EXP_UP, "exp up"));
			dictionary.Add(PassiveSkillEffectTypeCode.GOLD_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.GOLD_UP, "gold up"));
			dictionary.Add(PassiveSkillEffectTypeCode.HONOR_POINT_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.HONOR_POINT_UP, "honor point up"));
			dictionary.Add(PassiveSkillEffectTypeCode.REWARD_BOX_DROP_RATE_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.REWARD_BOX_DROP_RATE_UP, "reward box drop rate up"));
			// A code with no Add line here is absent from the result, so a caller reading it
			// through the indexer would get KeyNotFoundException; every new effect code needs a
			// line in all three builders.
			dictionary.Add(PassiveSkillEffectTypeCode.START_DASH_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.START_DASH_UP, "start dash up"));
			// The finished English table holds exactly the 24 entries added above.
			return dictionary;
		}

		/// <summary>
		/// Produces the Japanese table with the same 24 keys as the English one, so a code found in
		/// one language table is found in the others.
		/// </summary>
		private Dictionary<PassiveSkillEffectTypeCode, DocCode<PassiveSkillEffectTypeCode>> BuildJA() {
			var dictionary = new Dictionary<PassiveSkillEffectTypeCode, DocCode<PassiveSkillEffectTypeCode>>();
			// Unlike the English and Korean tables, the Japanese placeholder for INVALID is four
			// dashes, so text for the invalid code differs in length between languages.
			dictionary.Add(PassiveSkillEffectTypeCode.INVALID, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.INVALID, "----"));
			// Japanese labels are noun phrases; for example STAMINA_RECOVERY is shown as stamina
			// recovery written in katakana and kanji.
			dictionary.Add(PassiveSkillEffectTypeCode.STAMINA_RECOVERY, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.STAMINA_RECOVERY, "スタミナ回復"));
			dictionary.Add(PassiveSkillEffectTypeCode.POWER_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.POWER_UP, "パワー増加"));
			dictionary.Add(PassiveSkillEffectTypeCode.DASH_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.DASH_UP, "ダッシュ力上昇"));
			dictionary.Add(PassiveSkillEffectTypeCode.GUTS_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.GUTS_UP, "ガッツ上昇"));
			dictionary.Add(PassiveSkillEffectTypeCode.QUICK_BRAKING, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.QUICK_BRAKING, "急ブレーキ"));
			dictionary.Add(PassiveSkillEffectTypeCode.SKILL_GAUGE_RECOVERY, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.SKILL_GAUGE_RECOVERY, "スキル回復"));
			// In Japanese, cancelling effects end with the word for "nullified" instead of
			// starting with a prefix, so ANTI_NOT_SWITCH reads as "switching disabled, nullified".
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_NOT_SWITCH, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_NOT_SWITCH, "交代不可無効"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_NOT_USE_SKILL, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_NOT_USE_SKILL, "スキル不可無効"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_SPEED_DOWN, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_SPEED_DOWN, "スピードダウン無効"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_ATTRIBUTE_MATCH_DOWN, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_ATTRIBUTE_MATCH_DOWN, "地形適性ダウン無効"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_STAMINA_DOWN, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_STAMINA_DOWN, "スタミナダウン無効"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_STAMINA_DOWN_FLOOR, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_STAMINA_DOWN_FLOOR, "スタミナダウン床無効"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_SHIELD, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_SHIELD, "シールド無効"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_SLIP_FLOOR, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_SLIP_FLOOR, "スリップ無効"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_DAMAGE_FLOOR, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_DAMAGE_FLOOR, "ダメージ床無効"));
			dictionary.Add(PassiveSkillEffectTypeCode.SPEED_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.SPEED_UP, "スピードアップ"));
			dictionary.Add(PassiveSkillEffectTypeCode.STAMINA_COST_DOWN, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.STAMINA_COST_DOWN, "スタミナ消費量減"));
			// This is the longest Japanese label, describing speed loss at low stamina being
			// nullified; display code showing these strings should allow for text of this length.
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_SPEED_DOWN_AT_LOW_STAMINA, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_SPEED_DOWN_AT_LOW_STAMINA, "スタミナ低下時のスピードダウン無効"));
			// Reward-boosting labels in Japanese end with the Latin letters "UP", mixing scripts
			// within one label.
			dictionary.Add(PassiveSkillEffectTypeCode.EXP_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.EXP_UP, "獲得経験値UP"));
			dictionary.Add(PassiveSkillEffectTypeCode.GOLD_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.GOLD_UP, "獲得ゴールドUP"));
			dictionary.Add(PassiveSkillEffectTypeCode.HONOR_POINT_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.HONOR_POINT_UP, "獲得名声ポイントUP"));
			dictionary.Add(PassiveSkillEffectTypeCode.REWARD_BOX_DROP_RATE_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.REWARD_BOX_DROP_RATE_UP, "報酬箱ドロップUP"));
			dictionary.Add(PassiveSkillEffectTypeCode.START_DASH_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.START_DASH_UP, "スタートダッシュ効果UP"));
			// Returns the filled Japanese table; like the other builders it does not reuse an
			// earlier instance.
			return dictionary;
		}

		/// <summary>
		/// Produces the table chosen for Korean; its keys and order match the other two builders,
		/// and its strings are identical to the English ones, so a Korean request returns English
		/// text.
		/// </summary>
		private Dictionary<PassiveSkillEffectTypeCode, DocCode<PassiveSkillEffectTypeCode>> BuildKO() {
			var dictionary = new Dictionary<PassiveSkillEffectTypeCode, DocCode<PassiveSkillEffectTypeCode>>();
			// INVALID uses the same two-dash placeholder as the English table.
			dictionary.Add(PassiveSkillEffectTypeCode.INVALID, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.INVALID, "--"));
			dictionary.Add(PassiveSkillEffectTypeCode.STAMINA_RECOVERY, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.STAMINA_RECOVERY, "stamina recovery"));
			dictionary.Add(PassiveSkillEffectTypeCode.POWER_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.POWER_UP, "power up"));
			dictionary.Add(PassiveSkillEffectTypeCode.DASH_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.DASH_UP, "dash up"));
			dictionary.Add(PassiveSkillEffectTypeCode.GUTS_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.GUTS_UP, "guts up"));
			dictionary.Add(PassiveSkillEffectTypeCode.QUICK_BRAKING, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.QUICK_BRAKING, "quick braking"));
			dictionary.Add(PassiveSkillEffectTypeCode.SKILL_GAUGE_RECOVERY, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.SKILL_GAUGE_RECOVERY, "skill recovery"));
			// The "anti : " prefix pattern for cancelling effects is the same as in the English
			// table, because the text is the same.
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_NOT_SWITCH, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_NOT_SWITCH, "anti : not switch"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_NOT_USE_SKILL, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_NOT_USE_SKILL, "anti : not use skill"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_SPEED_DOWN, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_SPEED_DOWN, "anti : speed down"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_ATTRIBUTE_MATCH_DOWN, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_ATTRIBUTE_MATCH_DOWN, "anti : attribute match down"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_STAMINA_DOWN, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_STAMINA_DOWN, "anti : stamina down"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_STAMINA_DOWN_FLOOR, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_STAMINA_DOWN_FLOOR, "anti : stamina down floor"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_SHIELD, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_SHIELD, "anti : shield"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_SLIP_FLOOR, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_SLIP_FLOOR, "anti : slip floor"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_DAMAGE_FLOOR, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_DAMAGE_FLOOR, "anti : damage floor"));
			// Each label here matches its English counterpart character for character, so changing
			// an English label leaves this table unchanged unless it is edited as well.
			dictionary.Add(PassiveSkillEffectTypeCode.SPEED_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.SPEED_UP, "spped up"));
			dictionary.Add(PassiveSkillEffectTypeCode.STAMINA_COST_DOWN, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.STAMINA_COST_DOWN, "stamina cost down"));
			dictionary.Add(PassiveSkillEffectTypeCode.ANTI_SPEED_DOWN_AT_LOW_STAMINA, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.ANTI_SPEED_DOWN_AT_LOW_STAMINA, "anti : speed down at low stamina"));
			dictionary.Add(PassiveSkillEffectTypeCode.EXP_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.EXP_UP, "exp up"));
			dictionary.Add(PassiveSkillEffectTypeCode.GOLD_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.GOLD_UP, "gold up"));
			dictionary.Add(PassiveSkillEffectTypeCode.HONOR_POINT_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.HONOR_POINT_UP, "honor point up"));
			dictionary.Add(PassiveSkillEffectTypeCode.REWARD_BOX_DROP_RATE_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.REWARD_BOX_DROP_RATE_UP, "reward box drop rate up"));
			dictionary.Add(PassiveSkillEffectTypeCode.START_DASH_UP, new DocCode<PassiveSkillEffectTypeCode>(PassiveSkillEffectTypeCode.START_DASH_UP, "start dash up"));
			// Returns the Korean table, completing the three parallel 24-entry tables that Build
			// chooses between.
			return dictionary;
		}

	}

}
