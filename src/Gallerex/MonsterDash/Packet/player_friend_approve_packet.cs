/*
 * Request packet that answers friend requests from several players at once with one approve code.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{
    public class PlayerFriendApprovePacket : RequestPacket
    {
        public PlayerFriendApprovePacket()
        {

        }

        public List<int> playerIdList { get; set; }
        /// <summary>
        /// The single code applies to every id in playerIdList, and it is sent as the enum name.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public FriendRequestApproveCode friendRequestApproveCode { get; set; }

    }
}
