/*
 * Holds a single message string and has an empty deserialization hook.
 */
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    public sealed class EchoPacket: ApiPacket
    {        

        public string message { get; set; }

		public override void OnDeserialized(){}
    }
}
