using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// モンスターカテゴリコード
    /// </summary>
    public enum MonsterCategoryCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,

        /// <summary>●未指定</summary>
        NONE = 0,

        /// <summary>●なかよし（パラメータアップ）</summary>
        PARAM_POWER_UP = 1,

        /// <summary>●餌（経験値）</summary>
        LEVEL_UP = 2,

        /// <summary>●修行（ダッシュ）</summary>
        ACTION_SKILL_LEVEL_UP = 3,

        /// <summary>●ゴールド変換予定 </summary>
        GOLD = 4,

        /// <summary>ライバル </summary>
        RIVAL = 5,


    }
}
