/*
 * Shows one time-attack reward, either as a monster icon or as an item texture, together with a
 * text line; only one of the two objects is active at a time. Monster rewards read the monster
 * master data for the name and the maximum level. Other rewards get their texture by model id from
 * the singleton TimeAttackRewardUIManager. When that texture is not ready yet, isLoad is set and
 * Update asks again each frame until a texture comes back. Taps on the monster icon go on to the
 * manager.
 */
using UnityEngine;

using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Monster;
using static Gallerex.MonsterDash.Documents.RewardEntity;

namespace Gallerex.MonsterDash.Menu.TimeAttack {
	/// <summary>
	/// time attack reward container.
	/// </summary>
	public class TimeAttackRewardContainer : MonoBehaviour {
		
		//--------------------------------------------------
		// Monster
		//--------------------------------------------------
		
		// monster icon object
		[SerializeField] GameObject monsterIconObj;
		
		// monster icon
		[SerializeField] MonsterIcon monsterIcon;
		
		
		//--------------------------------------------------
		// Other Reward
		//--------------------------------------------------
		
		// item object
		[SerializeField] GameObject itemObj;
		
		// item texture
		[SerializeField] UITexture itemTexture;
		
		//--------------------------------------------------
		// Common
		//--------------------------------------------------
		
		// time attack reward content
		[SerializeField] UILabel rewardContent;
		
		
		// time attack reward UI manager
		TimeAttackRewardUIManager timeAttackRewardUIManager;
		
		// reward monster
		RewardMonster rewardMonster;
		
		// isLoad flag
		bool isLoad;
		
		// reward model id
		int rewardModelId;
		
		void Awake() {
			// Reads the manager singleton here, so the manager's Awake must already have set
			// Instance. Otherwise the later texture and tap calls have no manager to use.
			timeAttackRewardUIManager = TimeAttackRewardUIManager.Instance;
			
			transform.localPosition = Vector3.zero;
		}
		
		// Update is called once per frame
		void Update () {
			// Polls only while a texture request is still waiting.
			if (isLoad) {
				SetRewardItemTexture();
			}
		}
		
		/// <summary>
		/// Inits for monster identifier.
		/// </summary>
		/// <param name="monster">Monster.</param>
		public void initForMonsterId(RewardMonster monster) {
			rewardMonster = monster;
			
			monsterIconObj.SetActive(true);
			itemObj.SetActive(false);
			
			monsterIcon.InitializeFromMonsterId(rewardMonster.monsterId);
			// All status overlays are switched off, so the reward icon shows only the monster.
			monsterIcon.SetObjectActiveLock(false);
			monsterIcon.SetObjectActiveNew(false);
			monsterIcon.SetObjectActiveTarget(false);
			monsterIcon.SetObjectActiveUse(false);
			monsterIcon.SetObjectActivePerfectSilver(false);
			monsterIcon.SetObjectActivePerfectGold(false);
			
			MasterDataContainer mpcContainer = MasterDataContainer.GetInstance();
			var monsterMasterDictionary = mpcContainer.MonsterMasterDictionary;
			// The indexer throws KeyNotFoundException if monsterId is not in the master data.
			var mpc = monsterMasterDictionary[monster.monsterId];
			
			// 表示レベル取得
			if(monster.level == mpc.speedEachLevelList.Count) {
				// The level counts as maximum when it equals the number of entries in
				// speedEachLevelList. With 10 entries, level 10 shows MAX in yellow and level 9
				// shows "Lv.9".
				monsterIcon.levelLabel.text = "Lv.[ffff00]MAX[-]";
			} else {
				monsterIcon.levelLabel.text = string.Format("Lv.{0}", monster.level);
			}
			
			// 報酬テキスト
			string baseText = ReplaceTagText.ReplaceKey("Menu_Home_Time_Attack_Reward_Type_Monster", "[MonsterName]", mpc.monsterName);
			// Dash shows MAX once dashLevel is 6 or more; below that the dash value itself is
			// shown. The count is appended at the end, for example "... x 2".
			string textDash = monster.dashLevel >= 6 ? "[ffff00]MAX[-]" : monster.dash.ToString();
			string text = ReplaceTagText.ReplaceText(baseText, "[Dash]", textDash);
			rewardContent.text = text + " x " + monster.numMonster.ToString();
		}
		
		/// <summary>
		/// Inits for other reward.
		/// </summary>
		/// <param name="modelId">Model id.</param>
		/// <param name="rewardName">Reward name.</param>
		/// <param name="rewardNum">Reward number.</param>
		public void initForOtherReward(int modelId, string rewardName, int rewardNum) {
			itemObj.SetActive(true);
			monsterIconObj.SetActive(false);
			
			// The id is stored before the first fetch because SetRewardItemTexture reads it, and
			// Update's retries use it again.
			rewardModelId = modelId;
			SetRewardItemTexture();

			rewardContent.text = rewardName + " x " + rewardNum;
		}
		
		
		// SetRewardItemTexture
		void SetRewardItemTexture() {
			Texture loadedTexture = timeAttackRewardUIManager.GetRewardTexture(rewardModelId);
			// A null result keeps isLoad true, so Update calls again on the next frame. Once a
			// texture arrives it is assigned and polling stops.
			if (loadedTexture == null) {
				isLoad = true;
				return;
			}
			
			itemTexture.mainTexture = loadedTexture;
			
			isLoad = false;
		}
		
		
		//--------------------------------------------------
		// tap event
		//--------------------------------------------------
		
		public void OnTapMonsterIcon() {
			// Only initForMonsterId sets rewardMonster, so a container that has only shown an item
			// ignores taps.
			if (rewardMonster != null) {
				Debug.Log("tap monster icon: id = " + rewardMonster.monsterId);
				timeAttackRewardUIManager.OnTapMonsterIcon(rewardMonster);
			}
		}
	}
}
