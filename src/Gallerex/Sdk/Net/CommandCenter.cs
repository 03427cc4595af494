/*
 * Moves packets between game code and a connector chosen by the subclass, using two queues. Start
 * clears both queues and connects. Update drains every received string, parses it with
 * PacketFactory and queues the result. Send(packet) only queues; Send() serializes the queued
 * packets and hands them to the connector in order. Dispose closes the connection and clears both
 * queues.
 */
using System.Collections.Generic;

namespace Gallerex.Sdk.Net
{
    /// <summary>
    /// パケットの送受信をまとめる。送るパケットは Send() でまとめて送り、受信したものは Update() で RecvPacketQueue に入れる
    /// </summary>
    public abstract class CommandCenter : System.IDisposable
    {
        private readonly Queue<Packet> recvPacketQueue = new Queue<Packet>();

        private readonly Queue<Packet> sendPacketQueue = new Queue<Packet>();

        /// <summary>
        /// Must be set before Update or Send() run; both call it without a null check.
        /// </summary>
        public IPacketFactory PacketFactory { get; set; }

        /// <summary>
        /// 受信したパケット(読めなかったものは null)
        /// </summary>
        public Queue<Packet> RecvPacketQueue
        {
            get { return recvPacketQueue; }
        }

        protected abstract Connector Connector { get; }

        /// <summary>
        /// 接続する
        /// </summary>
        public void Start()
        {
            recvPacketQueue.Clear();
            sendPacketQueue.Clear();
            Connector.Connect();
        }

        /// <summary>
        /// 受信した文字列をパケットにして RecvPacketQueue に入れる
        /// </summary>
        public void Update()
        {
            string message;
            while (Connector.TryRecv(out message))
            {
                Packet packet = PacketFactory.Parse(message);
                // An unreadable message is still queued, as null; only real packets get
                // OnDeserialized.
                if (packet != null)
                {
                    packet.OnDeserialized();
                }
                recvPacketQueue.Enqueue(packet);
            }
        }

        /// <summary>
        /// パケットを送信待ちにする
        /// </summary>
        public void Send(Packet packet)
        {
            sendPacketQueue.Enqueue(packet);
        }

        /// <summary>
        /// 送信待ちのパケットを送る
        /// </summary>
        public void Send()
        {
            while (sendPacketQueue.Count > 0)
            {
                Connector.Send(PacketFactory.Serialize(sendPacketQueue.Dequeue()));
            }
        }

        /// <summary>
        /// 切断する
        /// </summary>
        public void Dispose()
        {
            // Closes first, then clears, so packets received but not yet read are dropped too.
            Connector.Close();
            recvPacketQueue.Clear();
            sendPacketQueue.Clear();
        }
    }
}
