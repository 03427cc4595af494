using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// 参加条件のパケット
    /// </summary>
    public class EntryRulePacket : ApiPacket
    {
        /// <summary>
        /// 参加条件ＩＤ
        /// </summary>
        /// <value>The entry rule identifier.</value>
        public int entryRuleId{ get; set; }
        /// <summary>
        /// 参加条件名
        /// </summary>
        /// <value>The name of the entry rule.</value>
        public string entryRuleName{ get; set; }
        /// <summary>
        /// 最小のプレイヤーレベル
        /// </summary>
        /// <value>The minimum player level.</value>
        public int minPlayerLevel{ get; set; }
        /// <summary>
        /// 最大のプレイヤーレベル
        /// </summary>
        /// <value>The max player level.</value>
        public int maxPlayerLevel{ get; set; }
        /// <summary>
        /// 最小プレイヤーサブランク
        /// </summary>
        /// <value>The minimum player sub rank code.</value>
        public PlayerSubRankCode minPlayerSubRankCode{ get; set; }
        /// <summary>
        /// 最大プレイヤーサブランク
        /// </summary>
        /// <value>The max player sub rank code.</value>
        public PlayerSubRankCode maxPlayerSubRankCode{ get; set; }
        /// <summary>
        /// 最小レア度
        /// </summary>
        /// <value>The minimum rare code.</value>
        public RareCode minRareCode{ get; set; }
        /// <summary>
        /// 最大レア度
        /// </summary>
        /// <value>The max rare code.</value>
        public RareCode maxRareCode{ get; set; }
        /// <summary>
        /// アトリビュートタイプコードパケットリスト
        /// </summary>
        /// <value>The attriute type code packet list.</value>
        public List<AttributeTypeCode> attributeTypeCodeList{ get; set; }
        /// <summary>
        /// モンスターＩＤリスト
        /// </summary>
        /// <value>The monster identifier list.</value>
        public List<int> monsterIdList{ get; set; }
        /// <summary>
        /// 同モンスター使用ルールコード
        /// </summary>
        /// <value>The same monster rule code.</value>
        public SameMonsterRuleCode sameMonsterRuleCode{ get; set; }
        /// <summary>
        /// 参加条件文言
        /// </summary>
        /// <value>The entry rule text.</value>
        public string entryRuleText{ get; set; }

        /// <summary>
        /// Nothing is derived from this packet. The min/max pairs for level, sub rank and rarity
        /// are kept as sent, with no check that min does not exceed max. attributeTypeCodeList and
        /// monsterIdList stay null when the JSON omits them. None of these enums carries
        /// StringEnumConverter, so they are written back as numbers.
        /// </summary>
        public override void OnDeserialized ()
        {
        }
    }
}
