/*
 * Host-only tick that carries the sending player's id and the current race time.
 * MonsterDashGameHost sends it in multiplayer mode.
 */
using UnityEngine;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketRaceTimeTick : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "RACE_TIME_TICK";
        private static readonly int GIARA = 1993042094;
        public string type = "RACE_TIME_TICK";
        public int sendPlayerId{
            get; set;
        }
        private int _sec;
        /// <summary>
        /// The value is stored as whole milliseconds XORed with GIARA. The getter XORs again and
        /// divides by 1000, so 12.3456 reads back as 12.345, and negative values truncate toward
        /// zero.
        /// </summary>
        public float sec{
            get{ return (_sec ^ GIARA) / 1000f; }
            set{ _sec = (int)(value * 1000f) ^ GIARA; }
        }
        public AnnouncePacketRaceTimeTick(){
            //no code
        }
        public AnnouncePacketRaceTimeTick(int sendPlayerId, float sec){
            this.sendPlayerId = sendPlayerId;
            this.sec = sec;
            IsHostOnly = true;
        }
    }
}
