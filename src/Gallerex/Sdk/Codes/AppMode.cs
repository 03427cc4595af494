/*
 * Codes for service and maintenance modes, with INVALID as -1.
 */
namespace Gallerex.Sdk.Codes
{
    public enum AppMode
    {
        INVALID = -1,

        SERVICE = 0,
        MAINTENANCE = 1,
        SCHEDULED_MAINTENANCE = 2,
        EXTRA_MAINTENANCE = 3,
    }
}
