namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// スケジュール種別コード
    /// </summary>
    public enum ScheduleKindCode
    {
        /// <summary>
        /// This says what is scheduled; ScheduleTypeCode shares the same summary but says how the
        /// period repeats.
        /// </summary>
        INVALID = -1,
        STAGE = 0, // ステージ
        CAMPAIGN = 1, // キャンペーン
        GACHA = 2, // ガチャ
        GAME_BALANCE = 3, // ゲームバランス
        MISSION = 4, // ミッション
        MAIL = 5, // メール
        ITEM_SHOP = 6, // アイテムショップ
        BANNER = 7, // バナー
        LOGIN_BONUS = 8, // ログインボーナス
        MARQUEE = 9, // マーキー
        INVITE_FRIEND = 10, // 友達招待
        TIME_ATTACK = 11, // タイムアタック(アリーナバトル)
    }
}
