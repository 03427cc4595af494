namespace Gallerex.Sdk.Net
{
    /// <summary>
    /// 送受信する JSON の外側: 種別の名前とパケット本体の JSON 文字列
    /// </summary>
    public class RawPacket
    {
        public string kind;

        public bool isHostOnly;

        /// <summary>
        /// A JSON string holding the packet, not a nested object.
        /// </summary>
        public string body;
    }
}
