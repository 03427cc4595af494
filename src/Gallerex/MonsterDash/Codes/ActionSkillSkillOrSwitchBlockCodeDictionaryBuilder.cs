/*
 * Builds per-language lookup tables that map each ActionSkillSkillOrSwitchBlockCode to a DocCode
 * holding that same code and its display label. Build picks one of three private builders by
 * language, and each builder allocates a new dictionary on every call, so callers share no state
 * and may change what they get back. All three tables hold the same four keys. The Japanese table
 * has its own labels, while the Korean table repeats the English text word for word.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
	internal class ActionSkillSkillOrSwitchBlockCodeDictionaryBuilder : CodeDictionaryBuilder<ActionSkillSkillOrSwitchBlockCode>
	{
		/// <summary>
		/// Any language other than JA, EN or KO returns null rather than throwing, so a caller must
		/// check the result before indexing it.
		/// </summary>
		public Dictionary<ActionSkillSkillOrSwitchBlockCode, DocCode<ActionSkillSkillOrSwitchBlockCode>> Build(LanguageCode languageCode)
		{
			if (languageCode == LanguageCode.JA)
			{
				return BuildJA();
			}
			else if (languageCode == LanguageCode.EN)
			{
				return BuildEN();
			}
			else if (languageCode == LanguageCode.KO)
			{
				return BuildKO();
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// The key in each pair is also passed into DocCode, so a looked-up entry carries its own
		/// code back to the caller.
		/// </summary>
		private Dictionary<ActionSkillSkillOrSwitchBlockCode, DocCode<ActionSkillSkillOrSwitchBlockCode>> BuildEN()
		{
			// The collection initializer calls Add for each pair, so listing the same code twice
			// throws ArgumentException when this method runs instead of replacing the earlier
			// label.
			return new Dictionary<ActionSkillSkillOrSwitchBlockCode, DocCode<ActionSkillSkillOrSwitchBlockCode>>()
			{
				{ ActionSkillSkillOrSwitchBlockCode.INVALID, new DocCode<ActionSkillSkillOrSwitchBlockCode>(ActionSkillSkillOrSwitchBlockCode.INVALID, "----") },
				{
					ActionSkillSkillOrSwitchBlockCode.SWITCH_BLOCK,
					new DocCode<ActionSkillSkillOrSwitchBlockCode>(ActionSkillSkillOrSwitchBlockCode.SWITCH_BLOCK, "switch block")
				},
				{
					ActionSkillSkillOrSwitchBlockCode.SKILL_BLOCK,
					new DocCode<ActionSkillSkillOrSwitchBlockCode>(ActionSkillSkillOrSwitchBlockCode.SKILL_BLOCK, "skill block")
				},
				{
					ActionSkillSkillOrSwitchBlockCode.SWITCH_AND_SKILL_BLOCK,
					new DocCode<ActionSkillSkillOrSwitchBlockCode>(ActionSkillSkillOrSwitchBlockCode.SWITCH_AND_SKILL_BLOCK, "switch and skill block")
				},
			};
		}

		private Dictionary<ActionSkillSkillOrSwitchBlockCode, DocCode<ActionSkillSkillOrSwitchBlockCode>> BuildJA()
		{
			// The key set here must match BuildEN. If a code is left out of one table, an indexer
			// lookup of that code throws KeyNotFoundException only for that language.
			return new Dictionary<ActionSkillSkillOrSwitchBlockCode, DocCode<ActionSkillSkillOrSwitchBlockCode>>()
			{
				{ ActionSkillSkillOrSwitchBlockCode.INVALID, new DocCode<ActionSkillSkillOrSwitchBlockCode>(ActionSkillSkillOrSwitchBlockCode.INVALID, "----") },
				{
					ActionSkillSkillOrSwitchBlockCode.SWITCH_BLOCK,
					new DocCode<ActionSkillSkillOrSwitchBlockCode>(ActionSkillSkillOrSwitchBlockCode.SWITCH_BLOCK, "交代のみ")
				},
				{
					ActionSkillSkillOrSwitchBlockCode.SKILL_BLOCK,
					new DocCode<ActionSkillSkillOrSwitchBlockCode>(ActionSkillSkillOrSwitchBlockCode.SKILL_BLOCK, "スキルのみ")
				},
				{
					ActionSkillSkillOrSwitchBlockCode.SWITCH_AND_SKILL_BLOCK,
					new DocCode<ActionSkillSkillOrSwitchBlockCode>(ActionSkillSkillOrSwitchBlockCode.SWITCH_AND_SKILL_BLOCK, "両方")
				},
			};
		}

		private Dictionary<ActionSkillSkillOrSwitchBlockCode, DocCode<ActionSkillSkillOrSwitchBlockCode>> BuildKO()
		{
			// Same keys as the other two tables, with labels copied from BuildEN, including the
			// "----" placeholder that INVALID carries in every language.
			return new Dictionary<ActionSkillSkillOrSwitchBlockCode, DocCode<ActionSkillSkillOrSwitchBlockCode>>()
			{
				{ ActionSkillSkillOrSwitchBlockCode.INVALID, new DocCode<ActionSkillSkillOrSwitchBlockCode>(ActionSkillSkillOrSwitchBlockCode.INVALID, "----") },
				{
					ActionSkillSkillOrSwitchBlockCode.SWITCH_BLOCK,
					new DocCode<ActionSkillSkillOrSwitchBlockCode>(ActionSkillSkillOrSwitchBlockCode.SWITCH_BLOCK, "switch block")
				},
				{
					ActionSkillSkillOrSwitchBlockCode.SKILL_BLOCK,
					new DocCode<ActionSkillSkillOrSwitchBlockCode>(ActionSkillSkillOrSwitchBlockCode.SKILL_BLOCK, "skill block")
				},
				{
					ActionSkillSkillOrSwitchBlockCode.SWITCH_AND_SKILL_BLOCK,
					new DocCode<ActionSkillSkillOrSwitchBlockCode>(ActionSkillSkillOrSwitchBlockCode.SWITCH_AND_SKILL_BLOCK, "switch and skill block")
				},
			};
		}
	}
}
