/*
 * Links a mission id to its schedule. The deserialization hook is passed on to the schedule, which
 * must be present.
 */
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{

    public class MissionSchedulePacket : ApiPacket
    {

        public int missionId { get; set; }
        public SchedulePacket schedulePacket { get; set; }

        public override void OnDeserialized()
        {
            schedulePacket.OnDeserialized();
        }
    }
}
