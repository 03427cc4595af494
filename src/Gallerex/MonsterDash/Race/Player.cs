/*
 * Simulates one racing team. Load takes the id, lane and group from a RaceTeamPacket. UpdateProc,
 * given a frame's elapsed time, dispatches on Status to walk the active monster to the start line,
 * run it, brake it during a switch, or let it coast after the goal. Running derives a target speed
 * from stats, ground, skills and design values, drains stamina, and asks for a forced switch when
 * stamina runs out. A switch passes through Breaking, and then FinishSwitch swaps in
 * nextRunnerIndex with a scaled speed. Skills and checkpoint items are applied when the caster's
 * Player calls the private Receive methods on each target.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// レースに参加するプレイヤー(モンスターのチーム)
    /// 走者を交代しながら、毎フレーム走者の速度・スタミナ・位置を計算する
    /// </summary>
    public class Player : MonoBehaviour
    {
        /// <summary>
        /// These names are passed to Monster.SetAnimation. idle is used while waiting or finished,
        /// and run2 replaces run1 while the runner is low on stamina.
        /// </summary>
        public const string RUNNER_ANIMATION_IDLE = "idle";
        public const string RUNNER_ANIMATION_RUN1 = "run1";
        public const string RUNNER_ANIMATION_RUN2 = "run2";
        public const string RUNNER_ANIMATION_WIN = "win";

        /// <summary>スタートラインまで移動する時間(秒)</summary>
        private const float MOVE_START_LINE_TIME = 1.5f;
        /// <summary>交代のためにブレーキを掛ける時間(秒)</summary>
        private const float BREAKING_TIME = 0.5f;
        /// <summary>ゴール後に走り抜ける時間(秒)</summary>
        private const float RUNNING_FINISH_TIME = 1.0f;
        /// <summary>走者が1秒に消費するスタミナ(地形・スキルの倍率が掛かる)</summary>
        private const float STAMINA_COST_PER_SECOND = 5.0f;
        /// <summary>強制交代の要求を出し直すまでの時間(秒)</summary>
        private const float FORCED_SWITCH_RETRY_TIME = 1.0f;

        /// <summary>
        /// UpdateProc has per-frame work only for MoveStartLine, Running, Breaking and
        /// RunningFinish. Staying, Countdown and Finished change only through an outside SetStatus
        /// call. Countdown is entered by UpdateMoveStartLine and Finished by UpdateRunningFinish.
        /// </summary>
        public enum PlayerStatus
        {
            Staying,
            Running,
            MoveStartLine,
            Countdown,
            Breaking,
            RunningFinish,
            Finished,
        }

        /// <summary>
        /// GetRank matches this shape and is handed to each received skill as delGetRank, so the
        /// skill can read this player's Rank later.
        /// </summary>
        public delegate int DelegateGetRank();

        //----- Fields

        /// <summary>適用中のリーダースキル</summary>
        public List<LeaderSkill> appliedLeaderSkills = new List<LeaderSkill>();
        /// <summary>AIが交代してよいか</summary>
        public bool aiSwitchable;
        public bool isPickedFirstRunner;
        public bool isRaceResultEnd;
        public bool isRankDefined;
        /// <summary>交代完了の通知先</summary>
        public RaceManager.DelegateChangeRunnerFinish delobj;

        /// <summary>
        /// Holds the widened copies of the course's nice-touch ranges built by
        /// UpdateNiceTouchPosition. Until that runs the list is empty, and JudgeNiceTouch returns
        /// Failure.
        /// </summary>
        private List<NiceTouchPosition> niceTouchPositionList = new List<NiceTouchPosition>();
        /// <summary>
        /// Seconds since the last status change. SetStatus resets it and UpdateProc adds each
        /// frame's time; Breaking and RunningFinish compare it against their durations.
        /// </summary>
        private float statusTime;
        /// <summary>
        /// Fixed speed chosen on entering MoveStartLine so the start line is reached in
        /// MOVE_START_LINE_TIME seconds.
        /// </summary>
        private float moveStartLineSpeed;
        /// <summary>
        /// The runner picked by SwitchRunner, swapped in by FinishSwitch when braking ends.
        /// </summary>
        private int nextRunnerIndex;
        /// <summary>
        /// Seconds left before IsSwitchable allows another switch. FinishSwitch sets it and
        /// UpdateMonsters counts it down.
        /// </summary>
        private float switchCoolDownTime;
        /// <summary>
        /// While above zero, RequestForcedSwitch sends nothing. SwitchRunner and
        /// SwitchRunnerImmediately clear it early.
        /// </summary>
        private float forcedSwitchWaitTime;
        /// <summary>
        /// Records whether the low-stamina effect is shown, so SetLowStaminaEffect creates or
        /// destroys the effect only when the state changes.
        /// </summary>
        private bool isLowStaminaEffect;
        private GameObject lowStaminaEffect;
        /// <summary>
        /// Stops PlayPhotoFinishEffect from attaching a second effect until StopPhotoFinishEffect
        /// clears it.
        /// </summary>
        private bool isPhotoFinishEffect;
        private GameObject photoFinishEffect;

        //----- Properties

        public int PlayerId { get; private set; }
        public RaceTeamPacket RaceTeamPacket { get; private set; }
        public RaceGroupCode RaceGroupCode { get; private set; }
        public int Lane { get; private set; }
        /// <summary>
        /// Order matters. Index 0 is Leader, and runnerIndex, nextRunnerIndex and switch packets
        /// all index into this list.
        /// </summary>
        public List<Monster> Monsters { get; set; }
        public int runnerIndex { get; private set; }
        /// <summary>
        /// Reads Monsters at runnerIndex on every access, so it changes as soon as SetRunner runs.
        /// Methods that need the old runner copy it first.
        /// </summary>
        public Monster Runner { get { return Monsters[runnerIndex]; } }
        public Monster Leader { get { return Monsters[0]; } }
        /// <summary>
        /// Load starts it equal to Lane. Skill use checks and rank-based skill effects read it.
        /// </summary>
        public int Rank { get; set; }
        public RaceResultCode RaceResult { get; set; }
        public float GoalTimeRecord { get; set; }
        public PlayerStatus Status { get; private set; }
        public bool IsNPC { get; set; }
        public bool IsPlayer { get; set; }
        /// <summary>強制交代中か</summary>
        public bool IsForced { get; private set; }
        /// <summary>
        /// SwitchRunner increments it for each accepted switch, forced or not.
        /// SwitchRunnerImmediately does not.
        /// </summary>
        public int SwitchCount { get; set; }
        /// <summary>チェックポイントで拾った報酬箱</summary>
        public List<int> DropRewardBoxIdList { get; set; }

        /// <summary>
        /// 走った位置(X座標)
        /// </summary>
        public float RunningPosition
        {
            // Progress along the course is the X coordinate of this object.
            get { return transform.position.x; }
            set
            {
                // Because transform.position returns a Vector3 value, it has to be copied, changed
                // and assigned back. Y and Z stay as they were.
                Vector3 pos = transform.position;
                pos.x = value;
                transform.position = pos;
            }
        }

        public bool IsGoal
        {
            // True from the moment the goal is crossed, through the coasting phase and afterwards.
            get { return Status == PlayerStatus.RunningFinish || Status == PlayerStatus.Finished; }
        }

        public bool IsSwitchable
        {
            // All four conditions must hold: running but not braking, the switch cooldown has
            // ended, there is a second monster, and no skill effect blocks switching.
            get { return Status == PlayerStatus.Running && switchCoolDownTime <= 0f && Monsters.Count > 1 && !Runner.skillEffect.IsSwitchBlocked; }
        }

        public bool IsSkillExcutable
        {
            get
            {
                Monster runner = Runner;
                // The skill must also pass GetUseRankUpSpeedUp for the current Rank. A false
                // result there blocks use.
                return Status == PlayerStatus.Running && runner.ActionSkill.IsCoolDownFinished && !runner.skillEffect.IsSkillBlocked
                    && runner.ActionSkill.GetUseRankUpSpeedUp(Rank);
            }
        }

        public bool IsSkillTargetable
        {
            // A runner in the middle of a switch can still be hit by skills. A runner at the start
            // line or past the goal cannot.
            get { return Status == PlayerStatus.Running || Status == PlayerStatus.Breaking; }
        }

        private RaceDesignPacket RaceDesign
        {
            // Read from RaceManager.Instance on each access, so tuning values are never cached
            // here.
            get { return RaceManager.Instance.RaceDesign; }
        }

        //----- Methods

        public void Load(RaceTeamPacket raceTeamPacket)
        {
            RaceTeamPacket = raceTeamPacket;
            PlayerId = raceTeamPacket.playerId;
            Lane = (int)raceTeamPacket.courseLaneCode;
            RaceGroupCode = raceTeamPacket.raceGroupCode;
            // Rank and RaceResult start from the lane. Lane 0 gives Rank 0 and result code 1; lane
            // 2 gives Rank 2 and code 3.
            Rank = Lane;
            RaceResult = (RaceResultCode)(Lane + 1);
            // A new list replaces any earlier one.
            DropRewardBoxIdList = new List<int>();
            Status = PlayerStatus.Staying;
        }

        public void SetStatus(PlayerStatus status)
        {
            // Setting the current status again does nothing, so statusTime is not reset and the
            // entry actions below do not repeat.
            if (Status == status)
            {
                return;
            }
            PlayerStatus old = Status;
            Status = status;
            statusTime = 0f;

            switch (status)
            {
                case PlayerStatus.MoveStartLine:
                    // When coming back from Countdown, the earlier moveStartLineSpeed is kept
                    // instead of being recomputed from the current distance.
                    if (old != PlayerStatus.Countdown)
                    {
                        float startX = RaceManager.Instance.Course.GetStartInstance().transform.position.x;
                        // Speed is distance divided by 1.5 seconds. For example, 30 units from the
                        // start line gives 20 units per second.
                        moveStartLineSpeed = Mathf.Abs(startX - RunningPosition) / MOVE_START_LINE_TIME;
                    }
                    Runner.SetAnimation(RUNNER_ANIMATION_RUN1);
                    break;
                case PlayerStatus.Countdown:
                case PlayerStatus.Finished:
                    Runner.SetAnimation(RUNNER_ANIMATION_IDLE);
                    break;
                case PlayerStatus.RunningFinish:
                    // Crossing the goal removes the low-stamina effect, because UpdateRunning no
                    // longer runs to keep it in step.
                    SetLowStaminaEffect(false);
                    break;
            }
        }

        /// <summary>
        /// 各モンスターの表示位置を合わせる
        /// </summary>
        public void InitializePivot()
        {
            Monsters.ForEach(m => m.InitializePivot());
        }

        /// <summary>
        /// 走者を決めて、走者だけを表示する
        /// </summary>
        public void SetRunner(int index)
        {
            runnerIndex = index;
            for (int i = 0; i < Monsters.Count; i++)
            {
                // Only the runner's GameObject stays active, so the benched monsters are hidden.
                // UpdateMonsters still updates them through direct calls.
                Monsters[i].gameObject.SetActive(i == index);
            }
        }

        /// <summary>
        /// 演出なしですぐに走者を替える
        /// </summary>
        /// <param name="index">新しい走者</param>
        /// <param name="isRunning">走行中(今の走者の速度を引き継ぐ)</param>
        public void SwitchRunnerImmediately(int index, bool isRunning)
        {
            // Captured before SetRunner, because Runner then points at the new monster.
            Monster prev = Runner;
            SetRunner(index);
            if (isRunning)
            {
                // The new runner takes over the old runner's raw and effective speed with no loss.
                // FinishSwitch instead scales the speed by switchRunningFactor.
                Runner.RawSpeed = prev.RawSpeed;
                Runner.Speed = prev.Speed;
                // When index is already the runner, prev and Runner are the same monster and it
                // must not be reset.
                if (prev != Runner)
                {
                    prev.ResetRunningParam();
                }
                // Cancels a switch that was braking. Running never calls FinishSwitch, so the
                // pending nextRunnerIndex is not used.
                if (Status == PlayerStatus.Breaking)
                {
                    SetStatus(PlayerStatus.Running);
                }
                Runner.SetAnimation(RUNNER_ANIMATION_RUN1);
            }
            else
            {
                // Outside running, every monster, the switch cooldown and the low-stamina effect
                // are reset.
                Monsters.ForEach(m => m.ResetRunningParam());
                Runner.SetAnimation(RUNNER_ANIMATION_IDLE);
                switchCoolDownTime = 0f;
                SetLowStaminaEffect(false);
            }
            // Clears any retry wait so a forced-switch request can be sent at once.
            forcedSwitchWaitTime = 0f;
            NotifyChangeRunner();
        }

        /// <summary>
        /// 走行中の交代を始める。ブレーキの後で新しい走者に替わる
        /// </summary>
        public void SwitchRunner(int index, bool isForced)
        {
            // The request is ignored unless the team is running and the target is a different,
            // in-range monster.
            if (Status != PlayerStatus.Running || index == runnerIndex || index < 0 || index >= Monsters.Count)
            {
                return;
            }
            // IsForced stays set until the next SwitchRunner call. In FinishSwitch it decides
            // whether a nice-touch packet is sent.
            IsForced = isForced;
            nextRunnerIndex = index;
            forcedSwitchWaitTime = 0f;
            SwitchCount++;
            // The actual swap happens BREAKING_TIME seconds later, in UpdateBreaking.
            SetStatus(PlayerStatus.Breaking);

            AttachEffect(isForced ? RaceConstants.EFFECT_ID_FORCED_SWITCH_RUNNER : RaceConstants.EFFECT_ID_SWITCH_RUNNER);
            // Only the local player's UI reacts to a forced switch.
            if (IsPlayer && isForced)
            {
                RaceManager.Instance.RaceUI.OnForceChangeRunner(index);
            }
        }

        /// <summary>
        /// 毎フレームの更新
        /// </summary>
        public void UpdateProc(float t)
        {
            // statusTime advances before dispatch, so each state's duration check includes this
            // frame.
            statusTime += t;
            switch (Status)
            {
                case PlayerStatus.MoveStartLine:
                    UpdateMoveStartLine(t);
                    break;
                case PlayerStatus.Running:
                    UpdateRunning(t);
                    break;
                case PlayerStatus.Breaking:
                    UpdateBreaking(t);
                    break;
                case PlayerStatus.RunningFinish:
                    UpdateRunningFinish(t);
                    break;
            }
        }

        /// <summary>
        /// AIの交代先を決める
        /// </summary>
        /// <returns>走らせるモンスター(交代しない時は今の走者)</returns>
        /// <param name="course">コース</param>
        /// <param name="isFirst">最初の走者選び</param>
        public int CheckSwitchCondition(Course course, bool isFirst)
        {
            CourseSummary summary = course.GetSummary();
            if (isFirst)
            {
                // For the first pick, the monster with the highest AI score on the start line's
                // ground wins. Ties keep the earlier index, because only a strictly higher score
                // replaces it.
                AttributeTypeCode startAttr = GetGroundAttribute(summary, course.GetStartInstance().transform.position.x);
                int first = 0;
                for (int i = 1; i < Monsters.Count; i++)
                {
                    if (GetAiScore(Monsters[i], startAttr) > GetAiScore(Monsters[first], startAttr))
                    {
                        first = i;
                    }
                }
                return first;
            }

            // For later picks, the current runner is kept while AI switching is off.
            if (!aiSwitchable)
            {
                return runnerIndex;
            }

            // The ground is sampled aiSwitchMaxDistance ahead of the runner, so the choice fits
            // the terrain about to be reached.
            AttributeTypeCode attr = GetGroundAttribute(summary, RunningPosition + RaceDesign.aiSwitchMaxDistance);
            Monster runner = Runner;
            // A tired runner competes with score 0, so any eligible bench monster with a positive
            // score replaces it. Otherwise a candidate must beat the runner's own score.
            bool isTired = runner.CheckLowStamina() || runner.Stamina <= runner.MaxStamina * RaceDesign.aiSwitchMinStamina;
            int index = runnerIndex;
            float bestScore = isTired ? 0f : GetAiScore(runner, attr);
            for (int i = 0; i < Monsters.Count; i++)
            {
                Monster m = Monsters[i];
                // Candidates on AI switch cooldown or already low on stamina are skipped. If none
                // qualifies, the current index is returned.
                if (i == runnerIndex || m.isAiSwitchCoolDownTime || m.CheckLowStamina())
                {
                    continue;
                }
                float score = GetAiScore(m, attr);
                if (score > bestScore)
                {
                    bestScore = score;
                    index = i;
                }
            }
            return index;
        }

        /// <summary>
        /// AIがスキルを使ってよいか
        /// </summary>
        public bool CheckRunActionSkillCondition()
        {
            // Recovery skills are held back until they are needed. Team recoveries need some
            // monster low on stamina, and the self recovery needs the runner low. Every other
            // skill type is allowed.
            switch (Runner.ActionSkill.Packet.actionSkillEffectTypeCode)
            {
                case ActionSkillEffectTypeCode.MEMBER_STAMINA_RECOVERY:
                case ActionSkillEffectTypeCode.ALL_STAMINA_RECOVERY:
                case ActionSkillEffectTypeCode.MEMBER_SKILL_AND_STAMINA_RECOVERY:
                    return Monsters.Exists(m => m.CheckLowStamina());
                case ActionSkillEffectTypeCode.STAMINA_RECOVERY:
                    return Runner.CheckLowStamina();
            }
            return true;
        }

        /// <summary>
        /// コースのナイスタッチ位置を、このプレイヤーの特訓レベルで広げて持つ
        /// </summary>
        public void UpdateNiceTouchPosition(List<NiceTouchPosition> baseList)
        {
            // plus is the range multiplier for this team's nice-touch level. It defaults to 1 when
            // the level has no entry and is then scaled by the leader's range-up rate.
            float plus;
            if (!RaceDesign.niceTouchPlusMap.TryGetValue(RaceTeamPacket.niceTouchLevel, out plus))
            {
                plus = 1f;
            }
            plus *= Leader.skillEffect.NiceTouchRangeUpRate;

            // A new list replaces the old one, so repeated calls start from baseList and do not
            // compound the widening.
            niceTouchPositionList = new List<NiceTouchPosition>();
            foreach (NiceTouchPosition b in baseList)
            {
                // Each range is scaled around its own center. Start 10 and end 14 with plus 1.5
                // give center 12 and half 3, so the range becomes 9 to 15.
                float center = (b.startPos + b.endPos) / 2f;
                float half = (b.endPos - b.startPos) / 2f * plus;
                niceTouchPositionList.Add(new NiceTouchPosition() { startPos = center - half, endPos = center + half, result = b.result });
            }
        }

        /// <summary>
        /// 交代した位置のナイスタッチ判定
        /// </summary>
        public RaceConstants.NiceTouchResult JudgeNiceTouch(float position)
        {
            // The result starts at Failure. A GreatSuccess from any range returns at once;
            // otherwise any Success beats Failure, so overlapping ranges give the best result.
            RaceConstants.NiceTouchResult result = RaceConstants.NiceTouchResult.Failure;
            foreach (NiceTouchPosition p in niceTouchPositionList)
            {
                RaceConstants.NiceTouchResult judge = p.judge(position);
                if (judge == RaceConstants.NiceTouchResult.GreatSuccess)
                {
                    return judge;
                }
                if (judge == RaceConstants.NiceTouchResult.Success)
                {
                    result = judge;
                }
            }
            return result;
        }

        /// <summary>
        /// 走者のアクションスキルを発動する
        /// </summary>
        public void ActionRunnerSkill(int runnerIndex, List<Player> targetPlayerList, RandomSkillParameter randomSkillParameter, bool isForced)
        {
            // runnerIndex here is the parameter, not the property, so the caster is whichever
            // monster the caller names.
            Monster caster = Monsters[runnerIndex];
            ActionSkill skill = caster.ActionSkill;
            skill.randomSkillParameter = randomSkillParameter;
            // The caster's cool time restarts here, with the caster's SkillRecovery passed in.
            skill.ResetCoolTime(caster.skillEffect.SkillRecovery);

            float powerRate = caster.skillEffect.SkillEffectUpRate;
            float timeRate = caster.skillEffect.SkillEffectTimeRate;
            foreach (Player target in targetPlayerList)
            {
                // Each target gets its own ActionSkill. ReceiveActionSkill writes per-target rank
                // and boost data into it, so sharing one instance would mix targets.
                ActionSkill applied = new ActionSkill(skill.Packet, caster.RaceMonsterPacket, randomSkillParameter);
                // When both rates are 1, LifeTime stays as the constructor set it. After
                // BoostPacket, LifeTime is taken from the boosted effectDuration.
                if (powerRate != 1f || timeRate != 1f)
                {
                    applied.BoostPacket(powerRate, timeRate);
                    applied.LifeTime = applied.Packet.effectDuration;
                }
                target.ReceiveActionSkill(applied, this);
            }

            if (IsPlayer)
            {
                RaceManager.Instance.RaceUI.PlaySkillTextEffect(skill.Packet.actionSkillName);
            }
            // A seSetId of -1 means no voice. Otherwise the clip name is VOICE_PREFIX, then the id
            // padded to five digits, then "_2"; id 42 gives "00042_2" after the prefix.
            if (caster.MonsterMasterPacket.seSetId != -1)
            {
                SoundManager.Instance.PlaySe(RaceConstants.VOICE_PREFIX + caster.MonsterMasterPacket.seSetId.ToString("D5") + "_2", false, RaceManager.Instance.GetRaceSeVolume(this));
            }
        }

        /// <summary>
        /// スキル発動が認められなかった
        /// </summary>
        public void ActionSkillCancel(int runnerIndex)
        {
            // Clears the flag on the named monster's skill that marks it as waiting for a command
            // packet.
            Monsters[runnerIndex].ActionSkill.IsCommandPacketWait = false;
        }

        /// <summary>
        /// チェックポイントで拾ったアイテムの効果を出す
        /// </summary>
        public void ActionCheckPointItem(int checkPointId, int slotId, Player effectTargetPlayer, List<Player> targetPlayerList)
        {
            // The item is looked up first by checkpoint id and then by slot id.
            CheckPointItemMasterPacket packet = RaceManager.Instance.CheckPointItemPacketDictionary[checkPointId].checkPointItemMasterPacketMap[slotId];
            switch (packet.checkPointItemEffectTypeCode)
            {
                case CheckPointItemEffectTypeCode.SKILL_GAUGE_RECOVERY:
                case CheckPointItemEffectTypeCode.STAMINA_RECOVERY:
                case CheckPointItemEffectTypeCode.STAR:
                    if (effectTargetPlayer != null)
                    {
                        effectTargetPlayer.ReceiveCheckPointItem(packet);
                    }
                    break;
                case CheckPointItemEffectTypeCode.BOMB_A:
                case CheckPointItemEffectTypeCode.BOMB_B:
                case CheckPointItemEffectTypeCode.FORCE_SWITCH:
                    if (targetPlayerList != null)
                    {
                        foreach (Player p in targetPlayerList.Distinct())
                        {
                            p.ReceiveCheckPointItem(packet);
                        }
                    }
                    break;
            }
        }

        public void PlayPhotoFinishEffect()
        {
            if (!isPhotoFinishEffect)
            {
                isPhotoFinishEffect = true;
                photoFinishEffect = AttachEffect(RaceConstants.EFFECT_ID_PHOTO_FINISH);
            }
        }

        public void StopPhotoFinishEffect()
        {
            isPhotoFinishEffect = false;
            if (photoFinishEffect != null)
            {
                Destroy(photoFinishEffect);
                photoFinishEffect = null;
            }
        }

        private void UpdateMoveStartLine(float t)
        {
            // MoveTowards never overshoots, so the exact equality below becomes true on the frame
            // the start line is reached.
            float startX = RaceManager.Instance.Course.GetStartInstance().transform.position.x;
            RunningPosition = Mathf.MoveTowards(RunningPosition, startX, moveStartLineSpeed * t);
            if (RunningPosition == startX)
            {
                SetStatus(PlayerStatus.Countdown);
            }
        }

        private void UpdateRunning(float t)
        {
            // ground is null where the course summary has no section. The code below then uses
            // neutral rates.
            CourseSummary.CourseSummaryUnit ground = RaceManager.Instance.GetCourseSummary().GetAttributeSummarySection(RunningPosition);
            UpdateMonsters(ground, t);

            Monster runner = Runner;
            UpdateSpeed(runner, ground, t);

            // Drain per frame is 5 per second times the skill rate, times the ground rate when
            // there is ground. Rates 1.0 and 1.2 over 0.5 s give 5 × 1 × 0.5 × 1.2 = 3.0.
            float staminaCost = STAMINA_COST_PER_SECOND * runner.skillEffect.StaminaCostRate * t;
            if (ground != null)
            {
                staminaCost *= ground.master.staminaDownRate;
            }
            runner.Stamina -= staminaCost;
            // Position advances with the Speed that UpdateSpeed just set, which includes the
            // tiredness factor.
            RunningPosition += runner.Speed * t;

            bool isLowStamina = runner.CheckLowStamina();
            runner.SetAnimation(isLowStamina ? RUNNER_ANIMATION_RUN2 : RUNNER_ANIMATION_RUN1);
            SetLowStaminaEffect(isLowStamina);
            // At zero stamina or below, a forced switch is requested, limited by
            // forcedSwitchWaitTime. The runner keeps running until a switch actually starts.
            if (runner.Stamina <= 0f)
            {
                RequestForcedSwitch();
            }
        }

        private void UpdateBreaking(float t)
        {
            UpdateMonsters(RaceManager.Instance.GetCourseSummary().GetAttributeSummarySection(RunningPosition), t);

            Monster runner = Runner;
            // Braking removes NowMaxSpeed × deaccelerate per second, with a floor of 0.
            // NowMaxSpeed is the value from the last Running frame, because UpdateSpeed does not
            // run here.
            runner.RawSpeed = Mathf.Max(0f, runner.RawSpeed - runner.NowMaxSpeed * RaceDesign.deaccelerate * t);
            // Speed is set to the raw speed, so the tiredness slowdown no longer applies while
            // braking.
            runner.Speed = runner.RawSpeed;
            RunningPosition += runner.Speed * t;

            // After BREAKING_TIME seconds the swap happens, whatever speed is left.
            if (statusTime >= BREAKING_TIME)
            {
                FinishSwitch();
            }
        }

        private void UpdateRunningFinish(float t)
        {
            Monster runner = Runner;
            // Speed drops by NowMaxSpeed per RUNNING_FINISH_TIME. A runner at NowMaxSpeed reaches
            // 0 just as this state ends.
            runner.Speed = Mathf.Max(0f, runner.Speed - runner.NowMaxSpeed * t / RUNNING_FINISH_TIME);
            RunningPosition += runner.Speed * t;

            if (statusTime >= RUNNING_FINISH_TIME)
            {
                SetStatus(PlayerStatus.Finished);
            }
        }

        /// <summary>
        /// スキルの効果時間とクールタイム、待機中のスタミナ回復、交代のクールタイムを進める
        /// </summary>
        private void UpdateMonsters(CourseSummary.CourseSummaryUnit ground, float t)
        {
            // Both timers also count down while braking, because UpdateBreaking calls this method
            // too.
            switchCoolDownTime = Mathf.Max(0f, switchCoolDownTime - t);
            forcedSwitchWaitTime = Mathf.Max(0f, forcedSwitchWaitTime - t);

            for (int i = 0; i < Monsters.Count; i++)
            {
                Monster m = Monsters[i];
                m.skillEffect.Update(t);
                m.UpdateAiSwitchDisableTime(t);
                if (i == runnerIndex)
                {
                    // Only the runner's cool time is scaled by the ground's skillRecoveryRate.
                    // Benched monsters recover cool time at the normal rate and also recover
                    // stamina.
                    m.ActionSkill.UpdateCoolTime(ground != null ? t * ground.master.skillRecoveryRate : t);
                }
                else
                {
                    m.ActionSkill.UpdateCoolTime(t);
                    m.StandByRecovery(t);
                }
            }
        }

        /// <summary>
        /// 走者の最高速度を求め、そこへ加速・減速する。スタミナが減ると遅くなる
        /// </summary>
        private void UpdateSpeed(Monster runner, CourseSummary.CourseSummaryUnit ground, float t)
        {
            RaceDesignPacket design = RaceDesign;
            // With no ground, INVALID is used. GetAttributeSpeedRate treats it as NORMAL unless
            // AttrMatch has an entry for it.
            AttributeTypeCode attr = ground != null ? ground.attr : AttributeTypeCode.INVALID;

            // The target speed multiplies stats, the design factor, the attribute match and the
            // skill rate. For example, MaxSpeed 10, Dash 1.2, speedFactor 1, attribute 1.1 and
            // skill 1 give 13.2, before ground rates and speedLimit.
            float maxSpeed = runner.MaxSpeed * runner.Dash * design.speedFactor * GetAttributeSpeedRate(runner, attr) * runner.skillEffect.SpeedRate;
            // ACCELERATE-type monsters use their own acceleration value. Every other type uses the
            // high-speed value.
            float accelerate = runner.MonsterMasterPacket.monsterTypeCode == MonsterTypeCode.ACCELERATE ? design.accelerateTypeAccelerate : design.highSpeedTypeaccelerate;
            if (ground != null)
            {
                maxSpeed *= ground.master.speedRate;
                accelerate *= ground.master.accelerateRate;
            }
            // A speedLimit of zero or less means no cap.
            if (design.speedLimit > 0f)
            {
                maxSpeed = Mathf.Min(maxSpeed, design.speedLimit);
            }
            runner.NowMaxSpeed = maxSpeed;

            float raw = runner.RawSpeed;
            // Acceleration and deceleration are fractions of maxSpeed per second and clamp at
            // maxSpeed. Raw 5, maxSpeed 10, accelerate 2 and t 0.1 give min(10, 5 + 2) = 7.
            if (raw < maxSpeed)
            {
                raw = Mathf.Min(maxSpeed, raw + maxSpeed * accelerate * t);
            }
            else
            {
                raw = Mathf.Max(maxSpeed, raw - maxSpeed * design.deaccelerate * t);
            }
            runner.RawSpeed = raw;

            float tired = 1f;
            if (runner.CheckLowStamina())
            {
                // When stamina is low, rate is Stamina over MaxStamina × SpeedDownRate, and Lerp
                // clamps it to 0..1. MaxStamina 100, SpeedDownRate 0.3 and stamina 15 give rate
                // 0.5, which is halfway between baseFixTiredSpeedFactor and 1.
                float rate = runner.SpeedDownRate > 0f ? runner.Stamina / (runner.MaxStamina * runner.SpeedDownRate) : 0f;
                tired = Mathf.Lerp(design.baseFixTiredSpeedFactor, 1f, rate);
            }
            // Only Speed is reduced. RawSpeed keeps the untired value, and that is what a switch
            // hands to the next runner.
            runner.Speed = raw * tired;
        }

        /// <summary>
        /// ブレーキが終わって新しい走者に替わる
        /// </summary>
        private void FinishSwitch()
        {
            Monster prev = Runner;
            // The new runner starts at the old raw speed times switchRunningFactor, for example 12
            // × 0.5 = 6, and accelerates again in UpdateSpeed.
            float rawSpeed = prev.RawSpeed * RaceDesign.switchRunningFactor;
            // The leaving monster gets an AI switch cooldown, and the team gets a switch cooldown
            // of the same length.
            prev.aiSwitchCoolDownTime = RaceDesign.switchCoolDownTime;
            // rawSpeed was captured above, before this reset of the leaving monster.
            prev.ResetRunningParam();

            SetRunner(nextRunnerIndex);
            Runner.RawSpeed = rawSpeed;
            Runner.Speed = rawSpeed;
            switchCoolDownTime = RaceDesign.switchCoolDownTime;
            SetStatus(PlayerStatus.Running);

            // Voluntary switches by the local player or an NPC announce the swap position for
            // nice-touch judging. NPC packets are marked IsHostOnly.
            if (!IsForced && (IsPlayer || IsNPC))
            {
                AnnouncePacketNiceTouch packet = new AnnouncePacketNiceTouch(PlayerId, RunningPosition);
                packet.IsHostOnly = IsNPC;
                RaceManager.Instance.SendPacket(packet);
            }
            NotifyChangeRunner();
        }

        /// <summary>
        /// スタミナ切れなどで強制交代を要求する(自分とNPCのみ)
        /// </summary>
        private void RequestForcedSwitch()
        {
            // Requests are sent only by the local player or an NPC, only while running, and not
            // during the retry wait.
            if (Status != PlayerStatus.Running || forcedSwitchWaitTime > 0f || !(IsPlayer || IsNPC))
            {
                return;
            }
            int index = runnerIndex;
            float stamina = 0f;
            for (int i = 0; i < Monsters.Count; i++)
            {
                // Picks the bench monster with the most stamina, which must also be above
                // MaxStamina × aiSwitchMinStamina. With a rate of 0.2, a monster at 15 of 100 is
                // skipped.
                if (i != runnerIndex && Monsters[i].Stamina > stamina && Monsters[i].Stamina > Monsters[i].MaxStamina * RaceDesign.aiSwitchMinStamina)
                {
                    stamina = Monsters[i].Stamina;
                    index = i;
                }
            }
            // If no monster is eligible, nothing is sent and no wait is set, so the check runs
            // again on the next frame.
            if (index == runnerIndex)
            {
                return;
            }

            // No further request can be sent for FORCED_SWITCH_RETRY_TIME seconds unless a switch
            // starts and clears the wait.
            forcedSwitchWaitTime = FORCED_SWITCH_RETRY_TIME;
            AnnouncePacketMonsterSwitch packet = new AnnouncePacketMonsterSwitch(PlayerId, runnerIndex, index, true);
            packet.IsHostOnly = IsNPC;
            RaceManager.Instance.SendPacket(packet);
        }

        /// <summary>
        /// アクションスキルを受ける
        /// </summary>
        private void ReceiveActionSkill(ActionSkill skill, Player caster)
        {
            Monster runner = Runner;
            // Guard is checked only for a caster from another race group, so skills from the team
            // itself or its group always land. A successful guard blocks the whole skill.
            if (caster != this && caster.RaceGroupCode != RaceGroupCode && runner.skillEffect.Guard())
            {
                AttachEffect(RaceConstants.EFFECT_ID_ANTI_SKILL);
                return;
            }

            ActionSkillMasterPacket p = skill.Packet;
            switch (p.actionSkillEffectTypeCode)
            {
                case ActionSkillEffectTypeCode.MEMBER_STAMINA_RECOVERY:
                    // MEMBER_ and ALL_ both heal every team monster, using
                    // memberStaminaRecoveryRate and staminaRecoveryRate respectively. A rate of
                    // 0.2 adds 20 to a monster with MaxStamina 100.
                    Monsters.ForEach(m => m.AddStamina(m.MaxStamina * p.memberStaminaRecoveryRate));
                    break;
                case ActionSkillEffectTypeCode.STAMINA_RECOVERY:
                    runner.AddStamina(runner.MaxStamina * p.staminaRecoveryRate);
                    break;
                case ActionSkillEffectTypeCode.ALL_STAMINA_RECOVERY:
                    Monsters.ForEach(m => m.AddStamina(m.MaxStamina * p.staminaRecoveryRate));
                    break;
                case ActionSkillEffectTypeCode.MEMBER_SKILL_GAUGE_RECOVERY:
                    // Lowering CoolTime by a share of MaxCoolDownTime advances the gauge.
                    // MaxCoolDownTime 30 with a rate of 0.5 takes 15 seconds off.
                    Monsters.ForEach(m => m.ActionSkill.CoolTime -= m.ActionSkill.MaxCoolDownTime * p.skillGaugeRecoveryRate);
                    break;
                case ActionSkillEffectTypeCode.SKILL_GAUGE_RECOVERY:
                    runner.ActionSkill.CoolTime -= runner.ActionSkill.MaxCoolDownTime * p.skillGaugeRecoveryRate;
                    break;
                case ActionSkillEffectTypeCode.MEMBER_SKILL_AND_STAMINA_RECOVERY:
                    Monsters.ForEach(m =>
                    {
                        m.AddStamina(m.MaxStamina * p.memberStaminaRecoveryRate);
                        m.ActionSkill.CoolTime -= m.ActionSkill.MaxCoolDownTime * p.memberSkillRecoveryRate;
                    });
                    break;
                case ActionSkillEffectTypeCode.STAMINA_DRAIN:
                    // Drain takes a share of the current stamina, not the maximum. The same amount
                    // goes to the caster's current runner.
                    float drain = runner.Stamina * p.staminaDrainRate;
                    runner.Stamina -= drain;
                    caster.Runner.AddStamina(drain);
                    break;
                case ActionSkillEffectTypeCode.STAMINA_DECREASE:
                    runner.Stamina -= runner.MaxStamina * p.staminaDecreaseRate;
                    break;
                case ActionSkillEffectTypeCode.RANK_STAMINA_DOWN:
                    // RateByRank picks one of the four rates from this player's Rank.
                    runner.Stamina -= runner.MaxStamina * SkillEffect.RateByRank(Rank, p.staminaDownRate1st, p.staminaDownRate2nd, p.staminaDownRate3rd, p.staminaDownRate4th);
                    break;
                case ActionSkillEffectTypeCode.SKILL_GAUGE_DECREASE:
                    // Raising CoolTime pushes every team monster's skill gauge back.
                    Monsters.ForEach(m => m.ActionSkill.CoolTime += m.ActionSkill.MaxCoolDownTime * p.skillGaugeDecreaseRate);
                    break;
            }

            // Each target's copy gets this player's rank getter and a fresh rocket-boost list
            // cloned from the packet, so effects on different players do not share entries.
            skill.delGetRank = GetRank;
            skill.effectiveRank = Rank;
            skill.cloneRocketBoostList = new List<ActionSkillRocketBoostEntity>();
            if (p.rocketBoostEntityList != null)
            {
                p.rocketBoostEntityList.ForEach(e => skill.cloneRocketBoostList.Add(new ActionSkillRocketBoostEntity() { speedUpRate = e.speedUpRate, effectDuration = e.effectDuration }));
            }
            // Every type, including those already applied instantly above, is added to the
            // runner's skillEffect.
            runner.skillEffect.AddActionSkill(skill);

            // Self-cast skills attach with this player alone. Skills from others pass both the
            // caster and this target.
            if (caster == this)
            {
                skill.AttachObj(this);
            }
            else
            {
                skill.AttachObj(caster, this, true);
            }
        }

        /// <summary>
        /// チェックポイントアイテムの効果を受ける
        /// </summary>
        private void ReceiveCheckPointItem(CheckPointItemMasterPacket packet)
        {
            Monster runner = Runner;
            switch (packet.checkPointItemEffectTypeCode)
            {
                case CheckPointItemEffectTypeCode.SKILL_GAUGE_RECOVERY:
                    Monsters.ForEach(m => m.ActionSkill.CoolTime -= m.ActionSkill.MaxCoolDownTime * packet.skillGaugeRecoveryRate);
                    break;
                case CheckPointItemEffectTypeCode.STAMINA_RECOVERY:
                    runner.AddStamina(runner.MaxStamina * packet.staminaRecoveryRate);
                    break;
                case CheckPointItemEffectTypeCode.BOMB_A:
                case CheckPointItemEffectTypeCode.BOMB_B:
                    // Bombs and forced switches can be guarded. A successful guard returns before
                    // the item is recorded or attached.
                    if (runner.skillEffect.Guard())
                    {
                        return;
                    }
                    runner.Stamina -= runner.MaxStamina * packet.staminaDownRate;
                    break;
                case CheckPointItemEffectTypeCode.FORCE_SWITCH:
                    if (runner.skillEffect.Guard())
                    {
                        return;
                    }
                    // The forced switch goes through the same checks as running out of stamina, so
                    // an idle team or a remote player does nothing here.
                    RequestForcedSwitch();
                    break;
            }

            CheckPointItem item = new CheckPointItem(packet);
            // Items with a duration are also kept in skillEffect. Every item that reaches this
            // point is passed to AttachObj.
            if (item.LifeTime > 0f)
            {
                runner.skillEffect.AddCheckPointItem(item);
            }
            item.AttachObj(this);
        }

        /// <summary>
        /// 地形の属性に対する速度の倍率(スキルによる相性の増減込み)
        /// </summary>
        private float GetAttributeSpeedRate(Monster m, AttributeTypeCode attr)
        {
            AttributeMatchCode match;
            // Attributes missing from AttrMatch count as NORMAL. The skill shift then moves the
            // match by whole steps, clamped between POOR and BEST.
            if (!m.AttrMatch.TryGetValue(attr, out match))
            {
                match = AttributeMatchCode.NORMAL;
            }
            match = (AttributeMatchCode)Mathf.Clamp((int)match + m.skillEffect.AttributeMatchShift, (int)AttributeMatchCode.POOR, (int)AttributeMatchCode.BEST);

            float rate;
            // A match without a design entry gets rate 1.
            if (!RaceDesign.attributeSpeedRateMap.TryGetValue(match, out rate))
            {
                rate = 1f;
            }
            return rate;
        }

        private float GetAiScore(Monster m, AttributeTypeCode attr)
        {
            // The AI score is the top-speed potential on that ground. It ignores stamina and skill
            // speed rates.
            return m.MaxSpeed * m.Dash * GetAttributeSpeedRate(m, attr);
        }

        private static AttributeTypeCode GetGroundAttribute(CourseSummary summary, float position)
        {
            CourseSummary.CourseSummaryUnit unit = summary.GetAttributeSummarySection(position);
            // INVALID is returned when the position has no course section.
            return unit != null ? unit.attr : AttributeTypeCode.INVALID;
        }

        private int GetRank()
        {
            return Rank;
        }

        private void NotifyChangeRunner()
        {
            // Only the local player's listener is told the new runner index.
            if (IsPlayer && delobj != null)
            {
                delobj(runnerIndex);
            }
        }

        private void SetLowStaminaEffect(bool isLow)
        {
            // This is called on every running frame, so it acts only when the state changes.
            if (isLow == isLowStaminaEffect)
            {
                return;
            }
            isLowStaminaEffect = isLow;
            if (isLow)
            {
                lowStaminaEffect = AttachEffect(RaceConstants.EFFECT_ID_LOW_STAMINA);
            }
            else if (lowStaminaEffect != null)
            {
                Destroy(lowStaminaEffect);
                lowStaminaEffect = null;
            }
        }

        private GameObject AttachEffect(int effectId)
        {
            GameObject effect = EffectObjectCacheManager.Instance.GetEffectObj(effectId);
            if (effect != null)
            {
                effect.transform.parent = transform;
                // The effect is parented to this player and placed at the runner's local position,
                // so it moves with the team. The result can be null when the cache returns
                // nothing.
                effect.transform.localPosition = Runner.transform.localPosition;
            }
            return effect;
        }
    }
}
