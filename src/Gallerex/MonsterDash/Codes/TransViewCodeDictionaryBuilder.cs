/*
 * Builds, per language, a lookup from every screen-transition code to the text label shown for it.
 * Build dispatches on the language to one of three private methods. Each method allocates a fresh
 * dictionary on every call and adds the same 32 codes in the same order. The codes are grouped by
 * area: home, race, monster, shop, gacha, friend, other screens and web pages. No state is kept
 * between calls, so a returned map can be held or changed without affecting later calls. A new
 * code must be added to all three methods to be labelled in every language.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Codes;
namespace Gallerex.MonsterDash.Codes
{
	internal class TransViewCodeDictionaryBuilder : CodeDictionaryBuilder<TransViewCode>
	{
		/// <summary>
		/// For JA, EN or KO this returns a newly built map. For any other value it leaves the
		/// switch and reaches the null return below, so a caller with an unsupported language gets
		/// null rather than a fallback map.
		/// </summary>
		public Dictionary<TransViewCode, DocCode<TransViewCode>> Build (LanguageCode languageCode)
		{
			switch (languageCode) {
				case LanguageCode.JA:
					return BuildJA ();
				case LanguageCode.EN:
					return BuildEN ();
				case LanguageCode.KO:
					return BuildKO ();
			}
			// Reached for every LanguageCode value that has no case above. Callers must handle
			// null before indexing the result.
			return null;
		}
		
		/// <summary>
		/// English labels are mostly the code name in lower case with underscores turned into
		/// spaces; for example, HOME_MAIL_BOX gives "home mail box". The exceptions are the two
		/// race match entries and the two web entries.
		/// </summary>
		private Dictionary<TransViewCode, DocCode<TransViewCode>> BuildEN ()
		{
			var map = new Dictionary<TransViewCode, DocCode<TransViewCode>> ();
			// INVALID gets the placeholder "--" in every language, so a lookup on INVALID still
			// finds a label instead of throwing.
			map.Add (TransViewCode.INVALID, new DocCode<TransViewCode> (TransViewCode.INVALID, "--"));
			// Home screens: the top view, the mail box and missions.
			map.Add (TransViewCode.HOME_TOP, new DocCode<TransViewCode> (TransViewCode.HOME_TOP, "home top"));
			map.Add (TransViewCode.HOME_MAIL_BOX, new DocCode<TransViewCode> (TransViewCode.HOME_MAIL_BOX, "home mail box"));
			map.Add (TransViewCode.HOME_MISSION, new DocCode<TransViewCode> (TransViewCode.HOME_MISSION, "home mission"));
			// Race screens start with the race top view and the stage-specific race view.
			map.Add (TransViewCode.RACE_TOP, new DocCode<TransViewCode> (TransViewCode.RACE_TOP, "race top"));
			map.Add (TransViewCode.RACE_STAGE, new DocCode<TransViewCode> (TransViewCode.RACE_STAGE, "race stage"));
			// These two race match entries drop the RACE prefix from their labels, so
			// RACE_FRIEND_MATCH_TOP reads "friend match top", not "race friend match top".
			map.Add (TransViewCode.RACE_FRIEND_MATCH_TOP, new DocCode<TransViewCode> (TransViewCode.RACE_FRIEND_MATCH_TOP, "friend match top"));
			map.Add (TransViewCode.RACE_PARTY_MATCH_TOP, new DocCode<TransViewCode> (TransViewCode.RACE_PARTY_MATCH_TOP, "party match top"));
			// Monster screens run from the top view through team edit, fusion, evolution, selling
			// and evolution items to the bestiary.
			map.Add (TransViewCode.MONSTER_TOP, new DocCode<TransViewCode> (TransViewCode.MONSTER_TOP, "monster top"));
			map.Add (TransViewCode.MONSTER_TEAM_EDIT, new DocCode<TransViewCode> (TransViewCode.MONSTER_TEAM_EDIT, "monster team edit"));
			map.Add (TransViewCode.MONSTER_FUSION, new DocCode<TransViewCode> (TransViewCode.MONSTER_FUSION, "monster fusion"));
			map.Add (TransViewCode.MONSTER_EVOLUTION, new DocCode<TransViewCode> (TransViewCode.MONSTER_EVOLUTION, "monster evolution"));
			map.Add (TransViewCode.MONSTER_SELL, new DocCode<TransViewCode> (TransViewCode.MONSTER_SELL, "monster sell"));
			map.Add (TransViewCode.MONSTER_EVOLUTION_ITEM, new DocCode<TransViewCode> (TransViewCode.MONSTER_EVOLUTION_ITEM, "monster evolution item"));
			map.Add (TransViewCode.MONSTER_BEASTIARY, new DocCode<TransViewCode> (TransViewCode.MONSTER_BEASTIARY, "monster beastiary"));
			// Shop screens keep the SHOP prefix in their labels; for example, SHOP_GOLD_EXCHANGE
			// becomes "shop gold exchange".
			map.Add (TransViewCode.SHOP_TOP, new DocCode<TransViewCode> (TransViewCode.SHOP_TOP, "shop top"));
			map.Add (TransViewCode.SHOP_CRYSTAL, new DocCode<TransViewCode> (TransViewCode.SHOP_CRYSTAL, "shop crystal"));
			map.Add (TransViewCode.SHOP_STAMINA_RECOVERY, new DocCode<TransViewCode> (TransViewCode.SHOP_STAMINA_RECOVERY, "shop stamina recovery"));
			map.Add (TransViewCode.SHOP_MONSTER_BOX_EXTENSION, new DocCode<TransViewCode> (TransViewCode.SHOP_MONSTER_BOX_EXTENSION, "shop monster box extension"));
			map.Add (TransViewCode.SHOP_GOLD_EXCHANGE, new DocCode<TransViewCode> (TransViewCode.SHOP_GOLD_EXCHANGE, "shop gold exchange"));
			map.Add (TransViewCode.SHOP_TICKET, new DocCode<TransViewCode> (TransViewCode.SHOP_TICKET, "shop ticket"));
			map.Add (TransViewCode.SHOP_RANK_ABILITY, new DocCode<TransViewCode> (TransViewCode.SHOP_RANK_ABILITY, "shop rank ability"));
			// GACHA has a single entry with no sub-screen codes, and its English label is just the
			// code name.
			map.Add (TransViewCode.GACHA, new DocCode<TransViewCode> (TransViewCode.GACHA, "gacha"));
			// Friend screens: top, the friend list, pending requests and invites.
			map.Add (TransViewCode.FRIEND_TOP, new DocCode<TransViewCode> (TransViewCode.FRIEND_TOP, "friend top"));
			map.Add (TransViewCode.FRIEND_LIST, new DocCode<TransViewCode> (TransViewCode.FRIEND_LIST, "friend list"));
			map.Add (TransViewCode.FRIEND_REQUEST_LIST, new DocCode<TransViewCode> (TransViewCode.FRIEND_REQUEST_LIST, "friend request list"));
			map.Add (TransViewCode.FRIEND_INVITE, new DocCode<TransViewCode> (TransViewCode.FRIEND_INVITE, "friend invite"));
			// Remaining screens under OTHERS: the top view, serial code entry and player status.
			map.Add (TransViewCode.OTHERS_TOP, new DocCode<TransViewCode> (TransViewCode.OTHERS_TOP, "others top"));
			map.Add (TransViewCode.OTHERS_SERIAL_CODE, new DocCode<TransViewCode> (TransViewCode.OTHERS_SERIAL_CODE, "others serial code"));
			map.Add (TransViewCode.OTHERS_PLAYER_STATUS, new DocCode<TransViewCode> (TransViewCode.OTHERS_PLAYER_STATUS, "others player status"));
			// The two web codes share the "web site" text and differ only in the parenthesised
			// target: browser for WEB_SITE and webview for WEB_VIEW. That suffix is all that tells
			// the two labels apart.
			map.Add (TransViewCode.WEB_SITE, new DocCode<TransViewCode> (TransViewCode.WEB_SITE, "web site (browser)"));
			map.Add (TransViewCode.WEB_VIEW, new DocCode<TransViewCode> (TransViewCode.WEB_VIEW, "web site (webview)"));
			return map;
		}
		
		/// <summary>
		/// Japanese labels follow an "area：screen" pattern with a full-width colon, naming the area
		/// first and then the screen. The two web codes instead use a parenthesised suffix, as in
		/// English.
		/// </summary>
		private Dictionary<TransViewCode, DocCode<TransViewCode>> BuildJA ()
		{
			// Holds the same 32 keys as BuildEN. Dictionary.Add throws ArgumentException on a
			// repeated key, so a copied line whose code is left unchanged fails when this map is
			// built rather than silently replacing an entry.
			var map = new Dictionary<TransViewCode, DocCode<TransViewCode>> ();
			map.Add (TransViewCode.INVALID, new DocCode<TransViewCode> (TransViewCode.INVALID, "--"));
			map.Add (TransViewCode.HOME_TOP, new DocCode<TransViewCode> (TransViewCode.HOME_TOP, "ホーム：TOP"));
			map.Add (TransViewCode.HOME_MAIL_BOX, new DocCode<TransViewCode> (TransViewCode.HOME_MAIL_BOX, "ホーム：メールBOX画面"));
			map.Add (TransViewCode.HOME_MISSION, new DocCode<TransViewCode> (TransViewCode.HOME_MISSION, "ホーム：ミッション画面"));
			map.Add (TransViewCode.RACE_TOP, new DocCode<TransViewCode> (TransViewCode.RACE_TOP, "レース：TOP"));
			map.Add (TransViewCode.RACE_STAGE, new DocCode<TransViewCode> (TransViewCode.RACE_STAGE, "レース：指定ステージ"));
			map.Add (TransViewCode.RACE_FRIEND_MATCH_TOP, new DocCode<TransViewCode> (TransViewCode.RACE_FRIEND_MATCH_TOP, "レース：フレンドマッチTOP"));
			map.Add (TransViewCode.RACE_PARTY_MATCH_TOP, new DocCode<TransViewCode> (TransViewCode.RACE_PARTY_MATCH_TOP, "レース：協力マッチTOP"));
			map.Add (TransViewCode.MONSTER_TOP, new DocCode<TransViewCode> (TransViewCode.MONSTER_TOP, "モンスター：TOP"));
			map.Add (TransViewCode.MONSTER_TEAM_EDIT, new DocCode<TransViewCode> (TransViewCode.MONSTER_TEAM_EDIT, "モンスター：チーム編成画面"));
			map.Add (TransViewCode.MONSTER_FUSION, new DocCode<TransViewCode> (TransViewCode.MONSTER_FUSION, "モンスター：強化合成画面"));
			map.Add (TransViewCode.MONSTER_EVOLUTION, new DocCode<TransViewCode> (TransViewCode.MONSTER_EVOLUTION, "モンスター：進化合成画面"));
			map.Add (TransViewCode.MONSTER_SELL, new DocCode<TransViewCode> (TransViewCode.MONSTER_SELL, "モンスター：売却画面"));
			map.Add (TransViewCode.MONSTER_EVOLUTION_ITEM, new DocCode<TransViewCode> (TransViewCode.MONSTER_EVOLUTION_ITEM, "モンスター：進化アイテム画面"));
			map.Add (TransViewCode.MONSTER_BEASTIARY, new DocCode<TransViewCode> (TransViewCode.MONSTER_BEASTIARY, "モンスター：図鑑画面"));
			map.Add (TransViewCode.SHOP_TOP, new DocCode<TransViewCode> (TransViewCode.SHOP_TOP, "ショップ：TOP"));
			map.Add (TransViewCode.SHOP_CRYSTAL, new DocCode<TransViewCode> (TransViewCode.SHOP_CRYSTAL, "ショップ：課金アイテム購入画面"));
			map.Add (TransViewCode.SHOP_STAMINA_RECOVERY, new DocCode<TransViewCode> (TransViewCode.SHOP_STAMINA_RECOVERY, "ショップ：スタミナ回復画面"));
			map.Add (TransViewCode.SHOP_MONSTER_BOX_EXTENSION, new DocCode<TransViewCode> (TransViewCode.SHOP_MONSTER_BOX_EXTENSION, "ショップ：モンスターBOX拡張画面"));
			map.Add (TransViewCode.SHOP_GOLD_EXCHANGE, new DocCode<TransViewCode> (TransViewCode.SHOP_GOLD_EXCHANGE, "ショップ：ゴールド変換画面"));
			map.Add (TransViewCode.SHOP_TICKET, new DocCode<TransViewCode> (TransViewCode.SHOP_TICKET, "ショップ：チケット購入画面"));
			map.Add (TransViewCode.SHOP_RANK_ABILITY, new DocCode<TransViewCode> (TransViewCode.SHOP_RANK_ABILITY, "ショップ：ランクアビリティ画面"));
			// GACHA's Japanese label refers to a target gacha, while the English label is only
			// "gacha".
			map.Add (TransViewCode.GACHA, new DocCode<TransViewCode> (TransViewCode.GACHA, "ガチャ：対象ガチャ"));
			map.Add (TransViewCode.FRIEND_TOP, new DocCode<TransViewCode> (TransViewCode.FRIEND_TOP, "フレンド：TOP"));
			map.Add (TransViewCode.FRIEND_LIST, new DocCode<TransViewCode> (TransViewCode.FRIEND_LIST, "フレンド：一覧画面"));
			map.Add (TransViewCode.FRIEND_REQUEST_LIST, new DocCode<TransViewCode> (TransViewCode.FRIEND_REQUEST_LIST, "フレンド：依頼リスト画面"));
			map.Add (TransViewCode.FRIEND_INVITE, new DocCode<TransViewCode> (TransViewCode.FRIEND_INVITE, "フレンド：友達招待画面"));
			map.Add (TransViewCode.OTHERS_TOP, new DocCode<TransViewCode> (TransViewCode.OTHERS_TOP, "その他：画面TOP"));
			map.Add (TransViewCode.OTHERS_SERIAL_CODE, new DocCode<TransViewCode> (TransViewCode.OTHERS_SERIAL_CODE, "その他：シリアルコード入力画面"));
			map.Add (TransViewCode.OTHERS_PLAYER_STATUS, new DocCode<TransViewCode> (TransViewCode.OTHERS_PLAYER_STATUS, "その他：プレイヤーステータス画面"));
			// The web pair keeps the browser and webview suffixes so the two codes stay
			// distinguishable in Japanese too.
			map.Add (TransViewCode.WEB_SITE, new DocCode<TransViewCode> (TransViewCode.WEB_SITE, "WEBサイト(ブラウザ)"));
			map.Add (TransViewCode.WEB_VIEW, new DocCode<TransViewCode> (TransViewCode.WEB_VIEW, "WEBサイト(webview)"));
			return map;
		}
		
		/// <summary>
		/// Gives each code the same label text as BuildEN, entry for entry. A change to the English
		/// labels is not reflected here unless it is made in this method as well.
		/// </summary>
		private Dictionary<TransViewCode, DocCode<TransViewCode>> BuildKO ()
		{
			var map = new Dictionary<TransViewCode, DocCode<TransViewCode>> ();
			// The INVALID placeholder matches the other two languages.
			map.Add (TransViewCode.INVALID, new DocCode<TransViewCode> (TransViewCode.INVALID, "--"));
			map.Add (TransViewCode.HOME_TOP, new DocCode<TransViewCode> (TransViewCode.HOME_TOP, "home top"));
			map.Add (TransViewCode.HOME_MAIL_BOX, new DocCode<TransViewCode> (TransViewCode.HOME_MAIL_BOX, "home mail box"));
			map.Add (TransViewCode.HOME_MISSION, new DocCode<TransViewCode> (TransViewCode.HOME_MISSION, "home mission"));
			map.Add (TransViewCode.RACE_TOP, new DocCode<TransViewCode> (TransViewCode.RACE_TOP, "race top"));
			map.Add (TransViewCode.RACE_STAGE, new DocCode<TransViewCode> (TransViewCode.RACE_STAGE, "race stage"));
			map.Add (TransViewCode.RACE_FRIEND_MATCH_TOP, new DocCode<TransViewCode> (TransViewCode.RACE_FRIEND_MATCH_TOP, "friend match top"));
			map.Add (TransViewCode.RACE_PARTY_MATCH_TOP, new DocCode<TransViewCode> (TransViewCode.RACE_PARTY_MATCH_TOP, "party match top"));
			map.Add (TransViewCode.MONSTER_TOP, new DocCode<TransViewCode> (TransViewCode.MONSTER_TOP, "monster top"));
			map.Add (TransViewCode.MONSTER_TEAM_EDIT, new DocCode<TransViewCode> (TransViewCode.MONSTER_TEAM_EDIT, "monster team edit"));
			map.Add (TransViewCode.MONSTER_FUSION, new DocCode<TransViewCode> (TransViewCode.MONSTER_FUSION, "monster fusion"));
			map.Add (TransViewCode.MONSTER_EVOLUTION, new DocCode<TransViewCode> (TransViewCode.MONSTER_EVOLUTION, "monster evolution"));
			map.Add (TransViewCode.MONSTER_SELL, new DocCode<TransViewCode> (TransViewCode.MONSTER_SELL, "monster sell"));
			map.Add (TransViewCode.MONSTER_EVOLUTION_ITEM, new DocCode<TransViewCode> (TransViewCode.MONSTER_EVOLUTION_ITEM, "monster evolution item"));
			map.Add (TransViewCode.MONSTER_BEASTIARY, new DocCode<TransViewCode> (TransViewCode.MONSTER_BEASTIARY, "monster beastiary"));
			map.Add (TransViewCode.SHOP_TOP, new DocCode<TransViewCode> (TransViewCode.SHOP_TOP, "shop top"));
			map.Add (TransViewCode.SHOP_CRYSTAL, new DocCode<TransViewCode> (TransViewCode.SHOP_CRYSTAL, "shop crystal"));
			map.Add (TransViewCode.SHOP_STAMINA_RECOVERY, new DocCode<TransViewCode> (TransViewCode.SHOP_STAMINA_RECOVERY, "shop stamina recovery"));
			map.Add (TransViewCode.SHOP_MONSTER_BOX_EXTENSION, new DocCode<TransViewCode> (TransViewCode.SHOP_MONSTER_BOX_EXTENSION, "shop monster box extension"));
			map.Add (TransViewCode.SHOP_GOLD_EXCHANGE, new DocCode<TransViewCode> (TransViewCode.SHOP_GOLD_EXCHANGE, "shop gold exchange"));
			map.Add (TransViewCode.SHOP_TICKET, new DocCode<TransViewCode> (TransViewCode.SHOP_TICKET, "shop ticket"));
			map.Add (TransViewCode.SHOP_RANK_ABILITY, new DocCode<TransViewCode> (TransViewCode.SHOP_RANK_ABILITY, "shop rank ability"));
			map.Add (TransViewCode.GACHA, new DocCode<TransViewCode> (TransViewCode.GACHA, "gacha"));
			map.Add (TransViewCode.FRIEND_TOP, new DocCode<TransViewCode> (TransViewCode.FRIEND_TOP, "friend top"));
			map.Add (TransViewCode.FRIEND_LIST, new DocCode<TransViewCode> (TransViewCode.FRIEND_LIST, "friend list"));
			map.Add (TransViewCode.FRIEND_REQUEST_LIST, new DocCode<TransViewCode> (TransViewCode.FRIEND_REQUEST_LIST, "friend request list"));
			map.Add (TransViewCode.FRIEND_INVITE, new DocCode<TransViewCode> (TransViewCode.FRIEND_INVITE, "friend invite"));
			map.Add (TransViewCode.OTHERS_TOP, new DocCode<TransViewCode> (TransViewCode.OTHERS_TOP, "others top"));
			map.Add (TransViewCode.OTHERS_SERIAL_CODE, new DocCode<TransViewCode> (TransViewCode.OTHERS_SERIAL_CODE, "others serial code"));
			map.Add (TransViewCode.OTHERS_PLAYER_STATUS, new DocCode<TransViewCode> (TransViewCode.OTHERS_PLAYER_STATUS, "others player status"));
			map.Add (TransViewCode.WEB_SITE, new DocCode<TransViewCode> (TransViewCode.WEB_SITE, "web site (browser)"));
			// This is the last of the 32 entries. Every code added in this method also appears in
			// BuildEN and BuildJA, so Build returns maps with identical key sets for all three
			// supported languages.
			map.Add (TransViewCode.WEB_VIEW, new DocCode<TransViewCode> (TransViewCode.WEB_VIEW, "web site (webview)"));
			return map;
		}
	}
}
