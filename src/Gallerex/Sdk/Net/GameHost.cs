/*
 * Base for game logic that callers drive each frame through Update, with a user id and a time
 * step. Send writes a packet's JSON envelope straight to connector, skipping any queue.
 */
namespace Gallerex.Sdk.Net
{
    /// <summary>
    /// ゲーム進行の土台。毎フレーム Update が呼ばれ、パケットは接続へ直接送る
    /// </summary>
    public class GameHost : System.IDisposable
    {
        public Connector connector { get; set; }

        protected GameHost()
        {
        }

        public virtual void Update(int userId, float delta)
        {
        }

        public void Send(Packet packet)
        {
            connector.Send(packet.ToJson());
        }

        /// <summary>
        /// 接続は CommandCenter が閉じる
        /// </summary>
        public virtual void Dispose()
        {
        }
    }
}
