/*
 * Response to a friend invite that carries a list of mail packets. After deserialization, each
 * mail packet is given the chance to finish its own setup.
 */
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// ProtocolModelのクラスと整合性を取る必要があるクラス
    /// ProtocolModel からJsonに変換するクラスなので、小文字から始まることがあります。
    /// </summary>
    public class PlayerInviteFriendResultPacket
        : Sdk.Api.ApiPacket
    {
     
        public List<MailPacket> mailPacketList { get; set; }


        /// <summary>
        /// deserialize 後に実行される関数
        /// </summary>
        public override void OnDeserialized()
        {
            // The list must be non-null, because an absent list throws here. An empty list is
            // fine.
            this.mailPacketList.ForEach((MailPacket mailPacket) =>
            {
                mailPacket.OnDeserialized();
            });
        }
    }
}
