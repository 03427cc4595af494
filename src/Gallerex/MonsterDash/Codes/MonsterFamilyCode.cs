using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// モンスターファミリーコード
    /// </summary>
    public enum MonsterFamilyCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,

        /// <summary>未指定</summary>
        NONE = 0,

        /// <summary>ドラゴン</summary>
        DRAGON = 1,

    }
}
