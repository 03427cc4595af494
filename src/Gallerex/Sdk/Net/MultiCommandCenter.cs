/*
 * Shared CommandCenter bound to MultiConnector.Instance, so all users of Instance share one TCP
 * connection and one pair of queues.
 */
namespace Gallerex.Sdk.Net
{
    /// <summary>
    /// マルチプレイ(サーバ相手)の CommandCenter
    /// </summary>
    public class MultiCommandCenter : CommandCenter
    {
        private static readonly MultiCommandCenter instance = new MultiCommandCenter();

        public static MultiCommandCenter Instance
        {
            get { return instance; }
        }

        protected override Connector Connector
        {
            get { return MultiConnector.Instance; }
        }
    }
}
