using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// その他メニューカテゴリコード
    /// </summary>
    public enum OtherMenuCategoryCode
    {
        /// <summary>無効</summary>
        INVALID = -1,

        /// <summary>攻略サイト</summary>
        CAPTURE_SITE = 0,

    }
}
