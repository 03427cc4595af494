/*
 * Turns a request packet into JSON with Json.NET's JsonConvert.SerializeObject and no extra
 * settings.
 */
using Gallerex.Sdk.Api;
using Newtonsoft.Json;

namespace Gallerex.Sdk.JsonDotNet
{
    /// <summary>
    /// Json.NET によるパケットのシリアライザ
    /// </summary>
    public class CommonPacketSerializer<T> : PacketSerializer<T>
    {
        public override string SerializeObject(T packet)
        {
            return JsonConvert.SerializeObject(packet);
        }
    }
}
