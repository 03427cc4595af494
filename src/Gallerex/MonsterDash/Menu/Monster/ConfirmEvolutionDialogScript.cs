/*
 * Builds the confirmation dialog that lists the materials for the monster chosen for evolution.
 * Initialize reads the page number and the main monster's muId from the shared monster data cache,
 * looks up the player's monster and then its master record, and picks the evolution entry at that
 * page index. It then replaces the children under materialParent with one material prefab per
 * material entry and lays out the grid again. CompleteOpenHandler turns menu button taps back on,
 * and CompleteCloseHandler tells NotifyObj that the dialog has closed.
 */
using UnityEngine;
using System.Collections.Generic;
using location = Gallerex.MonsterDash.StaticResources.Location;
using cache = Gallerex.MonsterDash.Menu.Monster.Data.MonsterDataCache;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Common.BitmapFont;

using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Monster;
using Gallerex.MonsterDash.Menu.One;
using Gallerex.MonsterDash.One.Dragon;
using Gallerex.MonsterDash.One.Util;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Menu.Monster.Data;

namespace Gallerex.MonsterDash.Menu.Monster
{
    public class ConfirmEvolutionDialog : CommonDialog
    {
		/// <summary>
		/// Receives the OnClosedConfirmEvolutionDialog message when closing completes; if it is
		/// null, no message is sent.
		/// </summary>
		[SerializeField]
		GameObject notifyObj;
		
		[SerializeField]
		private UIGrid uiGrid;
		
		[SerializeField]
    	private Object materialPref;
		
		[SerializeField]
		private GameObject materialParent;
		
		public GameObject NotifyObj
		{
			get{
					return this.notifyObj;
			}
			
			set{
				this.notifyObj = value;
			}	
		}
		
		public void Initialize()
		{
			// The dialog starts at zero scale, so it is not visible after Initialize.
			this.gameObject.transform.localScale = Vector3.zero;
			
			cache cacheObj = cache.getInstance();
			int evolutionMaterialPageNo = cacheObj.MonsterEvolutionMaterialPageNo;
			long mainMonsterMuId = cacheObj.MonsterEvolutionMainMuId;
			
			// Both dictionary indexers throw KeyNotFoundException if the cached muId is not owned
			// or its monsterId has no master record.
			PlayerMonsterPacket playerMonster = PlayerObject.getInstance().PlayerMonsterDictionary[mainMonsterMuId];
			MonsterMasterPacket monsterMaster = MasterDataContainer.GetInstance().MonsterMasterDictionary[playerMonster.monsterId];
			
			// The page number is used directly as a list index, so a page outside the evolution
			// list throws ArgumentOutOfRangeException.
			MonsterEvolutionEntity monsterEvolutionEntity = monsterMaster.monsterEvolutionEntityList[evolutionMaterialPageNo];
			List<MonsterEvolutionMaterialEntity> evolutionList = monsterEvolutionEntity.monsterEvolutionMaterialEntityList;
			
			// 既存のmaterialに対してインスタンス化処理を破棄
			foreach(Transform child in this.materialParent.transform)
			{
				// Destroy takes effect only after the current frame's update, so the old children
				// are still in the hierarchy while the new ones are added.
				Destroy(child.gameObject);
			}	
			
			foreach(MonsterEvolutionMaterialEntity monsterEvolutionMaterialEntity in evolutionList)
			{
       			// Prefabのインスタンス化
			    GameObject obj = (GameObject)Instantiate(
				                                   this.materialPref,
				                                   Vector3.zero,
				                                   Quaternion.identity);
				
				MonsterEvolutionMaterial monsterEvolutionMaterial = obj.GetComponentInChildren<MonsterEvolutionMaterial>();
				// The page number is passed on so that MONSTER materials count the muIds selected
				// for this same page.
				monsterEvolutionMaterial.init(evolutionMaterialPageNo, monsterEvolutionMaterialEntity);
				
				// Assigning transform.parent keeps the world transform, so local scale and
				// position are reset on the next lines.
				obj.transform.parent = this.materialParent.transform;
				obj.transform.localScale = Vector3.one;
				obj.transform.localPosition = Vector3.zero;
			}		
			
			// 再描画
			this.uiGrid.repositionNow = true;
			// Setting repositionNow asks for a layout on the grid's next update, and Reposition
			// also lays out the children now.
			this.uiGrid.Reposition();
		}
		
		/// <summary>
		/// モンスター芝生エリアのタッチ（画面遷移）を有効化する
		/// </summary>
		public void CompleteOpenHandler()
		{
			MenuUIInfo menuUiInfo = MenuUIInfo.getInstance();
			menuUiInfo.IsButtonTapEnabled = true;
		}
		
		public void CompleteCloseHandler()
		{
			// Pageを開くときに送信する.
			if(NotifyObj != null)
			{
				// SendMessage calls a method with this name on every MonoBehaviour of NotifyObj
				// and, by default, logs an error if none has it.
				NotifyObj.SendMessage("OnClosedConfirmEvolutionDialog");		
			}
		}
	}
}
