/*
 * Response kinds read from the envelope; RawPacketParser.Parse returns null for INVALID.
 */
namespace Gallerex.Sdk.Api
{
    /// <summary>
    /// レスポンスの種類
    /// </summary>
    public enum ApiPacketKind
    {
        INVALID = -1,

        PACKET = 0,
        ERROR = 1,
        MAINTENANCE = 2,
    }
}
