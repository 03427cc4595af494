/*
 * Connects over TCP to ServerUrl and exchanges UTF-8 lines, one JSON packet per line. Connect
 * closes any earlier connection and waits up to ten seconds. It then publishes the client and
 * writer under a lock and starts a background thread that feeds each received line to Recv. Send
 * writes under the same lock. A dead connection is marked by nulling client and writer. Each
 * receive thread checks that the client is still its own, so an old thread stops without clearing
 * a newer connection.
 */
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Gallerex.Sdk.Net
{
    /// <summary>
    /// マルチプレイの接続。ServerUrl ("host:port" か URL) へ TCP でつなぎ、1 行に 1 パケットの JSON を送受信する
    /// </summary>
    public class MultiConnector : Connector
    {
        private const int CONNECT_TIMEOUT_MILLISECONDS = 10000;

        private static readonly MultiConnector instance = new MultiConnector();

        private readonly object sync = new object();

        private volatile TcpClient client;

        private StreamWriter writer;

        public static MultiConnector Instance
        {
            get { return instance; }
        }

        public string ServerUrl { get; set; }

        public override void Connect()
        {
            Close();
            System.Uri uri = new System.Uri(ServerUrl.Contains("://") ? ServerUrl : "tcp://" + ServerUrl);
            TcpClient tcpClient = new TcpClient();
            try
            {
                // Wait returns false after 10000 ms; throwing here sends the timeout to the same
                // catch. GetBaseException unwraps a failed connect's AggregateException for the
                // log.
                if (!tcpClient.ConnectAsync(uri.Host, uri.Port).Wait(CONNECT_TIMEOUT_MILLISECONDS))
                {
                    throw new System.TimeoutException("connect timed out");
                }
            }
            catch (System.Exception e)
            {
                tcpClient.Close();
                UnityEngine.Debug.LogWarning("[MultiConnector] cannot connect to " + ServerUrl + ": " + e.GetBaseException().Message);
                // On failure no thread starts and client stays null, so Send drops messages.
                return;
            }
            StreamWriter tcpWriter = new StreamWriter(tcpClient.GetStream(), new UTF8Encoding(false));
            // \n line ends and autoflush push each WriteLine out at once as one line.
            tcpWriter.NewLine = "\n";
            tcpWriter.AutoFlush = true;
            lock (sync)
            {
                client = tcpClient;
                writer = tcpWriter;
            }
            Thread thread = new Thread(() => Receive(tcpClient));
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// 受信スレッド: 切断されるまで 1 行ずつ受信する
        /// </summary>
        private void Receive(TcpClient tcpClient)
        {
            try
            {
                StreamReader reader = new StreamReader(tcpClient.GetStream(), new UTF8Encoding(false));
                string line;
                // Stops once Close or a newer Connect has replaced client.
                while ((line = reader.ReadLine()) != null && client == tcpClient)
                {
                    Recv(line);
                }
            }
            catch (System.Exception)
            {
                // 切断された
            }
            lock (sync)
            {
                // Only clears fields that still hold this thread's connection.
                if (client == tcpClient)
                {
                    client = null;
                    writer = null;
                }
            }
            tcpClient.Close();
        }

        public override bool IsConnected()
        {
            return client != null;
        }

        public override void Send(string message)
        {
            lock (sync)
            {
                if (writer == null)
                {
                    UnityEngine.Debug.LogWarning("[MultiConnector] not connected, dropped " + message);
                    return;
                }
                try
                {
                    writer.WriteLine(message);
                }
                catch (IOException e)
                {
                    UnityEngine.Debug.LogWarning("[MultiConnector] send failed: " + e.Message);
                    // A failed write drops the connection at once; the receive thread then fails
                    // its read and exits.
                    client.Close();
                    client = null;
                    writer = null;
                }
            }
        }

        public override void Close()
        {
            lock (sync)
            {
                if (client != null)
                {
                    client.Close();
                }
                client = null;
                writer = null;
            }
            base.Close();
        }
    }
}
