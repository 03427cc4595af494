/*
 * Result of a gacha draw: the player's updated status, monsters, bestiary, mission progress and
 * gacha records. After deserialization the call is passed down to each nested packet. Some parts
 * are required and others may be absent.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Models;
using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{
    public sealed class GachaResultPacket : ApiPacket
    {
        public GachaResultPacket()
        {
        }

        /// <summary>
        /// The crystalEntity below is not visited in OnDeserialized.
        /// </summary>
        public int gachaCount { get; set; }
        public CrystalEntity crystalEntity { get; set; }
        public PlayerStatusPacket playerStatusPacket { get; set; }

        public List<PlayerMonsterPacket> addMonsterPacketList { get; set; }
        public List<PlayerMonsterPacket> playerMonsterPacketList { get; set; }

        public AllPlayerBeastiaryPacket allPlayerBeastiaryPacket { get; set; }


        // ノーマルガチャには存在しない
        // プレミアムガチャ以上に存在
        public List<PlayerMissionPacket> playerMissionPacketList { get; set; }
        public List<PlayerTermMissionPacket> dailyPlayerTermMissionPacketList { get; set; }
        public List<PlayerTermMissionPacket> weeklyPlayerTermMissionPacketList { get; set; }
        public List<PlayerTermMissionPacket> seasonPlayerTermMissionPacketList { get; set; }

        public List<PlayerGachaPacket> playerGachaPacketList { get; set; }

        /// <summary>
        /// The status packet, both monster lists, the bestiary packet and the gacha list are not
        /// null-checked and must always be present. The four mission lists are skipped when null,
        /// matching the note that normal gacha results omit them.
        /// </summary>
        public override void OnDeserialized()
        {
            playerStatusPacket.OnDeserialized();
            addMonsterPacketList.ForEach(playerMonsterPacket => playerMonsterPacket.OnDeserialized());
            playerMonsterPacketList.ForEach(playerMonsterPacket => playerMonsterPacket.OnDeserialized());
            allPlayerBeastiaryPacket.OnDeserialized();
            if (playerMissionPacketList != null)
            {
                playerMissionPacketList.ForEach(playerMissionPacket => playerMissionPacket.OnDeserialized());
            }
            if (dailyPlayerTermMissionPacketList != null) dailyPlayerTermMissionPacketList.ForEach(playerTermMissionPacket => playerTermMissionPacket.OnDeserialized());
            if (weeklyPlayerTermMissionPacketList != null) weeklyPlayerTermMissionPacketList.ForEach(playerTermMissionPacket => playerTermMissionPacket.OnDeserialized());
            if (seasonPlayerTermMissionPacketList != null) seasonPlayerTermMissionPacketList.ForEach(playerTermMissionPacket => playerTermMissionPacket.OnDeserialized());
            playerGachaPacketList.ForEach(playerGachaPacket => playerGachaPacket.OnDeserialized());
        }
    }
}
