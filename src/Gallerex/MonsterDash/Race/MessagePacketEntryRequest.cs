/*
 * Message a player sends to join a race. It carries the player, stage, series and race ids, an int
 * keyCode, the player's profile, the team setup for the series, and the player's monster list.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class MessagePacketEntryRequest : MonsterDashMessagePacket{
        public const string PACKET_NAME = "ENTRY_REQUEST";
        public string type = "ENTRY_REQUEST";
        public int playerId{
            get; set;
        }
        public int stageId{
            get; set;
        }
        public int raceSeriesId{
            get; set;
        }
        public int raceId{
            get; set;
        }
        public int keyCode{
            get; set;
        }
        public PlayerProfilePacket playerProfilePacket{
            get; set;
        }
        public RaceSeriesStartTeamPacket raceSeriesStartTeamPacket{
            get; set;
        }
        /// <summary>
        /// The list is stored as the reference passed in and is never copied. Edits the caller
        /// makes afterward show up here.
        /// </summary>
        public List<PlayerMonsterPacket> playerMonsterPacketList{
            get; set;
        }
        public MessagePacketEntryRequest(){
            //no code
        }
        /// <summary>
        /// This constructor fills every property in one call. The empty constructor leaves the ints
        /// at zero and the references null until deserialization fills them.
        /// </summary>
        public MessagePacketEntryRequest(
            int playerId, int stageId, int raceSeriesId, int raceId, int keyCode,
            PlayerProfilePacket playerProfilePacket, RaceSeriesStartTeamPacket raceSeriesStartTeamPacket, List<PlayerMonsterPacket> playerMonsterPacketList
            ){
            this.playerId = playerId;
            this.stageId = stageId;
            this.raceSeriesId = raceSeriesId;
            this.raceId = raceId;
            this.keyCode = keyCode;
            this.playerProfilePacket = playerProfilePacket;
            this.raceSeriesStartTeamPacket = raceSeriesStartTeamPacket;
            this.playerMonsterPacketList = playerMonsterPacketList;
        }
    }
}
