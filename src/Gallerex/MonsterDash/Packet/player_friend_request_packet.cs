/*
 * Request packet naming one player, by id, to send a friend request to.
 */
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{
    public class PlayerFriendRequestPacket : RequestPacket
    {
        public PlayerFriendRequestPacket()
        {

        }

        // 送信対象ユーザーのID
        public int playerId { get; set; }
    }
}
