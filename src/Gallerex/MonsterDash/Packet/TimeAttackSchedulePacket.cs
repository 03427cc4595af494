namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// ProtocolModelのクラスと整合性を取る必要があるクラス
    /// ProtocolModel からJsonに変換するクラスなので、小文字から始まることがあります。
    /// </summary>
    public class TimeAttackSchedulePacket
    : Sdk.Api.ApiPacket
    {
        /// <summary>
        /// タイムアタックID
        /// </summary>
        public int timeAttackId { get; set; }

        /// <summary>
        /// OnDeserialized below does nothing, so no hook of schedulePacket is run from here.
        /// </summary>
        public SchedulePacket schedulePacket { get; set; }
        

        /// <summary>
        /// deserialize 後に実行される関数
        /// </summary>
        public override void OnDeserialized()
        {
        }
    }
}
