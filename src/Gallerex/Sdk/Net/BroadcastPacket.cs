/*
 * Base for broadcast packets; the constructor fixes the kind as BROADCAST.
 */
namespace Gallerex.Sdk.Net
{
    /// <summary>
    /// 全員へ送るパケット。返事は無し
    /// </summary>
    public abstract class BroadcastPacket : Packet
    {
        protected BroadcastPacket() : base(PacketKind.BROADCAST)
        {
        }
    }
}
