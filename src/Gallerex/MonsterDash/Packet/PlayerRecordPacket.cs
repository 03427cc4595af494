using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using UnityEngine;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// プレイヤーレコードのパケット
    /// </summary>
    public class PlayerRecordPacket : ApiPacket
    {
        /// <summary>
        /// プレイヤーＩＤ
        /// </summary>
        /// <value>The player identifier.</value>
        public int playerId { get; set; }
        /// <summary>
        /// レベル
        /// </summary>
        public int level;
        /// <summary>
        /// プレイヤーサブランク
        /// </summary>
        /// <value>The player sub rank code.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public PlayerSubRankCode playerSubRankCode { get; set; }
        /// <summary>
        /// 合計EXP
        /// </summary>
        /// <value>The total exp.</value>
        public int totalExp { get; set; }
        /// <summary>
        /// 名誉点
        /// </summary>
        /// <value>The honor point.</value>
        public int honorPoint { get; set; }
        /// <summary>
        /// 最高プレイヤーサブランク
        /// </summary>
        /// <value>The max player sub rank code.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public PlayerSubRankCode maxPlayerSubRankCode { get; set; }
        /// <summary>
        /// 最高名誉点数
        /// </summary>
        /// <value>The max honor point.</value>
        public int maxHonorPoint { get; set; }
        /// <summary>
        /// トータルログイン数
        /// </summary>
        /// <value>The total login count.</value>
        public int totalLoginCount { get; set; }
        /// <summary>
        /// ストレートログイン数
        /// </summary>
        /// <value>The straight login count.</value>
        public int straightLoginCount { get; set; }
        /// <summary>
        /// シングル総数
        /// </summary>
        /// <value>The single play entry count.</value>
        public int singlePlayEntryCount { get; set; }
        /// <summary>
        /// シングルゴールド数
        /// </summary>
        /// <value>The single gold trophy count.</value>
        public int singleGoldTrophyCount { get; set; }
        /// <summary>
        /// マルチ総数
        /// </summary>
        /// <value>The multi play entry count.</value>
        public int multiPlayEntryCount { get; set; }
        /// <summary>
        /// マルチランク1位数
        /// </summary>
        /// <value>The multi play rank1 count.</value>
        public int multiPlayRank1Count { get; set; }
        /// <summary>
        /// マルチ連続XX位数
        /// </summary>
        /// <value>The multi play max break count.</value>
        public int multiPlayMaxBreakCount { get; set; }
        /// <summary>
        /// マルチ中にXX位数
        /// </summary>
        /// <value>The multi play break count.</value>
        public int multiPlayBreakCount { get; set; }
        /// <summary>
        /// アイテム進化回数（単発）
        /// </summary>
        /// <value>The item evolution count.</value>
        public int itemEvolutionCount { get; set; }
        /// <summary>
        /// アイテム進化回数（累計）
        /// </summary>
        /// <value>The total itemevolution count.</value>
        public int totalItemevolutionCount { get; set; }
        /// <summary>
        /// モンスター進化回数（単発）
        /// </summary>
        /// <value>The monster evolution count.</value>
        public int monsterEvolutionCount { get; set; }
        /// <summary>
        /// モンスター進化回数（累計）
        /// </summary>
        /// <value>The total monster evolution count.</value>
        public int totalMonsterEvolutionCount { get; set; }
        /// <summary>
        /// 金冠モンスター回数
        /// </summary>
        /// <value>The gold crown monster count.</value>
        public int goldCrownMonsterCount { get; set; }
        /// <summary>
        /// 銀冠モンスター回数
        /// </summary>
        /// <value>The silver cronw monster count.</value>
        public int silverCronwMonsterCount { get; set; }
        /// <summary>
        /// 到達距離記録（m:１レース）
        /// </summary>
        /// <value>The max dash count.</value>
        public int maxDashCount { get; set; }
        /// <summary>
        /// 取得見聞録ＮＯ数
        /// </summary>
        /// <value>The beastiary count.</value>
        public int beastiaryCount { get; set; }
        /// <summary>
        /// プレイヤーモンスターレコードパケットリスト
        /// </summary>
        /// <value>The player monster record packet list.</value>
        public List<PlayerMonsterRecordPacket> playerMonsterRecordPacketList { get; set; }
        /// <summary>
        /// シーズン戦績パケットリスト
        /// </summary>
        /// <value>The season result packet list.</value>
        public List<SeasonResultPacket> seasonResultPacketList { get; set; }

        /// <summary>
        /// Forwards the hook to nested records; the scalar counters need no follow-up. The two sub
        /// rank codes are already read from their names by StringEnumConverter. level is a public
        /// field rather than a property, but Json.NET fills it the same way. Paired counts such as
        /// itemEvolutionCount and totalItemevolutionCount arrive as two separate values, and
        /// neither is computed from the other. maxHonorPoint and maxPlayerSubRankCode are likewise
        /// taken as sent, with no check against honorPoint or playerSubRankCode.
        /// </summary>
        public override void OnDeserialized()
        {
            // The list must be non-null; an empty list just does nothing. Each monster record runs
            // its own hook before any season result does.
            playerMonsterRecordPacketList.ForEach(
                delegate(PlayerMonsterRecordPacket playerMonsterRecordPacket)
                    {
                        playerMonsterRecordPacket.OnDeserialized();                                                                                       
                    }
                );
            // Reached only if every monster record hook returned. A throw above leaves all season
            // results without their derived state.
            seasonResultPacketList.ForEach(
                delegate(SeasonResultPacket seasonResultPacket)
                    {
                        seasonResultPacket.OnDeserialized();                                                                                       
                    }
                );
        }
    }
}
