/*
 * Request packet carrying one player id to look up.
 */
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{
    public class PlayerFriendSearchPacket : RequestPacket
    {
        public PlayerFriendSearchPacket()
        {

        }


        // 申請用プレーヤーIdを検索する
        public int playerId { get; set; }
    }
}
