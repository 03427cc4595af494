/*
 * Turns a response string into a packet in two steps. The text is first read as an envelope. Then
 * the envelope's body is deserialized, by kind, as the typed packet, an ErrorPacket or a
 * MaintenancePacket. Subclasses supply every deserializer.
 */
namespace Gallerex.Sdk.Api
{
    /// <summary>
    /// レスポンスパーサ。RawPacketの種類に応じて、パケット、エラーパケット、メンテナンスパケットにする
    /// </summary>
    public abstract class RawPacketParser<T> where T : ApiPacket
    {
        public abstract RawPacket DeserializeRawPacket(string json);

        public abstract ErrorPacket DeserializeErrorPacket(string json);

        public abstract MaintenancePacket DeserializeMaintenancePacket(string json);

        public abstract T DeserializeObject(string json);

        protected abstract string getMobHeight();

        protected abstract string getMobWeight();

        /// <summary>
        /// レスポンスを解析する。種類が分からないときは null
        /// </summary>
        public ApiPacket Parse(string response)
        {
            RawPacket rawPacket = DeserializeRawPacket(response);
            // An unreadable envelope gives null, which ApiClient reports as SERVER_ERROR.
            if (rawPacket == null)
            {
                return null;
            }

            switch (rawPacket.kind)
            {
                case ApiPacketKind.PACKET:
                    return DeserializeObject(rawPacket.body);
                case ApiPacketKind.ERROR:
                    return DeserializeErrorPacket(rawPacket.body);
                case ApiPacketKind.MAINTENANCE:
                    return DeserializeMaintenancePacket(rawPacket.body);
                // INVALID and any unlisted kind also give null.
                default:
                    return null;
            }
        }
    }
}
