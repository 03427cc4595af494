/*
 * Holds one rank band, minRank to maxRank, and the raw reward entities the server sends for it.
 * OnDeserialized, called from TimeAttackInfoPacket, turns each entity's param JSON into a typed
 * object from RewardEntity, which using static brings in by its nested type names. Results go into
 * JsonIgnore properties, so they are neither read from nor written back to the wire. Crystal,
 * gold, exp, gacha point and medal fill one property each, while monsters, items and evolution
 * goods collect into lists.
 */
using System.Collections.Generic;
using static Gallerex.MonsterDash.Documents.RewardEntity;

using Newtonsoft.Json;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// ProtocolModelのクラスと整合性を取る必要があるクラス
    /// ProtocolModel からJsonに変換するクラスなので、小文字から始まることがあります。
    /// </summary>
    public class TimeAttackRewardPacket
    {
     
        /// <summary>
        /// 順位最小
        /// </summary>
        public int minRank { get; set; }
        
        /// <summary>
        /// 順位最大
        /// </summary>
        public int maxRank { get; set; }

        /// <summary>
        /// タイムアタック報酬リスト
        /// </summary>
        public List<TimeAttackRewardEntity> timeAttackRewardEntityList { get; set; }

        #region 報酬でるドキュメント

        /// <summary>
        /// クリスタル
        /// </summary>
        [JsonIgnore]
        public RewardCrystal rewardCrystal { get; set; }

        /// <summary>
        /// ゴールド
        /// </summary>
        [JsonIgnore]
        public RewardGold rewardGold { get; set; }

        /// <summary>
        /// 経験値
        /// </summary>
        [JsonIgnore]
        public RewardExp rewardExp { get; set; }

        /// <summary>
        /// ガチャポイント
        /// </summary>
        [JsonIgnore]
        public RewardGachaPoint rewardGachaPoint { get; set; }

        /// <summary>
        /// メダル
        /// </summary>
        [JsonIgnore]
        public RewardMedal rewardMedal { get; set; }

        /// <summary>
        /// モンスター
        /// </summary>
        [JsonIgnore]
        public List<RewardMonster> rewardMonsterList { get; set; }

        /// <summary>
        /// アイテム
        /// </summary>
        [JsonIgnore]
        public List<RewardItem> rewardItemList { get; set; }

        /// <summary>
        /// 進化素材
        /// </summary>
        [JsonIgnore]
        public List<RewardEvolutionGoods> rewardEvolutionGoodsList { get; set; }

        #endregion

        /// <summary>
        /// deserialize 後に実行される関数
        /// </summary>
        public void OnDeserialized()
        {
            // timeAttackRewardEntityList must be non-null before this runs. With an empty list,
            // every reward property stays null.
            foreach (TimeAttackRewardEntity timeAttackRewardEntity in timeAttackRewardEntityList)
            {
                // A type code with no case below is skipped, and its param is never parsed.
                switch(timeAttackRewardEntity.rewardTypeCode){
                    //クリスタル
                    case Codes.RewardTypeCode.CRYSTAL:
                        // Single-value rewards are assigned, not added. So if two CRYSTAL entries
                        // arrive, the later one replaces the earlier one.
                        rewardCrystal = JsonConvert.DeserializeObject<RewardCrystal>(timeAttackRewardEntity.param);
                        break;
                    //ゴールド
                    case Codes.RewardTypeCode.GOLD:
                        // Same replace-on-repeat rule as crystal: only the last GOLD entry
                        // survives.
                        rewardGold = JsonConvert.DeserializeObject<RewardGold>(timeAttackRewardEntity.param);
                        break;
                    //経験値
                    case Codes.RewardTypeCode.EXP:
                        // The last EXP entry wins if several appear.
                        rewardExp = JsonConvert.DeserializeObject<RewardExp>(timeAttackRewardEntity.param);
                        break;
                    //ガチャポイント
                    case Codes.RewardTypeCode.GACHA_POINT:
                        // The last GACHA_POINT entry wins if several appear.
                        rewardGachaPoint = JsonConvert.DeserializeObject<RewardGachaPoint>(timeAttackRewardEntity.param);
                        break;
                    //メダル
                    case Codes.RewardTypeCode.MEDAL:
                        // The last MEDAL entry wins if several appear.
                        rewardMedal = JsonConvert.DeserializeObject<RewardMedal>(timeAttackRewardEntity.param);
                        break;
                    //モンスター
                    case Codes.RewardTypeCode.MONSTER:
                        // Unlike the single-value types, each MONSTER entry adds its own element.
                        // For example, three monster entries give a list of three, in server
                        // order.
                        RewardMonster rewardMonster = JsonConvert.DeserializeObject<RewardMonster>(timeAttackRewardEntity.param);
                        // The list is created only on the first monster. When no monsters are
                        // awarded, rewardMonsterList stays null, so readers must check for null
                        // rather than for an empty list.
                        if (rewardMonsterList == null)
                        {
                            rewardMonsterList = new List<RewardMonster>();
                        }
                        rewardMonsterList.Add(rewardMonster);
                        break;
                    //アイテム
                    case Codes.RewardTypeCode.ITEM:
                        // Each ITEM entry adds one element, in the order the entries arrive.
                        RewardItem rewardItem = JsonConvert.DeserializeObject<RewardItem>(timeAttackRewardEntity.param);
                        // Created lazily in the same way, so rewardItemList is null when the band
                        // has no items.
                        if (rewardItemList == null)
                        {
                            rewardItemList = new List<RewardItem>();
                        }
                        rewardItemList.Add(rewardItem);
                        break;
                    //進化素材
                    case Codes.RewardTypeCode.EVOLUTION_GOODS:
                        // Each EVOLUTION_GOODS entry adds one element to its own list.
                        RewardEvolutionGoods rewardEvolutionGoods =
                            JsonConvert.DeserializeObject<RewardEvolutionGoods>(timeAttackRewardEntity.param);
                        // rewardEvolutionGoodsList stays null unless at least one evolution goods
                        // entry is present.
                        if (rewardEvolutionGoodsList == null)
                        {
                            rewardEvolutionGoodsList = new List<RewardEvolutionGoods>();
                        }
                        // Calling OnDeserialized twice on the same packet would add these list
                        // entries again, while the single-value properties would only be
                        // overwritten.
                        rewardEvolutionGoodsList.Add(rewardEvolutionGoods);
                        break;
                }
            }
        }
    }
}
