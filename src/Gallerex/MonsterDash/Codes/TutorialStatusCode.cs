/*
 * Tutorial progress markers, with -1 meaning unset.
 */
namespace Gallerex.MonsterDash.Codes
{
    public enum TutorialStatusCode
    {
        INVALID = -1,
        TUTORIAL_RACESERIES_END = 0,
        /// <summary>
        /// Values 1 through 98 are left undefined, between the race series step and completion.
        /// </summary>
        COMPLETE = 99,
    }
}
