/*
 * Provides an empty abstract base that request packet types derive from.
 */
namespace Gallerex.Sdk.Api
{
    /// <summary>
    /// APIリクエストパケット
    /// </summary>
    public abstract class RequestPacket
    {
        #region リクエストパラメータ

        /// <summary>
        /// Protected so only derived packet types can construct it.
        /// </summary>
        protected RequestPacket()
        {
        }

        #endregion
    }
}
