/*
 * Response to a friend action: updated friend data plus mission and term-mission progress.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Models;
using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Packet
{
    public class PlayerFriendResultPacket : ApiPacket
    {
        public PlayerFriendResultPacket()
        {
        }
        public PlayerFriendPacket playerFriendPacket { get; set; }

        public List<PlayerMissionPacket> playerMissionPacketList { get; set; }
        public List<PlayerTermMissionPacket> dailyPlayerTermMissionPacketList { get; set; }
        public List<PlayerTermMissionPacket> weeklyPlayerTermMissionPacketList { get; set; }
        public List<PlayerTermMissionPacket> seasonPlayerTermMissionPacketList { get; set; }

        /// <summary>
        /// All five members are used without null checks, unlike the same mission lists in
        /// GachaResultPacket. So each must always be present here, and one missing list throws and
        /// skips those after it.
        /// </summary>
        public override void OnDeserialized()
        {
            playerFriendPacket.OnDeserialized();

            playerMissionPacketList.ForEach(playerMissionPacket => playerMissionPacket.OnDeserialized());
            dailyPlayerTermMissionPacketList.ForEach(playerTermMissionPacket => playerTermMissionPacket.OnDeserialized());
            weeklyPlayerTermMissionPacketList.ForEach(playerTermMissionPacket => playerTermMissionPacket.OnDeserialized());
            seasonPlayerTermMissionPacketList.ForEach(playerTermMissionPacket => playerTermMissionPacket.OnDeserialized());
        }
    }
}
