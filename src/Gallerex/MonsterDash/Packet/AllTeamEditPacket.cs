/*
 * Request packet that sends the main team ID together with the edits for each team.
 */
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// サーバにリクエストするデータのエンティティクラス
    /// ProtocolModelのクラスと整合性を取る必要があるクラス
    /// ProtocolModel からJsonに変換するクラスなので、小文字から始まることがあります。
    /// </summary>
    public sealed class AllTeamEditPacket
        : Sdk.Api.RequestPacket
    {
        /// <summary>
        /// メインモンスターチームID
        /// </summary>
        public int mainMonsterTeamId { get; set; }

        /// <summary>
        /// Each entry gives one team's ID and its ordered MUID list, and that order is the order
        /// the server applies.
        /// </summary>
        public List<TeamEditPacket> teamEditPacketList { get; set; }

    }
}
