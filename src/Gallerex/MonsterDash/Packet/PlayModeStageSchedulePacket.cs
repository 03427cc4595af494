/*
 * Holds one play mode's normal and event stage schedule lists, and after JSON loading passes the
 * post-deserialization step to every schedule in both lists, normal list first.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Key;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// モード別ステージスケジュールパケット
    /// </summary>
    public class PlayModeStageSchedulePacket : ApiPacket
    {
        /// <summary>
        /// 通常開催ステージスケジュールパケットリスト
        /// </summary>
        /// <value>The normal stage schedule packet list.</value>
        public List<StageSchedulePacket> normalStageSchedulePacketList{ get; set; }

        /// <summary>
        /// イベント開催ステージスケジュールパケットリスト
        /// </summary>
        /// <value>The event stage schedule packet list.</value>
        public List<StageSchedulePacket> eventStageSchedulePacketList{ get;set;}

        /// <summary>
        /// Both lists must be non-null here, because ForEach is called on them with no null check;
        /// an empty list just does nothing.
        /// </summary>
        public override void OnDeserialized ()
        {
            normalStageSchedulePacketList.ForEach(
                delegate (StageSchedulePacket stageSchedulePacket) {
                    stageSchedulePacket.OnDeserialized();
                }
            );

            // Event schedules get the same per-item call as the normal ones above.
            eventStageSchedulePacketList.ForEach(
                delegate (StageSchedulePacket stageSchedulePacket) {
                    stageSchedulePacket.OnDeserialized();
                }
            );

        }
    }
}
