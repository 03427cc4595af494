/*
 * Combines every effect acting on one monster into multipliers and counters that other race code
 * reads. Passive skills come from the monster and leader skills from its player. Action skills and
 * checkpoint items are pushed in through AddActionSkill and AddCheckPointItem. Each getter
 * re-walks these lists on every read, and most start from a neutral 1 or 0. Update must be fed the
 * elapsed seconds to count down the switch and skill blocks and to drop expired skills and items.
 * An applied passive-disabling action skill silences every passive, and that includes the passive
 * guards against blocks and attribute-match loss.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// モンスターに掛かっているスキル(リーダー・パッシブ・アクション)とチェックポイントアイテムの効果
    /// </summary>
    public class SkillEffect
    {
        /// <summary>
        /// Owner whose passive skills, player and attribute feed the getters.
        /// </summary>
        private Monster monster;

        /// <summary>
        /// Checkpoint items now in effect; only Update and RemoveAllCheckPointItem take items out.
        /// </summary>
        private List<CheckPointItem> appliedCheckPointItems = new List<CheckPointItem>();

        /// <summary>
        /// 掛かっているアクションスキル
        /// </summary>
        public List<ActionSkill> AppliedActionSkills { get; private set; }

        /// <summary>
        /// 交代できない残り時間(秒)
        /// </summary>
        public float SwitchBlockedCount { get; private set; }

        /// <summary>
        /// スキルを使えない残り時間(秒)
        /// </summary>
        public float SkillBlockedCount { get; private set; }

        /// <summary>
        /// The counters never drop below zero because Update clamps them, so this turns false once
        /// a block has fully run out.
        /// </summary>
        public bool IsSwitchBlocked { get { return SwitchBlockedCount > 0f; } }

        public bool IsSkillBlocked { get { return SkillBlockedCount > 0f; } }

        /// <summary>
        /// スターアイテムの効果中か
        /// </summary>
        public bool IsStar
        {
            // True while any applied checkpoint item has the STAR effect type; Guard checks this
            // before spending a shield.
            get { return appliedCheckPointItems.Exists(i => i.Packet.checkPointItemEffectTypeCode == CheckPointItemEffectTypeCode.STAR); }
        }

        /// <summary>
        /// 待機中のスタミナ回復の倍率
        /// </summary>
        public float StaminaRecovery
        {
            get
            {
                float rate = 1f;
                // Multiplies all matching passive and leader rates. With none the result stays 1;
                // a passive 1.2 with a leader 1.5 gives 1.8.
                foreach (PassiveSkillMasterPacket p in Passives(PassiveSkillEffectTypeCode.STAMINA_RECOVERY)) rate *= p.staminaRecoverRate;
                foreach (LeaderSkillMasterPacket l in Leaders(LeaderSkillEffectTypeCode.STAMINA_RECOVERY_UP)) rate *= l.staminaRecoveryUpRate;
                return rate;
            }
        }

        /// <summary>
        /// スタート演出でのスタミナ回復の倍率
        /// </summary>
        public float RecoveryUp
        {
            get
            {
                float rate = 1f;
                foreach (LeaderSkillMasterPacket l in Leaders(LeaderSkillEffectTypeCode.RECOVERY_UP)) rate *= l.recoveryUpRate;
                return rate;
            }
        }

        /// <summary>
        /// スキルのクールタイム短縮(%)
        /// </summary>
        public float SkillRecovery
        {
            get
            {
                // Passives add their value as a percent directly, while a leader rate is first
                // turned into a percent: passive 5 plus leader 1.2 gives 5 + (1.2 - 1) * 100 = 25.
                float percent = 0f;
                foreach (PassiveSkillMasterPacket p in Passives(PassiveSkillEffectTypeCode.SKILL_GAUGE_RECOVERY)) percent += p.skillGaugeRecovery;
                foreach (LeaderSkillMasterPacket l in Leaders(LeaderSkillEffectTypeCode.SKILL_GAUGE_RECOVERY_UP)) percent += (l.skillGaugeRecoveryUpRate - 1f) * 100f;
                return percent;
            }
        }

        /// <summary>
        /// スタートダッシュ成功範囲の倍率
        /// </summary>
        public float StartDashRangeUpRate
        {
            get
            {
                float rate = 1f;
                // The range rate here and the effect rate in the next getter read the same
                // START_DASH_UP passives, but each reads a different field.
                foreach (PassiveSkillMasterPacket p in Passives(PassiveSkillEffectTypeCode.START_DASH_UP)) rate *= p.startDashEffectRangeUpRate;
                return rate;
            }
        }

        /// <summary>
        /// スタートダッシュ効果の倍率
        /// </summary>
        public float StartDashEffectUpRate
        {
            get
            {
                float rate = 1f;
                foreach (PassiveSkillMasterPacket p in Passives(PassiveSkillEffectTypeCode.START_DASH_UP)) rate *= p.startDashEffectUpRate;
                return rate;
            }
        }

        /// <summary>
        /// ナイスタッチ効果の倍率
        /// </summary>
        public float NiceTouchEffectUpRate
        {
            get
            {
                float rate = 1f;
                // The range rate below reads the same BATON_SUCCESS leaders through a different
                // field, so one leader skill can affect both.
                foreach (LeaderSkillMasterPacket l in Leaders(LeaderSkillEffectTypeCode.BATON_SUCCESS)) rate *= l.niceTouchEffectUpRate;
                return rate;
            }
        }

        /// <summary>
        /// ナイスタッチ成功範囲の倍率
        /// </summary>
        public float NiceTouchRangeUpRate
        {
            get
            {
                float rate = 1f;
                foreach (LeaderSkillMasterPacket l in Leaders(LeaderSkillEffectTypeCode.BATON_SUCCESS)) rate *= l.niceTouchSuccessRangeUpRate;
                return rate;
            }
        }

        /// <summary>
        /// 根性(ゴール同着の優劣)
        /// </summary>
        public float Guts
        {
            get
            {
                // Passive bonuses are added before leader rates multiply, so order matters: base
                // 10, passive +5 and leader 1.2 give (10 + 5) * 1.2 = 18, not 17.
                float guts = RaceManager.Instance.RaceDesign.baseGuts;
                foreach (PassiveSkillMasterPacket p in Passives(PassiveSkillEffectTypeCode.GUTS_UP)) guts += p.gutsUp;
                foreach (LeaderSkillMasterPacket l in Leaders(LeaderSkillEffectTypeCode.GUTS_UP)) guts *= l.gutsUpRate;
                return guts;
            }
        }

        /// <summary>
        /// 発動するアクションスキルの効果の倍率
        /// </summary>
        public float SkillEffectUpRate
        {
            get
            {
                float rate = 1f;
                // The effect rate and the time rate read the same SKILL_EFFECT_UP leaders, so one
                // leader skill can raise both.
                foreach (LeaderSkillMasterPacket l in Leaders(LeaderSkillEffectTypeCode.SKILL_EFFECT_UP)) rate *= l.skillEffectUpBonusRate;
                return rate;
            }
        }

        /// <summary>
        /// 発動するアクションスキルの効果時間の倍率
        /// </summary>
        public float SkillEffectTimeRate
        {
            get
            {
                float rate = 1f;
                foreach (LeaderSkillMasterPacket l in Leaders(LeaderSkillEffectTypeCode.SKILL_EFFECT_UP)) rate *= l.skillEffectTimeBonusRate;
                return rate;
            }
        }

        /// <summary>
        /// 速度の倍率
        /// </summary>
        public float SpeedRate
        {
            get
            {
                float rate = 1f;
                foreach (PassiveSkillMasterPacket p in Passives(PassiveSkillEffectTypeCode.SPEED_UP)) rate *= p.speedUpRate;
                foreach (LeaderSkillMasterPacket l in Leaders(LeaderSkillEffectTypeCode.SPEED_UP)) rate *= l.speedUpRate;
                // Each action skill adds a factor from ActionSkillSpeedRate based on the owner's
                // current rank; a freeze factor of 0 makes the whole product 0.
                foreach (ActionSkill s in AppliedActionSkills) rate *= ActionSkillSpeedRate(s, monster.Player.Rank);
                foreach (CheckPointItem item in appliedCheckPointItems)
                {
                    // Only positive item rates count, so an item with a speedUpRate of 0 leaves
                    // the speed unchanged rather than stopping the monster.
                    if (item.Packet.speedUpRate > 0f)
                    {
                        rate *= item.Packet.speedUpRate;
                    }
                }
                return rate;
            }
        }

        /// <summary>
        /// スタミナ消費の倍率
        /// </summary>
        public float StaminaCostRate
        {
            get
            {
                float rate = 1f;
                foreach (PassiveSkillMasterPacket p in Passives(PassiveSkillEffectTypeCode.STAMINA_COST_DOWN)) rate *= p.staminaCostDownRate;
                foreach (LeaderSkillMasterPacket l in Leaders(LeaderSkillEffectTypeCode.STAMINA_COST_DOWN)) rate *= l.staminaCostDownRate;
                foreach (ActionSkill s in AppliedActionSkills)
                {
                    switch (s.Packet.actionSkillEffectTypeCode)
                    {
                        case ActionSkillEffectTypeCode.STAMINA_COUSUME_INCREASE:
                            rate *= s.Packet.staminaConsumeIncreaseRate;
                            break;
                        // Setting 0 holds whatever the list order is, because any factor
                        // multiplied in afterwards keeps the product at 0.
                        case ActionSkillEffectTypeCode.STAMINA_COUSUME_ZERO:
                        case ActionSkillEffectTypeCode.SPEED_UP_AND_STAMINA_COUSUME_ZERO:
                            rate = 0f;
                            break;
                    }
                }
                return rate;
            }
        }

        /// <summary>
        /// 属性相性の増減(段階)
        /// </summary>
        public int AttributeMatchShift
        {
            get
            {
                int shift = 0;
                foreach (LeaderSkillMasterPacket l in Leaders(LeaderSkillEffectTypeCode.ATTRIBUTE_MATCH_UP)) shift += l.attributeMatchUp;
                foreach (ActionSkill s in AppliedActionSkills)
                {
                    if (s.Packet.actionSkillEffectTypeCode == ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_UP)
                    {
                        shift += s.Packet.attributeMatchUp;
                    }
                    else if (s.Packet.actionSkillEffectTypeCode == ActionSkillEffectTypeCode.ATTRIBUTE_MATCH_DOWN && !HasPassive(PassiveSkillEffectTypeCode.ANTI_ATTRIBUTE_MATCH_DOWN))
                    {
                        // The down shift is skipped while an ANTI_ATTRIBUTE_MATCH_DOWN passive is
                        // active. For example, leader +1, an up skill +1 and a down skill 2 give
                        // 0, or 2 with that passive.
                        shift -= s.Packet.attributeMatchDown;
                    }
                }
                return shift;
            }
        }

        public SkillEffect(Monster monster)
        {
            this.monster = monster;
            // The checkpoint item list is set up at its field, so both lists exist from
            // construction and the getters never meet a null list.
            AppliedActionSkills = new List<ActionSkill>();
        }

        /// <summary>
        /// 効果時間を進める
        /// </summary>
        public void Update(float t)
        {
            // Clamping at zero means a large time step cannot leave a negative remainder.
            SwitchBlockedCount = Mathf.Max(0f, SwitchBlockedCount - t);
            SkillBlockedCount = Mathf.Max(0f, SkillBlockedCount - t);

            // Walking backwards keeps RemoveAt from shifting entries not yet visited, so no skill
            // is skipped during the same update.
            for (int i = AppliedActionSkills.Count - 1; i >= 0; i--)
            {
                AppliedActionSkills[i].Update(t);
                if (AppliedActionSkills[i].IsExpire)
                {
                    AppliedActionSkills.RemoveAt(i);
                }
            }
            for (int i = appliedCheckPointItems.Count - 1; i >= 0; i--)
            {
                appliedCheckPointItems[i].Update(t);
                if (appliedCheckPointItems[i].IsExpire)
                {
                    appliedCheckPointItems.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// アクションスキルを掛ける(交代・スキル封じ、解除)
        /// </summary>
        public void AddActionSkill(ActionSkill skill)
        {
            // Block types only lengthen the counters, through BlockSwitch and BlockSkill. DISPEL
            // and ALL_FREE clear every applied skill and both counters before the new skill is
            // considered.
            switch (skill.Packet.actionSkillEffectTypeCode)
            {
                case ActionSkillEffectTypeCode.SWITCH_BLOCK:
                case ActionSkillEffectTypeCode.FREEZE_AND_SWITCH_BLOCK:
                    BlockSwitch(skill.LifeTime);
                    break;
                case ActionSkillEffectTypeCode.SKILL_BLOCK:
                    BlockSkill(skill.LifeTime);
                    break;
                case ActionSkillEffectTypeCode.SKILL_AND_SWITCH_BLOCK:
                case ActionSkillEffectTypeCode.SPEED_DOWN_AND_SKILL_SWITCH_BLOCK:
                    BlockSwitch(skill.LifeTime);
                    BlockSkill(skill.LifeTime);
                    break;
                case ActionSkillEffectTypeCode.DISPEL:
                case ActionSkillEffectTypeCode.ALL_FREE:
                    RemoveAllActionSkill();
                    break;
            }

            // A skill with no duration acts only through the switch above. A dispel with a
            // positive LifeTime is kept, because the clearing happened before this add.
            if (skill.LifeTime > 0f)
            {
                AppliedActionSkills.Add(skill);
            }
        }

        public void AddCheckPointItem(CheckPointItem item)
        {
            // Items are appended without a duplicate check, so two items of the same type both
            // apply and their speed rates multiply together.
            appliedCheckPointItems.Add(item);
        }

        /// <summary>
        /// 妨害をスターかシールドで防ぐ。防いだらtrue
        /// </summary>
        public bool Guard()
        {
            // A star protects without spending any shield charge.
            if (IsStar)
            {
                return true;
            }
            // Find returns the first match in list order, so the earliest added shield that still
            // has charges is spent first.
            ActionSkill shield = AppliedActionSkills.Find(s => s.ShieldCount > 0 &&
                (s.Packet.actionSkillEffectTypeCode == ActionSkillEffectTypeCode.SHIELD || s.Packet.actionSkillEffectTypeCode == ActionSkillEffectTypeCode.SPEED_UP_AND_SHIELD));
            if (shield == null)
            {
                return false;
            }
            shield.ShieldCount--;
            // At zero charges the shield's object is detached, but the skill stays applied until
            // it expires, so a SPEED_UP_AND_SHIELD skill keeps its speed factor.
            if (shield.ShieldCount <= 0)
            {
                shield.DetachObj();
            }
            return true;
        }

        public void RemoveAllActionSkill()
        {
            AppliedActionSkills.ForEach(s => s.DetachObj());
            AppliedActionSkills.Clear();
            // Resetting the counters lifts the blocks at once. Removing any passive-disabling
            // skill lets passives count again on the next read.
            SwitchBlockedCount = 0f;
            SkillBlockedCount = 0f;
        }

        public void RemoveAllCheckPointItem()
        {
            // Objects are detached while the list still holds them. Clearing also ends any star
            // effect, since IsStar reads this list.
            appliedCheckPointItems.ForEach(i => i.DetachObj());
            appliedCheckPointItems.Clear();
        }

        /// <summary>
        /// 順位(0が1位)ごとの値
        /// </summary>
        public static float RateByRank(int rank, float first, float second, float third, float fourth)
        {
            switch (rank)
            {
                // Any rank other than 0, 1 or 2, negative ones included, falls to fourth: rank 5
                // returns fourth.
                case 0: return first;
                case 1: return second;
                case 2: return third;
                default: return fourth;
            }
        }

        private static float ActionSkillSpeedRate(ActionSkill s, int rank)
        {
            ActionSkillMasterPacket p = s.Packet;
            // Returns a speed factor; any effect type not listed yields 1 and leaves the product
            // unchanged.
            switch (p.actionSkillEffectTypeCode)
            {
                case ActionSkillEffectTypeCode.SPEED_UP:
                case ActionSkillEffectTypeCode.KEEP_SPEED_UP:
                case ActionSkillEffectTypeCode.SPEED_UP_AND_SHIELD:
                case ActionSkillEffectTypeCode.SPEED_UP_AND_POWER_UP:
                case ActionSkillEffectTypeCode.SPEED_UP_AND_ANTI_STAMINA_DOWN:
                case ActionSkillEffectTypeCode.SPEED_UP_AND_STAMINA_COUSUME_ZERO:
                    return p.speedUpRate;
                case ActionSkillEffectTypeCode.RANK_UP_SPEED_UP:
                    // Applies only when the skill reports it for the given rank; otherwise the
                    // factor is a neutral 1.
                    return s.GetUseRankUpSpeedUp(rank) ? p.speedUpRate : 1f;
                case ActionSkillEffectTypeCode.RANDOM_SPEED_UP:
                    // Stays neutral until a random parameter has been set on the skill.
                    return s.randomSkillParameter != null ? s.randomSkillParameter.speedUpRate : 1f;
                case ActionSkillEffectTypeCode.ROCKET:
                    // A rocket counts only while its boost rate is positive.
                    return s.RocketBoostSpeedUpRate > 0f ? s.RocketBoostSpeedUpRate : 1f;
                case ActionSkillEffectTypeCode.SPEED_DOWN:
                case ActionSkillEffectTypeCode.SPEED_DOWN_AND_SKILL_SWITCH_BLOCK:
                    return p.speedDownRate;
                case ActionSkillEffectTypeCode.FREEZE_AND_SWITCH_BLOCK:
                    // A freeze gives 0, so SpeedRate becomes 0 whatever other factors apply.
                    return 0f;
                case ActionSkillEffectTypeCode.RANK_SPEED_UP:
                    // Rank 0 is first place, so rank 2 takes speedUpRate3rd.
                    return RateByRank(rank, p.speedUpRate1st, p.speedUpRate2nd, p.speedUpRate3rd, p.speedUpRate4th);
                case ActionSkillEffectTypeCode.RANK_SPEED_DOWN:
                    return RateByRank(rank, p.speedDownRate1st, p.speedDownRate2nd, p.speedDownRate3rd, p.speedDownRate4th);
            }
            return 1f;
        }

        private void BlockSwitch(float time)
        {
            // An ANTI_NOT_SWITCH passive ignores the block, but not while an applied action skill
            // has disabled passives.
            if (!HasPassive(PassiveSkillEffectTypeCode.ANTI_NOT_SWITCH))
            {
                // Max keeps the longer block: an existing 3 seconds stays 3 when a new 2-second
                // block arrives.
                SwitchBlockedCount = Mathf.Max(SwitchBlockedCount, time);
            }
        }

        private void BlockSkill(float time)
        {
            if (!HasPassive(PassiveSkillEffectTypeCode.ANTI_NOT_USE_SKILL))
            {
                // Same rule as BlockSwitch, guarded by ANTI_NOT_USE_SKILL.
                SkillBlockedCount = Mathf.Max(SkillBlockedCount, time);
            }
        }

        private bool HasPassive(PassiveSkillEffectTypeCode code)
        {
            // Returns on the first yielded packet, so the lazy iterator stops without scanning the
            // rest.
            foreach (PassiveSkillMasterPacket p in Passives(code))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 効いているパッシブスキル(パッシブ封じ中は無し)
        /// </summary>
        private IEnumerable<PassiveSkillMasterPacket> Passives(PassiveSkillEffectTypeCode code)
        {
            // Because this is a lazy iterator, the check runs when enumeration starts, not when
            // Passives is called. While passives are disabled, every passive-based getter falls
            // back to its starting value.
            if (monster.PassiveSkills == null || AppliedActionSkills.Exists(s => s.Packet.actionSkillEffectTypeCode == ActionSkillEffectTypeCode.DISABLE_PASSIVE_SKILL))
            {
                yield break;
            }
            foreach (PassiveSkill skill in monster.PassiveSkills)
            {
                if (skill.Packet.passiveSkillEffectTypeCode == code)
                {
                    yield return skill.Packet;
                }
            }
        }

        /// <summary>
        /// このモンスターに効いているリーダースキル
        /// </summary>
        private IEnumerable<LeaderSkillMasterPacket> Leaders(LeaderSkillEffectTypeCode code)
        {
            // With no player there are no leader skills, so leader-based factors stay neutral.
            if (monster.Player == null)
            {
                yield break;
            }
            foreach (LeaderSkill skill in monster.Player.appliedLeaderSkills)
            {
                // A skill aimed at SAME_ATTRIBUTE applies only if it matches this monster's
                // attribute; every other target type applies regardless of attribute.
                if (skill.Packet.leaderSkillEffectTypeCode == code &&
                    (skill.Packet.leaderSkillEffectTargetCode != LeaderSkillEffectTargetCode.SAME_ATTRIBUTE || skill.isSameAttribute(monster.MonsterMasterPacket.attributeTypeCode)))
                {
                    yield return skill.Packet;
                }
            }
        }
    }
}
