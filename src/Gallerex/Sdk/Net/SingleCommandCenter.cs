/*
 * Shared CommandCenter bound to SingleConnector.Instance, so every user of Instance talks to the
 * same in-process ServerMock through one pair of queues.
 */
namespace Gallerex.Sdk.Net
{
    /// <summary>
    /// シングルプレイ(ServerMock 相手)の CommandCenter
    /// </summary>
    public class SingleCommandCenter : CommandCenter
    {
        private static readonly SingleCommandCenter instance = new SingleCommandCenter();

        public static SingleCommandCenter Instance
        {
            get { return instance; }
        }

        protected override Connector Connector
        {
            get { return SingleConnector.Instance; }
        }
    }
}
