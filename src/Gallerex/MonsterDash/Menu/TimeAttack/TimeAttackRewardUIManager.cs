/*
 * Runs the time-attack reward screen as a state machine that Update moves forward once per frame.
 * If menuUIInfo has no cached info for the target id, it requests it from the server. It then
 * builds the reward list, waits until every reward texture started so far has loaded, plays the
 * move-in event, and finally enables taps. The instance is kept as a static singleton so each
 * TimeAttackRewardContainer can ask it for textures and report monster taps. Scene buttons and
 * dialog buttons are routed separately, both gated by menuUIInfo.IsButtonTapEnabled. A monster tap
 * leads through move-out to the monster detail UI.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Menu.Home;
using static Gallerex.MonsterDash.Documents.RewardEntity;
using Assets.Script.ApiClient;

namespace Gallerex.MonsterDash.Menu.TimeAttack {
	/// <summary>
	/// time attack reward UI manager.
	/// </summary>
	public class TimeAttackRewardUIManager : BaseUIManager {
		
		
		[SerializeField]
		UITable	rewardTable;
		[SerializeField]
		GameObject rewardItemPrefab;
		
		// UI Scroll
		[SerializeField]
		UIScrollBar uiScrollBar;
		[SerializeField]
		UIScrollView uiScrollView;
		[SerializeField]
		UISprite upSprite;
		[SerializeField]
		UISprite downSprite;
		
		// no fade panel
		[SerializeField] GameObject noFadePanelObj;
		
		//caution statement.
		[SerializeField]
		GameObject cautionStatementObj;
		
		// time attack dialog manager
		[SerializeField] TimeAttackDialogManager timeAttackDialogManager;
		
		// time attack reward UI manager
		private static TimeAttackRewardUIManager instance;
		
		/// <summary>
		/// Starts as Invalid, and Awake sets it to Request, or to SetInformation when the info is
		/// already cached. Update then moves it step by step to End.
		/// </summary>
		TimeAttackRewardStatus taRewardStatus = TimeAttackRewardStatus.Invalid;
		
		// monster detail reward monster
		RewardMonster monsterDetailRewardMonster = null;
		
		// API client of time attack info api
		private TimeAttackInfoApiClient timeAttackInfoApiClient;
		
		
		// menu UI info
		private MenuUIInfo menuUIInfo;

		// resource manager
		ResourceManager resMng;
		
		/// <summary>
		/// Names of reward textures whose load has been started. GetRewardTexture adds each name
		/// once, and CheckResourceStatus waits for all of them.
		/// </summary>
		private List<string> startedLoadTextureList = new List<string>();
		
		// tex tag
		static Dictionary<string, int> ads;
		static Dictionary<string, int> adt;
		
		
		private enum TimeAttackRewardStatus {
			Invalid             = -1,
			Request             =  0,   // request
			WaitResult          =  1,   // wait result
			SetInformation      =  2,   // set information
			ShowInformation     =  3,   // show information
			Finally             =  4,   // finally
			End                 =  5    // end
		};
		
		
		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>The instance.</value>
		public static TimeAttackRewardUIManager Instance {
			get {
				return instance;
			}
		}
		
		void Awake () {
			// Sets the static instance that TimeAttackRewardContainer.Awake reads. Both the common
			// and the time-attack dialog managers are told to notify this object.
			instance = this;

			commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
			commonDialogUIManager.NotifyObj = gameObject;
			
			// time attack dialog manager
			timeAttackDialogManager.NotifyObj = gameObject;

			// resource manager
			resMng = Singleton<ResourceManager>.Instance;
			
			menuUIInfo = MenuUIInfo.getInstance();
			menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_HOME_TIME_ATTACK_REWARD;
			SetSceneName(SceneNameDefine.SCENE.MAIN_HOME_TIME_ATTACK_REWARD);
			
			// The cache is keyed by TimeAttackTargetId. A hit skips the server request and goes
			// straight to building the list.
			if(menuUIInfo.TimeAttackInfoDictionary != null && menuUIInfo.TimeAttackInfoDictionary.ContainsKey(menuUIInfo.TimeAttackTargetId)) {
				//既に情報は取得してある
				taRewardStatus = TimeAttackRewardStatus.SetInformation;
			}else{
				taRewardStatus = TimeAttackRewardStatus.Request;
			}
		}
		
		// Update is called once per frame
		void Update () {
			// Each one-shot state runs once and moves to the next state. WaitResult and
			// ShowInformation stay where they are until their condition holds. A state that
			// returns skips the Android key check and the scroll-arrow update for that frame.
			switch(taRewardStatus) {
				case TimeAttackRewardStatus.End:
					break;		// end
				
				case TimeAttackRewardStatus.Request:
					RequestProc();
					taRewardStatus = TimeAttackRewardStatus.WaitResult;
					break;
				
				case TimeAttackRewardStatus.WaitResult:		
					// On an error or a maintenance response, the state is left at WaitResult and
					// the header is hidden. What happens next is decided when the error dialog
					// closes, in OnClosedErrorDialog.
					if(timeAttackInfoApiClient.CheckUpdateComplete()) {
						//通信完了
						if(timeAttackInfoApiClient.CheckError()) {
							//ERROR時
							errPacket = timeAttackInfoApiClient.ErrorPacket;
							errKind							= ERROR_KIND.API;
							OnError();
							headerFsm.gameObject.SetActive(false);
							return;
						}else if(timeAttackInfoApiClient.CheckMaintenance()) {
							//ERROR時
							maintenancePacket = timeAttackInfoApiClient.MaintenancePacket;
							errKind						= ERROR_KIND.MAINTENANCE;
							OnMaintenance();
							headerFsm.gameObject.SetActive(false);
							return;
						}
						
						if(menuUIInfo.TimeAttackInfoDictionary == null) {
							menuUIInfo.TimeAttackInfoDictionary = new Dictionary<int, TimeAttackInfoPacket>();
						}
						
						// Dictionary.Add throws if the key already exists. This path is only
						// reached when Awake found no entry for the id.
						menuUIInfo.TimeAttackInfoDictionary.Add(menuUIInfo.TimeAttackTargetId, timeAttackInfoApiClient.GetResult());
						taRewardStatus = TimeAttackRewardStatus.SetInformation;
					}
					// Returning here skips the Android key check and the scroll update while the
					// request is still running.
					return;		// wait result
				
				case TimeAttackRewardStatus.SetInformation:
					SetInformation();
					taRewardStatus = TimeAttackRewardStatus.ShowInformation;
					break;		// set information
				
				case TimeAttackRewardStatus.ShowInformation:
					// True when every started texture load has reached END, or when no texture has
					// been requested yet.
					if (!CheckResourceStatus()) {
						return;
					}
					
					SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
					taRewardStatus = TimeAttackRewardStatus.Finally;
					break;		// set information.
					
				case TimeAttackRewardStatus.Finally:
					// FinallyProc enables taps and sets isShowInformationPanel, which turns on the
					// arrow updates in OnValueChangeScrollBar.
					FinallyProc();
					taRewardStatus = TimeAttackRewardStatus.End;
					return;
			}
			
			CheckAndroidKeyTap();
			OnValueChangeScrollBar();
		}
		
		
		
		/// <summary>
		/// Requests the proc.
		/// </summary>
		void RequestProc() {
			// Creates a new client for each request; Update polls it while in WaitResult.
			timeAttackInfoApiClient = new TimeAttackInfoApiClient();
			timeAttackInfoApiClient.Request(menuUIInfo.TimeAttackTargetId);
		}
		
		
		
		/// <summary>
		/// Sets the information.
		/// </summary>
		private void SetInformation() {
			// 中注意書き
			NGUITools.AddChild(rewardTable.gameObject, cautionStatementObj);
			
			// The entry is sure to exist here: SetInformation is only entered after Awake found
			// the id or WaitResult added it.
			TimeAttackInfoPacket timeAttackInfo = menuUIInfo.TimeAttackInfoDictionary[menuUIInfo.TimeAttackTargetId];
			List<TimeAttackRewardPacket> timeAttackRewardPacketList = timeAttackInfo.timeAttackRewardPacketList;
			
			// Each reward packet gets its own child made from rewardItemPrefab, which must carry a
			// TimeAttackRankRewardItem component. The caution statement was added to the table
			// before these children.
			foreach (var rewardpacket in timeAttackRewardPacketList) {
				// set up each item
				GameObject rewardRankItem = NGUITools.AddChild(rewardTable.gameObject,rewardItemPrefab);
				TimeAttackRankRewardItem rankRewardItem = rewardRankItem.GetComponent<TimeAttackRankRewardItem>();
				rankRewardItem.init(rewardpacket);
			}
			
			// Reposition lays out the newly added children, and ResetPosition moves the scroll
			// view back to its starting position.
			rewardTable.Reposition();
			uiScrollView.ResetPosition();
		}
		
		
		/// <summary>
		/// Checks the resource status.
		/// </summary>
		/// <returns><c>true</c>, if resource ready, <c>false</c> otherwise.</returns>
		bool CheckResourceStatus() {
			bool isResourceReady = true;
			// One unfinished load is enough to make the result false, even though the loop checks
			// every name.
			foreach (var spriteName in startedLoadTextureList) {
				if (resMng.GetLoadState(spriteName) != ResourceManager.LoadState.END) {
					isResourceReady = false;
				}
			}
			
			return isResourceReady;
		}
		
		void FinallyProc() {
			// tap制限をtrue
			menuUIInfo.IsButtonTapEnabled = true;
			isShowInformationPanel = true;
			
			noFadePanelObj.SetActive(true);
		}
		
		//--------------------------------------------------
		// Tap event callback
		//--------------------------------------------------
		
		public override void OnTapProc(ButtonName btnName) {
			string name = btnName.getButtonName();
			Debug.Log("TimeAttackRewardUIManager.OnTapProc() : btnName [" + name + "], IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");
			
			// ダイアログによってキーイベントを無効化されている時
			if (timeAttackDialogManager.IsDialogOpen) {
				// While a time-attack dialog is open, the back button closes it and re-enables
				// taps even if taps were disabled. Other buttons fall through to the normal
				// checks.
				if (name == "BackSceneBtn") {
					timeAttackDialogManager.OnCloseDialog();
					menuUIInfo.IsButtonTapEnabled = true;
					return;
				}
			}
			
			if (!menuUIInfo.IsButtonTapEnabled) {
				return;
			}
			
			switch (name) {
			case "BackSceneBtn":
				// Taps are disabled before the scene switch so later taps during the change are
				// ignored. An open common dialog is closed first.
				menuUIInfo.IsButtonTapEnabled = false;
				
				Singleton<SoundManager>.Instance.PlaySe("se01");
			
				// 共通ダイアログを閉じる
				if (commonDialogUIManager.IsDialogOpen) {
					commonDialogUIManager.OnCloseDialog();
				}
				
				//time attack toppageへ遷移
				SetMainRootFsmString("NextSceneName", "TimeAttackTop");
				SetMainRootFsmEvent("DO_SCENE_SWITCH");
				break;
				
			default:
				base.OnTapProc(btnName);
				break;
			}
		}
		
		
		/// <summary>
		/// Raises the tap dialog proc event.
		/// </summary>
		/// <param name="btnName">Button name.</param>
		public override void OnTapDialogProc(ButtonName btnName) {
			string name = btnName.getButtonName();
			Debug.Log("TimeAttackRanking.OnTapDialogProc() : btnName [" + name + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");
			
			if (!menuUIInfo.IsButtonTapEnabled) {
				return;
			}
			
			// Cancel and the back key close whichever dialog is open, checking the time-attack
			// dialog before the common one. OK closes only a time-attack dialog. Other names go to
			// base.OnTapProc.
			switch (name) {
			// キャンセル or 背景 or Androidキー
			case "CancelBtn":
				case "BackKeyBtn":
					Singleton<SoundManager>.Instance.PlaySe("se01");
					if (timeAttackDialogManager.IsDialogOpen) {
						timeAttackDialogManager.OnCloseDialog();
					} else {
						commonDialogUIManager.OnCloseDialog();
					}
					break;
				
				// OKボタン
				case "OKBtn":
					Singleton<SoundManager>.Instance.PlaySe("se00");
					if (timeAttackDialogManager.IsDialogOpen) {
						timeAttackDialogManager.OnCloseDialog();
					}
					break;
				
				default:
					base.OnTapProc(btnName);
					break;
			}
		}
		
		/// <summary>
		/// Ons the tap monster icon.
		/// </summary>
		/// <param name="monster">Monster.</param>
		public void OnTapMonsterIcon(RewardMonster monster) {
			Debug.Log("OnTapMonsterIcon(" + monster.monsterId + ")");
			
			// Taps carrying monsterId -1 are ignored before the tap flag is checked.
			if (monster.monsterId == -1) {
				return;
			}
			
			// タップ不可
			if (!menuUIInfo.IsButtonTapEnabled) {
				return;
			}
			
			// The monster is kept for OnShowMonsterDetail, and taps stay disabled from here until
			// something such as OnFinishedFadeIn re-enables them.
			monsterDetailRewardMonster = monster;
			
			menuUIInfo.IsButtonTapEnabled = false;
			Singleton<SoundManager>.Instance.PlaySe("se00");
			
			this.SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
		}
		
		// next
		public void OnShowMonsterDetail() {
			CommonUIManager commonUIManager = Singleton<CommonUIManager>.Instance;
			MonsterDetailUI monsterDetailUI = commonUIManager.MonsterDetailUI;
			monsterDetailUI.NotifyObj = gameObject;
			
			Dictionary<int, MonsterMasterPacket> monsterMasterMap = MasterDataContainer.GetInstance().MonsterMasterDictionary;
			// When no monster has been stored, the detail UI is shown without being set up from a
			// reward here.
			if (monsterDetailRewardMonster != null) {
				monsterDetailUI.InitializeFromRewardMonster(monsterDetailRewardMonster);
			}
			
			commonUIManager.ShowMonsterDetailUI();
		}
		
		/// <summary>
		/// Ons the finished fade out.
		/// </summary>
		public void OnFinishedFadeOut() {
			CommonUIManager commonUIManager = Singleton<CommonUIManager>.Instance;
			FadeUI fadeUI = commonUIManager.FadeUI;
			// Making this object the fade UI's NotifyObj lets the fade report back to it;
			// OnFinishedFadeIn clears NotifyObj again.
			fadeUI.NotifyObj = gameObject;
			fadeUI.FadeIn(MenuConstants.SCENE_FADE_TIME);
		}
		
		/// <summary>
		/// Raises the finished fade in event.
		/// </summary>
		public void OnFinishedFadeIn() {
			CommonUIManager commonUIManager = Singleton<CommonUIManager>.Instance;
			FadeUI fadeUI = commonUIManager.FadeUI;
			fadeUI.NotifyObj = null;
			
			// Re-enables taps and moves both the main screen and the header back in.
			menuUIInfo.IsButtonTapEnabled = true;
			this.SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
			headerFsm.Fsm.Event("DO_OBJECT_MOVE_IN");
		}
		
		/// <summary>
		/// Raises the closed error dialog event.
		/// </summary>
		public override void OnClosedErrorDialog() {
			
			// While isDialogCloseEventDisabled is set, closing the error dialog does nothing.
			if(isDialogCloseEventDisabled) {
				return;
			}
			switch(errKind) {
			// An API error returns to the time-attack top scene, and a maintenance response is
			// handed back to OnMaintenance.
			case Common.BaseUIManager.ERROR_KIND.API:
				menuUIInfo.IsButtonTapEnabled = false;
				
				//time attack toppageへ遷移
				SetMainRootFsmString("NextSceneName", "TimeAttackTop");
				SetMainRootFsmEvent("DO_SCENE_SWITCH");
				break;
			case Common.BaseUIManager.ERROR_KIND.MAINTENANCE:
				OnMaintenance();
				break;
			default:
				break;
			}
		}
		
		
		/// <summary>
		/// Ons the value change scroll bar.
		/// </summary>
		private void OnValueChangeScrollBar(){
			if(isShowInformationPanel){
				// Runs only after FinallyProc has set isShowInformationPanel. While the bar is not
				// fully opaque, both arrows hide and the view does not drag when its content fits.
				if(uiScrollBar.alpha < 1f ){
					upSprite.enabled = false;
					downSprite.enabled = false;
					uiScrollView.disableDragIfFits = true;
				}else{
					// The value is rounded to two places, away from zero. Then 0.05 or less shows
					// only the down arrow, and 0.95 or more shows only the up arrow. For example,
					// 0.03 shows only down, 0.5 shows both, and 0.97 shows only up.
					double scrollBarValue = Math.Round(uiScrollBar.value,2,MidpointRounding.AwayFromZero);
					if( scrollBarValue <= 0.05f ){
						upSprite.enabled = false;
						downSprite.enabled = true;
					}else if(scrollBarValue >= 0.95f ){
						upSprite.enabled = true;
						downSprite.enabled = false;
					}else{
						upSprite.enabled = true;
						downSprite.enabled = true;
					}
					
					uiScrollView.enabled = true;
					//ListItemよりも小さい時はドラックしない
					if(uiScrollBar.barSize < 1f){
						uiScrollView.disableDragIfFits = false;
					}else{
						uiScrollView.disableDragIfFits = true;
					}
				}
			}
		}		
		
		
		/// <summary>
		/// テクスチャを読み込む
		/// </summary>
		/// <returns>読み込んだテクスチャ</returns>
		/// <param name="textureModelId">モデルID</param>
		public Texture GetRewardTexture(int textureModelId) {
			if (textureModelId == -1) {
				return null;
			}
			
			// Model id -1 returns null without loading anything. Otherwise the name is "mr" plus
			// the id padded to five digits, so 42 gives "mr00042". The bundle and texture loads
			// start only on the first call for that name; later calls just check the load state
			// and return the texture once it is END.
			string textureName = "mr" + string.Format("{0:D5}", textureModelId);
			if (!startedLoadTextureList.Contains(textureName)) {
				startedLoadTextureList.Add(textureName);
				// バンドルデータが呼ばれているか
				resMng.LoadAssetBundleData("data/", textureName, 0);
				resMng.LoadTexture(string.Empty, textureName, textureName, 0);
			}
			if(resMng.GetLoadState(textureName) == ResourceManager.LoadState.END) {
				return resMng.GetTexture(textureName);
			}
			return null;
		}
	}
}
