using System.Collections.Generic;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// ProtocolModelのクラスと整合性を取る必要があるクラス
    /// ProtocolModel からJsonに変換するクラスなので、小文字から始まることがあります。
    /// </summary>
    public sealed class TeamPacket
        : Sdk.Api.ApiPacket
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
        
        /// <summary>
        /// モンスターチーム名
        /// </summary>
        public string monsterTeamName { get; set; }


        /// <summary>
        /// deserialize 後に実行される関数
        /// </summary>
        public override void OnDeserialized()
        {
        }
    }
}
