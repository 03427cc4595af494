namespace Gallerex.Sdk.Net
{
    /// <summary>
    /// シングルプレイでサーバの代わりに同じプロセスで答えるもの
    /// </summary>
    public interface ServerMock
    {
        /// <summary>
        /// 接続した
        /// </summary>
        void OnConnected();

        /// <summary>
        /// メッセージを受け取った
        /// </summary>
        void OnMessage(string message);
    }
}
