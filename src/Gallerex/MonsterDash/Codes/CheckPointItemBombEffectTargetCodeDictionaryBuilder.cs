/*
 * Maps each target code of a checkpoint item's bomb effect to a DocCode that carries the code and
 * a label naming which runners the effect reaches. Build chooses by language code and calls
 * BuildJA, BuildEN or BuildKO. Each of these creates and fills a new Dictionary, so calls share no
 * state and the caller owns the result. Each table has the same twelve keys, and every DocCode is
 * constructed with the key it is stored under. The Japanese labels are the most detailed, and many
 * of them state in parentheses whether the runner itself is counted.
 */
using System.Collections.Generic;
using Gallerex.Sdk;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes {
	/// <summary>
	/// チェックポイントアイテムの爆弾効果の種別コード表示用DictionaryBuilder.
	/// </summary>
	class CheckPointItemBombEffectTargetCodeDictionaryBuilder : CodeDictionaryBuilder<CheckPointItemBombEffectTargetCode>
	{
		/// <summary>
		/// Build the specified languageCode.
		/// </summary>
		/// <param name="languageCode">Language code.</param>
		public Dictionary<CheckPointItemBombEffectTargetCode, DocCode<CheckPointItemBombEffectTargetCode>> Build(LanguageCode languageCode)
		{
			// Only JA, EN and KO are handled. With no default case, any other value leaves the
			// switch and reaches the null return.
			switch (languageCode)
			{
			case LanguageCode.JA:
				return BuildJA();
			case LanguageCode.EN:
				return BuildEN();
			case LanguageCode.KO:
				return BuildKO();
			}

			// Callers must expect null here for languages with no table, because reading from the
			// result without a check throws NullReferenceException.
			return null;
		}

		/// <summary>
		/// 英語用のDictionaryを作成する
		/// </summary>
		private Dictionary<CheckPointItemBombEffectTargetCode, DocCode<CheckPointItemBombEffectTargetCode>> BuildEN()
		{
			// The dictionary is created per call and never cached, so repeated Build calls
			// allocate new tables with new DocCode objects.
			var dictionary = new Dictionary<CheckPointItemBombEffectTargetCode, DocCode<CheckPointItemBombEffectTargetCode>>();

			// INVALID maps to a dash placeholder so it still has a label. Add throws
			// ArgumentException if any key below repeats, so each code may appear only once.
			dictionary.Add(CheckPointItemBombEffectTargetCode.INVALID, 				new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.INVALID, "----"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.SELF_RUNNER, 			new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.SELF_RUNNER, "self runner"));
			// The English labels are short forms. ALL_RIVAL_RUNNER shows "rival runner", while the
			// Japanese table spells it out as every running monster other than self.
			dictionary.Add(CheckPointItemBombEffectTargetCode.ALL_RIVAL_RUNNER, 	new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.ALL_RIVAL_RUNNER, "rival runner"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.TOP_RUNNER, 			new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.TOP_RUNNER, "top runner"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.RANDOM_RUNNER, 		new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.RANDOM_RUNNER, "random runner"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.SELF_TEAM_MEMBER, 	new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.SELF_TEAM_MEMBER, "self team member"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.TOP_SPEED_RUNNER, 	new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.TOP_SPEED_RUNNER, "top speed runner"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.TOP_STAMINA_RUNNER, 	new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.TOP_STAMINA_RUNNER, "top stamina runner"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.ALL_RUNNER, 			new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.ALL_RUNNER, "all runner"));
			// For the three ITEM_OF_BOMB_TO codes the label drops that prefix; for example,
			// ITEM_OF_BOMB_TO_BOTTOM displays as "bottom runner". Labels therefore can't be
			// derived from member names.
			dictionary.Add(CheckPointItemBombEffectTargetCode.ITEM_OF_BOMB_TO_BOTTOM, 	new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.ITEM_OF_BOMB_TO_BOTTOM, "bottom runner"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.ITEM_OF_BOMB_TO_LOWEST_SPEED, 	new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.ITEM_OF_BOMB_TO_LOWEST_SPEED, "lowest speed runner"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.ITEM_OF_BOMB_TO_LOWEST_STAMINA, 	new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.ITEM_OF_BOMB_TO_LOWEST_STAMINA, "lowest stamina runner"));

			return dictionary;
		}
		/// <summary>
		/// 日本語用のDictionaryを作成する
		/// </summary>
		private Dictionary<CheckPointItemBombEffectTargetCode, DocCode<CheckPointItemBombEffectTargetCode>> BuildJA()
		{
			// Uses the same twelve keys as BuildEN; only the label text differs. A code added to
			// one table must also go into the other two, or lookups in the language that lacks it
			// throw KeyNotFoundException.
			var dictionary = new Dictionary<CheckPointItemBombEffectTargetCode, DocCode<CheckPointItemBombEffectTargetCode>>();

			dictionary.Add(CheckPointItemBombEffectTargetCode.INVALID, 				new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.INVALID, "----"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.SELF_RUNNER, 			new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.SELF_RUNNER, "走行中のモンスター自身"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.ALL_RIVAL_RUNNER, 	new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.ALL_RIVAL_RUNNER, "自分以外の走行中モンスター全員"));
			// Several labels add a parenthetical scope. TOP_RUNNER names the highest-placed
			// running monster other than self, while ALL_RUNNER's label explicitly includes self.
			dictionary.Add(CheckPointItemBombEffectTargetCode.TOP_RUNNER, 			new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.TOP_RUNNER, "最上位(自分以外の走行中モンスターの最上位)"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.RANDOM_RUNNER, 		new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.RANDOM_RUNNER, "ランダム(自分以外の走行中モンスターから選択)"));
			// SELF_TEAM_MEMBER's label refers to all reserve teammate monsters, not to the runner
			// itself, which is what SELF_RUNNER's label covers.
			dictionary.Add(CheckPointItemBombEffectTargetCode.SELF_TEAM_MEMBER, 	new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.SELF_TEAM_MEMBER, "控え仲間モンスター全員"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.TOP_SPEED_RUNNER, 	new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.TOP_SPEED_RUNNER, "スピード最大(自分以外で現在スピードが最大)"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.TOP_STAMINA_RUNNER, 	new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.TOP_STAMINA_RUNNER, "スタミナ最大(自分以外で現在スタミナが最大)"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.ALL_RUNNER, 			new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.ALL_RUNNER, "全員(自分も含む走行中モンスター全員)"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.ITEM_OF_BOMB_TO_BOTTOM, 	new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.ITEM_OF_BOMB_TO_BOTTOM, "最下位(自分以外の走行中モンスターの最下位)"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.ITEM_OF_BOMB_TO_LOWEST_SPEED, 	new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.ITEM_OF_BOMB_TO_LOWEST_SPEED, "スピード最小(自分以外で現在スピードが最小)"));
			// The lowest-speed and lowest-stamina labels mirror TOP_SPEED_RUNNER and
			// TOP_STAMINA_RUNNER. Each is limited to monsters other than self and measured by the
			// current value.
			dictionary.Add(CheckPointItemBombEffectTargetCode.ITEM_OF_BOMB_TO_LOWEST_STAMINA, 	new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.ITEM_OF_BOMB_TO_LOWEST_STAMINA, "スタミナ最小(自分以外で現在スタミナが最小)"));

			return dictionary;
		}
		/// <summary>
		/// 韓国語用のDictionaryを作成する
		/// </summary>
		private Dictionary<CheckPointItemBombEffectTargetCode, DocCode<CheckPointItemBombEffectTargetCode>> BuildKO()
		{
			// Built separately from BuildEN even though every label matches its English text, so
			// an edit to one table's strings must be repeated in the other to keep them equal.
			var dictionary = new Dictionary<CheckPointItemBombEffectTargetCode, DocCode<CheckPointItemBombEffectTargetCode>>();

			dictionary.Add(CheckPointItemBombEffectTargetCode.INVALID, 				new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.INVALID, "----"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.SELF_RUNNER, 			new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.SELF_RUNNER, "self runner"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.ALL_RIVAL_RUNNER, 	new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.ALL_RIVAL_RUNNER, "rival runner"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.TOP_RUNNER, 			new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.TOP_RUNNER, "top runner"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.RANDOM_RUNNER, 		new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.RANDOM_RUNNER, "random runner"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.SELF_TEAM_MEMBER, 	new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.SELF_TEAM_MEMBER, "self team member"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.TOP_SPEED_RUNNER, 	new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.TOP_SPEED_RUNNER, "top speed runner"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.TOP_STAMINA_RUNNER, 	new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.TOP_STAMINA_RUNNER, "top stamina runner"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.ALL_RUNNER, 			new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.ALL_RUNNER, "all runner"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.ITEM_OF_BOMB_TO_BOTTOM, 	new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.ITEM_OF_BOMB_TO_BOTTOM, "bottom runner"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.ITEM_OF_BOMB_TO_LOWEST_SPEED, 	new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.ITEM_OF_BOMB_TO_LOWEST_SPEED, "lowest speed runner"));
			dictionary.Add(CheckPointItemBombEffectTargetCode.ITEM_OF_BOMB_TO_LOWEST_STAMINA, 	new DocCode<CheckPointItemBombEffectTargetCode>(CheckPointItemBombEffectTargetCode.ITEM_OF_BOMB_TO_LOWEST_STAMINA, "lowest stamina runner"));

			// The table is handed to the caller without this builder keeping a reference, so the
			// caller owns it.
			return dictionary;
		}
	}
}
