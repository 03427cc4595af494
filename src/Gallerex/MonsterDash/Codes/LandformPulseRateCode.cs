using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// 地形の明滅率
    /// </summary>
    public enum LandformPulseRateCode
    {
        /// <summary>
        /// Sentinel meaning no rate. Every real rate is 0 or above, so only a negative value marks
        /// it unset.
        /// </summary>
        INVALID = -1,

        /// <summary>
        /// 低
        /// </summary>
        LOW = 0,
         /// <summary>
        /// 中
        /// </summary>
        MIDDLE = 1,
        /// <summary>
        /// 高
        /// </summary>
        HIGH = 2,
        /// <summary>
        /// ずっと
        /// </summary>
        EVER = 3,
        /// <summary>
        /// 専用1
        /// </summary>
        SPECIAL1 = 4,
        /// <summary>
        /// 専用2
        /// </summary>
        SPECIAL2 = 5,
        /// <summary>
        /// 専用3
        /// </summary>
        SPECIAL3 = 6
    }
}
