/*
 * Names the kinds of power-up material chest, from the plain one (NONE, 0) up to SP_ST (3), which
 * covers both speed and stamina.
 */
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// モンスターパワーアップ種別コード
    /// </summary>
    public enum MonsterPowerUpTypeCode
    {
        /// <summary>
        /// -1 marks that no valid kind is set.
        /// </summary>
        INVALID = -1,

        /// <summary>素材宝箱</summary>
        NONE = 0,

        /// <summary>速素材宝箱</summary>
        SPEED = 1,

        /// <summary>スタミナ素材宝箱</summary>
        STAMINA = 2,

        /// <summary>速・スタミナ素材宝箱</summary>
        SP_ST = 3,


    }
}
