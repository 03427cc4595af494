using System.Collections.Generic;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// サーバにリクエストするデータのエンティティクラス
    /// ProtocolModelのクラスと整合性を取る必要があるクラス
    /// ProtocolModel からJsonに変換するクラスなので、小文字から始まることがあります。
    /// </summary>
    public sealed class TeamEditPacket
        : Sdk.Api.RequestPacket
    {
        /// <summary>
        /// モンスターチームID
        /// </summary>
        public int monsterTeamId { get; set; }

        /// <summary>
        /// プレイヤーモンスターMUIDリスト
        /// ここに格納されている順番がサーバに反映される際の並び順です。
        /// </summary>
        public List<long> playerMonsterMuidList { get; set; }

    }
}
