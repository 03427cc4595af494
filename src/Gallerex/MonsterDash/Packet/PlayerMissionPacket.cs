/*
 * One mission's id and status, plus derived values: whether the mission is achieved, and a sort
 * date taken from an optional schedule.
 */
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;
using System;

namespace Gallerex.MonsterDash.Packet
{
    public class PlayerMissionPacket : ApiPacket
    {

        public int missionId { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public MissionStatusCode missionStatusCode { get; set; }

        /// <summary>
        /// True for CLEAR and RECIEVED. Any other status counts as not achieved.
        /// </summary>
        public bool isAchieved
        {
            get
            {
                return this.missionStatusCode == MissionStatusCode.CLEAR || this.missionStatusCode == MissionStatusCode.RECIEVED;
            }
        }

        /// <summary>
        /// Uses the schedule's end date when a schedule is attached and DateTime.MinValue when none
        /// is. An unscheduled mission therefore sorts before every scheduled one in ascending
        /// order. The property is virtual, so subclasses can override it.
        /// </summary>
        public virtual DateTime sortDate
        {
            get
            {
                return this.missionScheduleData != null ? this.missionScheduleData.schedulePacket.endDate : DateTime.MinValue;
            }
        }

        public MissionSchedulePacket missionScheduleData { get; set; }

        public override void OnDeserialized()
        {
        }

    }

}
