/*
 * Maps each mission kind code to a display entry, a DocCode that pairs the code with a label, in
 * one of three languages. Build takes a language code and hands off to one of three private table
 * methods, BuildJA, BuildEN or BuildKO. Each of these builds a new dictionary from a collection
 * initializer and returns it; any other language gets null. No state is kept between calls, so the
 * methods can be called in any order and any number of times, and the caller owns each dictionary
 * it receives. The three tables list the same mission kinds in the same order and differ only in
 * their label text, so adding, removing or renaming a mission kind means editing all three tables.
 */
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Codes
{
	/// <summary>
	/// The class has no fields or constructor logic, so all of its output comes from the literal
	/// tables below and two instances always give equal results. Because it is internal, only code
	/// in the same assembly can create it and ask it for tables. The generic argument passed to the
	/// base class is MissionKindCode, the same type used as the dictionary key and as the DocCode
	/// type argument in every method here. Anyone adding a language must touch two places: a new
	/// private table method, and a new branch in Build that returns it.
	/// </summary>
	internal class MissionKindCodeDictionaryBuilder : Gallerex.Sdk.Codes.CodeDictionaryBuilder<MissionKindCode>
{
    /// <summary>
    /// 指定した言語の辞書データを返します.
    /// </summary>
    /// <param name="languageCode">言語コード</param>
    /// <returns>辞書データ</returns>
    public Dictionary<MissionKindCode, Gallerex.Sdk.Codes.DocCode<MissionKindCode>> Build(Gallerex.Sdk.Codes.LanguageCode languageCode)
    {

        // The checks run in the order JA, EN, KO, and the first match returns at once, so each
        // call builds at most one table and never builds the others. Each comparison uses == on
        // LanguageCode. For example, Build(LanguageCode.JA) takes this branch and never reaches
        // the EN or KO checks, and Build(LanguageCode.EN) fails this test and moves on to the next
        // one.
        if (languageCode == Gallerex.Sdk.Codes.LanguageCode.JA)
        {
            // Hands back the Japanese table. For example, indexing the result with
            // MissionKindCode.PLAYER_RANK gives a DocCode whose label is "プレイヤーランク", and indexing
            // it with MissionKindCode.INVALID gives "--". Both results come from the literals in
            // BuildJA.
            return BuildJA();
        }

        // This check runs only when the language was not JA. The English table it chooses has
        // labels that are lower-case English phrases built from the key names, such as "player
        // rank" for PLAYER_RANK and "total gold" for TOTAL_GOLD.
        if (languageCode == Gallerex.Sdk.Codes.LanguageCode.EN)
        {
            // Returns a newly built English dictionary with 41 entries. BuildEN rebuilds from
            // literals on every call, so the caller may add, remove or change entries without
            // affecting what later calls return. A caller that looks labels up often should keep
            // its own reference rather than call Build each time, because every call allocates a
            // new dictionary and new DocCode objects.
            return BuildEN();
        }

        // Korean is the last language handled. This check runs only when the code was neither JA
        // nor EN, so it is reached after two failed comparisons.
        if (languageCode == Gallerex.Sdk.Codes.LanguageCode.KO)
        {
            // BuildKO returns the same English label strings as BuildEN, so a caller asking for
            // Korean gets English text. Each method holds its own copy of the literals, so
            // changing a label in BuildEN leaves the Korean table as it was, and the other way
            // round.
            return BuildKO();
        }

        // Any language other than the three above falls through to null. There is no empty
        // dictionary and no fallback to another table, so callers must test the result for null
        // before they index it, iterate it or call ContainsKey. For example, passing a language
        // that matches none of the three checks returns null, and calling ContainsKey on that
        // result throws NullReferenceException.
        return null;
    }

    /// <summary>
    /// Builds the English table. The collection initializer calls Add once for each entry, so a
    /// duplicated key here throws ArgumentException when the method runs, not when it compiles.
    /// Each entry repeats its key as the first argument of the DocCode. The two must be kept
    /// identical by hand, because nothing in this file checks that a key and its DocCode's code
    /// agree.
    /// </summary>
    private Dictionary<MissionKindCode, Gallerex.Sdk.Codes.DocCode<MissionKindCode>> BuildEN()
    {
        // Entries appear in the same order as in BuildJA and BuildKO, which makes the three tables
        // easy to compare line by line. INVALID maps to "--", so a lookup with that code still
        // finds a label instead of failing. If a mission kind has no entry in this table, the
        // dictionary indexer throws KeyNotFoundException for it, while TryGetValue returns false
        // and leaves the output at its default.
        return new Dictionary<MissionKindCode, Gallerex.Sdk.Codes.DocCode<MissionKindCode>>
        {
            { MissionKindCode.INVALID, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.INVALID, "--") },
            { MissionKindCode.TOTAL_LOGIN_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TOTAL_LOGIN_COUNT, "total login count") },
            { MissionKindCode.PLAYER_RANK, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.PLAYER_RANK, "player rank") },
            { MissionKindCode.PLAYER_LEVEL, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.PLAYER_LEVEL, "player level") },
            { MissionKindCode.MULTI_PLAY_ENTRY_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.MULTI_PLAY_ENTRY_COUNT, "multi play entry count") },
            { MissionKindCode.MULTI_PLAY_WIN_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.MULTI_PLAY_WIN_COUNT, "multi play win count") },
            { MissionKindCode.MULTI_PLAY_BREAK_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.MULTI_PLAY_BREAK_COUNT, "multi play break count") },
            { MissionKindCode.BEASTIARY_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.BEASTIARY_COUNT, "beastiary count") },
            { MissionKindCode.MONSTER_ITEM_EVOLUTION_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.MONSTER_ITEM_EVOLUTION_COUNT, "monster item evolution count") },
            { MissionKindCode.MONSTER_MONSTER_EVOLUTION_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.MONSTER_MONSTER_EVOLUTION_COUNT, "monster monster evolution count") },
            { MissionKindCode.FRIEND_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.FRIEND_COUNT, "friend count") },
            { MissionKindCode.GOLD_TROPHY_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.GOLD_TROPHY_COUNT, "gold trophy count") },
            { MissionKindCode.INVITE_FRIEND_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.INVITE_FRIEND_COUNT, "invite friend count") },
            { MissionKindCode.STAGE_CLEAR, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.STAGE_CLEAR, "stage clear") },
            { MissionKindCode.RACE_SERIES_CLEAR, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.RACE_SERIES_CLEAR, "race series clear") },
            { MissionKindCode.TUTORIAL_CLEAR, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TUTORIAL_CLEAR, "tutorial clear") },
            { MissionKindCode.POST_REVIEW, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.POST_REVIEW, "post review") },
            { MissionKindCode.POST_SNS, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.POST_SNS, "post sns") },
            { MissionKindCode.FRIEND_MATCH_ENTRY_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.FRIEND_MATCH_ENTRY_COUNT, "friendly match entry count") },
            { MissionKindCode.FRIEND_MATCH_WIN_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.FRIEND_MATCH_WIN_COUNT, "friendly match win count") },
            { MissionKindCode.FRIEND_MATCH_BREAK_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.FRIEND_MATCH_BREAK_COUNT, "friendly match break count") },
            { MissionKindCode.TARGET_MONSTER, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TARGET_MONSTER, "target monster") },
            { MissionKindCode.TARGET_EVOLUTION_GOODS, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TARGET_EVOLUTION_GOODS, "target evolution goods") },
            { MissionKindCode.PERFECT_START_DASH_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.PERFECT_START_DASH_COUNT, "perfect start dash count") },
            { MissionKindCode.PERFECT_SWITCH_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.PERFECT_SWITCH_COUNT, "perfect switch count") },
            { MissionKindCode.PERFECT_RACE_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.PERFECT_RACE_COUNT, "perfect race count") },
            { MissionKindCode.NORMAL_GACHA_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.NORMAL_GACHA_COUNT, "normal gacha count") },
            { MissionKindCode.MEDAL_GACHA_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.MEDAL_GACHA_COUNT, "medal gacha count") },
            { MissionKindCode.FUSION_MONSTER_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.FUSION_MONSTER_COUNT, "fusion_monster count") },
            { MissionKindCode.SELL_MONSTER_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.SELL_MONSTER_COUNT, "sell monster count") },
            { MissionKindCode.TOTAL_SPEND_STAMINA, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TOTAL_SPEND_STAMINA, "total spend stamina") },
            { MissionKindCode.TOTAL_GOLD, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TOTAL_GOLD, "total gold") },
            { MissionKindCode.TOTAL_USE_SKILL_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TOTAL_USE_SKILL_COUNT, "total use skill count") },
            { MissionKindCode.SILVER_CROWN_MONSTER_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.SILVER_CROWN_MONSTER_COUNT, "silver crown monster count") },
            { MissionKindCode.GOLD_CROWN_MONSTER_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.GOLD_CROWN_MONSTER_COUNT, "gold crown monster count") },
            { MissionKindCode.EXPAND_SLOT_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.EXPAND_SLOT_COUNT, "expand slot count") },
            { MissionKindCode.ENABLE_PUSH_NOTIFICATION, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.ENABLE_PUSH_NOTIFICATION, "enable push notification") },
            { MissionKindCode.TWEET, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TWEET, "tweet") },
            { MissionKindCode.PARTY_PLAY_ENTRY_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.PARTY_PLAY_ENTRY_COUNT, "party play entry count") },
            { MissionKindCode.PARTY_PLAY_WIN_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.PARTY_PLAY_WIN_COUNT, "party play win count") },
            { MissionKindCode.RACE_SERIES_ENTRY_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.RACE_SERIES_ENTRY_COUNT, "race series entry count") },
        };

    }

    /// <summary>
    /// Builds the Japanese table, the only one of the three whose labels are in Japanese script. It
    /// has the same key set and key order as BuildEN and keeps the same rules: every key appears
    /// once, each key is repeated as the DocCode's code, and INVALID is labelled "--". Because the
    /// labels are hand-written and not built from the key names, a new mission kind needs its own
    /// Japanese string here.
    /// </summary>
    private Dictionary<MissionKindCode, Gallerex.Sdk.Codes.DocCode<MissionKindCode>> BuildJA()
    {
        // Each key is tied to its label only by sitting on the same line. When lines are added,
        // moved or copied, check that the key and the DocCode's first argument on each line name
        // the same code, or a lookup will return a DocCode that carries a different code from the
        // one asked for. Like the other tables, this one is rebuilt on every call.
        return new Dictionary<MissionKindCode, Gallerex.Sdk.Codes.DocCode<MissionKindCode>>
        {
            { MissionKindCode.INVALID, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.INVALID, "--") },
            { MissionKindCode.TOTAL_LOGIN_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TOTAL_LOGIN_COUNT, "通算ログイン数") },
            { MissionKindCode.PLAYER_RANK, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.PLAYER_RANK, "プレイヤーランク") },
            { MissionKindCode.PLAYER_LEVEL, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.PLAYER_LEVEL, "プレイヤーレベル") },
            { MissionKindCode.MULTI_PLAY_ENTRY_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.MULTI_PLAY_ENTRY_COUNT, "マルチプレイ参加回数") },
            { MissionKindCode.MULTI_PLAY_WIN_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.MULTI_PLAY_WIN_COUNT, "マルチプレイ勝利回数") },
            { MissionKindCode.MULTI_PLAY_BREAK_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.MULTI_PLAY_BREAK_COUNT, "マルチプレイ連勝回数") },
            { MissionKindCode.BEASTIARY_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.BEASTIARY_COUNT, "図鑑モンスター数") },
            { MissionKindCode.MONSTER_ITEM_EVOLUTION_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.MONSTER_ITEM_EVOLUTION_COUNT, "アイテム進化合成回数") },
            { MissionKindCode.MONSTER_MONSTER_EVOLUTION_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.MONSTER_MONSTER_EVOLUTION_COUNT, "モンスター進化合成回数") },
            { MissionKindCode.FRIEND_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.FRIEND_COUNT, "フレンド人数") },
            { MissionKindCode.GOLD_TROPHY_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.GOLD_TROPHY_COUNT, "ゴールドトロフィー獲得数") },
            { MissionKindCode.INVITE_FRIEND_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.INVITE_FRIEND_COUNT, "友達招待数") },
            { MissionKindCode.STAGE_CLEAR, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.STAGE_CLEAR, "指定ステージクリア") },
            { MissionKindCode.RACE_SERIES_CLEAR, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.RACE_SERIES_CLEAR, "指定大会クリア") },
            { MissionKindCode.TUTORIAL_CLEAR, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TUTORIAL_CLEAR, "チュートリアルクリア") },
            { MissionKindCode.POST_REVIEW, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.POST_REVIEW, "レビュー投稿") },
            { MissionKindCode.POST_SNS, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.POST_SNS, "SNS投稿") },
            { MissionKindCode.FRIEND_MATCH_ENTRY_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.FRIEND_MATCH_ENTRY_COUNT, "フレンドマッチ参加回数") },
            { MissionKindCode.FRIEND_MATCH_WIN_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.FRIEND_MATCH_WIN_COUNT, "フレンドマッチ勝利回数") },
            { MissionKindCode.FRIEND_MATCH_BREAK_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.FRIEND_MATCH_BREAK_COUNT, "フレンドマッチ連勝回数") },
            { MissionKindCode.TARGET_MONSTER, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TARGET_MONSTER, "特定モンスター獲得") },
            { MissionKindCode.TARGET_EVOLUTION_GOODS, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TARGET_EVOLUTION_GOODS, "特定進化アイテム獲得") },
            { MissionKindCode.PERFECT_START_DASH_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.PERFECT_START_DASH_COUNT, "スタートダッシュパーフェクト回数") },
            { MissionKindCode.PERFECT_SWITCH_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.PERFECT_SWITCH_COUNT, "交代パーフェクト回数") },
            { MissionKindCode.PERFECT_RACE_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.PERFECT_RACE_COUNT, "パーフェクト回数") },
            { MissionKindCode.NORMAL_GACHA_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.NORMAL_GACHA_COUNT, "ノーマルガチャ回数") },
            { MissionKindCode.MEDAL_GACHA_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.MEDAL_GACHA_COUNT, "メダルガチャ回数") },
            { MissionKindCode.FUSION_MONSTER_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.FUSION_MONSTER_COUNT, "合成回数") },
            { MissionKindCode.SELL_MONSTER_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.SELL_MONSTER_COUNT, "売却回数") },
            { MissionKindCode.TOTAL_SPEND_STAMINA, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TOTAL_SPEND_STAMINA, "消費行動力の合計") },
            { MissionKindCode.TOTAL_GOLD, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TOTAL_GOLD, "ゴールドの獲得合計") },
            { MissionKindCode.TOTAL_USE_SKILL_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TOTAL_USE_SKILL_COUNT, "スキルの発動回数合計") },
            { MissionKindCode.SILVER_CROWN_MONSTER_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.SILVER_CROWN_MONSTER_COUNT, "シルバー王冠つきモンスター数") },
            { MissionKindCode.GOLD_CROWN_MONSTER_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.GOLD_CROWN_MONSTER_COUNT, "ゴールド王冠つきモンスター数") },
            { MissionKindCode.EXPAND_SLOT_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.EXPAND_SLOT_COUNT, "モンスターBOX拡張回数") },
            { MissionKindCode.ENABLE_PUSH_NOTIFICATION, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.ENABLE_PUSH_NOTIFICATION, "PUSH通知ON") },
            { MissionKindCode.TWEET, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TWEET, "つぶやく") },
            { MissionKindCode.PARTY_PLAY_ENTRY_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.PARTY_PLAY_ENTRY_COUNT, "協力プレイ参加回数") },
            { MissionKindCode.PARTY_PLAY_WIN_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.PARTY_PLAY_WIN_COUNT, "協力プレイ勝利回数") },
            { MissionKindCode.RACE_SERIES_ENTRY_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.RACE_SERIES_ENTRY_COUNT, "指定大会参加回数") },
        };

    }

    /// <summary>
    /// Builds the table returned for LanguageCode.KO. Its keys, order and label strings match
    /// BuildEN line for line, yet it is a separate set of literals. An edit to the English labels
    /// must be copied here by hand if the two tables are to stay alike, and Korean text can replace
    /// these strings one entry at a time without affecting the other tables.
    /// </summary>
    private Dictionary<MissionKindCode, Gallerex.Sdk.Codes.DocCode<MissionKindCode>> BuildKO()
    {
        // As with the other two tables, the dictionary uses the default equality comparer for
        // MissionKindCode keys and can be changed after it is returned, and the caller takes
        // ownership of it. A duplicate key added here would throw ArgumentException only when a
        // Korean table is requested, so such an error stays hidden until KO is actually used.
        return new Dictionary<MissionKindCode, Gallerex.Sdk.Codes.DocCode<MissionKindCode>>
        {
            { MissionKindCode.INVALID, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.INVALID, "--") },
            { MissionKindCode.TOTAL_LOGIN_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TOTAL_LOGIN_COUNT, "total login count") },
            { MissionKindCode.PLAYER_RANK, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.PLAYER_RANK, "player rank") },
            { MissionKindCode.PLAYER_LEVEL, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.PLAYER_LEVEL, "player level") },
            { MissionKindCode.MULTI_PLAY_ENTRY_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.MULTI_PLAY_ENTRY_COUNT, "multi play entry count") },
            { MissionKindCode.MULTI_PLAY_WIN_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.MULTI_PLAY_WIN_COUNT, "multi play win count") },
            { MissionKindCode.MULTI_PLAY_BREAK_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.MULTI_PLAY_BREAK_COUNT, "multi play break count") },
            { MissionKindCode.BEASTIARY_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.BEASTIARY_COUNT, "beastiary count") },
            { MissionKindCode.MONSTER_ITEM_EVOLUTION_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.MONSTER_ITEM_EVOLUTION_COUNT, "monster item evolution count") },
            { MissionKindCode.MONSTER_MONSTER_EVOLUTION_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.MONSTER_MONSTER_EVOLUTION_COUNT, "monster monster evolution count") },
            { MissionKindCode.FRIEND_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.FRIEND_COUNT, "friend count") },
            { MissionKindCode.GOLD_TROPHY_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.GOLD_TROPHY_COUNT, "gold trophy count") },
            { MissionKindCode.INVITE_FRIEND_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.INVITE_FRIEND_COUNT, "invite friend count") },
            { MissionKindCode.STAGE_CLEAR, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.STAGE_CLEAR, "stage clear") },
            { MissionKindCode.RACE_SERIES_CLEAR, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.RACE_SERIES_CLEAR, "race series clear") },
            { MissionKindCode.TUTORIAL_CLEAR, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TUTORIAL_CLEAR, "tutorial clear") },
            { MissionKindCode.POST_REVIEW, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.POST_REVIEW, "post review") },
            { MissionKindCode.POST_SNS, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.POST_SNS, "post sns") },
            { MissionKindCode.FRIEND_MATCH_ENTRY_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.FRIEND_MATCH_ENTRY_COUNT, "friendly match entry count") },
            { MissionKindCode.FRIEND_MATCH_WIN_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.FRIEND_MATCH_WIN_COUNT, "friendly match win count") },
            { MissionKindCode.FRIEND_MATCH_BREAK_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.FRIEND_MATCH_BREAK_COUNT, "friendly match break count") },
            { MissionKindCode.TARGET_MONSTER, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TARGET_MONSTER, "target monster") },
            { MissionKindCode.TARGET_EVOLUTION_GOODS, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TARGET_EVOLUTION_GOODS, "target evolution goods") },
            { MissionKindCode.PERFECT_START_DASH_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.PERFECT_START_DASH_COUNT, "perfect start dash count") },
            { MissionKindCode.PERFECT_SWITCH_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.PERFECT_SWITCH_COUNT, "perfect switch count") },
            { MissionKindCode.PERFECT_RACE_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.PERFECT_RACE_COUNT, "perfect race count") },
            { MissionKindCode.NORMAL_GACHA_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.NORMAL_GACHA_COUNT, "normal gacha count") },
            { MissionKindCode.MEDAL_GACHA_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.MEDAL_GACHA_COUNT, "medal gacha count") },
            { MissionKindCode.FUSION_MONSTER_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.FUSION_MONSTER_COUNT, "fusion_monster count") },
            { MissionKindCode.SELL_MONSTER_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.SELL_MONSTER_COUNT, "sell monster count") },
            { MissionKindCode.TOTAL_SPEND_STAMINA, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TOTAL_SPEND_STAMINA, "total spend stamina") },
            { MissionKindCode.TOTAL_GOLD, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TOTAL_GOLD, "total gold") },
            { MissionKindCode.TOTAL_USE_SKILL_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TOTAL_USE_SKILL_COUNT, "total use skill count") },
            { MissionKindCode.SILVER_CROWN_MONSTER_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.SILVER_CROWN_MONSTER_COUNT, "silver crown monster count") },
            { MissionKindCode.GOLD_CROWN_MONSTER_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.GOLD_CROWN_MONSTER_COUNT, "gold crown monster count") },
            { MissionKindCode.EXPAND_SLOT_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.EXPAND_SLOT_COUNT, "expand slot count") },
            { MissionKindCode.ENABLE_PUSH_NOTIFICATION, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.ENABLE_PUSH_NOTIFICATION, "enable push notification") },
            { MissionKindCode.TWEET, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.TWEET, "tweet") },
            { MissionKindCode.PARTY_PLAY_ENTRY_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.PARTY_PLAY_ENTRY_COUNT, "party play entry count") },
            { MissionKindCode.PARTY_PLAY_WIN_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.PARTY_PLAY_WIN_COUNT, "party play win count") },
            { MissionKindCode.RACE_SERIES_ENTRY_COUNT, new Gallerex.Sdk.Codes.DocCode<MissionKindCode>(MissionKindCode.RACE_SERIES_ENTRY_COUNT, "race series entry count") },
        };

    }
}
}
