/*
 * Stages of a race series, with -1 meaning unset.
 */
namespace Gallerex.MonsterDash.Codes
{
    public enum RaceSeriesStatusCode
    {

        INVALID = -1,
        /// <summary>
        /// Numeric order follows START, RESULT, END.
        /// </summary>
        START = 0,
        RESULT = 1,
        END = 2,
    }
}
