/*
 * Login bonus entry holding just a modelId, with nothing to do after deserialization.
 */
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    public class LoginBonusPacket : ApiPacket
    {
        public LoginBonusPacket()
        {
        }

        public int modelId { get; set; }

        public override void OnDeserialized()
        {
        }
    }
}
