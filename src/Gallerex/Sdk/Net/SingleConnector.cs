/*
 * In-process connection for single play: while connected, Send hands each message synchronously to
 * ServerMock, whose replies come back through Recv.
 */
namespace Gallerex.Sdk.Net
{
    /// <summary>
    /// シングルプレイの接続。送ったものは ServerMock へ渡し、その返事を Recv で受け取る
    /// </summary>
    public class SingleConnector : Connector
    {
        private static readonly SingleConnector instance = new SingleConnector();

        private bool connected;

        public static SingleConnector Instance
        {
            get { return instance; }
        }

        public ServerMock ServerMock { get; set; }

        public override void Connect()
        {
            // Marks the connector as connected even without a mock; Send then drops messages until
            // one is set.
            connected = true;
            if (ServerMock != null)
            {
                ServerMock.OnConnected();
            }
        }

        public override bool IsConnected()
        {
            return connected;
        }

        public override void Send(string message)
        {
            if (connected && ServerMock != null)
            {
                ServerMock.OnMessage(message);
            }
        }

        public override void Close()
        {
            connected = false;
            // Close disposes the mock if it is IDisposable and clears it, so a fresh ServerMock is
            // needed before the next Connect.
            System.IDisposable disposable = ServerMock as System.IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
            ServerMock = null;
            base.Close();
        }
    }
}
