/*
 * Request body carrying a single invite code string.
 */
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    public class PlayerInviteFriendPacket: RequestPacket
    {
        public string inviteCode {get; set;}
    }
}
