/*
 * Base for real-time packets. Each subclass fixes its kind at construction. ToJson wraps the
 * packet in a RawPacket holding the kind's enum name, the host-only flag and the packet's own JSON
 * as a string body.
 */
using Newtonsoft.Json;

namespace Gallerex.Sdk.Net
{
    /// <summary>
    /// リアルタイム通信のパケット。種別(kind)と本体(body)の JSON で送受信する
    /// </summary>
    public abstract class Packet
    {
        /// <summary>
        /// パケットの種別
        /// </summary>
        public enum PacketKind
        {
            ANNOUNCE,
            COMMAND,
            MESSAGE,
            BROADCAST
        }

        private readonly PacketKind packetKind;

        protected Packet(PacketKind packetKind)
        {
            this.packetKind = packetKind;
        }

        /// <summary>
        /// 種別の名前
        /// </summary>
        public static string getPacketKindName(PacketKind packetKind)
        {
            return packetKind.ToString();
        }

        /// <summary>
        /// Kept out of JSON, like IsHostOnly, so the body holds only the packet's own data; the
        /// envelope carries both.
        /// </summary>
        [JsonIgnore]
        public string PacketKindName
        {
            get { return getPacketKindName(packetKind); }
        }

        /// <summary>
        /// ホストが送ったときだけサーバが受け付けるパケットか
        /// </summary>
        [JsonIgnore]
        public bool IsHostOnly { get; set; }

        /// <summary>
        /// 本体をシリアライズする
        /// </summary>
        public virtual string SerializeObject(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// 受信して読み込んだ後に呼ばれる
        /// </summary>
        public virtual void OnDeserialized()
        {
        }

        /// <summary>
        /// 送信する JSON 文字列
        /// </summary>
        public string ToJson()
        {
            RawPacket rawPacket = new RawPacket();
            rawPacket.kind = PacketKindName;
            rawPacket.isHostOnly = IsHostOnly;
            // The body is a string, so it appears escaped inside the outer JSON, e.g.
            // {"kind":"COMMAND","isHostOnly":false,"body":"{\"x\":1}"}.
            rawPacket.body = SerializeObject(this);
            return JsonConvert.SerializeObject(rawPacket);
        }
    }
}
