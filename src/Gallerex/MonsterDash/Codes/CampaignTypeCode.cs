using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>キャンペーン種別CODE</summary>
    public enum CampaignTypeCode
    {
        /// <summary>無効</summary>
        INVALID = -1,

        /// <summary>スタミナ0.5倍</summary>
        HALF_STAMINA = 0,

        /// <summary>獲得経験値2倍</summary>
        EXP_DOUBLE = 1,

        /// <summary>獲得ゴールド2倍</summary>
        GOLD_DOUBLE = 2,

        /// <summary>獲得メダル2倍</summary>
        MEDAL_DOUBLE = 3,

        /// <summary>表示するだけのキャンペーン</summary>
        FUSION_CAMPAIGN = 4,

        /// <summary>どちらか排他的に開催されるキャンペーン</summary>
        SPECIAL_CAMPAIGN = 5,

        /// <summary>獲得名誉ポイント2倍</summary>
        HONOR_POINT_DOUBLE = 6,

        /// <summary>獲得経験値3倍</summary>
        EXP_TRIPLE = 7,

        /// <summary>獲得ゴールド3倍</summary>
        GOLD_TRIPLE = 8,

        /// <summary>獲得メダル3倍</summary>
        MEDAL_TRIPLE = 9,

        /// <summary>獲得名誉ポイント3倍</summary>
        HONOR_POINT_TRIPLE = 10
    }
}
