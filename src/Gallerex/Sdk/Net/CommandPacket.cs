/*
 * Base for command packets; the constructor fixes the kind as COMMAND.
 */
namespace Gallerex.Sdk.Net
{
    /// <summary>
    /// サーバが送り主を含む部屋の全員へ返すパケット
    /// </summary>
    public abstract class CommandPacket : Packet
    {
        protected CommandPacket() : base(PacketKind.COMMAND)
        {
        }
    }
}
