/*
 * Represents a checkpoint item picked up during a race. It times its effect from the master
 * packet's effectDuration, shows an effect object chosen by item type, and decides which players
 * the item affects. Update counts LifeTime down and destroys the effect when time runs out.
 * GetCheckPointItemTarget returns the centre player and the affected players together.
 */
using UnityEngine;
using System.Collections.Generic;

using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Race {
	[System.Serializable]
	public class CheckPointItem {

		public CheckPointItemMasterPacket Packet { get; private set; }
		public GameObject EffectObj;
		public float LifeTime { get; set; }
		public bool IsExpire { get { return LifeTime <= 0; } }

		public CheckPointItem(CheckPointItemMasterPacket packet) {
			Packet = packet;
			LifeTime = packet.effectDuration;
		}

		public void AttachObj(Player player) {
			// Item types without a mapping, such as FORCE_SWITCH, ask the cache for id -1.
			int effectId = getEffectId(Packet.checkPointItemEffectTypeCode);
			EffectObj = EffectObjectCacheManager.Instance.GetEffectObj(effectId);

			if (EffectObj != null) {
				EffectObj.transform.parent = player.gameObject.transform;
				EffectObj.transform.localPosition = player.Runner.MonsterObject.transform.localPosition;
				EffectObj.GetComponent<EffectBase>().StartSe(RaceManager.Instance.GetRaceSeVolume(player));
			}
		}

		private int getEffectId(CheckPointItemEffectTypeCode code){
			int effectId = -1;
			if (code == CheckPointItemEffectTypeCode.STAR){
				effectId = RaceConstants.EFFECT_ID_ITEM_STAR;
			}else if (code == CheckPointItemEffectTypeCode.SKILL_GAUGE_RECOVERY){
				effectId = RaceConstants.EFFECT_ID_ITEM_SKILL_RECOVERY;
			}else if (code == CheckPointItemEffectTypeCode.STAMINA_RECOVERY){
				effectId = RaceConstants.EFFECT_ID_ITEM_STAMINA_RECOVERY;
			}else if (code == CheckPointItemEffectTypeCode.BOMB_A){
				effectId = RaceConstants.EFFECT_ID_ITEM_BOMB_A;
			}else if (code == CheckPointItemEffectTypeCode.BOMB_B){
				effectId = RaceConstants.EFFECT_ID_ITEM_BOMB_B;
			}
			return effectId;
		}

		public void DetachObj() {
			if (EffectObj != null) {
				// The effect object is destroyed at once rather than finished, and LifeTime goes
				// to 0.
				UnityEngine.Object.DestroyImmediate(EffectObj);
			}
			LifeTime = 0;
		}

		public void Update(float t) {
			LifeTime = Mathf.Max(0, LifeTime - (t));

			// Items whose packet duration is 0 or less are not detached here.
			if (EffectObj != null && LifeTime <= 0 && Packet.effectDuration > 0) {
				DetachObj();
			}
		}

		public CheckPointItemTarget GetCheckPointItemTarget(Player player){
			Player effectPlayer = null;
			List<Player> toSendPlayers = new List<Player>();
			// Only Running or Breaking players count; users is the same list without the picker.
			List<Player> players = RaceManager.Instance.Players.FindAll(p => p.Status == Player.PlayerStatus.Running || p.Status == Player.PlayerStatus.Breaking);
			List<Player> users = players.FindAll(p => p != player);

			switch (Packet.checkPointItemEffectTypeCode) {
			case CheckPointItemEffectTypeCode.BOMB_A:
			case CheckPointItemEffectTypeCode.BOMB_B:
				switch (Packet.bombEffectTargetCode) {
				case CheckPointItemBombEffectTargetCode.ALL_RUNNER:
					toSendPlayers.AddRange(players);
					break;
				case CheckPointItemBombEffectTargetCode.TOP_RUNNER:
					if (users.Count > 0) {
						// The comparer puts larger RunningPosition first, so users[0] is the
						// leader.
						users.Sort((a,b) => a.RunningPosition < b.RunningPosition ? 1:-1);
						toSendPlayers.Add(users[0]);
					}
					break;
				case CheckPointItemBombEffectTargetCode.SELF_RUNNER:
				case CheckPointItemBombEffectTargetCode.SELF_TEAM_MEMBER:
					toSendPlayers.Add(player);
					break;
				case CheckPointItemBombEffectTargetCode.ITEM_OF_BOMB_TO_BOTTOM:
					// Ascending position puts the rearmost other player first.
					users.Sort((a,b) => a.RunningPosition > b.RunningPosition ? 1:-1);
					if (users.Count > 0) {
						toSendPlayers.Add(users[0]);
					}
					break;
				case CheckPointItemBombEffectTargetCode.RANDOM_RUNNER:
					// Random.value can be exactly 1, giving an index equal to Count, which the
					// check below rejects; with 4 users, a value of 0.6 picks index 2.
					int random = (int)(UnityEngine.Random.value * users.Count);
					if (users.Count > random) {
						toSendPlayers.Add(users[random]);
					}
					break;
				case CheckPointItemBombEffectTargetCode.ITEM_OF_BOMB_TO_LOWEST_SPEED:
					// Ascending speed puts the slowest other runner first; the stamina case below
					// works the same way.
					users.Sort((a,b) => a.Runner.Speed > b.Runner.Speed ? 1:-1);
					if (users.Count > 0) {
						toSendPlayers.Add(users[0]);
					}
					break;
				case CheckPointItemBombEffectTargetCode.ITEM_OF_BOMB_TO_LOWEST_STAMINA:
					users.Sort((a,b) => a.Runner.Stamina > b.Runner.Stamina ? 1:-1);
					if (users.Count > 0) {
						toSendPlayers.Add(users[0]);
					}
					break;
				default:
					break;
				}

				if (toSendPlayers.Count == 0) {
					break;
				}
				// One chosen player becomes the blast centre, and every counted player within
				// effectArea on either side joins once; a centre at 500 with effectArea 30 adds
				// everyone from 470 to 530.
				int centerIndex = UnityEngine.Random.Range(0, toSendPlayers.Count);
				effectPlayer = toSendPlayers[centerIndex];
				float areaStart = effectPlayer.RunningPosition - Packet.effectArea;
				float areaEnd = effectPlayer.RunningPosition + Packet.effectArea;
				foreach (Player p in players) {
					if (p.RunningPosition >= areaStart && p.RunningPosition <= areaEnd && !toSendPlayers.Contains(p)) {
						toSendPlayers.Add(p);
					}
				}
				break;
			case CheckPointItemEffectTypeCode.FORCE_SWITCH:
				// Affects all other counted players, with no centre player.
				toSendPlayers = users;
				break;
			case CheckPointItemEffectTypeCode.SKILL_GAUGE_RECOVERY:
			case CheckPointItemEffectTypeCode.STAMINA_RECOVERY:
			case CheckPointItemEffectTypeCode.STAR:
				// Recovery and star items affect only the picker and leave the target list empty.
				effectPlayer = player;
				break;
			}

			// Types not listed give a null centre and an empty list.
			CheckPointItemTarget checkPointItem = new CheckPointItemTarget(){
				effectTargetPlayer = effectPlayer,
				targetPlayerList = toSendPlayers
			};
			return checkPointItem;
		}

		public class CheckPointItemTarget{
			public Player effectTargetPlayer { get; set; }
			public List<Player> targetPlayerList { get; set; }

			public List<int> GetTargetPlayerIdList()
			{
				// Returns null only when targetPlayerList is null, which GetCheckPointItemTarget
				// never produces; otherwise the ids keep the list order.
				List<int> targetPlayerIdList = null;

				if (targetPlayerList != null)
				{
					targetPlayerIdList = new List<int>();
					targetPlayerList.ForEach(p => targetPlayerIdList.Add(p.PlayerId));
				}

				return targetPlayerIdList;
			}
		}
	}
}
