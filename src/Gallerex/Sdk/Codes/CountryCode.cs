/*
 * Country codes; INVALID (-1) is the enum's only member.
 */
namespace Gallerex.Sdk.Codes
{
    public enum CountryCode
    {
        INVALID = -1,
    }
}
