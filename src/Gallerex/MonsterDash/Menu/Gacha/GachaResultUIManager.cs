/*
 * Builds the gacha result screen. On Awake it shows the menu's lower areas, creates one
 * MonsterIcon per monster in the stored gacha result under a grid, labels each with its level, and
 * marks initialization complete. Update fires the move-in FSM events once that flag and the
 * inherited move-in flag are both set. It turns button taps back on in the first Update after
 * OnShowResult is called. The back and OK buttons both return to the gacha top scene.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Codes;

//*****************************************************************************
// ガチャ結果画面
//*****************************************************************************
namespace Gallerex.MonsterDash.Menu.Gacha
{
	public class GachaResultUIManager : BaseUIManager
	{
		[SerializeField] private GameObject notifyObj;
	    [SerializeField] private UIGrid uiGrid;
		[SerializeField] private GameObject monsterIconPrefab;

		/// <summary>
		/// Set by OnShowResult and cleared by the next Update, which is when taps and date-change
		/// checks are turned back on.
		/// </summary>
		private bool isShowingResult = false;// 結果表示中かどうか

		#region Lifecycle
		//-------------------------------------------------------------------------
		private void Awake()
		{
			CreateButtonList();
		}
		
		//-------------------------------------------------------------------------
		private void Start()
		{
		}
		
		//-------------------------------------------------------------------------
		private void Update()
		{
			// アニメーション中は以下の処理をスキップ
			if(isShowingResult)
			{
				// アニメーションが終わった際にボタン操作を可能に
				isShowingResult = false;
				
				MenuUIInfo info = MenuUIInfo.getInstance();
				info.IsButtonTapEnabled = true;
				info.IsDateChangeCheckEnabled = true;
				
				MenuUIManager.Instance.IsMenuButtonTapEnabled = true;

			}
			
			// Runs only once, because the flag is cleared before the scene FSM gets
			// DO_OBJECT_MOVE_IN and the UI FSM gets DO_NEXT. It waits for CreateButtonList to set
			// isInitializeComplete.
			if(isMoveInEnabled && isInitializeComplete){
				isMoveInEnabled = false;
			   	SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
				SetUIManagerFsmEvent("DO_NEXT");
			   return;
			}
		}
		#endregion
		
		#region Override
		//-------------------------------------------------------------------------
		/// <summary>
		/// Ui管理クラスに渡すボタンイベントの作成.
		/// </summary>
		/// <param name='btnName'>
		/// Button名
		/// 各クラスで、ボタン名「MenuConstants.ButtonName.ToString()」のenumを使用.
		/// </param>
		public override void OnTapProc(ButtonName btnName)
		{
			string buttonName = btnName.getButtonName();
			Debug.Log("GachaResult.OnTapProc() : btnName [" + buttonName + "]");

			MenuUIInfo info = MenuUIInfo.getInstance();
			
			// Taps are ignored while disabled, and each handled button disables them first, so a
			// second tap during the scene switch does nothing.
			if(!info.IsButtonTapEnabled){
				return;
			}
			switch(buttonName)
			{
			// 戻るボタン
			case "BackSceneBtn":
					// Differs from OKBtn only in the sound effect played; both set the next scene
					// to the gacha top and raise DO_SCENE_SWITCH on the main FSM.
					info.IsButtonTapEnabled = false;
					SoundManager.Instance.PlaySe("se01", false, 1f);

					mainRootFsm.Fsm.GetFsmString("NextSceneName").Value = MenuConstants.SCENE_GACHA_TOP;
					mainRootFsm.GetComponent<PlayMakerFSM>().Fsm.Event("DO_SCENE_SWITCH");
				break;
			case "OKBtn":
					info.IsButtonTapEnabled = false;
					SoundManager.Instance.PlaySe("se00", false, 1f);

					mainRootFsm.Fsm.GetFsmString("NextSceneName").Value = MenuConstants.SCENE_GACHA_TOP;
					mainRootFsm.GetComponent<PlayMakerFSM>().Fsm.Event("DO_SCENE_SWITCH");
				break;
			default:
				break;
			}
		}
		#endregion
		
		#region Initialize
		private void OnInitialize()
		{
			MenuUIInfo info = MenuUIInfo.getInstance();
			info.NowScene = SceneNameDefine.SCENE.MAIN_GACHA_RESULT;
			Resources.UnloadUnusedAssets();
			CommonUIManager.Instance.FadeUI.FadeIn(MenuConstants.SCENE_FADE_TIME);
		}
		#endregion
		
		void OnShowResult()
		{
			isShowingResult = true;
		}

		#region CreateButton
		private void CreateButtonList()
		{
			MenuUIManager menuUIManager = MenuUIManager.Instance;
			// Turns back on the menu's variable and button areas, which GachaRunManager.Start
			// switches off during the draw.
			menuUIManager.VariabilityAreaObj.SetActive(true);
			menuUIManager.BtnAreaObj.SetActive(true);
			menuUIManager.enabled = true;

			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			//	ガチャ画面に遷移した際、設定されてくる全部の値が入ってくる
			GachaResultPacket gachaResult = menuUIInfo.GachaResult;
			
			Dictionary<int, MonsterMasterPacket> monsterMasterDictionary = MasterDataContainer.GetInstance().MonsterMasterDictionary;
			
			List<PlayerMonsterPacket> monsterPacketList = gachaResult.addMonsterPacketList;
			foreach(PlayerMonsterPacket monsterPacket in monsterPacketList){
				GameObject monsterIconObject = Instantiate(monsterIconPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				
				MonsterIcon monsterIcon = monsterIconObject.GetComponent<MonsterIcon>();
				monsterIcon.Initialize(monsterPacket);
				// Hides the lock, new, target and use overlays so only the monster and its level
				// label show.
				monsterIcon.SetObjectActiveLock(false);
				monsterIcon.SetObjectActiveNew(false);
				monsterIcon.SetObjectActiveTarget(false);
				monsterIcon.SetObjectActiveUse(false);
				
				MonsterMasterPacket monsterMasterPacket = monsterMasterDictionary[monsterPacket.monsterId];
				
				// 強化レベル
				if(monsterPacket.level == monsterMasterPacket.speedEachLevelList.Count){
					monsterIcon.levelLabel.text = "Lv.[ffff00]MAX[-]";
				}else{
					monsterIcon.levelLabel.text = string.Format("Lv.{0}", monsterPacket.level);
				}
				
				
				// Parented to the grid with unit scale and zero position so the Reposition call
				// below lays all icons out.
				monsterIconObject.transform.parent = uiGrid.gameObject.transform;
				monsterIconObject.transform.localScale = Vector3.one;
				monsterIconObject.transform.localPosition = Vector3.zero;
			}

	        uiGrid.repositionNow = true;
    	    uiGrid.Reposition();
	
			isInitializeComplete = true;
		}
		#endregion
		
		
	}
}
