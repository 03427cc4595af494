/*
 * Host-only announcement of one player's finishing rank, result code and lap time. The lap time is
 * held in an XOR-encoded integer.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketPlayerRaceResult : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "PLAYER_RACE_RESULT";
        private static readonly int MOMO = 378845089;
        public string type = "PLAYER_RACE_RESULT";
        public int playerId{
            get; set;
        }
        public int raceRank{
            get; set;
        }
        public RaceResultCode raceResultCode{
            get; set;
        }
        private int _raceLapTime;
        /// <summary>
        /// The value is stored as whole milliseconds XORed with MOMO, and read back by XOR then
        /// division by 1000. For example, 65.4321 is stored as 65432 ^ MOMO and reads back as
        /// 65.432. Only this float is public, so a JsonConvert call without settings writes it
        /// rather than the private int.
        /// </summary>
        public float raceLapTime{
            get{ return (_raceLapTime ^ MOMO) / 1000f; }
            set{ _raceLapTime = (int)(value * 1000f) ^ MOMO; }
        }
        public AnnouncePacketPlayerRaceResult(){
            //no code
        }
        public AnnouncePacketPlayerRaceResult(int playerId, int raceRank, RaceResultCode raceResultCode, float raceLapTime){
            this.playerId = playerId;
            this.raceRank = raceRank;
            this.raceResultCode = raceResultCode;
            // This assignment goes through the setter, so _raceLapTime is encoded from the start.
            this.raceLapTime = raceLapTime;
            IsHostOnly = true;
        }
        
    }
}
