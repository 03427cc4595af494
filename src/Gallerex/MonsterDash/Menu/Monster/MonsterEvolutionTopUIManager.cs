/*
 * Runs the monster evolution screen. It builds one page per evolution branch of the chosen base
 * monster and, every frame, enables the OK button only when the current page's level, gold, goods
 * and material-monster requirements are met. Chosen material monsters are kept in MonsterDataCache
 * as page → material monster id → list of muIds, and this survives trips to the MonsterBox and
 * goods scenes, which pick or change them. On first entry, default materials are picked
 * automatically. Confirming goes through UI state machine events to a confirm dialog, an API
 * request that Update polls while a coroutine waits, and a result handler. That handler replaces
 * player data, carries lock and new markers over to the evolved monster, refreshes missions and
 * switches scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Assets.Script.ApiClient;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Monster.Data;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Menu.Monster{
    /// <summary>
    /// Extends BaseUIManager, whose inherited fields (commonDialogUIManager,
    /// isShowInformationPanel, yesOrNo, errKind, uiManagerFsm, isMoveInEnabled) this class sets and
    /// reads to drive its screen flow.
    /// </summary>
    public class MonsterEvolutionTopUIManager  :  BaseUIManager {

		/// <summary>
		/// Tells OnShowMonsterDetail how to build the detail view for the held monster; Invalid
		/// (the initial value) makes it log an error and show nothing.
		/// </summary>
		public enum HoldMonsterKind {
			Invalid = -1,
			Before,
			After,
			Material,
		}

		[SerializeField] private ButtonName 					okBtnName;
		[SerializeField] private UISprite						pageLeft;
		[SerializeField] private UISprite						pageRight;
		[SerializeField] private UIPagedView					pagedView;

		[SerializeField] private Object							evolutionItemPref;
		[SerializeField] private GameObject						evolutionItemParent;

		[SerializeField] private GameObject						dialogCameraObj;
		[SerializeField] private ConfirmEvolutionDialog			confirmEvolutionDialog;

		[SerializeField] private GameObject						dotsObj;
		[SerializeField] private GameObject						shadowPanelObj;

		/// <summary>
		/// Set only for HoldMonsterKind.Before, where the detail view is built from an owned
		/// monster's muId; -1 means not set.
		/// </summary>
		private long											monsterDetailMuId = -1;
		/// <summary>
		/// Set only for After and Material, where the detail view is built from master data by
		/// monster id; -1 means not set.
		/// </summary>
		private int												monsterDetailMonsterId = -1;

		private MonsterEvolutionApiClient						apiClient;
		/// <summary>
		/// Stats shown in the detail view of an evolved (After) monster, copied from the base
		/// monster in OnHoldMonsterFromMonsterId.
		/// </summary>
		private int												afterMonsterDetailActionSkillLevel = 1;
		private float											afterMonsterDetailSpeedPowerUp;
		private float											afterMonsterDetailStaminaPowerUp;
		private int												afterMonsterDetailDashLevel = 1;
		private int												afterMonsterDetailDash = 1;
		private HoldMonsterKind									holdMonsterKind = HoldMonsterKind.Invalid;

		/// <summary>
		/// Player packet of the base monster, set in CreateButtonInfo; while it is null the OK
		/// button stays disabled.
		/// </summary>
		private PlayerMonsterPacket								evolutionBeforeMonsterPacket;

		private PlayerPrefsUtil									playerPrefsUtil;
		private MonsterDataCache								monsterDataCache;
		private MenuUIInfo										menuUIInfo;

		/// <summary>
		/// True while the evolution request is in flight; Update polls the API client only while it
		/// is set, and clearing it ends the AsyncDataCommit coroutine.
		/// </summary>
		private bool											isEvolutionApiCommit = false;

		//============================================================
		// Awake.
		//============================================================
		private void Awake() {
			this.menuUIInfo = MenuUIInfo.getInstance();
			this.playerPrefsUtil = new PlayerPrefsUtil();
			this.commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
			this.commonDialogUIManager.NotifyObj = gameObject;
			// The cache must be fetched before CreateButtonInfo, which reads and may create the
			// material selections in it.
			this.monsterDataCache = MonsterDataCache.getInstance();
			CreateButtonInfo();

			// Paging arrows start hidden; Update shows them only once isShowInformationPanel is
			// true.
			this.isShowInformationPanel = false;
			this.pageLeft.enabled = false;
			this.pageRight.enabled = false;
		}

		//============================================================
		// Use this for initialization.
		//============================================================
		private void Start() {
		}

		//============================================================
		// メイン処理.
		//============================================================
		private void Update() {
			// While the request is pending, the back key, arrows and OK-state checks are all
			// skipped; the only work is to wait for completion.
			if (isEvolutionApiCommit) {
				if (apiClient.CheckUpdateComplete()) {
					isEvolutionApiCommit = false;
					// Closes the network dialog opened in OnCommitData; clearing the flag first
					// also lets AsyncDataCommit exit on its next step.
					this.commonDialogUIManager.OnCloseDialog();
				}
			} else {
				CheckAndroidKeyTap();

				//============================================================
				// シーンの移動開始.
				//============================================================
				if (isMoveInEnabled && isInitializeComplete) {
					this.isMoveInEnabled = false;
					SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
					SetUIManagerFsmEvent("DO_NEXT");
					return;
				}

				if (this.isShowInformationPanel) {
					// Example with totalPages 3: page 0 shows only the right arrow, page 2 only
					// the left, and page 1 both.
					if (this.pagedView.totalPages <= 1) {
						this.pageLeft.enabled = false;
						this.pageRight.enabled = false;
					} else if (this.pagedView.CurrentPage == 0) {
						this.pageLeft.enabled = false;
						this.pageRight.enabled = true;
					} else if (this.pagedView.CurrentPage + 1 == this.pagedView.totalPages) {
						this.pageLeft.enabled = true;
						this.pageRight.enabled = false;
					} else {
						this.pageLeft.enabled = true;
						this.pageRight.enabled = true;
					}
				}

				if (evolutionBeforeMonsterPacket != null) {
					MasterDataContainer masterDataContainer = MasterDataContainer.GetInstance();
					// Page numbers line up one-to-one with monsterEvolutionEntityList, because
					// CreateButtonInfo builds one page per entry in list order.
					MonsterMasterPacket monsterMasterPacket = masterDataContainer.MonsterMasterDictionary[evolutionBeforeMonsterPacket.monsterId];
					MonsterEvolutionEntity monsterEvolutionEntity = monsterMasterPacket.monsterEvolutionEntityList[pagedView.CurrentPage];

					PlayerObject playerObject = PlayerObject.getInstance();
					PlayerPacket playerPacket = playerObject.Player;
					var playerEvolutionGoodsPacketList = playerPacket.evolutionGoodsPacketList;
					var isCreateEnable = true;

					// The base monster's level must be at least the number of speedEachLevelList
					// entries; with 30 entries, level 29 disables OK.
					if (evolutionBeforeMonsterPacket.level < monsterMasterPacket.speedEachLevelList.Count) {
						isCreateEnable = false;
					}

					// Gold is checked only if the level check passed.
					if (isCreateEnable && PlayerObject.getInstance().PlayerStatus.gold < monsterEvolutionEntity.gold) {
						isCreateEnable = false;
					}

					if (isCreateEnable) {
						// A null selection dictionary (BackSceneBtn sets it null) disables OK.
						if (monsterDataCache.MonsterEvolutionMaterialMuIdListDicDic != null) {
							if (!monsterDataCache.MonsterEvolutionMaterialMuIdListDicDic.ContainsKey(pagedView.CurrentPage)) {
								// Adds an empty entry for the current page so the lookup below
								// cannot fail; missing material lists then simply count as zero
								// chosen.
								monsterDataCache.MonsterEvolutionMaterialMuIdListDicDic.Add(pagedView.CurrentPage, new Dictionary<int, List<long>>());
							}
							var materialMuIdListDic = monsterDataCache.MonsterEvolutionMaterialMuIdListDicDic[pagedView.CurrentPage];

							var monsterEvolutionMaterialEntityList = monsterEvolutionEntity.monsterEvolutionMaterialEntityList;

							foreach(var monsterEvolutionMaterialEntity in monsterEvolutionMaterialEntityList) {
								if (monsterEvolutionMaterialEntity.evolutionMaterialTypeCode == EvolutionMaterialTypeCode.GOODS) {
									var materialId = monsterEvolutionMaterialEntity.materialId;
									// どうぐ.
									PlayerEvolutionGoodsPacket playerEvolutionGoodsPacket = null;
									foreach(var viewPlayerEvolutionGoodsPacket in playerEvolutionGoodsPacketList) {
										if (viewPlayerEvolutionGoodsPacket.evolutionGoodsId == materialId) {
											playerEvolutionGoodsPacket = viewPlayerEvolutionGoodsPacket;
											break;
										}
									}
									// A goods material the player has no entry for counts as zero
									// owned; needing 3 while owning 2 also disables OK.
									if (playerEvolutionGoodsPacket == null || playerEvolutionGoodsPacket.numEvolutionGoods < monsterEvolutionMaterialEntity.numMaterial) {
										isCreateEnable = false;
										break;
									}
								} else if (monsterEvolutionMaterialEntity.evolutionMaterialTypeCode == EvolutionMaterialTypeCode.MONSTER) {
									// モンスター.
									var materialId = monsterEvolutionMaterialEntity.materialId;
									// Compares the muIds chosen for this material monster id with
									// the count needed; needing 2 with 1 chosen disables OK.
									if (!materialMuIdListDic.ContainsKey(materialId)) {
										materialMuIdListDic.Add(materialId, new List<long>());
									}
									var materialMuIdList = materialMuIdListDic[materialId];
									if (materialMuIdList.Count < monsterEvolutionMaterialEntity.numMaterial) {
										isCreateEnable = false;
										break;
									}
								}
							}
						} else {
							isCreateEnable = false;
						}
					}

					if (isCreateEnable) {
						// 作成できる.
						okBtnName.SetState(ButtonName.BUTTON_STATE.ENABLE);
					} else {
						// 作成できない.
						okBtnName.SetState(ButtonName.BUTTON_STATE.DISABLE);
					}
				} else {
					okBtnName.SetState(ButtonName.BUTTON_STATE.DISABLE);
				}
			}
		}

		#region NOTIFY_CALL_METHOD

		/// <summary>
		/// Acts only in the ConfirmDialog state; yesOrNo was set by OnTapDialogProc just before it
		/// closed the dialog.
		/// </summary>
		public void OnClosedConfirmEvolutionDialog() {
			this.dialogCameraObj.SetActive(false);
			if (this.uiManagerFsm.Fsm.ActiveStateName.Equals("ConfirmDialog")) {
				if (yesOrNo == YES_NO.YES) {
					// The shadow panel covers the screen during the commit and is hidden again in
					// OnShowList.
					shadowPanelObj.SetActive(true);
					SetUIManagerFsmEvent("DO_COMMIT_DATA");

                } else {
					SetUIManagerFsmEvent("DO_CANCEL");
				}
			}
		}

		/// <summary>
		/// Closing the network or error dialog just advances the state machine.
		/// </summary>
		private void OnClosedNetworkDialog() {
			SetUIManagerFsmEvent("DO_NEXT");
		}

		private void OnClosedErrorDialog() {
			SetUIManagerFsmEvent("DO_NEXT");
		}

		#endregion

		#region 基底クラスのシーン移動開始時メソッドオーバライド

		/// <summary>
		/// シーン移動開始時の終了処理を行います.
		/// </summary>
		public override void OnMoveInFinished () {
			base.OnMoveInFinished ();

			// Taps and the date-change check are enabled again only once move-in has finished.
			MenuUIManager.Instance.IsMenuButtonTapEnabled = true;
			this.menuUIInfo.IsButtonTapEnabled = true;
			this.menuUIInfo.IsDateChangeCheckEnabled = true;
		}

		#endregion

		#region UIManagerのFSM用メソッド

		private void OnInitialize() {
			this.menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_MONSTER_EVOLUTION_TOP;
			// Returns to the page saved when the player left for MonsterBox or the goods screen,
			// or pressed OK.
			pagedView.gotoPage(monsterDataCache.MonsterEvolutionMaterialPageNo);
			// The paging-arrow panel is turned on here only when the saved page is 0.
			if (monsterDataCache.MonsterEvolutionMaterialPageNo == 0) {
				isShowInformationPanel = true;
			}
		}

		private void OnShowList() {
			shadowPanelObj.SetActive(false);
			// If move-in is still running, taps stay blocked; OnMoveInFinished enables them later.
			if (this.isMoveInFinished) {
				MenuUIManager.Instance.IsMenuButtonTapEnabled = true;
				this.menuUIInfo.IsButtonTapEnabled = true;
				this.menuUIInfo.IsDateChangeCheckEnabled = true;
			}
		}

		private void OnCommitDataCheck() {
			SetUIManagerFsmEvent("DO_NEXT");
		}

		private void OnConfirmDialog() {
			// The date-change check stays off while the confirm dialog is open.
			this.menuUIInfo.IsDateChangeCheckEnabled = false;
			dialogCameraObj.SetActive(true);
			confirmEvolutionDialog.Initialize();
			confirmEvolutionDialog.OnOpenDialog();
		}

		private void OnCommitData() {
			// This network dialog is closed by Update once the API client reports completion.
			this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2, false);

			// The client is created on first commit and reused for later commits on this screen.
			if (apiClient == null) {
				apiClient = new MonsterEvolutionApiClient();
			}
			// Gathers the chosen muIds of every material monster id on the current page into one
			// flat list; goods are not listed in the request, which carries only branchId, the
			// main muId and these muIds.
			var materialMuIdListDic = monsterDataCache.MonsterEvolutionMaterialMuIdListDicDic[pagedView.CurrentPage];
			var materialMuIdList = new List<long>();

			var playerMonsterDictionary = PlayerObject.getInstance().PlayerMonsterDictionary;
			var playerMonsterPacket = playerMonsterDictionary[monsterDataCache.MonsterEvolutionMainMuId];
			var masterDataContainer = MasterDataContainer.GetInstance();
			var monsterMasterPacket = masterDataContainer.MonsterMasterDictionary[playerMonsterPacket.monsterId];
			var monsterEvolutionEntity = monsterMasterPacket.monsterEvolutionEntityList[pagedView.CurrentPage];

			if (materialMuIdListDic != null) {
				foreach (KeyValuePair<int, List<long>> kv in materialMuIdListDic) {
					materialMuIdList.AddRange(kv.Value);
				}
			}
			MonsterEvolutionPacket monsterEvolutionPacket = new MonsterEvolutionPacket() {
				branchId = monsterEvolutionEntity.branchId,
				mainMonsterMuid = monsterDataCache.MonsterEvolutionMainMuId,
				materialMonsterMuidList = materialMuIdList
			};

			Debug.Log("Request pageNo [" + pagedView.CurrentPage + "], branchId [" + monsterEvolutionEntity.branchId + "], main [" + monsterEvolutionPacket.mainMonsterMuid + "], material.Count [" + monsterEvolutionPacket.materialMonsterMuidList.Count + "]");

			// The state machine moves on without waiting; OnCommitDataWait and Update's polling
			// handle the response.
			apiClient.Request(monsterEvolutionPacket);
			SetUIManagerFsmEvent("DO_NEXT");
		}

		private void OnCommitDataWait() {
			// The coroutine just sets isEvolutionApiCommit and yields each frame until Update
			// clears it.
			StartCoroutine(AsyncDataCommit());
		}

		private void OnCommitDataResult() {
			// Checks are made in this order: maintenance, API error, null result, then missing
			// main monster or player packet, each setting errKind before the error or maintenance
			// event.
			errKind = BaseUIManager.ERROR_KIND.NONE;
			if (apiClient.CheckMaintenance()) {
				errKind = BaseUIManager.ERROR_KIND.MAINTENANCE;
				maintenancePacket = apiClient.MaintenancePacket;
				SetUIManagerFsmEvent("DO_MAINTENANCE");

			} else if (apiClient.CheckError()) {
				errKind = BaseUIManager.ERROR_KIND.API;
				errPacket = apiClient.ErrorPacket;
				SetUIManagerFsmEvent("DO_ERROR");

			} else {
				MonsterEvolutionResultPacket monsterEvolutionResultPacket = apiClient.GetResult();
				if (monsterEvolutionResultPacket == null) {
					errKind = BaseUIManager.ERROR_KIND.API;
					Debug.Log ("MonsterFusionResultPacket is Null");
					SetUIManagerFsmEvent("DO_ERROR");
				} else {
					var isCheck = true;
					if (monsterEvolutionResultPacket.mainMonsterPacket == null) {
						Debug.Log ("mainMonsterPacket is Null");
						isCheck = false;
					}

					if (monsterEvolutionResultPacket.playerPacket == null) {
						Debug.Log ("playerPacket is Null");
						isCheck = false;
					}

					if (!isCheck) {
						errKind = BaseUIManager.ERROR_KIND.EVOLUTION;
						SetUIManagerFsmEvent("DO_ERROR");
						return;
					}

					// 成長前モンスター情報.
					long mainMuId = monsterDataCache.MonsterEvolutionMainMuId;
					var playerMonsterDictionary = PlayerObject.getInstance().PlayerMonsterDictionary;
					var beforeEvolutionPlayerMonsterPacket = playerMonsterDictionary[mainMuId];
					monsterDataCache.BeforeEvolutionPlayerMonsterPacket = beforeEvolutionPlayerMonsterPacket;

					// 成長結果.
					monsterDataCache.CurrentMonsterEvolutionResultPacket = monsterEvolutionResultPacket;
					PlayerObject playerObj = PlayerObject.getInstance();
					playerObj.Player = monsterEvolutionResultPacket.playerPacket;

					// 編集中のチーム情報はリセットする.
					monsterDataCache.ResetTeamEdit();
					
					// モンスター属性を補完.
					MasterDataContainer masterDataContainer = MasterDataContainer.GetInstance();
					var monsterMasterDictionary = masterDataContainer.MonsterMasterDictionary;
					var playerMonsterList = playerObj.PlayerMonsterList;
					// Fills each monster's attribute from master data; monsterId -1 gets INVALID,
					// since there is no master entry to look up.
					foreach(var playerMonsterPacketView in playerMonsterList) {
						if (playerMonsterPacketView.monsterId == -1) {
							playerMonsterPacketView.attributeTypeCode = AttributeTypeCode.INVALID;
						} else {
							MonsterMasterPacket monsterMasterPacket = monsterMasterDictionary[playerMonsterPacketView.monsterId];
							playerMonsterPacketView.attributeTypeCode = monsterMasterPacket.attributeTypeCode;
						}
					}

					// 進化結果Playerをセットする.
					PlayerObject.getInstance().PlayerStatus = monsterEvolutionResultPacket.playerPacket.playerStatusPacket;
					PlayerObject.getInstance().PlayerMonsterList = monsterEvolutionResultPacket.playerPacket.playerMonsterPacketList;

					// 素材モンスターMuIId一覧.
					var materialMuIdListDic = monsterDataCache.MonsterEvolutionMaterialMuIdListDicDic[pagedView.CurrentPage];

					// ロックIdリスト.
					var lockMuIdList = playerPrefsUtil.LockMonsterMuIdList;

					// NEW対象リスト.
					var newMuIdList = playerPrefsUtil.NewMonsterMuIdList;

					// 詳細表示済のモンスターMuIdリスト.
					var showDetailMuIdList = playerPrefsUtil.ShowDetailMonsterMuIdList;

					// The main monster and every chosen material are removed from the new, lock
					// and shown-detail lists.
					var materialMuIdList = new List<long>();
					materialMuIdList.Add(mainMuId);
					if (materialMuIdListDic != null) {
						foreach (KeyValuePair<int, List<long>> kv in materialMuIdListDic) {
							materialMuIdList.AddRange(kv.Value);
						}
					}
					// The base lock state is read before those removals, so a locked base passes
					// its lock to the evolved monster's muid.
					var isLockMain = lockMuIdList.Contains(mainMuId);
					
					// ロックリスト、NEWリストから素材のデータを削除する.
					foreach(var materialMuId in materialMuIdList) {
						newMuIdList.RemoveAll(muid => muid == materialMuId);
						lockMuIdList.RemoveAll(muid => muid == materialMuId);
						showDetailMuIdList.RemoveAll(muid => muid == materialMuId);
					}
					
					if (isLockMain) {
						lockMuIdList.Add(monsterEvolutionResultPacket.mainMonsterPacket.muid);
					}
					// The evolved monster is always marked new.
					newMuIdList.Add(monsterEvolutionResultPacket.mainMonsterPacket.muid);

					// The changed lists are assigned back through the PlayerPrefsUtil setters.
					playerPrefsUtil.LockMonsterMuIdList = lockMuIdList;
					playerPrefsUtil.NewMonsterMuIdList = newMuIdList;
					playerPrefsUtil.ShowDetailMonsterMuIdList = showDetailMuIdList;
					
					List<PlayerMissionPacket> list = monsterEvolutionResultPacket.playerPacket.playerMissionPacketList;
					// The mission list is set from the result, then daily, weekly and season term
					// missions are appended to it in that order.
					menuUIInfo.PlayerMissionList = list;
					
					monsterEvolutionResultPacket.playerPacket.dailyPlayerTermMissionPacketList.ForEach((PlayerTermMissionPacket obj) => menuUIInfo.PlayerMissionList.Add(obj));
					monsterEvolutionResultPacket.playerPacket.weeklyPlayerTermMissionPacketList.ForEach((PlayerTermMissionPacket obj) => menuUIInfo.PlayerMissionList.Add(obj));
					monsterEvolutionResultPacket.playerPacket.seasonPlayerTermMissionPacketList.ForEach((PlayerTermMissionPacket obj) => menuUIInfo.PlayerMissionList.Add(obj));
					menuUIInfo.AllPlayerBeastiary = monsterEvolutionResultPacket.allPlayerBeastiaryPacket;
					Singleton<GlobalParameter>.Instance.isUpdateRecord = true;

					Debug.Log ("Complete");
					// シーンの遷移.
					bool isSkip = playerPrefsUtil.IsEffectSkip;
					if (isSkip) {
						SetMainRootFsmString("NextSceneName", "MonsterEvolutionResult");
					} else {
						SetMainRootFsmString("NextSceneName", "MonsterEvolutionProduction");
					}
					
					this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
				}
			}
		}

		private void OnShowMonsterDetail() {
			var commonUIManager = Singleton<CommonUIManager>.Instance;
			var ui = commonUIManager.MonsterDetailUI;
			ui.NotifyObj = gameObject;
			switch(holdMonsterKind) {
			// An owned base monster is shown by muId, so its real stats appear.
			case HoldMonsterKind.Before: // ベース・生成前.
				ui.InitializeFromMuId(monsterDetailMuId);
				break;
			case HoldMonsterKind.After:  // 生成後.
			case HoldMonsterKind.Material: // 素材.
				var masterDataContainer = MasterDataContainer.GetInstance();
				var monsterMasterDictionary = masterDataContainer.MonsterMasterDictionary;
				if (holdMonsterKind == HoldMonsterKind.After) {
					// The evolved monster is shown with the base's carried-over stats computed in
					// OnHoldMonsterFromMonsterId.
					ui.InitializeFromMonsterMasterPacket(monsterMasterDictionary[monsterDetailMonsterId], afterMonsterDetailSpeedPowerUp, afterMonsterDetailStaminaPowerUp, afterMonsterDetailActionSkillLevel, afterMonsterDetailDashLevel, afterMonsterDetailDash);
				} else if (holdMonsterKind == HoldMonsterKind.Material) {
					// A material monster is shown with baseline values: no power-ups, and level 1
					// for the action skill, dash level and dash.
					ui.InitializeFromMonsterMasterPacket(monsterMasterDictionary[monsterDetailMonsterId], 0, 0, 1, 1, 1);
				}
				break;
			default:
				Debug.LogError("illegal HoldMonsterKind:" + holdMonsterKind);
				return;
			}
			commonUIManager.ShowMonsterDetailUI();
		}

		#endregion

		/********************************************************************						  
		 * 	処理名		:	OnTapProc										*
		 * 	機能	 	:	メニュー画面のボタンタップ時の処理を行います。			*
		 * 	備考		:	無し											*
		 ********************************************************************/
		public override void OnTapProc(ButtonName btnName)
		{
			string name = btnName.getButtonName();
			// A single tap flag gates every button; each handled button clears it at once so a
			// second tap is ignored.
			if (!menuUIInfo.IsButtonTapEnabled)
				return;

			switch (name) 
			{
				case "BackSceneBtn":
					menuUIInfo.IsButtonTapEnabled = false;
					Singleton<SoundManager>.Instance.PlaySe("se01" ,false , 1.0f);

					// Dialog close events are disabled before any open dialog is closed, so the
					// close does not advance the state machine.
					this.isDialogCloseEventDisabled = true;
                    if (commonDialogUIManager.IsDialogOpen) {
						commonDialogUIManager.OnCloseDialog();
					}

					// Clears all evolution state in the cache, so the next visit starts from
					// choosing a main monster on page 0.
					monsterDataCache.MonsterEvolutionMainMuId = -1;
					monsterDataCache.MonsterEvolutionMaterialMonsterId = -1;
					monsterDataCache.MonsterEvolutionMaterialMuIdListDicDic = null;
					monsterDataCache.MonsterEvolutionOwnMonsterList = null;
					monsterDataCache.MonsterBoxStatus = MenuConstants.MONSTER_BOX_STATUS.EVOLUTION_SELECT_MAIN_MONSTER;
					monsterDataCache.MonsterEvolutionMaterialPageNo = 0;
					SetMainRootFsmString("NextSceneName", "MonsterBox");
					SetMainRootFsmEvent("DO_SCENE_SWITCH");

					break;
				case "OKBtn":
					menuUIInfo.IsButtonTapEnabled = false;
					Singleton<SoundManager>.Instance.PlaySe("se00" ,false, 1.0f);
					// Saves the page so OnInitialize can return to it, then advances toward the
					// confirm dialog.
					monsterDataCache.MonsterEvolutionMaterialPageNo = pagedView.CurrentPage;
					SetUIManagerFsmEvent("DO_NEXT");
					break;
				default:
					break;
			}
		}

		/********************************************************************						  
	 	 * 	処理名		:	OnTapDialogProc									*
		 * 	機能	 	:	ダイアログのボタンタップ時の処理を行います。			*
		 * 	備考		:	無し											*
		 ********************************************************************/
		public override void OnTapDialogProc(ButtonName btnName)
		{
			string name = btnName.getButtonName();
			if (!menuUIInfo.IsButtonTapEnabled)
				return;

			switch (name) 
			{
				case "OKBtn":
					// In the confirm dialog, OK records YES before closing it; in any other state,
					// OK just closes the common dialog.
					if (this.uiManagerFsm.Fsm.ActiveStateName.Equals("ConfirmDialog")) {
						menuUIInfo.IsButtonTapEnabled = false;
						Singleton<SoundManager>.Instance.PlaySe("se00" ,false, 1.0f);
						MenuUIManager.Instance.IsMenuButtonTapEnabled = false;
						this.yesOrNo = YES_NO.YES;
						this.confirmEvolutionDialog.OnCloseDialog();
						Singleton<SoundManager>.Instance.PlaySe("se05" ,false, 1.0f);

					} else {
						menuUIInfo.IsButtonTapEnabled = false;
						Singleton<SoundManager>.Instance.PlaySe("se00" ,false, 1.0f);
						commonDialogUIManager.OnCloseDialog();
					}
					break;
				case "CancelBtn":
					// Cancel is handled only in the confirm dialog, where it records NO before
					// closing.
					if (this.uiManagerFsm.Fsm.ActiveStateName.Equals("ConfirmDialog")) {
						menuUIInfo.IsButtonTapEnabled = false;
						Singleton<SoundManager>.Instance.PlaySe("se00" ,false, 1.0f);
						this.yesOrNo = YES_NO.NO;
						this.confirmEvolutionDialog.OnCloseDialog();
						Singleton<SoundManager>.Instance.PlaySe("se05" ,false, 1.0f);
					}
					break;
				default:
					break;
			}
		}

		#region イベントメソッド

		public void OnTapMaterial(MonsterEvolutionMaterial material) {
			if (!menuUIInfo.IsButtonTapEnabled) {
				return;
			}
			// Only monster materials open the box; goods taps go through OnTapMaterialGoods
			// instead.
			if (material.evolutionMaterialTypeCode != EvolutionMaterialTypeCode.MONSTER) {
				return;
			}
			// The player must own at least one monster of this id; MonsterEvolutionOwnMonsterList
			// is filled in ChoiceDefaultMaterialGoods.
			if (!monsterDataCache.MonsterEvolutionOwnMonsterList.Contains(material.materialId)) {
				return;
			}
			menuUIInfo.IsButtonTapEnabled = false;
			Singleton<SoundManager>.Instance.PlaySe("se00" ,false, 1.0f);
			monsterDataCache.MonsterEvolutionMaterialPageNo = pagedView.CurrentPage;
			// Opens MonsterBox in material selection mode with the material id and needed count,
			// after saving the current page for the return trip.
			monsterDataCache.MonsterBoxStatus = MenuConstants.MONSTER_BOX_STATUS.EVOLUTION_SELECT_MATERIAL_MONSTER;
			monsterDataCache.MonsterEvolutionMaterialMonsterId = material.materialId;
			monsterDataCache.MonsterEvolutionMaterialMonsterNeedNum = material.numMaterial;
			SetMainRootFsmString("NextSceneName", "MonsterBox");
			SetMainRootFsmEvent("DO_SCENE_SWITCH");
		}

		public void OnTapMaterialGoods() {
			if (!menuUIInfo.IsButtonTapEnabled) {
				return;
			}
			menuUIInfo.IsButtonTapEnabled = false;
			Singleton<SoundManager>.Instance.PlaySe("se00" ,false, 1.0f);
			monsterDataCache.MonsterEvolutionMaterialPageNo = pagedView.CurrentPage;
			SetMainRootFsmString("NextSceneName", "MonsterEvolutionGoods");
			SetMainRootFsmEvent("DO_SCENE_SWITCH");
		}

		public void OnHoldMonster(long muId) {
			Debug.Log ("OnHoldMonster(" + muId + ")");
			// -1 means an empty slot, so nothing is shown.
			if (muId == -1) {
				return;
			}
			if (!menuUIInfo.IsButtonTapEnabled) {
				return;
			}
			holdMonsterKind = HoldMonsterKind.Before;
			monsterDetailMuId = muId;
			monsterDetailMonsterId = -1;
			menuUIInfo.IsButtonTapEnabled = false;
			Singleton<SoundManager>.Instance.PlaySe("se00" ,false, 1.0f);
			// Records which monster to show and starts move-out; the detail view itself is built
			// later by OnShowMonsterDetail from these fields.
			SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
		}

		public void OnHoldMonsterFromMonsterId(int monsterId, HoldMonsterKind holdMonsterKind) {
			Debug.Log ("OnHoldMonsterFromMonsterId(" + monsterId + ")");
			if (monsterId == -1) {
				return;
			}
			if (!menuUIInfo.IsButtonTapEnabled) {
				return;
			}
			this.holdMonsterKind = holdMonsterKind;
			monsterDetailMuId = -1;
			monsterDetailMonsterId = monsterId;

			// Stats are copied from the base monster whatever the kind, but OnShowMonsterDetail
			// uses them only for After.
			afterMonsterDetailSpeedPowerUp = evolutionBeforeMonsterPacket.speedPowerUp;
			afterMonsterDetailStaminaPowerUp = evolutionBeforeMonsterPacket.staminaPowerUp;
			afterMonsterDetailDashLevel = evolutionBeforeMonsterPacket.dashLevel;
			afterMonsterDetailDash = evolutionBeforeMonsterPacket.dash;

			MasterDataContainer masterDataContainer = MasterDataContainer.GetInstance();
			var base_monsterId = evolutionBeforeMonsterPacket.monsterId;
			MonsterMasterPacket baseMonsterMasterPacket = masterDataContainer.MonsterMasterDictionary[base_monsterId];
			var base_actionSkillId = baseMonsterMasterPacket.actionSkillId;
			var base_actionSkillLevel = evolutionBeforeMonsterPacket.actionSkillLevel;

			MonsterMasterPacket evoMonsterMasterPacket = masterDataContainer.MonsterMasterDictionary[monsterId];
			var evo_actionSkillId = evoMonsterMasterPacket.actionSkillId;

			// The action skill level carries over only if the evolved monster has the same action
			// skill id; example: base skill id 5 at level 3 gives 3 if the evolved id is 5, and 1
			// if it is 7.
			afterMonsterDetailActionSkillLevel = 1;
			if (base_actionSkillId == evo_actionSkillId) {
				afterMonsterDetailActionSkillLevel = base_actionSkillLevel;
			}

			menuUIInfo.IsButtonTapEnabled = false;
			Singleton<SoundManager>.Instance.PlaySe("se00" ,false, 1.0f);
			SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
		}

		public void OnFinishedFadeOut() {
			var commonUIManager = Singleton<CommonUIManager>.Instance;
			var fadeUI = commonUIManager.FadeUI;
			fadeUI.NotifyObj = gameObject;
			// When fade-out ends, fade-in starts, and this object is notified again when it
			// finishes.
			fadeUI.FadeIn(MenuConstants.SCENE_FADE_TIME);
		}

		public void OnFinishedFadeIn() {
			var commonUIManager = Singleton<CommonUIManager>.Instance;
			var fadeUI = commonUIManager.FadeUI;
			// Stops fade notifications, re-enables taps and moves the screen and header objects
			// back in.
			fadeUI.NotifyObj = null;
			menuUIInfo.IsButtonTapEnabled = true;
			
			SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
			this.headerFsm.Fsm.Event("DO_OBJECT_MOVE_IN");
		}

		#endregion

		//============================================================
		// 通信監視(仮想代理実行).
		//============================================================
		private IEnumerator AsyncDataCommit() {
			// Update clears this flag once the request completes, which ends the loop.
			isEvolutionApiCommit = true;
			while(isEvolutionApiCommit) {
				yield return null;
			}
		}

		//============================================================
		// ボタンの情報作成.
		//============================================================
		private void CreateButtonInfo() {
			var materialMuIdListDicDic = monsterDataCache.MonsterEvolutionMaterialMuIdListDicDic;
			// A null selection dictionary means a fresh entry: it is created and default materials
			// are picked; on returns from other screens the existing picks are kept.
			if (materialMuIdListDicDic == null) {
				materialMuIdListDicDic = new Dictionary<int, Dictionary<int, List<long>>>();
				monsterDataCache.MonsterEvolutionMaterialMuIdListDicDic = materialMuIdListDicDic;
				ChoiceDefaultMaterialGoods();
			}

			long evolutionMainMuId = monsterDataCache.MonsterEvolutionMainMuId;
			// With no base chosen, control goes back to MonsterBox; isInitializeComplete stays
			// false, so this screen never starts move-in.
			if (evolutionMainMuId == -1) {
				monsterDataCache.MonsterBoxStatus = MenuConstants.MONSTER_BOX_STATUS.EVOLUTION_SELECT_MAIN_MONSTER;
				SetMainRootFsmString("NextSceneName", "MonsterBox");
				this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
				return;
			}

			var playerMonsterDictionary = PlayerObject.getInstance().PlayerMonsterDictionary;
			evolutionBeforeMonsterPacket = playerMonsterDictionary[evolutionMainMuId];
			var masterDataContainer = MasterDataContainer.GetInstance();
			var monsterMasterPacket = masterDataContainer.MonsterMasterDictionary[evolutionBeforeMonsterPacket.monsterId];
			List<MonsterEvolutionEntity> monsterEvolutionEntityList = monsterMasterPacket.monsterEvolutionEntityList;
			var pageNo = 0;
			// One item per evolution branch, each given its page index and the base monster's
			// stats.
			foreach (var e in monsterEvolutionEntityList) {
				Debug.Log("pageNo [" + pageNo + "], branchId [" + e.branchId + "]");
				GameObject info = (GameObject)Instantiate(evolutionItemPref, new Vector3(0, -15, 0), Quaternion.identity);
				info.SetActive(true);
				info.transform.parent = evolutionItemParent.transform;
				info.transform.localScale = Vector3.one;
				info.GetComponent<MonsterEvolutionMaterialInfo>().init(pageNo, evolutionMainMuId, e, evolutionBeforeMonsterPacket.speedPowerUp, evolutionBeforeMonsterPacket.staminaPowerUp, evolutionBeforeMonsterPacket.dashLevel, evolutionBeforeMonsterPacket.dash);
				pageNo++;
			}

			this.pagedView.totalPages = monsterEvolutionEntityList.Count;
			// Page dots appear only when there is more than one branch.
			if (this.pagedView.totalPages > 1) {
				dotsObj.SetActive(true);
			} else {
				dotsObj.SetActive(false);
			}
			
			// Lets Update start move-in.
			this.isInitializeComplete = true;
		}

		private void ChoiceDefaultMaterialGoods() {
			long evolutionMainMuId = monsterDataCache.MonsterEvolutionMainMuId;
			if (evolutionMainMuId == -1) {
				// ベース未選択(CreateButtonInfo でボックスへ戻る).
				return;
			}
			var playerMonsterDictionary = PlayerObject.getInstance().PlayerMonsterDictionary;
			// The default picks below cover monster materials only; goods are checked against
			// inventory in Update.
			var baseMonster = playerMonsterDictionary[evolutionMainMuId];

			var masterDataContainer = MasterDataContainer.GetInstance();
			var monsterMasterPacket = masterDataContainer.MonsterMasterDictionary[baseMonster.monsterId];
			List<MonsterEvolutionEntity> monsterEvolutionEntityList = monsterMasterPacket.monsterEvolutionEntityList;
			List<PlayerMonsterPacket> playerMonsterList = PlayerObject.getInstance().PlayerMonsterList;
			
			var monsterIdOwnList = new List<int>();
			var teamDictionary = PlayerObject.getInstance().TeamDictionary;
			var playerMonsterIdInTeamList = new List<long>();
			// Collects the muIds in every team so those monsters are never picked as materials.
			foreach (KeyValuePair<int, TeamPacket> viewTeamKv in teamDictionary) {
				playerMonsterIdInTeamList.AddRange(viewTeamKv.Value.playerMonsterMuidList);
			}

			var pageNo = 0;
			foreach (var monsterEvolutionEntity in monsterEvolutionEntityList) {
				var monsterEvolutionMaterialEntityList = monsterEvolutionEntity.monsterEvolutionMaterialEntityList;
				foreach(var monsterEvolutionMaterialEntity in monsterEvolutionMaterialEntityList) {
					var numMaterial = monsterEvolutionMaterialEntity.numMaterial;
					if (monsterEvolutionMaterialEntity.evolutionMaterialTypeCode == EvolutionMaterialTypeCode.MONSTER) {
						var materialMonsterId = monsterEvolutionMaterialEntity.materialId;
						List<PlayerMonsterPacket> filterPlayerMonsterList = new List<PlayerMonsterPacket>();
						foreach(var viewPlayerMonsterPacket in playerMonsterList) {
							if (viewPlayerMonsterPacket.monsterId == materialMonsterId) {
								// Records ownership for every monster of the material id,
								// including team, locked and base ones, so a duplicate id is added
								// once per owned monster.
								monsterIdOwnList.Add(materialMonsterId);	
							}
							// Candidates must match the material id and must not be in a team, the
							// base itself or locked.
							if (viewPlayerMonsterPacket.monsterId != materialMonsterId || 
									playerMonsterIdInTeamList.Contains(viewPlayerMonsterPacket.muid) ||
									viewPlayerMonsterPacket.muid == evolutionMainMuId ||
									playerPrefsUtil.LockMonsterMuIdList.Contains(viewPlayerMonsterPacket.muid)) {
								continue;
							}
							filterPlayerMonsterList.Add(viewPlayerMonsterPacket);
						}

						var playerMonsterPacketComparer = new PlayerMonsterPacketComparer(PlayerMonsterPacketComparer.MONSTER_SORT_KIND.EVOLUTION, false);
						filterPlayerMonsterList.Sort(playerMonsterPacketComparer);

						var muIdAddCount = 0;
						var viewMuIdList = new List<long>();
						// Takes the first numMaterial candidates after sorting; example: needing 2
						// with 3 candidates picks the first 2, and with 1 candidate only 1 is
						// picked, so OK stays disabled. If numMaterial is 0, the count never
						// equals it and every candidate is taken.
						foreach(var filterPlayerMonsterPacket in filterPlayerMonsterList) {
							viewMuIdList.Add(filterPlayerMonsterPacket.muid);
							muIdAddCount++;
							if (muIdAddCount == numMaterial) {
								break;
							}
						}
						if (!monsterDataCache.MonsterEvolutionMaterialMuIdListDicDic.ContainsKey(pageNo)) {
							monsterDataCache.MonsterEvolutionMaterialMuIdListDicDic.Add(pageNo, new Dictionary<int, List<long>>());
						}
						monsterDataCache.MonsterEvolutionMaterialMuIdListDicDic[pageNo].Add(materialMonsterId, viewMuIdList);
					}
				}
				// The same list object is assigned on every page, so after the loop it holds the
				// ids from all pages.
				monsterDataCache.MonsterEvolutionOwnMonsterList = monsterIdOwnList;
				pageNo++;
			}

			// Logs how many muIds were picked for each page and material id.
			foreach (KeyValuePair<int, Dictionary<int, List<long>>> kvMultipleList in monsterDataCache.MonsterEvolutionMaterialMuIdListDicDic) {
				foreach (KeyValuePair<int, List<long>> kvSimpleList in kvMultipleList.Value) {
					Debug.Log ("pageNo [" + kvMultipleList.Key + "], monsterId [" + kvSimpleList.Key + "], muIdList.Count [" + kvSimpleList.Value.Count + "]");
				}
			}
		}
    }
}
