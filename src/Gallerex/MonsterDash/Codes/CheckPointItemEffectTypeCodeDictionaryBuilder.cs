/*
 * Maps each checkpoint item effect type code to a DocCode holding that code and a display label in
 * Japanese, English or Korean. Build selects the table by language and calls one of three private
 * methods. Each method fills a new Dictionary with the same eight keys, so no state is kept
 * between calls. Every DocCode is constructed with the key it is stored under, so the code in each
 * entry's value equals its key.
 */
using System.Collections.Generic;
using Gallerex.Sdk;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes {
	/// <summary>
	/// チェックポイントアイテム効果種別コード表示用DictionaryBuilder.
	/// </summary>
	class CheckPointItemEffectTypeCodeDictionaryBuilder : CodeDictionaryBuilder<CheckPointItemEffectTypeCode>
	{
		/// <summary>
		/// Build the specified languageCode.
		/// </summary>
		/// <param name="languageCode">Language code.</param>
		public Dictionary<CheckPointItemEffectTypeCode, DocCode<CheckPointItemEffectTypeCode>> Build(LanguageCode languageCode)
		{
			// JA, EN and KO are the only cases and there is no default, so any other LanguageCode
			// falls through to return null.
			switch (languageCode)
			{
			case LanguageCode.JA:
				return BuildJA();
			case LanguageCode.EN:
				return BuildEN();
			case LanguageCode.KO:
				return BuildKO();
			}

			// A null result means the language has no table, so callers must check for it before
			// looking up an effect label.
			return null;
		}
		
		/// <summary>
		/// 英語用のDictionaryを作成する
		/// </summary>
		private Dictionary<CheckPointItemEffectTypeCode, DocCode<CheckPointItemEffectTypeCode>> BuildEN()
		{
			// Each call allocates a new dictionary and new DocCode values, so callers may keep or
			// alter the result without affecting other calls.
			var dictionary = new Dictionary<CheckPointItemEffectTypeCode, DocCode<CheckPointItemEffectTypeCode>>();

			// INVALID has a dash label so it too can be displayed. Add rejects a repeated key with
			// ArgumentException, which would stop the whole table from building.
			dictionary.Add(CheckPointItemEffectTypeCode.INVALID, 				new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.INVALID, "--"));
			dictionary.Add(CheckPointItemEffectTypeCode.SKILL_GAUGE_RECOVERY, 	new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.SKILL_GAUGE_RECOVERY, "skill recovery"));
			dictionary.Add(CheckPointItemEffectTypeCode.STAMINA_RECOVERY, 		new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.STAMINA_RECOVERY, "stamina recovery"));
			dictionary.Add(CheckPointItemEffectTypeCode.STAR, 					new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.STAR, "star"));
			// BOMB_A and BOMB_B are told apart only by their letter suffix in every language, for
			// example "bomb A" and 爆弾A.
			dictionary.Add(CheckPointItemEffectTypeCode.BOMB_A, 				new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.BOMB_A, "bomb A"));
			dictionary.Add(CheckPointItemEffectTypeCode.BOMB_B, 				new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.BOMB_B, "bomb B"));
			dictionary.Add(CheckPointItemEffectTypeCode.REWARD_BOX, 			new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.REWARD_BOX, "reward box"));
			dictionary.Add(CheckPointItemEffectTypeCode.FORCE_SWITCH, 			new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.FORCE_SWITCH, "force switch"));

			return dictionary;
		}
		
		/// <summary>
		/// 日本語用のDictionaryを作成する
		/// </summary>
		private Dictionary<CheckPointItemEffectTypeCode, DocCode<CheckPointItemEffectTypeCode>> BuildJA()
		{
			// Keyed by the same eight codes as BuildEN. A code missing from this table alone would
			// make Japanese lookups for it throw KeyNotFoundException while English ones succeed.
			var dictionary = new Dictionary<CheckPointItemEffectTypeCode, DocCode<CheckPointItemEffectTypeCode>>();

			dictionary.Add(CheckPointItemEffectTypeCode.INVALID, 				new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.INVALID, "--"));
			dictionary.Add(CheckPointItemEffectTypeCode.SKILL_GAUGE_RECOVERY, 	new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.SKILL_GAUGE_RECOVERY, "スキルゲージ回復"));
			dictionary.Add(CheckPointItemEffectTypeCode.STAMINA_RECOVERY, 		new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.STAMINA_RECOVERY, "スタミナ回復"));
			dictionary.Add(CheckPointItemEffectTypeCode.STAR, 					new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.STAR, "スター"));
			dictionary.Add(CheckPointItemEffectTypeCode.BOMB_A, 				new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.BOMB_A, "爆弾A"));
			dictionary.Add(CheckPointItemEffectTypeCode.BOMB_B, 				new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.BOMB_B, "爆弾B"));
			dictionary.Add(CheckPointItemEffectTypeCode.REWARD_BOX, 			new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.REWARD_BOX, "報酬箱"));
			// FORCE_SWITCH is labelled as a forced substitution here, while the English and Korean
			// tables use the literal words "force switch".
			dictionary.Add(CheckPointItemEffectTypeCode.FORCE_SWITCH, 			new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.FORCE_SWITCH, "強制交代"));

			return dictionary;
		}
		
		/// <summary>
		/// 韓国語用のDictionaryを作成する
		/// </summary>
		private Dictionary<CheckPointItemEffectTypeCode, DocCode<CheckPointItemEffectTypeCode>> BuildKO()
		{
			// These labels equal BuildEN's text entry for entry, but because this is a separate
			// table, each one must be edited here as well to stay matched.
			var dictionary = new Dictionary<CheckPointItemEffectTypeCode, DocCode<CheckPointItemEffectTypeCode>>();

			dictionary.Add(CheckPointItemEffectTypeCode.INVALID, 				new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.INVALID, "--"));
			dictionary.Add(CheckPointItemEffectTypeCode.SKILL_GAUGE_RECOVERY, 	new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.SKILL_GAUGE_RECOVERY, "skill recovery"));
			dictionary.Add(CheckPointItemEffectTypeCode.STAMINA_RECOVERY, 		new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.STAMINA_RECOVERY, "stamina recovery"));
			dictionary.Add(CheckPointItemEffectTypeCode.STAR, 					new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.STAR, "star"));
			dictionary.Add(CheckPointItemEffectTypeCode.BOMB_A, 				new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.BOMB_A, "bomb A"));
			dictionary.Add(CheckPointItemEffectTypeCode.BOMB_B, 				new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.BOMB_B, "bomb B"));
			dictionary.Add(CheckPointItemEffectTypeCode.REWARD_BOX, 			new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.REWARD_BOX, "reward box"));
			dictionary.Add(CheckPointItemEffectTypeCode.FORCE_SWITCH, 			new DocCode<CheckPointItemEffectTypeCode>(CheckPointItemEffectTypeCode.FORCE_SWITCH, "force switch"));

			return dictionary;
		}
	}
}
