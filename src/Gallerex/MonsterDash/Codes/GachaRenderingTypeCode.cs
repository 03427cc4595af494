using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>ガチャの演出種別</summary>
    public enum GachaRenderingTypeCode
    {
        /// <summary>無効</summary>
        INVALID = -1,

        /// <summary>通常演出</summary>
        NORMAL = 0,

        /// <summary>プレミア演出</summary>
        PREMIER = 1
    }
}
