/*
 * Maps each LeaderSkillEffectTypeCode value to a DocCode that pairs the value with its display
 * label, with one label set per language. Build checks the language code against JA, EN and KO and
 * hands off to the matching private method. That method returns a dictionary it has just built.
 * Each of the three maps lists the same 17 keys in the same order, INVALID included with the label
 * "----", so a code has an entry in one language exactly when it has one in the others. Nothing is
 * cached, so every Build call allocates a new dictionary and 17 new DocCode objects.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes{
	/// <summary>
	/// LeaderSkillEffectTypeCode辞書ビルダークラス(自動生成によって作成されています)
	/// </summary>
	internal class LeaderSkillEffectTypeCodeDictionaryBuilder : CodeDictionaryBuilder<LeaderSkillEffectTypeCode>{

		/// <summary>
		/// 生成
		/// </summary>
		/// <param name="languageCode">言語コード</param>
		/// <returns>ドキュメントコード辞書</returns>
		public Dictionary<LeaderSkillEffectTypeCode, DocCode<LeaderSkillEffectTypeCode>> Build( LanguageCode languageCode ){

			// Each branch returns at once, so at most one builder runs per call. The order of the
			// checks does not change the result. Supporting another language takes both a branch
			// here and a matching Build method below.
			if( languageCode == LanguageCode.JA ){
				// Japanese labels come from BuildJA. For example, STAMINA_RECOVERY_UP maps to a
				// DocCode holding that same code and its Japanese label.
				return this.BuildJA();
			}
			else if( languageCode == LanguageCode.EN ){
				// English labels are short lower-case phrases such as "power up" for POWER_UP.
				// BuildKO repeats these same strings.
				return this.BuildEN();
			}
			else if( languageCode == LanguageCode.KO ){
				// The KO map repeats the English text of BuildEN entry by entry rather than
				// holding separate Korean strings. Editing a label in BuildEN therefore leaves the
				// KO label unchanged until it is edited there as well.
				return this.BuildKO();
			}

			// Any LanguageCode other than JA, EN or KO gets null, not an empty dictionary and not
			// a fallback to the EN labels. Callers must check for null before looking up a code,
			// or the lookup fails on the null reference.
			return null;
		}

		/// <summary>
		/// ドキュメントコードの辞書を作成[EN]
		/// </summary>
		/// <returns>ドキュメントコードのDictionary</returns>
		private Dictionary<LeaderSkillEffectTypeCode, DocCode<LeaderSkillEffectTypeCode>> BuildEN(){
			// The collection initializer calls Add for each entry. A repeated key therefore throws
			// ArgumentException when this method runs, not when the code compiles. Each line names
			// the code twice, once as the key and once inside the DocCode, and nothing here checks
			// that the two match. For example, the key SPEED_UP is paired with DocCode(SPEED_UP,
			// "speed up"); a key with a mismatched DocCode would still be accepted.
			return new Dictionary<LeaderSkillEffectTypeCode, DocCode<LeaderSkillEffectTypeCode>>
			{
				{ LeaderSkillEffectTypeCode.INVALID, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.INVALID, "----" ) }, 
				{ LeaderSkillEffectTypeCode.STAMINA_RECOVERY_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.STAMINA_RECOVERY_UP, "stamina recovery up" ) }, 
				{ LeaderSkillEffectTypeCode.SKILL_GAUGE_RECOVERY_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.SKILL_GAUGE_RECOVERY_UP, "skill gauge recovery up" ) }, 
				{ LeaderSkillEffectTypeCode.GUTS_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.GUTS_UP, "guts up" ) }, 
				{ LeaderSkillEffectTypeCode.ATTRIBUTE_MATCH_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.ATTRIBUTE_MATCH_UP, "attribute match up" ) }, 
				{ LeaderSkillEffectTypeCode.SKILL_EFFECT_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.SKILL_EFFECT_UP, "skill effect up" ) }, 
				{ LeaderSkillEffectTypeCode.POWER_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.POWER_UP, "power up" ) }, 
				{ LeaderSkillEffectTypeCode.ANTI_SPEED_DOWN, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.ANTI_SPEED_DOWN, "anti speed down" ) }, 
				{ LeaderSkillEffectTypeCode.BATON_SUCCESS, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.BATON_SUCCESS, "baton success" ) }, 
				{ LeaderSkillEffectTypeCode.RECOVERY_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.RECOVERY_UP, "recovery up" ) }, 
				{ LeaderSkillEffectTypeCode.SPEED_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.SPEED_UP, "speed up" ) }, 
				{ LeaderSkillEffectTypeCode.STAMINA_COST_DOWN, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.STAMINA_COST_DOWN, "stamina cost down" ) }, 
				{ LeaderSkillEffectTypeCode.DROP_RATE_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.DROP_RATE_UP, "drop rate up" ) }, 
				{ LeaderSkillEffectTypeCode.EXP_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.EXP_UP, "exp up" ) }, 
				{ LeaderSkillEffectTypeCode.GOLD_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.GOLD_UP, "gold up" ) }, 
				{ LeaderSkillEffectTypeCode.HONOR_POINT_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.HONOR_POINT_UP, "honor point up" ) }, 
				{ LeaderSkillEffectTypeCode.TEAMWORK, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.TEAMWORK, "teamwork" ) }, 
			};
		}

		/// <summary>
		/// ドキュメントコードの辞書を作成[JA]
		/// </summary>
		/// <returns>ドキュメントコードのDictionary</returns>
		private Dictionary<LeaderSkillEffectTypeCode, DocCode<LeaderSkillEffectTypeCode>> BuildJA(){
			// The Japanese map has the same 17 keys as BuildEN and the same "----" label for
			// INVALID. Only the display text differs. Labels are stored exactly as written, so the
			// ones ending in the Latin "UP" keep that spelling when shown. A code missing from
			// this list would have no entry in the Japanese result only.
			return new Dictionary<LeaderSkillEffectTypeCode, DocCode<LeaderSkillEffectTypeCode>>
			{
				{ LeaderSkillEffectTypeCode.INVALID, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.INVALID, "----" ) }, 
				{ LeaderSkillEffectTypeCode.STAMINA_RECOVERY_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.STAMINA_RECOVERY_UP, "スタミナ回復力アップ" ) }, 
				{ LeaderSkillEffectTypeCode.SKILL_GAUGE_RECOVERY_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.SKILL_GAUGE_RECOVERY_UP, "スキル回復力アップ" ) }, 
				{ LeaderSkillEffectTypeCode.GUTS_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.GUTS_UP, "ガッツアップ" ) }, 
				{ LeaderSkillEffectTypeCode.ATTRIBUTE_MATCH_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.ATTRIBUTE_MATCH_UP, "地形適性アップ" ) }, 
				{ LeaderSkillEffectTypeCode.SKILL_EFFECT_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.SKILL_EFFECT_UP, "スキル効果アップ" ) }, 
				{ LeaderSkillEffectTypeCode.POWER_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.POWER_UP, "パワーアップ" ) }, 
				{ LeaderSkillEffectTypeCode.ANTI_SPEED_DOWN, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.ANTI_SPEED_DOWN, "アンチスピードダウン" ) }, 
				{ LeaderSkillEffectTypeCode.BATON_SUCCESS, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.BATON_SUCCESS, "バトンサクセス" ) }, 
				{ LeaderSkillEffectTypeCode.RECOVERY_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.RECOVERY_UP, "リカバリーアップ" ) }, 
				{ LeaderSkillEffectTypeCode.SPEED_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.SPEED_UP, "スピードアップ" ) }, 
				{ LeaderSkillEffectTypeCode.STAMINA_COST_DOWN, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.STAMINA_COST_DOWN, "スタミナ消費低減" ) }, 
				{ LeaderSkillEffectTypeCode.DROP_RATE_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.DROP_RATE_UP, "ドロップ率UP" ) }, 
				{ LeaderSkillEffectTypeCode.EXP_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.EXP_UP, "獲得経験値UP" ) }, 
				{ LeaderSkillEffectTypeCode.GOLD_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.GOLD_UP, "獲得ゴールドUP" ) }, 
				{ LeaderSkillEffectTypeCode.HONOR_POINT_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.HONOR_POINT_UP, "獲得名声ポイントUP" ) }, 
				{ LeaderSkillEffectTypeCode.TEAMWORK, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.TEAMWORK, "チームワーク" ) }, 
			};
		}

		/// <summary>
		/// ドキュメントコードの辞書を作成[KO]
		/// </summary>
		/// <returns>ドキュメントコードのDictionary</returns>
		private Dictionary<LeaderSkillEffectTypeCode, DocCode<LeaderSkillEffectTypeCode>> BuildKO(){
			// The Korean map has the same 17 keys and the same English strings as BuildEN. For
			// example, GUTS_UP maps to "guts up" and TEAMWORK to "teamwork" in both maps. Keeping
			// the key lists of all three builders in step means each enum value resolves to a
			// label whichever of the supported languages the caller asks for.
			return new Dictionary<LeaderSkillEffectTypeCode, DocCode<LeaderSkillEffectTypeCode>>
			{
				{ LeaderSkillEffectTypeCode.INVALID, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.INVALID, "----" ) }, 
				{ LeaderSkillEffectTypeCode.STAMINA_RECOVERY_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.STAMINA_RECOVERY_UP, "stamina recovery up" ) }, 
				{ LeaderSkillEffectTypeCode.SKILL_GAUGE_RECOVERY_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.SKILL_GAUGE_RECOVERY_UP, "skill gauge recovery up" ) }, 
				{ LeaderSkillEffectTypeCode.GUTS_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.GUTS_UP, "guts up" ) }, 
				{ LeaderSkillEffectTypeCode.ATTRIBUTE_MATCH_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.ATTRIBUTE_MATCH_UP, "attribute match up" ) }, 
				{ LeaderSkillEffectTypeCode.SKILL_EFFECT_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.SKILL_EFFECT_UP, "skill effect up" ) }, 
				{ LeaderSkillEffectTypeCode.POWER_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.POWER_UP, "power up" ) }, 
				{ LeaderSkillEffectTypeCode.ANTI_SPEED_DOWN, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.ANTI_SPEED_DOWN, "anti speed down" ) }, 
				{ LeaderSkillEffectTypeCode.BATON_SUCCESS, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.BATON_SUCCESS, "baton success" ) }, 
				{ LeaderSkillEffectTypeCode.RECOVERY_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.RECOVERY_UP, "recovery up" ) }, 
				{ LeaderSkillEffectTypeCode.SPEED_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.SPEED_UP, "speed up" ) }, 
				{ LeaderSkillEffectTypeCode.STAMINA_COST_DOWN, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.STAMINA_COST_DOWN, "stamina cost down" ) }, 
				{ LeaderSkillEffectTypeCode.DROP_RATE_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.DROP_RATE_UP, "drop rate up" ) }, 
				{ LeaderSkillEffectTypeCode.EXP_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.EXP_UP, "exp up" ) }, 
				{ LeaderSkillEffectTypeCode.GOLD_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.GOLD_UP, "gold up" ) }, 
				{ LeaderSkillEffectTypeCode.HONOR_POINT_UP, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.HONOR_POINT_UP, "honor point up" ) }, 
				{ LeaderSkillEffectTypeCode.TEAMWORK, new DocCode<LeaderSkillEffectTypeCode>( LeaderSkillEffectTypeCode.TEAMWORK, "teamwork" ) }, 
			};
		}
	}
}
