namespace Gallerex.Sdk.Api
{
    /// <summary>
    /// リクエストパケットのシリアライザ
    /// </summary>
    public abstract class PacketSerializer<T>
    {
        /// <summary>
        /// パケットを文字列にする
        /// </summary>
        public abstract string SerializeObject(T packet);
    }
}
