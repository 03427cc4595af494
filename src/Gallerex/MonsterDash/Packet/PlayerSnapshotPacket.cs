using System;
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// プレイヤースナップショットパケット
    /// (フレンドクエスト参加メンバー用のプレイヤー情報パケットです)
    /// </summary>
    public class PlayerSnapshotPacket : ApiPacket
    {
        /// <summary>
        /// エクストラメンバーＩＤ
        /// </summary>
        /// <value>The extra member identifier.</value>
        public int extraMemberId{ get; set; }
        /// <summary>
        /// プレイヤーＩＤ
        /// </summary>
        /// <value>The player identifier.</value>
        public int playerId{ get; set; }
        /// <summary>
        /// プレイヤー名
        /// </summary>
        /// <value>The name of the player.</value>
        public string playerName{ get; set; }
        /// <summary>
        /// レベル
        /// </summary>
        /// <value>The level.</value>
        public int level{ get; set; }
        /// <summary>
        /// プレイヤーサブランク
        /// </summary>
        /// <value>The player sub rank code.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public PlayerSubRankCode playerSubRankCode{ get; set; }
        /// <summary>
        /// プレイヤーモンスタースナップショット
        /// </summary>
        /// <value>The player monster snapshot.</value>
        public PlayerMonsterSnapshot playerMonsterSnapshot{ get; set; }
        /// <summary>
        /// 最終アクセス日時
        /// </summary>
        /// <value>The last access date.</value>
        public DateTime lastAccessDate{ get; set; }
        /// <summary>
        /// 参加ステージのプレイヤー戦歴
        /// </summary>
        /// <value>The player rank record packet.</value>
        public List<PlayerRankRecordEntity> playerRankRecordList{ get; set; }

        /// <summary>
        /// アトリビュートタイプ
        /// </summary>
        /// <value>The attribute type code.</value>
        [JsonIgnore]
        public AttributeTypeCode attributeTypeCode{ get; set; }
        /// <summary>
        /// 削除フラグ
        /// </summary>
        /// <value><c>true</c> if deleted; otherwise, <c>false</c>.</value>
        [JsonIgnore]
        public bool deactive{ get; set; }
        /// <summary>
        /// スキルＩＤ
        /// </summary>
        /// <value>The skill identifier.</value>
        [JsonIgnore]
        public int skillId{ get; set; }

        /// <summary>
        /// There are no nested packets to process. The JsonIgnore fields are left untouched by
        /// deserialization and keep their defaults.
        /// </summary>
        public override void OnDeserialized ()
        {
        }

        /// <summary>
        /// 値を引き継いだ新しいインスタンス
        /// </summary>
        public PlayerSnapshotPacket ClonePacket ()
        {
            // MemberwiseClone makes a shallow copy. playerMonsterSnapshot and playerRankRecordList
            // stay shared with the source, so changing their contents affects both instances. The
            // JsonIgnore fields attributeTypeCode, deactive and skillId are copied along with the
            // serialized ones.
            return (PlayerSnapshotPacket)MemberwiseClone ();
        }
    }
}
