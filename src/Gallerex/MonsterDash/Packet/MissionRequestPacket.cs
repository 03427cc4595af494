/*
 * Request packet that carries a mission id and a date id.
 */
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{

    public class MissionRequestPacket : RequestPacket
    {

        public int missionId { get; set; }
        public int dateId { get; set; }

    }
}
