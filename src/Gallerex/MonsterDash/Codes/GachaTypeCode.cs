using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>ガチャの種別</summary>
    public enum GachaTypeCode
    {
        /// <summary>無効</summary>
        INVALID = -1,

        /// <summary>通常ガチャ</summary>
        NORMAL = 0,

        /// <summary>プレミアガチャ</summary>
        PREMIER = 1,

        /// <summary>イベントガチャ</summary>
        EVENT = 2,
    }
}
