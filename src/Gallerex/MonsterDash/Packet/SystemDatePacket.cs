using System;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// ProtocolModelのクラスと整合性を取る必要があるクラス
    /// ProtocolModel からJsonに変換するクラスなので、小文字から始まることがあります。
    /// </summary>
    public class SystemDatePacket
        : Sdk.Api.ApiPacket
    {
     
        /// <summary>
        /// Filled directly by the deserializer; OnDeserialized applies no further processing to it.
        /// </summary>
        public System.DateTime date { get; set; }


        /// <summary>
        /// deserialize 後に実行される関数
        /// </summary>
        public override void OnDeserialized()
        {
        }
    }
}
