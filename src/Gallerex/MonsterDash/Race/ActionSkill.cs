/*
 * Models one action skill held by a race monster. It keeps its own packet obtained through
 * ClonePacket, a remaining effect time, and a cool-down that lives in the shared
 * RaceMonsterPacket's skillGauge. Update runs down the effect time and UpdateCoolTime runs down
 * the gauge, each by the elapsed seconds passed in, while AttachObj and DetachObj start and finish
 * a visual effect parented to the player. How the effect ends depends on its type: rocket boosts
 * run through staged durations, rank-up boosts last until their rank condition fails, and all
 * others count LifeTime down. GetActionSkillTarget chooses which players the skill hits.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Race {
	[System.Serializable]
	public class ActionSkill {

		/// <summary>
		/// Seconds a pending command may keep IsCommandPacketWait set before UpdateCoolTime clears
		/// it; it is a mutable static, so a change applies to every instance.
		/// </summary>
		public static float COMMAND_PACKET_WAIT_TIMEOUT_SEC = 1.0f;

		public ActionSkillMasterPacket Packet { get; private set; }
		public GameObject EffectObj;
		public int ShieldCount;
		/// <summary>
		/// Rolled parameters for random-value skills; the two-argument constructor leaves this
		/// null, and AttachObj's EffectLifeTimeD branch reads it, so it must be set for those
		/// effects.
		/// </summary>
		public RandomSkillParameter randomSkillParameter;

		/// <summary>
		/// Rank threshold for RANK_UP_SPEED_UP; while it stays 0, the first UpdateLifeTime marks
		/// that skill discardable.
		/// </summary>
		public int effectiveRank = 0;



		public RaceMonsterPacket raceMonsterPacket { get; private set; }
		public float LifeTime { get; set; }
		/// <summary>
		/// Needs both no time left and isDiscardable, so rank-up and keep speed-up skills do not
		/// expire by time alone.
		/// </summary>
		public bool IsExpire { get { return LifeTime <= 0 && isDiscardable; } }
		public float ElapsedTime { get; private set; }
		public int ActionSkillLevel { get { return raceMonsterPacket.actionSkillLevel; } }
		/// <summary>
		/// The cool-down is stored in the monster packet's skillGauge, so other holders of that
		/// packet see the same value; the setter clamps to 0..MaxCoolDownTime, so setting -0.3
		/// stores 0.
		/// </summary>
		public float CoolTime { get { return raceMonsterPacket.skillGauge; } set { raceMonsterPacket.skillGauge = Mathf.Clamp(value, 0, MaxCoolDownTime); } }
		/// <summary>
		/// Usable only when the gauge is at 0 and no command round trip is pending.
		/// </summary>
		public bool IsCoolDownFinished { get { return !IsCommandPacketWait && CoolTime <= 0f; } }
		public float MaxCoolDownTime { get { return ActionSkillUtil.GetMaxCoolDownTime(ActionSkillLevel, Packet); } }
		public bool IsCommandPacketWait { get; set; }

		private float commandPacketWaitTime;

		/// <summary>
		/// Staged rocket boost durations that UpdateLifeTime consumes in order; must be assigned
		/// before a ROCKET skill is updated.
		/// </summary>
		public List<ActionSkillRocketBoostEntity> cloneRocketBoostList { get; set;}
		/// <summary>
		/// Speed-up rate of the rocket stage now running; it keeps its last value after all stages
		/// end.
		/// </summary>
		public float RocketBoostSpeedUpRate { get; private set;}

		/// <summary>
		/// Supplies the current rank for RANK_UP_SPEED_UP; a null delegate makes that skill
		/// discardable on its next update.
		/// </summary>
		public Player.DelegateGetRank delGetRank;

		private RaceManager raceManager { get { return RaceManager.Instance; } }
		/// <summary>
		/// True only when the packet allows party effects and the race is a party race; it switches
		/// targeting to the ally and enemy lists.
		/// </summary>
		public bool IsPartyValid { get { return Packet != null && Packet.partyPlayEffectTypeCode == PartyPlayEffectTypeCode.VALID && raceManager.IsPartyPlay; } }

		/// <summary>
		/// Starts true; the constructor clears it for the two persistent effect types, and only the
		/// RANK_UP_SPEED_UP branch of UpdateLifeTime sets it back, so a KEEP_SPEED_UP skill's
		/// IsExpire stays false.
		/// </summary>
		private bool isDiscardable = true;

		public ActionSkill(ActionSkillMasterPacket packet, RaceMonsterPacket rmp) : this(packet, rmp, null) {
		}

		public ActionSkill(ActionSkillMasterPacket packet, RaceMonsterPacket rmp, RandomSkillParameter randomSkillParameter) {
			// Packet is taken from ClonePacket rather than the argument, so BoostPacket scales
			// this instance's Packet; ShieldCount and LifeTime below are read from the argument.
			Packet = ActionSkillMasterPacket.ClonePacket(packet);
			ShieldCount = packet.shieldCount;
			LifeTime = packet.effectDuration;
			this.raceMonsterPacket = rmp;
			this.randomSkillParameter = randomSkillParameter;
			ElapsedTime = 0;

			switch(Packet.actionSkillEffectTypeCode)
			{
				// ランクが8位以下の場合に有効になり、また以後発動することは無い。
				case ActionSkillEffectTypeCode.RANK_UP_SPEED_UP:
					isDiscardable = false;
					break;

				// 下方修正は仕切り直したりすれば有効になる事があるが分かりにくい…
				case ActionSkillEffectTypeCode.KEEP_SPEED_UP:
					isDiscardable = false;
					break;

				default:
					isDiscardable = true;
					break;
			}
		}

		public void ResetCoolTime(float skillRecovery) {
			// Recovery is a percentage taken off the maximum: MaxCoolDownTime 20 and skillRecovery
			// 25 give 20 * 75 / 100 = 15 seconds.
			float cooldown = MaxCoolDownTime * (100f - skillRecovery) / 100f;
			// At least 1 second is kept, so skillRecovery of 100 or more still leaves a 1-second
			// wait; the setter then caps the value at MaxCoolDownTime.
			CoolTime = Mathf.Max(1.0f, cooldown);
			IsCommandPacketWait = false;
		}

		public void FullRecoveryCoolTime() {
			// クリティカル時には待ち時間なしで即発動できるように
			CoolTime = 0;
			IsCommandPacketWait = false;
		}

		public void AttachObj(Player player) {
			AttachObj(player, null, false);
		}

		public void AttachObj(Player player, Player toPlayer, bool endPlay) {
			// Fetched from the effect cache by the packet's effectId; a null result skips all
			// setup, and no sound plays.
			EffectObj = EffectObjectCacheManager.Instance.GetEffectObj(Packet.effectId);

			if (EffectObj != null) {
				float seVolume = RaceManager.Instance.GetRaceSeVolume(player);

				EffectObj.transform.parent = player.gameObject.transform;

				// effectIdによって場所の違う例外ケース
				if (RaceConstants.EFFECT_RIGHT_POS_LIST.Exists(e => e == Packet.effectId)) {
					EffectObj.transform.localPosition = player.Runner.GetRightPos();
				} else {
					EffectObj.transform.localPosition = player.Runner.MonsterObject.transform.localPosition;
				}

				// Matching uses the exact runtime type of the EffectBase component, so a subclass
				// of one of these types falls through to the plain StartSe call.
				System.Type eType = EffectObj.GetComponent<EffectBase>().GetType();
				if (typeof(EffectMonsterToMonsterA) == eType) {
					EffectObj.GetComponent<EffectMonsterToMonsterA>().SetMove(player, toPlayer, endPlay, seVolume);
				}else if (typeof(EffectMonsterToUiA) == eType) {
					RaceManager rm = RaceManager.Instance;
					RaceUI ru = rm.RaceUI;

					List<Transform> toUiListTs = new List<Transform>();
					List<UIWidget> toUiListWid = new List<UIWidget>();
					// Only the local user's player gets UI targets: one icon transform and widget
					// for each other team monster, skipping the one now running; other players get
					// empty lists.
					if (player.PlayerId == rm.GetUserPlayer().PlayerId) {
						for (int i = 0; i < player.Monsters.Count; i++) {
							if (player.runnerIndex != i) {
								MonsterDragUI monDragUI = ru.GetMonsterUI(i);
								toUiListTs.Add(monDragUI.IconObject.transform);
								toUiListWid.Add(monDragUI.FrontWidget);
							}
						}
					}
					EffectObj.GetComponent<EffectMonsterToUiA>().SetInfo(ru, player, toUiListTs, toUiListWid, RaceManager.Instance.GetRaceSeVolume(player));
				}else if (typeof(EffectMonsterToMonsterB) == eType) {
					EffectObj.GetComponent<EffectMonsterToMonsterB>().SetType(false, RaceManager.Instance.GetRaceSeVolume(player));
					// This effect receives the volume through SetType, so the closing StartSe is
					// given 0.
					seVolume = 0;
				}else if (typeof(EffectMultiLifeTimeA) == eType) {
					// speedup用のエフェクト（スピードアップ用のエフェクトが１つの場合）
					List<float> lifeList = new List<float>();
					// Passes each rocket stage duration in order, so stages of 2 and 3 seconds
					// give [2, 3].
					for (int i = 0; i < Packet.rocketBoostEntityList.Count; i++) {
						lifeList.Add(Packet.rocketBoostEntityList[i].effectDuration);
					}
					EffectObj.GetComponent<EffectMultiLifeTimeA>().SetMultiTimeList(lifeList, seVolume);
				}else if (typeof(EffectTeamUiA) == eType) {
					RaceManager rm = RaceManager.Instance;
					RaceUI ru = rm.RaceUI;

					List<Transform> toUiListTs = new List<Transform>();
					List<UIWidget> toUiListWid = new List<UIWidget>();
					// Builds the same UI target lists as the EffectMonsterToUiA branch, but
					// SetInfo receives no sound volume here.
					if (player.PlayerId == rm.GetUserPlayer().PlayerId) {
						for (int i = 0; i < player.Monsters.Count; i++) {
							if (player.runnerIndex != i) {
								MonsterDragUI monDragUI = ru.GetMonsterUI(i);
								toUiListTs.Add(monDragUI.IconObject.transform);
								toUiListWid.Add(monDragUI.FrontWidget);
							}
						}
					}
					EffectObj.GetComponent<EffectTeamUiA>().SetInfo(ru, player, toUiListTs, toUiListWid);
				}else if (typeof(EffectLifeTimeC) == eType) {
					// Receives the LifeTime remaining at attach time.
					EffectObj.GetComponent<EffectLifeTimeC>().SetLifeTime(LifeTime, RaceManager.Instance.EffectFont);
				}else if (typeof(EffectLifeTimeD) == eType) {
					EffectObj.GetComponent<EffectLifeTimeD>().SetSpeedUp(randomSkillParameter.speedUpRate);
				}
				// Every attached effect starts its sound here, using whatever volume is left in
				// seVolume.
				EffectObj.GetComponent<EffectBase>().StartSe(seVolume);
			}
		}

		/// <summary>
		/// Asks the effect to finish instead of destroying it. LifeTime is set to 0 even when no
		/// effect is attached, so a discardable skill then reports IsExpire.
		/// </summary>
		public void DetachObj() {
			if (EffectObj != null) {
				EffectBase eBase = EffectObj.GetComponent<EffectBase>();
				if(eBase != null)
				{
					eBase.Finish();
				}
			}
			LifeTime = 0;
		}

		/// <summary>
		/// Advances only the effect time; the cool-down is run separately through UpdateCoolTime.
		/// </summary>
		public void Update(float t) {
			UpdateLifeTime(t);
			ElapsedTime += t;
		}

		public void UpdateCoolTime(float t) {
			// The setter clamps at 0, so a large step never drives the gauge negative.
			CoolTime -= t;

			if (IsCommandPacketWait) {
				// Wait time is summed only while the flag is set; with steps of 0.4 s, the flag
				// clears on the third call, when the sum reaches 1.2 and exceeds 1.0.
				commandPacketWaitTime += t;

				if (commandPacketWaitTime > COMMAND_PACKET_WAIT_TIMEOUT_SEC) {
					IsCommandPacketWait = false;
				}
			} else {
				// Resetting here makes each new wait start from 0.
				commandPacketWaitTime = 0;
			}
		}

		public void UpdateLifeTime(float t) {
			switch(Packet.actionSkillEffectTypeCode){
				case ActionSkillEffectTypeCode.ROCKET:
					ActionSkillRocketBoostEntity useEntity = null;
					// Only the first stage that still has time is ticked, and stages already at 0
					// stay at 0 through Mathf.Max. With stages [2, 3] and t of 0.5, the first
					// drops to 1.5 and the second is untouched; once the first reaches 0, the loop
					// goes on to tick the second.
					for(int i = 0; i < cloneRocketBoostList.Count; i++){
						ActionSkillRocketBoostEntity entity = cloneRocketBoostList[i];
						entity.effectDuration = Mathf.Max(0, entity.effectDuration - (t));
						if(entity.effectDuration > 0){
							useEntity = entity;
							break;
						}
					}

					//エフェクトを消す処理（スピードアップ用のエフェクトが１つ、カウントダウン用のエフェクトが複数）のcase
					if(useEntity == null){
						LifeTime = 0;
						if (EffectObj != null) {
							DetachObj();
						}
					}else{
						RocketBoostSpeedUpRate = useEntity.speedUpRate;
					}
					break;

				case ActionSkillEffectTypeCode.RANK_UP_SPEED_UP:
					// The skill stays active while effectiveRank is set, a rank source exists, and
					// the current rank is not below effectiveRank. For example, effectiveRank 8
					// and a current rank of 5 give 8 > 5, so it becomes discardable. LifeTime is
					// not counted down in this branch.
					if(!isDiscardable) {
						if(effectiveRank == 0) {
							isDiscardable = true;
						}
						else if(delGetRank == null) {
							isDiscardable = true;
						}
						else if(effectiveRank > delGetRank())
						{
							// 左記でなければ（順位を上げている場合）やることはもうない。
							isDiscardable = true;
						}
					}

					// Once the skill is discardable the effect is finished, and DetachObj's
					// LifeTime of 0 turns IsExpire true.
					if(EffectObj != null && isDiscardable)
					{
						// 他のスキルが有効になった場合
						DetachObj();
					}
					break;

				default:
					LifeTime = Mathf.Max(0, LifeTime - (t));
					// A packet duration of 0 or less never triggers this detach.
					if (EffectObj != null && LifeTime <= 0 && Packet.effectDuration > 0) {
						//スピードアップ用のエフェクトが１つの場合のエフェクトを消す時
						DetachObj();
					}
					break;
			}
		}

		public List<Player> GetActionSkillTarget(Player player) {
			// Every list keeps only skill-targetable players. cmpPlayers is every targetable
			// player except the caster; toCmpPlayers is the caster's enemy group, used instead in
			// party play.
			List<Player> players = raceManager.Players.FindAll(p => p.IsSkillTargetable);
			List<Player> myTeamMemberPlayers = raceManager.GetAllyPlayerList(player.RaceGroupCode).FindAll(p => p.IsSkillTargetable);
			List<Player> toCmpPlayers = raceManager.GetEnemyPlayerList(player.RaceGroupCode).FindAll(p => p.IsSkillTargetable);
			List<Player> cmpPlayers = players.FindAll(p => p.PlayerId != player.PlayerId);

			List<Player> targetPlayers = new List<Player>();

			switch (Packet.actionSkillEffectTargetCode) {
			case ActionSkillEffectTargetCode.SELF_RUNNER:
			case ActionSkillEffectTargetCode.SELF_TEAM_MEMBER:
				if (IsPartyValid) {
					targetPlayers.AddRange(myTeamMemberPlayers);
				} else {
					// Outside party play the caster is added even if it is not targetable.
					targetPlayers.Add(player);
				}
				break;
			case ActionSkillEffectTargetCode.ALL_RUNNER:
				// A positive range keeps targetable players within range on both sides, the caster
				// included: position 100 and range 20 select positions from 80 to 120 inclusive. A
				// range of 0 or less takes everyone.
				if (Packet.effectRange > 0) {
					float effectStartRange = player.RunningPosition - Packet.effectRange;
					float effectEndRange = player.RunningPosition + Packet.effectRange;
					players.ForEach(p => {
						if (p.RunningPosition >= effectStartRange && p.RunningPosition <= effectEndRange) {
							targetPlayers.Add(p);
						}
					});
				} else {
					targetPlayers.AddRange(players);
				}
				break;
			case ActionSkillEffectTargetCode.TOP_RUNNER:
				List<Player> receiveLoweastRankingPlayers;
				if (IsPartyValid) {
					receiveLoweastRankingPlayers = toCmpPlayers;
				} else {
					receiveLoweastRankingPlayers = cmpPlayers;
				}

				if (receiveLoweastRankingPlayers.Count > 0) {
					int lowerindex = int.MaxValue;
					int lowerplayer = 0;
					// Picks the smallest Rank value; on a tie, the earlier player in the list
					// wins.
					for (int i = 0; i < receiveLoweastRankingPlayers.Count; i++) {
						if (lowerindex > receiveLoweastRankingPlayers[i].Rank) {
							lowerindex = receiveLoweastRankingPlayers[i].Rank;
							lowerplayer = i;
						}
					}
					targetPlayers.Add(receiveLoweastRankingPlayers[lowerplayer]);
				}
				break;
			case ActionSkillEffectTargetCode.TOP_SPEED_RUNNER:
				List<Player> receiveHighSpeedPlayers;
				if (IsPartyValid) {
					receiveHighSpeedPlayers = toCmpPlayers;
				} else {
					receiveHighSpeedPlayers = cmpPlayers;
				}

				if (receiveHighSpeedPlayers.Count > 0) {
					float speed = 0;
					int highSpeedPlayer = 0;
					// A strict comparison starting from 0 keeps the first of equal speeds, and if
					// no speed exceeds 0 the first player is chosen.
					for (int i = 0; i < receiveHighSpeedPlayers.Count; i++) {
						if (speed < receiveHighSpeedPlayers[i].Runner.Speed) {
							speed = receiveHighSpeedPlayers[i].Runner.Speed;
							highSpeedPlayer = i;
						}
					}
					targetPlayers.Add(receiveHighSpeedPlayers[highSpeedPlayer]);
				}
				break;
			case ActionSkillEffectTargetCode.TOP_STAMINA_RUNNER:
				List<Player> receiveHigStaminaPlayers;
				if (IsPartyValid) {
					receiveHigStaminaPlayers = toCmpPlayers;
				} else {
					receiveHigStaminaPlayers = cmpPlayers;
				}

				if (receiveHigStaminaPlayers.Count > 0) {
					float stamina = 0;
					int highStaminaPlayer = 0;
					// Same selection as the speed case, using Runner.Stamina.
					for (int i = 0; i < receiveHigStaminaPlayers.Count; i++) {
						if (stamina < receiveHigStaminaPlayers[i].Runner.Stamina) {
							stamina = receiveHigStaminaPlayers[i].Runner.Stamina;
							highStaminaPlayer = i;
						}
					}
					targetPlayers.Add(receiveHigStaminaPlayers[highStaminaPlayer]);
				}
				break;
			case ActionSkillEffectTargetCode.RANDOM_RUNNER:
				List<Player> toSendPlayers;

				if (IsPartyValid) {
					toSendPlayers = toCmpPlayers;
				} else {
					toSendPlayers = cmpPlayers;
				}

				// The integer Random.Range excludes its upper bound, so the index stays inside the
				// list; with an empty list it returns 0 and the count check adds nobody.
				int random = UnityEngine.Random.Range(0, toSendPlayers.Count);
				if (toSendPlayers.Count > random) {
					targetPlayers.Add(toSendPlayers[random]);
				}
				break;
			case ActionSkillEffectTargetCode.ALL_RIVAL_RUNNER:
				List<Player> toPlayers;
				if (IsPartyValid) {
					toPlayers = toCmpPlayers;
				} else {
					toPlayers = cmpPlayers;
				}
				targetPlayers.AddRange(toPlayers);
				break;
			// Target codes not listed return an empty list.
			default:
				break;
			}
			return targetPlayers;
		}

		public bool HasSubEffect{
			get{
				// Always false for every action skill.
				return false;
			}
		}

		public void BoostPacket(float powerRatio, float durationRatio) {
			// Durations scale by durationRatio, and every rate plus effectRange scales by
			// powerRatio, so powerRatio 1.5 turns a range of 20 into 30. LifeTime and ShieldCount
			// were copied at construction and are not rescaled here.
			Packet.effectDuration *= durationRatio;
			Packet.memberStaminaRecoveryRate *= powerRatio;
			Packet.skillGaugeRecoveryRate *= powerRatio;
			Packet.skillGaugeDrainRate *= powerRatio;
			Packet.skillGaugeDecreaseRate *= powerRatio;
			Packet.staminaDrainRate *= powerRatio;
			Packet.staminaRecoveryRate *= powerRatio;
			Packet.staminaDecreaseRate *= powerRatio;
			Packet.effectRange *= powerRatio;
		}

		/// <summary>
		/// ネットワークから引っ張ってきたactionSkillMasterのpacket に焼き込まれたパラメータを乱数で拾ってきたパラメータで上書きする
		/// </summary>
		public RandomSkillParameter CreateRandomSkillParameter()
		{
			// Returns a new object without storing it in this skill's randomSkillParameter; types
			// other than RANDOM_SPEED_UP get speedUpRate 0.
			var randomSkillParameter = new RandomSkillParameter();

			switch(Packet.actionSkillEffectTypeCode)
			{
				case ActionSkillEffectTypeCode.RANDOM_SPEED_UP:
					// Rates become hundredths, and max + 1 is passed because the integer
					// Random.Range excludes its upper bound. Rates 1.5 and 2.0 give a whole number
					// from 150 to 200, so the result is 1.50 to 2.00 in 0.01 steps.
					int min = (int)(Packet.minSpeedUpRate * 100);
					int max = (int)(Packet.maxSpeedUpRate * 100);
					randomSkillParameter.speedUpRate = UnityEngine.Random.Range(min, max + 1) / 100f;
					break;
			}

			return randomSkillParameter;
		}

		/// <summary>
		/// 指定順位でスキルが効いてよいか
		/// </summary>
		public bool GetUseRankUpSpeedUp(int rank)
		{
			switch (Packet.actionSkillEffectTypeCode)
			{
				// 1位以外
				case ActionSkillEffectTypeCode.RANK_UP_SPEED_UP:
					// Rank 0 is the only rank refused, and only for RANK_UP_SPEED_UP; every other
					// type always returns true.
					if (rank == 0)
					{
						return false;
					}
					break;
			}
			return true;
		}
	}
}
