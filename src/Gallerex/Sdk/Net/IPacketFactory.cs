/*
 * Converts between wire strings and packets for CommandCenter's Update and Send().
 */
namespace Gallerex.Sdk.Net
{
    /// <summary>
    /// 受信した文字列とパケットの変換
    /// </summary>
    public interface IPacketFactory
    {
        Packet Parse(string message);

        string Serialize(Packet packet);
    }
}
