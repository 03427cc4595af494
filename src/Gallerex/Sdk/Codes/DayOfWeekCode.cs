/*
 * Weekday codes from SUNDAY 0 to SATURDAY 6, with INVALID as -1.
 */
namespace Gallerex.Sdk.Codes
{
    public enum DayOfWeekCode
    {
        INVALID = -1,

        SUNDAY = 0,
        MONDAY = 1,
        TUESDAY = 2,
        WEDNESDAY = 3,
        THURSDAY = 4,
        FRIDAY = 5,
        SATURDAY = 6,
    }
}
