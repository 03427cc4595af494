/*
 * Maps each ActionSkillEffectTargetCode to a DocCode that pairs the code with a display label for
 * one language. Build dispatches on LanguageCode to BuildJA, BuildEN or BuildKO. Each of these
 * builds a new dictionary with the same nine keys: INVALID plus eight runner or team-member
 * targets. The JA labels spell out the selection rule for several targets, while the EN labels are
 * short phrases. No table is cached, so every call allocates a fresh dictionary that the caller
 * may change freely.
 */
using Gallerex.Sdk.Codes;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Codes
{
	/// <summary>
	/// アクション効果対象コードの辞書ビルダ.
	/// </summary>
	internal class ActionSkillEffectTargetCodeDictionaryBuilder : CodeDictionaryBuilder<ActionSkillEffectTargetCode>
	{
		/// <summary>
		/// アクション効果対象コードの辞書を構築.
		/// </summary>
		public Dictionary<ActionSkillEffectTargetCode, DocCode<ActionSkillEffectTargetCode>> Build(LanguageCode languageCode)
		{
			// These are equality tests on distinct enum values and cannot overlap, so reordering
			// these lines leaves the results unchanged.
			if (languageCode == LanguageCode.JA) { return this.BuildJA(); }
			if (languageCode == LanguageCode.EN) { return this.BuildEN(); }
			if (languageCode == LanguageCode.KO) { return this.BuildKO(); }
			// Unlisted LanguageCode values return null, so a caller that indexes the result
			// without a null check fails with NullReferenceException.
			return null;
		}

		private Dictionary<ActionSkillEffectTargetCode, DocCode<ActionSkillEffectTargetCode>> BuildEN()
		{
			// Entries are added one by one through Add, so a repeated key throws ArgumentException
			// at build time, while a missing key only surfaces later as KeyNotFoundException when
			// indexed. For example,
			// Build(LanguageCode.EN)[ActionSkillEffectTargetCode.ALL_RIVAL_RUNNER] returns the
			// DocCode labelled "rival runner".
			return new Dictionary<ActionSkillEffectTargetCode, DocCode<ActionSkillEffectTargetCode>>()
			{
				{ActionSkillEffectTargetCode.INVALID, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.INVALID, "----")},
				{ActionSkillEffectTargetCode.SELF_RUNNER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.SELF_RUNNER, "self runner")},
				{ActionSkillEffectTargetCode.ALL_RIVAL_RUNNER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.ALL_RIVAL_RUNNER, "rival runner")},
				{ActionSkillEffectTargetCode.TOP_RUNNER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.TOP_RUNNER, "top runner")},
				{ActionSkillEffectTargetCode.RANDOM_RUNNER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.RANDOM_RUNNER, "random runner")},
				{ActionSkillEffectTargetCode.SELF_TEAM_MEMBER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.SELF_TEAM_MEMBER, "self team member")},
				{ActionSkillEffectTargetCode.TOP_SPEED_RUNNER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.TOP_SPEED_RUNNER, "top speed runner")},
				{ActionSkillEffectTargetCode.TOP_STAMINA_RUNNER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.TOP_STAMINA_RUNNER, "top stamina runner")},
				{ActionSkillEffectTargetCode.ALL_RUNNER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.ALL_RUNNER, "all runner")},
			};
		}

		private Dictionary<ActionSkillEffectTargetCode, DocCode<ActionSkillEffectTargetCode>> BuildJA()
		{
			// The JA labels add a parenthetical rule for TOP_RUNNER, RANDOM_RUNNER,
			// TOP_SPEED_RUNNER, TOP_STAMINA_RUNNER and ALL_RUNNER. The note on ALL_RUNNER says the
			// acting monster is included, whereas the other four notes exclude it.
			return new Dictionary<ActionSkillEffectTargetCode, DocCode<ActionSkillEffectTargetCode>>()
			{
				{ActionSkillEffectTargetCode.INVALID, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.INVALID, "----")},
				{ActionSkillEffectTargetCode.SELF_RUNNER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.SELF_RUNNER, "走行中のモンスター自身")},
				{ActionSkillEffectTargetCode.ALL_RIVAL_RUNNER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.ALL_RIVAL_RUNNER, "自分以外の走行中モンスター全員")},
				{ActionSkillEffectTargetCode.TOP_RUNNER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.TOP_RUNNER, "最上位(自分以外の走行中モンスターの最上位)")},
				{ActionSkillEffectTargetCode.RANDOM_RUNNER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.RANDOM_RUNNER, "ランダム(自分以外の走行中モンスターから選択)")},
				{ActionSkillEffectTargetCode.SELF_TEAM_MEMBER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.SELF_TEAM_MEMBER, "控え仲間モンスター全員")},
				{ActionSkillEffectTargetCode.TOP_SPEED_RUNNER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.TOP_SPEED_RUNNER, "スピード最大(自分以外で現在スピードが最大)")},
				{ActionSkillEffectTargetCode.TOP_STAMINA_RUNNER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.TOP_STAMINA_RUNNER, "スタミナ最大(自分以外で現在スタミナが最大)")},
				{ActionSkillEffectTargetCode.ALL_RUNNER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.ALL_RUNNER, "全員(自分も含む走行中モンスター全員)")},
			};
		}

		private Dictionary<ActionSkillEffectTargetCode, DocCode<ActionSkillEffectTargetCode>> BuildKO()
		{
			// When adding a new ActionSkillEffectTargetCode member, add an entry here as well as
			// in BuildEN and BuildJA. Each table is built independently, and lookups for a missing
			// key throw.
			return new Dictionary<ActionSkillEffectTargetCode, DocCode<ActionSkillEffectTargetCode>>()
			{
				{ActionSkillEffectTargetCode.INVALID, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.INVALID, "----")},
				{ActionSkillEffectTargetCode.SELF_RUNNER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.SELF_RUNNER, "self runner")},
				{ActionSkillEffectTargetCode.ALL_RIVAL_RUNNER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.ALL_RIVAL_RUNNER, "rival runner")},
				{ActionSkillEffectTargetCode.TOP_RUNNER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.TOP_RUNNER, "top runner")},
				{ActionSkillEffectTargetCode.RANDOM_RUNNER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.RANDOM_RUNNER, "random runner")},
				{ActionSkillEffectTargetCode.SELF_TEAM_MEMBER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.SELF_TEAM_MEMBER, "self team member")},
				{ActionSkillEffectTargetCode.TOP_SPEED_RUNNER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.TOP_SPEED_RUNNER, "top speed runner")},
				{ActionSkillEffectTargetCode.TOP_STAMINA_RUNNER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.TOP_STAMINA_RUNNER, "top stamina runner")},
				{ActionSkillEffectTargetCode.ALL_RUNNER, new DocCode<ActionSkillEffectTargetCode>(ActionSkillEffectTargetCode.ALL_RUNNER, "all runner")},
			};
		}
	}
}
