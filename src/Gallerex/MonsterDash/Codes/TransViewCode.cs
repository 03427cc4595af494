/*
 * Screens that can be opened directly, numbered in blocks of ten for each screen area, plus
 * external links from 100.
 */
namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// トランス画面コード
    /// </summary>
    public enum TransViewCode
    {
        INVALID = -1,
        // ホーム画面
        HOME_TOP = 0,
        HOME_MAIL_BOX = 1,
        /// <summary>
        /// Numbers between the blocks, such as 3 or 14, are not defined, so an arbitrary integer
        /// cast to this enum can produce an unnamed value.
        /// </summary>
        HOME_MISSION = 2,

        // レース画面
        RACE_TOP = 10,
        RACE_STAGE = 11,
        RACE_FRIEND_MATCH_TOP = 12,
        RACE_PARTY_MATCH_TOP = 13,

        // モンスター画面
        MONSTER_TOP = 20,
        MONSTER_TEAM_EDIT = 21,
        MONSTER_FUSION = 22,
        MONSTER_EVOLUTION = 23,
        MONSTER_SELL = 24,
        MONSTER_EVOLUTION_ITEM = 25,
        MONSTER_BEASTIARY = 26,
        
        // ショップ画面
        SHOP_TOP = 30,
        SHOP_CRYSTAL = 31,
        SHOP_STAMINA_RECOVERY = 32,
        SHOP_MONSTER_BOX_EXTENSION = 33,
        SHOP_GOLD_EXCHANGE = 34,
        SHOP_TICKET = 35,
        SHOP_RANK_ABILITY = 36,
        

        // ガチャ画面
        GACHA = 40,

        // フレンド画面
        FRIEND_TOP = 50,
        FRIEND_LIST = 51,
        FRIEND_REQUEST_LIST = 52,
        FRIEND_INVITE = 53,

        // その他のトップ画面
        OTHERS_TOP = 60,
        OTHERS_SERIAL_CODE = 61,
        OTHERS_PLAYER_STATUS = 62,

        // 外部リンク
        WEB_SITE = 100,
        WEB_VIEW = 101,
    }
}
