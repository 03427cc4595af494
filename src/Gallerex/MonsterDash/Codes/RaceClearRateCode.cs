/*
 * Race clear rating levels, ordered from NONE up to EXCELLENT.
 */
namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// レースクリア率コード
    /// </summary>
    public enum RaceClearRateCode
    {
        INVALID = -1,
        /// <summary>
        /// As 0, NONE is what an uninitialized field holds.
        /// </summary>
        NONE = 0,
        GOOD = 1,
        GREAT = 2,
        EXCELLENT = 3,
    }
}
