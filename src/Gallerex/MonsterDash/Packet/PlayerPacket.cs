/*
 * Aggregate of a player's state: status, teams, monsters, evolution goods, items, missions, and
 * daily, weekly and season term missions. OnDeserialized calls the hook of every nested packet, so
 * any data those packets derive is ready once it returns. Response packets such as the mission,
 * fusion, evolution and player info results rely on this single call to prepare the whole player.
 */
using Gallerex.Sdk.Api;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Packet
{
    public sealed class PlayerPacket : ApiPacket
    {
        public PlayerStatusPacket playerStatusPacket { get; set; }

        public List<TeamPacket> teamPacketList { get; set; }
        public List<PlayerMonsterPacket> playerMonsterPacketList { get; set; }
        public List<PlayerEvolutionGoodsPacket> evolutionGoodsPacketList { get; set; }
        public List<PlayerItemPacket> playerItemPacketList { get; set; }
        public List<PlayerMissionPacket> playerMissionPacketList { get; set; }
        public List<PlayerTermMissionPacket> dailyPlayerTermMissionPacketList { get; set; }
        public List<PlayerTermMissionPacket> weeklyPlayerTermMissionPacketList { get; set; }
        public List<PlayerTermMissionPacket> seasonPlayerTermMissionPacketList { get; set; }

        /// <summary>
        /// The status packet and all eight lists must be present; an empty list is fine. A missing
        /// one raises an exception at that step, and the parts after it are left unprocessed.
        /// </summary>
        public override void OnDeserialized()
        {
            this.playerStatusPacket.OnDeserialized();
            this.teamPacketList.ForEach(teamPacket => teamPacket.OnDeserialized());
            this.playerMonsterPacketList.ForEach(playerMonsterPacket => playerMonsterPacket.OnDeserialized());
            this.evolutionGoodsPacketList.ForEach(playerEvolutionGoodsPacket => playerEvolutionGoodsPacket.OnDeserialized());
            this.playerItemPacketList.ForEach(playerItemPacket => playerItemPacket.OnDeserialized());
            // Processes the mission packets, whose hook does nothing, so they get no derived data
            // here.
            this.playerMissionPacketList.ForEach(playerItemPacket => playerItemPacket.OnDeserialized());
            // The three term-mission lists share one element type and are handled in the order
            // daily, weekly, season.
            this.dailyPlayerTermMissionPacketList.ForEach(playerTermMissionPacket => playerTermMissionPacket.OnDeserialized());
            this.weeklyPlayerTermMissionPacketList.ForEach(playerTermMissionPacket => playerTermMissionPacket.OnDeserialized());
            this.seasonPlayerTermMissionPacketList.ForEach(playerTermMissionPacket => playerTermMissionPacket.OnDeserialized());
        }
    }
}
