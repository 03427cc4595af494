/*
 * Base for message packets; the constructor fixes the kind as MESSAGE.
 */
namespace Gallerex.Sdk.Net
{
    /// <summary>
    /// プレイヤからサーバへ送るパケット
    /// </summary>
    public abstract class MessagePacket : Packet
    {
        protected MessagePacket() : base(PacketKind.MESSAGE)
        {
        }
    }
}
