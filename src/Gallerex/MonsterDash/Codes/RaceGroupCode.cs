/*
 * Race groups, numbered from zero.
 */
namespace Gallerex.MonsterDash.Codes
{
    public enum RaceGroupCode
    {
        INVALID = -1,
        /// <summary>
        /// Each GROUP_n has the value n - 1, so GROUP_4 is 3.
        /// </summary>
        GROUP_1 = 0,
        GROUP_2 = 1,
        GROUP_3 = 2,
        GROUP_4 = 3,
    }
}
