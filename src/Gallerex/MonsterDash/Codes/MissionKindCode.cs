/*
 * Lists the mission kinds as integer codes, with INVALID at -1 and the real kinds numbered
 * contiguously from 0 to 39. Every member has an explicit value, so reordering lines leaves the
 * numbers untouched, but changing a number changes which kind any integer already in use maps to.
 * The sequence has no gaps, so the next free number is 40.
 */
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// ミッション種類コード
    /// </summary>
    public enum MissionKindCode
    {
        /// <summary>無効</summary>
        INVALID = -1,

        /// <summary>通算ログイン回数</summary>
        TOTAL_LOGIN_COUNT = 0,

        /// <summary>プレイヤーランクアップ時のランク</summary>
        PLAYER_RANK = 1,

        /// <summary>プレイヤーレベルアップ時のレベル</summary>
        PLAYER_LEVEL = 2,

        /// <summary>真剣対戦参加回数</summary>
        MULTI_PLAY_ENTRY_COUNT = 3,

        /// <summary>真剣対戦勝利回数</summary>
        MULTI_PLAY_WIN_COUNT = 4,

        /// <summary>真剣対戦ゲーム中断回数</summary>
        MULTI_PLAY_BREAK_COUNT = 5,

        /// <summary>図鑑登録数</summary>
        BEASTIARY_COUNT = 6,

        /// <summary>進化回数(素材)</summary>
        MONSTER_ITEM_EVOLUTION_COUNT = 7,

        /// <summary>進化回数(モンスター)</summary>
        MONSTER_MONSTER_EVOLUTION_COUNT = 8,

        /// <summary>フレンド数</summary>
        FRIEND_COUNT = 9,

        /// <summary>ゴールド入手数</summary>
        GOLD_TROPHY_COUNT = 10,

        /// <summary>フレンド招待数</summary>
        INVITE_FRIEND_COUNT = 11,

        /// <summary>何々ステージクリアした回数</summary>
        STAGE_CLEAR = 12,

        /// <summary>コース別連続100回プレイ</summary>
        RACE_SERIES_CLEAR = 13,

        /// <summary>チュートリアルクリア</summary>
        TUTORIAL_CLEAR = 14,

        /// <summary>レビュー投稿数</summary>
        POST_REVIEW = 15,

        /// <summary>SNS投稿数</summary>
        POST_SNS = 16,

        /// <summary>フレンド対戦参加回数</summary>
        FRIEND_MATCH_ENTRY_COUNT = 17,

        /// <summary>フレンド対戦勝利数</summary>
        FRIEND_MATCH_WIN_COUNT = 18,

        /// <summary>フレンド対戦中断数</summary>
        FRIEND_MATCH_BREAK_COUNT = 19,

        /// <summary>ターゲットモンスターと対戦した回数</summary>
        TARGET_MONSTER = 20,

        /// <summary>ターゲット進化素材を進化に使った数</summary>
        TARGET_EVOLUTION_GOODS = 21,

        /// <summary>パーフェクトスタートダッシュクリア回数</summary>
        PERFECT_START_DASH_COUNT = 22,

        /// <summary>パーフェクトチェンジクリア回数</summary>
        PERFECT_SWITCH_COUNT = 23,

        /// <summary>パーフェクトレースクリア回数</summary>
        PERFECT_RACE_COUNT = 24,

        /// <summary>通常ガチャ回数</summary>
        NORMAL_GACHA_COUNT = 25,

        /// <summary>メダルガチャ回数</summary>
        MEDAL_GACHA_COUNT = 26,

        /// <summary>合成によるモンスター獲得数</summary>
        FUSION_MONSTER_COUNT = 27,

        /// <summary>売却したモンスターの数</summary>
        SELL_MONSTER_COUNT = 28,

        /// <summary>消費スタミナ</summary>
        TOTAL_SPEND_STAMINA = 29,

        /// <summary>獲得ゴールド額</summary>
        TOTAL_GOLD = 30,

        /// <summary>総発動アクションスキル回数</summary>
        TOTAL_USE_SKILL_COUNT = 31,

        /// <summary>シルバーモンスター獲得数</summary>
        SILVER_CROWN_MONSTER_COUNT = 32,

        /// <summary>ゴールドモンスター獲得数</summary>
        GOLD_CROWN_MONSTER_COUNT = 33,

        /// <summary>モンスターボックス拡張回数</summary>
        EXPAND_SLOT_COUNT = 34,

        /// <summary>プッシュ通知登録</summary>
        ENABLE_PUSH_NOTIFICATION = 35,

        /// <summary>Tweet</summary>
        TWEET = 36,

        /// <summary>
        /// PARTY_PLAY_ENTRY_COUNT and PARTY_PLAY_WIN_COUNT have no summary; they continue the
        /// sequence directly after TWEET at 36.
        /// </summary>
        PARTY_PLAY_ENTRY_COUNT = 37,
        /// <summary>
        /// At 38, this completes an entry-count and win-count pair, the same pairing used by the
        /// MULTI_PLAY and FRIEND_MATCH kinds above.
        /// </summary>
        PARTY_PLAY_WIN_COUNT = 38,

        /// <summary>
        /// RACE_SERIES_ENTRY_COUNT, at 39, is the highest value in the enum, so any table indexed
        /// by kind needs 40 slots to cover 0 through 39.
        /// </summary>
        RACE_SERIES_ENTRY_COUNT = 39,
    }
}
