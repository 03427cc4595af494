/*
 * Request packet naming one player, by id, to remove as a friend.
 */
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{
    public class PlayerFriendDeletePacket : RequestPacket
    {
        public PlayerFriendDeletePacket()
        {

        }

        public int playerId { get; set; }


    }
}
