/*
 * Play mode codes, with -1 reserved for unset.
 */
namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// プレイタイプ
    /// </summary>
    public enum PlayTypeCode
    {
        INVALID = -1,
        /// <summary>
        /// Being 0, this member is the default value of an uninitialized PlayTypeCode.
        /// </summary>
        SINGLE = 0,
        MULTI = 1,
        PARTY = 2,
    }
}
