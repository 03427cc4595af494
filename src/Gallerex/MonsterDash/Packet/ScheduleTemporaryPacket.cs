using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;


namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// 全ステージスケジュールパケット
    /// </summary>
    public class AllStageSchedulePacket : ApiPacket
    {
        /// <summary>
        /// シングルプレイステージスケジュールパケット
        /// </summary>
        /// <value>The single stage schedule packet.</value>
        public PlayModeStageSchedulePacket singlePlayStageSchedulePacket{get;set;}
        /// <summary>
        /// マルチプレイステージスケジュールパケット
        /// </summary>
        /// <value>The multi play stage schedule packet.</value>
        public PlayModeStageSchedulePacket multiPlayStageSchedulePacket{get;set;}
        /// <summary>
        /// パーティプレイステージスケジュールパケット
        /// </summary>
        /// <value>The party play stage schedule packet.</value>
        public PlayModeStageSchedulePacket partyPlayStageSchedulePacket{get;set;}

        /// <summary>
        /// Hooks run for single, then multi, then party. All three must be non-null, and a throw in
        /// one skips the modes after it.
        /// </summary>
        public override void OnDeserialized ()
        {
            singlePlayStageSchedulePacket.OnDeserialized ();
            multiPlayStageSchedulePacket.OnDeserialized ();
            partyPlayStageSchedulePacket.OnDeserialized ();
        }
    }
}
