/*
 * Base for announce packets; the constructor fixes the kind as ANNOUNCE.
 */
namespace Gallerex.Sdk.Net
{
    /// <summary>
    /// サーバが部屋の全員へ通知するパケット
    /// </summary>
    public abstract class AnnouncePacket : Packet
    {
        protected AnnouncePacket() : base(PacketKind.ANNOUNCE)
        {
        }
    }
}
