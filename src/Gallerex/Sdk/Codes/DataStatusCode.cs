/*
 * Enable/disable status codes: DISABLE 0, ENABLE 1, INVALID -1.
 */
namespace Gallerex.Sdk.Codes
{
    public enum DataStatusCode
    {
        INVALID = -1,

        DISABLE = 0,
        ENABLE = 1,
    }
}
