/*
 * Holds the player's friends and pending friend requests as snapshot lists.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Models;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Packet
{
    public class PlayerFriendPacket : ApiPacket
    {
        public PlayerFriendPacket()
        {
        }

        public List<PlayerSnapshotPacket> friendList { get; set; }
        public List<PlayerSnapshotPacket> friendRequestList { get; set; }

        /// <summary>
        /// Both lists must be present, since neither is null-checked; an empty list is fine, but a
        /// missing one throws.
        /// </summary>
        public override void OnDeserialized()
        {
            friendList.ForEach(playerSnapshotPacket => playerSnapshotPacket.OnDeserialized());
            friendRequestList.ForEach(playerSnapshotPacket => playerSnapshotPacket.OnDeserialized());
        }
    }
}
