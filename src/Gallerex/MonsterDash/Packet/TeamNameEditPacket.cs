using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// ProtocolModel のクラスと整合性を取る必要があるクラス
    /// ProtocolModel からJsonに変換するクラスなので、小文字から始まることがあります。
    /// </summary>
    public class TeamNameEditPacket
        : RequestPacket
    {
        /// <summary>
        /// モンスターチームID
        /// </summary>
        public int monterTeamId { get; set; }

        /// <summary>
        /// モンスターチーム名
        /// </summary>
        public string monsterTeamName { get; set; }
    }
}
