using System;

namespace Gallerex.MonsterDash.Packet {
    /// <summary>
    /// お知らせ、更新日パケット
    /// </summary>
    public class NoticeUpdateDatePacket : Sdk.Api.ApiPacket {

        /// <summary>
        /// お知らせ、更新日
        /// </summary>
        public DateTime noticeUpdateDate { get; set; }

        /// <summary>
        /// パース完了後の処理
        /// </summary>
        public override void OnDeserialized() {

        }
    }
}
