/*
 * Blood type codes; UNKNOWN is 0 and stays distinct from INVALID at -1.
 */
namespace Gallerex.Sdk.Codes
{
    public enum BloodTypeCode
    {
        INVALID = -1,

        UNKNOWN = 0,
        A = 1,
        B = 2,
        O = 3,
        AB = 4,
    }
}
