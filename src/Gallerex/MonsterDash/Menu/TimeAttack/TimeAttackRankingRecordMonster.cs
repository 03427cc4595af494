/*
 * Fills one team slot of a time attack ranking record with a monster icon. Initialize prefers the
 * player's own monster data when muId is found in the player's monster dictionary, and otherwise
 * draws the icon from the master monster id. It then blanks the level text and hides the extra
 * info. monsterId is public so the team view can read the leader from it.
 */
using UnityEngine;
using System;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Data;
using Gallerex.MonsterDash.Common.Monster;

namespace Gallerex.MonsterDash.Menu.TimeAttack {
	internal class TimeAttackRankingRecordMonster : MonoBehaviour 
	{
		[SerializeField]
		private MonsterIcon monsterIcon;
		[SerializeField]
		private TimeAttackRankingUIManager uiManager;
		public int monsterId = -1;
		private int slotId = -1;
		private long muId = -1;
		private PlayerMonsterPacket packet;

		public void Initialize(long muId, int monsterId, int slotId) {
			this.slotId = slotId;
			this.muId = muId;
			this.monsterId = monsterId;

			var masterDic = Gallerex.MonsterDash.Common.Data.MasterDataContainer.GetInstance ().MonsterMasterDictionary;
			
			// A muId of -1, or one the player does not own, falls back to the master monster icon.
			if (muId != -1) {
				var pmonDic = PlayerObject.getInstance().PlayerMonsterDictionary;
				
				if (pmonDic.ContainsKey (muId)) {
					packet = pmonDic [muId];
					monsterIcon.Initialize (packet);
				} else {
					monsterIcon.InitializeFromMonsterId(monsterId);
				}
			} else {
				monsterIcon.InitializeFromMonsterId(monsterId);
				
			}

			monsterIcon.levelLabel.text = String.Empty;
			
			monsterIcon.SetObjectActiveInfo(false);
		}

		public void SetBlank() {
			// Clears the icon by initializing it with no packet.
			monsterIcon.Initialize (null);
		}


	}
}
