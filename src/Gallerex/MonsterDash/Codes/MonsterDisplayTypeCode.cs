using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>モンスター表示場所</summary>
    public enum MonsterDisplayTypeCode
    {
        /// <summary>無効値</summary>
        INVALID = -1,

        /// <summary>
        /// フレンドガチャ排出キャラ
        /// </summary>
        FRIEND_GACHA = 0,

        /// <summary>
        /// プレミアガチャ排出キャラ
        /// </summary>
        PREMIUM_GACHA = 1,

        /// <summary>
        /// レース報酬キャラ
        /// </summary>
        RACE_REWARD = 2,

        /// <summary>
        /// キャンペーン報酬キャラ
        /// </summary>
        CAMPAIGN = 3,

    }
}
