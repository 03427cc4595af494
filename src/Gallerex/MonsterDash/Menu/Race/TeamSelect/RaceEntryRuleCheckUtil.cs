/*
 * Checks a chosen team, made of a list of player monster unique ids plus an optional helper
 * monster, against a race entry rule. Every violation is collected in a RejectEntryRuleResult
 * rather than stopping at the first one. GetRejectMonsterListEntryRule creates a fresh result in
 * the rejectEntryReseult field. It then runs the per-monster checks, the same-monster checks and
 * the player level and rank checks in turn. CombinationCheck and CheckSameMonster write to and
 * read that field, including its entryRule, so they only work during that call.
 */
using UnityEngine;
using Gallerex.MonsterDash.Packet;
using System.Collections.Generic;
using System.Linq;
using Gallerex.MonsterDash.Common.Exceptions;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Menu.Race.TeamSelect
{
    /// <summary>
    /// レース出場権チェック用クラス
    /// </summary>
    public class RaceEntryRuleCheckUtil
    {
        /// <summary>
        /// エントリ拒否情報
        /// </summary>
        public class RejectEntryRuleResult
        {
            /// <summary>
            /// The rule this result was produced for; CheckSameMonster reads its
            /// sameMonsterRuleCode.
            /// </summary>
            public EntryRulePacket entryRule;
            /// <summary>
            /// エントリ拒否
            /// </summary>
            public bool isReject;
            /// <summary>
            /// 拒否されたメインモンスターのモンスター情報
            /// </summary>
            public List<int> rejectPlayerMonsterList;
            /// <summary>
            /// 拒否されたヘルパーモンスターのモンスター情報
            /// </summary>
            public PlayerMonsterSnapshot helperMonster;
            /// <summary>
            /// プレイヤーレベルが不正
            /// </summary>
            public bool isInvalidPlayerLevel;
            /// <summary>
            /// プレイヤーランクが不正
            /// </summary>
            public bool isInvalidPlayerRank;

            /// <summary>
            /// 拒否リストにモンスター追加
            /// </summary>
            /// <param name="monsterId"></param>
            public void AddRejectPlayerMonster(int monsterId)
            {
                // The list is created lazily, so it stays null when no main monster was rejected.
                // Each id is stored only once even when several rules or pairs reject it. These
                // are master monster ids, not unique ids, so two copies of the same monster give
                // one entry.
                if (rejectPlayerMonsterList == null)
                {
                    rejectPlayerMonsterList = new List<int>();
                }
                if (!rejectPlayerMonsterList.Contains(monsterId))
                {
                    rejectPlayerMonsterList.Add(monsterId);
                }
            }
        }

        /// <summary>
        /// Result of the check in progress; it is replaced at the start of each
        /// GetRejectMonsterListEntryRule call.
        /// </summary>
        private RejectEntryRuleResult rejectEntryReseult;

        /// <summary>
        /// モンスターリストのエントリ拒否情報を取得
        /// </summary>
        /// <param name="muIdList"></param>
        /// <param name="helperMonster"></param>
        /// <param name="entryRule"></param>
        /// <returns></returns>
        public RejectEntryRuleResult GetRejectMonsterListEntryRule(List<long> muIdList, PlayerMonsterSnapshot helperMonster, EntryRulePacket entryRule)
        {
            // 拒否の初期化
            rejectEntryReseult = new RejectEntryRuleResult();
            rejectEntryReseult.entryRule = entryRule;

            var player = PlayerObject.getInstance();
            var masterDataContainer = MasterDataContainer.GetInstance();
            var playerMonsterDictionary = player.PlayerMonsterDictionary;
            var monsterMasterDictionary = masterDataContainer.MonsterMasterDictionary;

            PlayerMonsterPacket playerMonster;
            MonsterMasterPacket monsterMaster;
            // メインモンスター情報を取得
            List<long> monsterIdList = new List<long>(muIdList);
            // The caller's list is copied so that removing the -1 slots does not change it; -1
            // entries take no part in any later check.
            monsterIdList.RemoveAll(muId => muId == -1);
            foreach (long muId in monsterIdList)
            {
                // Each remaining unique id is looked up in the player's monsters and then by
                // monsterId in the master data. The master entry is checked against the rarity,
                // attribute and fixed-monster limits.
                playerMonster = playerMonsterDictionary[muId];
                monsterMaster = monsterMasterDictionary[playerMonster.monsterId];

                if (!CheckMonster(monsterMaster, entryRule))
                {
                    // 出場不可のモンスターを保存
                    rejectEntryReseult.AddRejectPlayerMonster(playerMonster.monsterId);
                    rejectEntryReseult.isReject = true;
                }
            }

            // ヘルパーモンスター情報を取得
            if (helperMonster != null)
            {
                // A rejected helper is stored as its whole snapshot rather than as an id.
                monsterMaster = monsterMasterDictionary[helperMonster.monsterId];

                if (!CheckMonster(monsterMaster, entryRule))
                {
                    rejectEntryReseult.helperMonster = helperMonster;
                    rejectEntryReseult.isReject = true;
                }
            }

            // モンスター上限ルール
            if (entryRule.sameMonsterRuleCode != SameMonsterRuleCode.INVALID)
            {
                // With a same-monster rule active, every pair of main monsters is compared first.
                // The helper is then compared with each main monster, and a clash marks both the
                // helper and that main monster.
                CombinationCheck(monsterIdList);

                if (helperMonster != null)
                {
                    foreach (long muId in monsterIdList)
                    {
                        int monsterId = playerMonsterDictionary[muId].monsterId;
                        if (CheckSameMonster(monsterMasterDictionary[helperMonster.monsterId], monsterMasterDictionary[monsterId]))
                        {
                            rejectEntryReseult.helperMonster = helperMonster;
                            rejectEntryReseult.AddRejectPlayerMonster(monsterId);
                            rejectEntryReseult.isReject = true;
                        }
                    }
                }
            }

            // プレイヤーレベル下限
            if (entryRule.minPlayerLevel != -1 && player.PlayerStatus.level < entryRule.minPlayerLevel)
            {
                // A bound of -1 means no level limit; for example, with min 10 and max -1, level 8
                // is rejected and level 50 passes.
                rejectEntryReseult.isInvalidPlayerLevel = true;
                rejectEntryReseult.isReject = true;
            }
            // プレイヤーレベル上限
            if (entryRule.maxPlayerLevel != -1 && player.PlayerStatus.level > entryRule.maxPlayerLevel)
            {
                rejectEntryReseult.isInvalidPlayerLevel = true;
                rejectEntryReseult.isReject = true;
            }
            // プレイヤーランク下限
            if (entryRule.minPlayerSubRankCode != Codes.PlayerSubRankCode.INVALID
                && player.PlayerStatus.PlayerSubRankCode < entryRule.minPlayerSubRankCode)
            {
                // INVALID means no rank limit; the comparisons rely on the numeric order of
                // PlayerSubRankCode values.
                rejectEntryReseult.isInvalidPlayerRank = true;
                rejectEntryReseult.isReject = true;
            }
            // プレイヤーランク上限
            if (entryRule.maxPlayerSubRankCode != Codes.PlayerSubRankCode.INVALID
                && player.PlayerStatus.PlayerSubRankCode > entryRule.maxPlayerSubRankCode)
            {
                rejectEntryReseult.isInvalidPlayerRank = true;
                rejectEntryReseult.isReject = true;
            }

            return rejectEntryReseult;
        }

        /// <summary>
        /// チームの組み合わせ制限チェック
        /// </summary>
        /// <param name="muidList"></param>
        private void CombinationCheck(List<long> muidList)
        {
            // ループを抜ける条件
            if (muidList.Count <= 1)
            {
                // Zero or one id leaves no pair to compare, which ends the recursion.
                return;
            }

            var player = PlayerObject.getInstance();
            var masterDataContainer = MasterDataContainer.GetInstance();
            var playerMonsterDictionary = player.PlayerMonsterDictionary;
            var monsterMasterDictionary = masterDataContainer.MonsterMasterDictionary;

            long muId = muidList[0];
            int monsterId = playerMonsterDictionary[muId].monsterId;

            // Compares the first id with each later one, then recurses on the tail, so every pair
            // is checked once. For [a, b, c] the pairs are (a,b) and (a,c), then (b,c). Both
            // monster ids of a matching pair are added to the reject list.
            for (int i = 1; i < muidList.Count; i++)
            {
                var compareMonsterId = playerMonsterDictionary[muidList[i]].monsterId;
                if (CheckSameMonster(monsterMasterDictionary[monsterId], monsterMasterDictionary[compareMonsterId]))
                {
                    rejectEntryReseult.AddRejectPlayerMonster(monsterId);
                    rejectEntryReseult.AddRejectPlayerMonster(compareMonsterId);
                    rejectEntryReseult.isReject = true;
                }
            }

            // GetRange copies the tail, so each recursion level allocates a new list one element
            // shorter.
            CombinationCheck(muidList.GetRange(1, muidList.Count - 1));
        }

        private bool CheckSameMonster(MonsterMasterPacket targetMonsterMaster, MonsterMasterPacket compareMonsterMaster)
        {
            // モンスターIDの比較
            if (targetMonsterMaster.monsterId == compareMonsterMaster.monsterId)
            {
                // Identical master ids always count as the same monster, whatever the rule code.
                return true;
            }

            // 進化系統Idの比較
            if (rejectEntryReseult.entryRule.sameMonsterRuleCode == SameMonsterRuleCode.NOT_SAME_EVOLUTION_LINE
                && targetMonsterMaster.evolutionLineId != -1
                && targetMonsterMaster.evolutionLineId == compareMonsterMaster.evolutionLineId)
            {
                // Different monsters also clash under NOT_SAME_EVOLUTION_LINE when they share an
                // evolution line id other than -1; two monsters that both have -1 never match
                // here.
                return true;
            }

            return false;
        }

        private bool CheckMonster(MonsterMasterPacket monsterMaster, EntryRulePacket entryRule)
        {
            // レアリティ下限
            if (entryRule.minRareCode != Codes.RareCode.INVALID && monsterMaster.rareCode < entryRule.minRareCode)
            {
                // INVALID on a rarity bound disables that bound; the comparisons use the order of
                // RareCode values.
                return false;
            }

            // レアリティ上限
            if (entryRule.maxRareCode != Codes.RareCode.INVALID && monsterMaster.rareCode > entryRule.maxRareCode)
            {
                return false;
            }

            // 属性制限
            if (entryRule.attributeTypeCodeList != null
                && entryRule.attributeTypeCodeList.Count > 0
                && !entryRule.attributeTypeCodeList.Contains(monsterMaster.attributeTypeCode))
            {
                // A null or empty attribute list or monster id list places no restriction;
                // otherwise the monster must appear in it.
                return false;
            }

            // 固定モンスター制限
            if (entryRule.monsterIdList != null
                && entryRule.monsterIdList.Count > 0
                && !entryRule.monsterIdList.Contains(monsterMaster.monsterId))
            {
                return false;
            }

            return true;
        }

    }

}
