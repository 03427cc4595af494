/*
 * Request body carrying only the invite code string to look up.
 */
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    public class InviteCodeSearchPacket: RequestPacket
    {
        public string inviteCode {get; set;}
    }
}
