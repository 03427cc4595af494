/*
 * Gender values, with INVALID at -1 kept apart from the real values 0 and 1.
 */
namespace Gallerex.Sdk.Codes
{
    public enum GenderTypeCode
    {
        INVALID = -1,

        MALE = 0,
        FEMALE = 1,
    }
}
