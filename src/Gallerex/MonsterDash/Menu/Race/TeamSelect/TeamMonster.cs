/*
 * Represents one slot of a team. Initialize records the slot index, resolves the muid to the
 * player's monster packet, and instantiates a monster icon under this object with its lock, new,
 * use and target overlays turned off and a level label set. The tap and hold handlers report the
 * slot's muid and slot index to RaceTeamSelectUIManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Menu.Race.TeamSelect;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Data;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.Race.TeamSelect
{
    /// <summary>
    /// チームを構成するモンスタークラス.
    /// </summary>
    class TeamMonster : MonoBehaviour
    {
        /// <summary>
        /// モンスターアイコンのプレハブオブジェクト.
        /// </summary>
        [SerializeField]
        private GameObject monsterIconPrefab;

        /// <summary>
        /// 自身に紐付くプレイヤーモンスターパケット.
        /// </summary>
        PlayerMonsterPacket packet;
		
		/// <summary>
		/// UIManager.
		/// </summary>
		[SerializeField]
		private RaceTeamSelectUIManager uiManager;
		
		/// <summary>
		/// スロットId.
		/// </summary>
		private int slotId = -1;

        /// <summary>
        /// チームモンスターの初期化.
        /// </summary>
        /// <param name="muId">プレイヤーモンスターのmuid(未選択時は -1)</param>
        /// <param name="sId">スロットId</param>
        public void Initialize(long muId, int sId)
        {
			// スロットidを記録.
			this.slotId = sId;
        	
			// The master data is read here so the monster's level can be compared with the number
			// of levels it has.
			Dictionary<int, MonsterMasterPacket> monsterMasterDictionary = MasterDataContainer.GetInstance().MonsterMasterDictionary;

            // パズドラが選ばれていれば実体取得、していなければ null.
			if (muId != -1)
            {
				// packet is assigned only when muId is not -1. For -1 it keeps its previous value,
				// which is null on a fresh component, and the icon below is then initialized with
				// it.
				this.packet = PlayerObject.getInstance().PlayerMonsterDictionary[muId];
			}
			
            // アイコン初期化.
			GameObject icon = Instantiate(this.monsterIconPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			MonsterIcon teamMonsterIcon = icon.GetComponent<MonsterIcon>();
            teamMonsterIcon.Initialize(this.packet);
			teamMonsterIcon.SetObjectActiveLock(false);
			teamMonsterIcon.SetObjectActiveNew(false);
			teamMonsterIcon.SetObjectActiveUse(false);
			teamMonsterIcon.SetObjectActiveTarget(false);
	
			if (muId != -1)
			{
				MonsterMasterPacket monsterMaster = monsterMasterDictionary[this.packet.monsterId];
	            // A level equal to the number of entries in the per-level speed list counts as
	            // maximum. For example, with 50 entries, level 50 shows "Lv." followed by MAX in
	            // NGUI yellow markup, while level 12 shows "Lv.12".
	            if (this.packet.level == monsterMaster.speedEachLevelList.Count)
	            {
					// MAX.
					teamMonsterIcon.levelLabel.text = "Lv.[ffff00]MAX[-]";
	            } else {
					// Lv.
					teamMonsterIcon.levelLabel.text = string.Format("Lv.{0}", this.packet.level);
	            }
			} else {
				// An empty slot shows no level text.
				teamMonsterIcon.levelLabel.text = string.Empty;
			}
			
			// After the icon is parented, its scale is reset to one and its position to the slot's
			// origin, so it sits inside the slot.
			icon.transform.parent = this.transform;
			icon.transform.localScale = Vector3.one;
			icon.transform.localPosition = Vector3.zero;
		}

        /// <summary>
        /// パズドラをタップした時(野良・ヘルパー共通)の処理.
        /// </summary>
        public void OnTapMonster()
        {
        	// A filled slot reports its muid; otherwise -1 is reported. Both cases send the same
        	// slot id.
        	if (this.packet != null && this.packet.muid != -1)
        	{
				this.uiManager.OnTapMonster(this.packet.muid, this.slotId);
			}
			else
			{
				// 編集に行く.
				this.uiManager.OnTapMonster(-1, this.slotId);
			}
        }
        
        /// <summary>
        /// パズドラを長押しした時の処理.
        /// </summary>
        public void OnHoldMonster()
        {
        	// Holding the icon has an effect only on a filled slot with a valid muid; for an empty
        	// slot nothing is sent.
        	if (this.packet != null && this.packet.muid != -1)
        	{
				Debug.Log("Hold icon : " + this.packet.muid);
				this.uiManager.OnHoldMonster(this.packet.muid);
			}
        }
    }
}
