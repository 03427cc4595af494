/*
 * Base for connections: subclasses connect and send. They push received strings through Recv,
 * possibly from another thread, into a concurrent queue that TryRecv drains oldest first. Close
 * empties that queue, so unread messages are lost.
 */
using System.Collections.Concurrent;

namespace Gallerex.Sdk.Net
{
    /// <summary>
    /// サーバとの接続。送信は文字列のまま渡し、受信した文字列は溜めておく
    /// </summary>
    public abstract class Connector
    {
        private readonly ConcurrentQueue<string> recvQueue = new ConcurrentQueue<string>();

        public abstract void Connect();

        public abstract bool IsConnected();

        public abstract void Send(string message);

        /// <summary>
        /// 切断する。受信して溜まっていたものは捨てる
        /// </summary>
        public virtual void Close()
        {
            recvQueue.Clear();
        }

        /// <summary>
        /// 受信した文字列を溜める(受信スレッドからも呼ばれる)
        /// </summary>
        public void Recv(string message)
        {
            recvQueue.Enqueue(message);
        }

        /// <summary>
        /// 溜まった受信文字列を古い順に取り出す
        /// </summary>
        public bool TryRecv(out string message)
        {
            // Returns false when nothing is waiting, and message is then null.
            return recvQueue.TryDequeue(out message);
        }
    }
}
