/*
 * Builds per-language lookup tables that map every ScheduleKindCode used here to a DocCode holding
 * that code and its display label. Build chooses one of three private builders from the requested
 * language, and each builder returns a fresh dictionary of thirteen entries: INVALID plus twelve
 * schedule kinds. Nothing is cached, so each call allocates again and one caller's changes never
 * reach another. The Japanese table has its own labels, while the Korean table reuses the English
 * strings unchanged.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
	/// <summary>
	/// Adding a member to ScheduleKindCode takes a matching entry in all three builders, because
	/// the tables are written out by hand and never filled from the enum.
	/// </summary>
	internal class ScheduleKindCodeDictionaryBuilder : CodeDictionaryBuilder<ScheduleKindCode>
	{
		/// <summary>
		/// Dispatch is a plain equality chain on languageCode, so the order of the checks does not
		/// change the result.
		/// </summary>
		public Dictionary<ScheduleKindCode, DocCode<ScheduleKindCode>> Build(LanguageCode languageCode)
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
				// Unsupported languages fall through to null; callers get no exception, so
				// dereferencing the result without a check throws NullReferenceException.
				return null;
			}
		}

		/// <summary>
		/// INVALID maps to a two-dash placeholder, shorter than the four dashes used for the
		/// action-skill table, so label widths are not shared across code types.
		/// </summary>
		private Dictionary<ScheduleKindCode, DocCode<ScheduleKindCode>> BuildEN()
		{
			// Each entry uses Add, so a repeated key throws ArgumentException as soon as the table
			// is built.
			return new Dictionary<ScheduleKindCode, DocCode<ScheduleKindCode>>()
			{
				{ ScheduleKindCode.INVALID, new DocCode<ScheduleKindCode>(ScheduleKindCode.INVALID, "--") },
				{ ScheduleKindCode.STAGE, new DocCode<ScheduleKindCode>(ScheduleKindCode.STAGE, "stage") },
				{ ScheduleKindCode.CAMPAIGN, new DocCode<ScheduleKindCode>(ScheduleKindCode.CAMPAIGN, "campaign") },
				{ ScheduleKindCode.GACHA, new DocCode<ScheduleKindCode>(ScheduleKindCode.GACHA, "gacha") },
				{ ScheduleKindCode.GAME_BALANCE, new DocCode<ScheduleKindCode>(ScheduleKindCode.GAME_BALANCE, "game balance") },
				{ ScheduleKindCode.MISSION, new DocCode<ScheduleKindCode>(ScheduleKindCode.MISSION, "mission") },
				{ ScheduleKindCode.MAIL, new DocCode<ScheduleKindCode>(ScheduleKindCode.MAIL, "mail") },
				{ ScheduleKindCode.ITEM_SHOP, new DocCode<ScheduleKindCode>(ScheduleKindCode.ITEM_SHOP, "item shop") },
				{ ScheduleKindCode.BANNER, new DocCode<ScheduleKindCode>(ScheduleKindCode.BANNER, "banner") },
				{ ScheduleKindCode.LOGIN_BONUS, new DocCode<ScheduleKindCode>(ScheduleKindCode.LOGIN_BONUS, "login bonus") },
				{ ScheduleKindCode.MARQUEE, new DocCode<ScheduleKindCode>(ScheduleKindCode.MARQUEE, "marquee") },
				{ ScheduleKindCode.INVITE_FRIEND, new DocCode<ScheduleKindCode>(ScheduleKindCode.INVITE_FRIEND, "invite friend") },
				{ ScheduleKindCode.TIME_ATTACK, new DocCode<ScheduleKindCode>(ScheduleKindCode.TIME_ATTACK, "time attack") },
			};
		}

		/// <summary>
		/// Same thirteen keys as BuildEN; only the label strings differ.
		/// </summary>
		private Dictionary<ScheduleKindCode, DocCode<ScheduleKindCode>> BuildJA()
		{
			// Lookups go by key, and Dictionary does not promise any enumeration order, so the
			// order of these lines has no effect on lookups.
			return new Dictionary<ScheduleKindCode, DocCode<ScheduleKindCode>>()
			{
				{ ScheduleKindCode.INVALID, new DocCode<ScheduleKindCode>(ScheduleKindCode.INVALID, "--") },
				{ ScheduleKindCode.STAGE, new DocCode<ScheduleKindCode>(ScheduleKindCode.STAGE, "ステージ") },
				{ ScheduleKindCode.CAMPAIGN, new DocCode<ScheduleKindCode>(ScheduleKindCode.CAMPAIGN, "キャンペーン") },
				{ ScheduleKindCode.GACHA, new DocCode<ScheduleKindCode>(ScheduleKindCode.GACHA, "ガチャ") },
				{ ScheduleKindCode.GAME_BALANCE, new DocCode<ScheduleKindCode>(ScheduleKindCode.GAME_BALANCE, "ゲームバランス") },
				{ ScheduleKindCode.MISSION, new DocCode<ScheduleKindCode>(ScheduleKindCode.MISSION, "ミッション") },
				{ ScheduleKindCode.MAIL, new DocCode<ScheduleKindCode>(ScheduleKindCode.MAIL, "メール") },
				{ ScheduleKindCode.ITEM_SHOP, new DocCode<ScheduleKindCode>(ScheduleKindCode.ITEM_SHOP, "アイテムショップ") },
				{ ScheduleKindCode.BANNER, new DocCode<ScheduleKindCode>(ScheduleKindCode.BANNER, "バナー") },
				{ ScheduleKindCode.LOGIN_BONUS, new DocCode<ScheduleKindCode>(ScheduleKindCode.LOGIN_BONUS, "ログインボーナス") },
				{ ScheduleKindCode.MARQUEE, new DocCode<ScheduleKindCode>(ScheduleKindCode.MARQUEE, "ゲーム内告知") },
				{ ScheduleKindCode.INVITE_FRIEND, new DocCode<ScheduleKindCode>(ScheduleKindCode.INVITE_FRIEND, "友達招待") },
				{ ScheduleKindCode.TIME_ATTACK, new DocCode<ScheduleKindCode>(ScheduleKindCode.TIME_ATTACK, "タイムアタック") },
			};
		}

		/// <summary>
		/// Korean output is identical to BuildEN, label for label, so a change to an English label
		/// has to be repeated here for Korean to match.
		/// </summary>
		private Dictionary<ScheduleKindCode, DocCode<ScheduleKindCode>> BuildKO()
		{
			// The key set must stay in step with the other two builders, or an indexer lookup
			// throws KeyNotFoundException for Korean alone.
			return new Dictionary<ScheduleKindCode, DocCode<ScheduleKindCode>>()
			{
				{ ScheduleKindCode.INVALID, new DocCode<ScheduleKindCode>(ScheduleKindCode.INVALID, "--") },
				{ ScheduleKindCode.STAGE, new DocCode<ScheduleKindCode>(ScheduleKindCode.STAGE, "stage") },
				{ ScheduleKindCode.CAMPAIGN, new DocCode<ScheduleKindCode>(ScheduleKindCode.CAMPAIGN, "campaign") },
				{ ScheduleKindCode.GACHA, new DocCode<ScheduleKindCode>(ScheduleKindCode.GACHA, "gacha") },
				{ ScheduleKindCode.GAME_BALANCE, new DocCode<ScheduleKindCode>(ScheduleKindCode.GAME_BALANCE, "game balance") },
				{ ScheduleKindCode.MISSION, new DocCode<ScheduleKindCode>(ScheduleKindCode.MISSION, "mission") },
				{ ScheduleKindCode.MAIL, new DocCode<ScheduleKindCode>(ScheduleKindCode.MAIL, "mail") },
				{ ScheduleKindCode.ITEM_SHOP, new DocCode<ScheduleKindCode>(ScheduleKindCode.ITEM_SHOP, "item shop") },
				{ ScheduleKindCode.BANNER, new DocCode<ScheduleKindCode>(ScheduleKindCode.BANNER, "banner") },
				{ ScheduleKindCode.LOGIN_BONUS, new DocCode<ScheduleKindCode>(ScheduleKindCode.LOGIN_BONUS, "login bonus") },
				{ ScheduleKindCode.MARQUEE, new DocCode<ScheduleKindCode>(ScheduleKindCode.MARQUEE, "marquee") },
				{ ScheduleKindCode.INVITE_FRIEND, new DocCode<ScheduleKindCode>(ScheduleKindCode.INVITE_FRIEND, "invite friend") },
				{ ScheduleKindCode.TIME_ATTACK, new DocCode<ScheduleKindCode>(ScheduleKindCode.TIME_ATTACK, "time attack") },
			};
		}
	}
}
