/*
 * Builds and runs the race stage selection screen, using NGUI widgets and the shared MenuUIInfo
 * state. Awake reads the shared menu state, starts the BGM and builds the stage list.
 * CreateButtonList picks a schedule list from the race mode and race kind, drops stages that are
 * out of period, locked or used up, and creates one button per remaining stage with one sub button
 * per race series. Tap handlers check the shared tap-enable flag, validate the choice, record
 * errKind, the dialog kind or the selected sub stage, and then send events to the UI manager state
 * machine. Methods such as OnShowDialog, OnError and the OnStaminaRecover group read those
 * recorded values, while Update polls the stamina recovery API during the wait state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Gallerex.Sdk.NguiEx;
using Gallerex.Sdk.Util;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Common.Network;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Data;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Race.RaceTop;
using Gallerex.MonsterDash.Menu.Race.StageSelect.Dialog;
using Gallerex.MonsterDash.Menu.Shop;

namespace Gallerex.MonsterDash.Menu.Race.StageSelect
{
    /**
     * レース ： ステージ選択画面管理スクリプト
     */
    public class RaceStageSelectUIManager : BaseUIManager
    {
        /**
         * ＵＩ親オブジェクト
         */
        [SerializeField]
		private GameObject ShadowPanel;	// 影

        /// <summary>
        /// Prefab instantiated once for each stage that passes the filters in CreateButtonList. It
        /// must carry a StageSelectButtonInfo component.
        /// </summary>
        [SerializeField]
		private UnityEngine.Object stageSelectBtnAreaPref;	// 手順選択ボタン

        /// <summary>
        /// Prefab instantiated once for each visible race series under its stage button. It must
        /// carry UIDragScrollView and StageSelectSubButtonInfo components.
        /// </summary>
        [SerializeField]
        private UnityEngine.Object stageSelectSubBtnPref;   // 難易度選択ボタン

		[SerializeField]
		private AdvanceListContent mainAdvancedListContent;

		/// <summary>
		/// Parent of the generated stage button areas. OnSetScrollBarSize also reads a
		/// TableMenuActivation from this object.
		/// </summary>
		[SerializeField]
		private UIGrid mainUIGrid;	// グリッド管理クラス

        /// <summary>
        /// Its value and barSize decide, every frame, which arrow sprites show and whether dragging
        /// is allowed.
        /// </summary>
        [SerializeField]
		private UIScrollBar mainStageScrollBar;	// ステージ用スクロールバー

        [SerializeField]
        private UIScrollView mainStageScrollView;	// ステージ用スクロールビュー

        /// <summary>
        /// Shown when the list can scroll upward (value above 0.05). See OnValueChangeScrollBar.
        /// </summary>
        [SerializeField]
        private UISprite upSprite;	// アップスプライト

        /// <summary>
        /// Shown when the list can scroll downward (value below 0.95).
        /// </summary>
        [SerializeField]
        private UISprite downSprite;	// ダウンスプライト
		
		[SerializeField]
		private GameObject listInformationPanelObj;	// 画面一覧情報パネルオブジェクト

        [SerializeField]
        private GameObject attributeGridParts;  // アトリビュートグリッドペーツ

		/// <summary>
		/// OnShowList hands it the stage chosen by a mission, banner or time-attack jump.
		/// </summary>
		[SerializeField]
		private TableMenuActivation tableMenuActivation;    // テーブルメニュー起動クラス

        /**
         * ダイアログ
         */
        [SerializeField]
        private GameObject dialogCameraObj;

        /// <summary>
        /// Starts inactive at zero scale. It is opened only in OnShowDialog's STANDARD_TIME branch.
        /// </summary>
        [SerializeField]
        private StandardTimeDialog standardTimeDialog;

        /// <summary>
        /// Decides what OnShowDialog opens. NONE opens nothing, STANDARD_TIME opens the standard
        /// time dialog, and ERROR opens the confirm dialog chosen by errKind.
        /// </summary>
        private enum RACE_STAGE_SELECT_DIALOG_KIND
        {
            NONE,
            STANDARD_TIME,
            ERROR
        }
        /// <summary>
        /// Set by the sub-button tap handlers before DO_NEXT, and reset to NONE each time the list
        /// is shown again.
        /// </summary>
        private RACE_STAGE_SELECT_DIALOG_KIND raceStageSelectDialogKind = RACE_STAGE_SELECT_DIALOG_KIND.NONE;

        /// <summary>
        /// Receives the no-stage message only when CreateButtonList creates no stage button.
        /// </summary>
        [SerializeField]
        private UILabel stageEmptyLabel;    // ステージが取得できない際に出すメッセージラベル

        /// <summary>
        /// True while AsyncStaminaRecover is waiting. While it is set, Update only polls the
        /// recovery API and skips all other per-frame work.
        /// </summary>
        private bool isStaminaRecoverApiConnect = false;

        /// <summary>
        /// First value of the name counters. If the stage counter still holds this value after the
        /// loop, no stage button was created.
        /// </summary>
        private const int DEFAULT_STAGE_OBJECT_ID = 1;
        /// <summary>
        /// Filled during CreateButtonList when the jump-target stage gets its button. OnShowList
        /// uses it once and then clears it.
        /// </summary>
        private StageSelectButtonInfo specificStageSelectButtonInfo = null;

        /// <summary>
        /// Shared menu state fetched in Awake. Every handler depends on it being non-null, except
        /// the two properties below.
        /// </summary>
        private MenuUIInfo menuUIInfo;

        /**
         * レースチュートリアルステージＩＤリスト
         */
        private List<int> tutorialStageIdList = new List<int>();

        /**
         * レース種別
         */
        private MenuUIInfo.RACE_MODE RaceMode {
            // Returns INVALID instead of throwing while menuUIInfo is unset. The setter then
            // silently ignores the assignment.
            get {
                if (menuUIInfo == null) {
                    return MenuUIInfo.RACE_MODE.INVALID;
                }
                return menuUIInfo.RaceMode;
            }
            set {
                if (menuUIInfo != null) {
                    menuUIInfo.RaceMode = value;
                }
            }
        }

        /**
         * レース区分
         */
        private MenuUIInfo.RACE_KIND RaceKind {
            // Same null behavior as RaceMode: INVALID on read, and writes are ignored while
            // menuUIInfo is null.
            get {
                if (menuUIInfo == null) {
                    return MenuUIInfo.RACE_KIND.INVALID;
                }
                return menuUIInfo.RaceKind;
            }
            set {
                if (menuUIInfo != null) {
                    menuUIInfo.RaceKind = value;
                }
            }
        }

        /**************************************************/
        // MonoBehaviour
        /**************************************************/
        void Awake()
        {
            // 親から情報を取得
            menuUIInfo = MenuUIInfo.getInstance();

            // ＢＧＭ設定
            // 一覧ＢＧＭのセット
            SoundManager soundManager = SoundManager.Instance;
            // The BGM is registered under a key before PlayBgm uses that same key.
            soundManager.LoadBgmData(
                "bgm27",    // 音楽リスト表のキー名
                false, // ループ指定
                "bgm27" // 楽曲ファイル名
                );

            // 一覧ＢＧＭの再生
            soundManager.PlayBgm("bgm27", 0f, 1f);

            // 共通ダイアログ親を自分に設定
            commonDialogUIManager = CommonDialogUIManager.Instance;
            // The notify target is set again before each dialog opens below, so this object stays
            // the target of the shared dialogs.
            commonDialogUIManager.NotifyObj = gameObject;

			// ダイアログを閉じておく
            dialogCameraObj.SetActive(true);
			// The dialog is hidden by both zero scale and deactivation. The dialog camera is off
			// again before Awake ends and is turned on only in OnShowDialog.
			standardTimeDialog.gameObject.transform.localScale = Vector3.zero;
            standardTimeDialog.gameObject.SetActive(false);
            standardTimeDialog.DialogParentObj = gameObject;
            dialogCameraObj.SetActive(false);

            // ステージ選択ボタンの作成
            CreateButtonList();

            // 上下矢印スプライトの非表示
            upSprite.enabled = false;
			// The arrows stay hidden until OnValueChangeScrollBar starts updating them after
			// move-in finishes.
			downSprite.enabled = false;
		}

		void Start () {
		}
		
		/// <summary>
		/// Runs in two modes. While stamina recovery is pending it only polls the API; otherwise it
		/// handles the Android key, starts the one-time move-in and refreshes the scroll arrows.
		/// </summary>
		void Update () {
            if(isStaminaRecoverApiConnect){
                // GiveUp is checked before completion. Events fire only when the FSM is in
                // StaminaRecoverWait; in any other state the flag stays set and polling repeats
                // next frame.
                if(ShopStaminaRecoverApiManager.Instance.GiveUp){
                    if(uiManagerFsm.Fsm.ActiveStateName.Equals("StaminaRecoverWait")){
                        // Clearing the flag ends the AsyncStaminaRecover loop as well as this
                        // polling.
                        isStaminaRecoverApiConnect = false;
                        SetUIManagerFsmEvent("DO_GIVEUP");
                    }
                }else{
		            // On success DO_NEXT leaves the wait state. OnStaminaRecoverResult then reads
		            // the API result.
		            if (ShopStaminaRecoverApiManager.Instance.IsApiComplete()) {
                        if(uiManagerFsm.Fsm.ActiveStateName.Equals("StaminaRecoverWait")){
                            isStaminaRecoverApiConnect = false;
		                    SetUIManagerFsmEvent("DO_NEXT");
                        }
                    }                
                }
                return;
            }

            CheckAndroidKeyTap();

            // 画面移行移行後、COMPLETEになったら移行
			if (isMoveInEnabled && isInitializeComplete) {
				// isInitializeComplete is set only at the end of CreateButtonList. Clearing
				// isMoveInEnabled first makes this move-in start only once.
				isMoveInEnabled = false;
				SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
                
                SetUIManagerFsmEvent("DO_NEXT");
				return;
			}
            // Called every frame. It returns early until the information panel is shown and
            // move-in has finished.
            OnValueChangeScrollBar();
		}

        /// <summary>
        /// Records in the shared state that the current scene is race stage selection.
        /// </summary>
        void OnInitialize()
        {
            // パラメータ設定
            menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_RACE_STAGE_SELECT;
        }

        /// <summary>
        /// Puts the screen back in its idle list state. It clears the dialog kind, hides the
        /// shadow, re-enables taps and date checks, and shows the information panel.
        /// </summary>
        void OnShowList()
        {
            raceStageSelectDialogKind = RACE_STAGE_SELECT_DIALOG_KIND.NONE;

            // 影非表示
            ShadowPanel.SetActive(false);

            // ボタンタップを許可
            menuUIInfo.IsButtonTapEnabled = true;

            // 日付変更チェックを許可
            menuUIInfo.IsDateChangeCheckEnabled = true;

            // 一覧情報パネル表示
            listInformationPanelObj.SetActive(true);
            // This flag, with isMoveInFinished, lets OnValueChangeScrollBar start updating the
            // arrows.
            isShowInformationPanel = true;

            // ステージ指定による自動遷移
            if (specificStageSelectButtonInfo != null) {
                // The stage recorded during CreateButtonList is passed on once. The field is then
                // cleared, so later list displays do not repeat the jump.
                tableMenuActivation.Toggle(specificStageSelectButtonInfo);
                specificStageSelectButtonInfo = null;
            }
        }

        /// <summary>
        /// Copies the main scroll bar's size into the grid's TableMenuActivation component.
        /// </summary>
        void OnSetScrollBarSize()
        {
			TableMenuActivation tableMenu = mainUIGrid.GetComponent<TableMenuActivation>();
			tableMenu.mainScrollBarSize = mainStageScrollBar.barSize;
        }

        /// <summary>
        /// The target scene name must be written before DO_SCENE_SWITCH is sent, because the main
        /// FSM switches to the name stored at that moment.
        /// </summary>
        void OnHelperSelect()
        {
            // ヘルパー選択へ移動
            SetMainRootFsmString("NextSceneName", "RaceHelperSelect");
            SetMainRootFsmEvent("DO_SCENE_SWITCH");
        }

        /// <summary>
        /// Shared setup for every dialog: date checks off, info panel hidden, shadow shown. The
        /// switch then opens one dialog by kind; with NONE only the shadow appears.
        /// </summary>
        void OnShowDialog()
		{
            // 日付変更チェック不許可
            menuUIInfo.IsDateChangeCheckEnabled = false;

            // 一覧情報パネル非表示
            listInformationPanelObj.SetActive(false);

            // 影表示
            ShadowPanel.SetActive(true);


            switch(raceStageSelectDialogKind){
            case RACE_STAGE_SELECT_DIALOG_KIND.STANDARD_TIME:
                // システムダイアログオープン
                dialogCameraObj.SetActive(true);
                standardTimeDialog.gameObject.SetActive(true);
                // Reads SelectSubStage, which OnTapStageSelectSubInformationBtn stores before
                // sending DO_NEXT.
                standardTimeDialog.initWithBtn(menuUIInfo.SelectSubStage.RaceSeries);
                standardTimeDialog.OnOpenDialog();
                break;
            case RACE_STAGE_SELECT_DIALOG_KIND.ERROR:
                // Reached only through OnTapStageSelectSubBtn's current-stamina branch, which sets
                // errKind to either SHORTAGE_NOW_STAMINA or SHORTAGE_BILLING_ITEM.
                ConfirmDialog confirmDialog = commonDialogUIManager.ConfirmDialogTypeB;

                // ダイアログ表示
                string title = ExLocalization.Get("Menu_Race_ShortageCostDialogTitle");
                string detail = ExLocalization.Get("Menu_Race_ShortageCostDialogDetail");
                string leftBtn = ExLocalization.Get("Menu_Race_ShortageCostDialogLeftBtn");
                string rightBtn = ExLocalization.Get("Menu_Race_ShortageCostDialogRightBtn");

                switch(errKind){
                case ERROR_KIND.SHORTAGE_NOW_STAMINA:
                    title = ExLocalization.Get("Menu_Race_ShortageCostDialogTitle");
                    detail = ExLocalization.Get("Menu_Race_ShortageCostDialogDetail");
                    leftBtn = ExLocalization.Get("Menu_Race_ShortageCostDialogLeftBtn");
                    rightBtn = ExLocalization.Get("Menu_Race_ShortageCostDialogRightBtn");
                    // The answer comes back through the LeftBtn or RightBtn branch of
                    // OnTapDialogProc, and then OnClosedConfirmDialog.
                    confirmDialog.initWithBtn(0, 608,320,title,detail, leftBtn, rightBtn);

                    commonDialogUIManager.NotifyObj = gameObject;
                    commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2f, false);
                    commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
                    break;
                case ERROR_KIND.SHORTAGE_BILLING_ITEM:
                    title = ExLocalization.Get("Menu_Race_ShortageBillingItemDialogTitle");
                    detail = ExLocalization.Get("Menu_Race_ShortageBillingItemDialogDetail");
                    leftBtn = ExLocalization.Get("Menu_Race_ShortageBillingItemDialogLeftBtn");
                    rightBtn = ExLocalization.Get("Menu_Race_ShortageBillingItemDialogRightBtn");
                    // Same open sequence as above, but with billing-item texts. A YES here leads
                    // OnClosedConfirmDialog to switch to the shop.
                    confirmDialog.initWithBtn(0, 608,320,title,detail, leftBtn, rightBtn);

                    commonDialogUIManager.NotifyObj = gameObject;
                    commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2f, false);
                    commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
                    break;
                }
                break;
            }
		}

        /// <summary>
        /// Clears errKind before starting the API with this object, then advances the FSM to the
        /// wait state.
        /// </summary>
        void OnStaminaRecoverInit(){
            errKind = ERROR_KIND.NONE;
            ShopStaminaRecoverApiManager.Instance.StartApi(gameObject);
            SetUIManagerFsmEvent("DO_NEXT");
        }
        void OnStaminaRecoverWait(){
            // The wait state only starts the coroutine. Update decides when the wait ends.
            StartCoroutine(AsyncStaminaRecover());
        }
        /// <summary>
        /// Sets the shared flag and yields once per frame until Update clears it. It never sends an
        /// FSM event itself.
        /// </summary>
        private IEnumerator AsyncStaminaRecover(){
            isStaminaRecoverApiConnect = true;
            while (isStaminaRecoverApiConnect) {
            	yield return null;
            }
        }
        /// <summary>
        /// Copies the server's new player status and crystal counts into the shared singletons,
        /// then opens the completion info dialog. Closing that dialog goes through
        /// OnClosedInformationDialog.
        /// </summary>
        void OnStaminaRecoverResult(){
            // LocalObjectの更新
			ShopStaminaRecoverPacket packet = ShopStaminaRecoverApiManager.Instance.GetResult();

            PlayerObject localObject = PlayerObject.getInstance();
			localObject.PlayerStatus = packet.playerStatusPacket;
            menuUIInfo.CrystalEntity = packet.crystalEntity;

            InformationDialog confirmDialog = commonDialogUIManager.InfoDialog;
            // ダイアログ表示
            string title = ExLocalization.Get("Menu_Shop_StaminaRecover_CompleteDialogTitle");
            string detail = ExLocalization.Get("Menu_Shop_StaminaRecover_CompleteDialogDetail");
            confirmDialog.init(0, 608,320,title,detail);
	        commonDialogUIManager.NotifyObj = gameObject;
	        commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2f, false);
	        commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
        }

        /// <summary>
        /// Handles the errors sent with DO_ERROR. Two kinds get an information dialog and API
        /// defers to the base class. Any other errKind only shows the shadow.
        /// </summary>
        public override void OnError()
        {
            // 日付変更チェック不許可
            menuUIInfo.IsDateChangeCheckEnabled = false;

            // 影表示
            ShadowPanel.SetActive(true);

            string title = string.Empty;
            string detail = string.Empty;

            InformationDialog informationDialog = commonDialogUIManager.InfoDialog;

			switch (errKind) {
			// Set by either stage tap handler when an announced stage is tapped before its start
			// date.
			case ERROR_KIND.SPECIAL_EVENT_STAGE_ANNOUNCE:
                title = ExLocalization.Get("Menu_Race_SpecialEventStageAnnounceDialogTitle");
                detail = ExLocalization.Get("Menu_Race_SpecialEventStageAnnounceDialogDetail");
                informationDialog.init(0, 608,320,title,detail);
                commonDialogUIManager.NotifyObj = gameObject;
                commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2f, false);
                commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
                break;
			// Set when a race series costs more than the player's maximum stamina, so recovery
			// could not help.
			case ERROR_KIND.SHORTAGE_MAX_STAMINA:
                title = ExLocalization.Get("Menu_Race_ShortageMaxStaminaDialogTitle");
                detail = ExLocalization.Get("Menu_Race_ShortageMaxStaminaDialogDetail");
                informationDialog.init(0, 608,320,title,detail);
                commonDialogUIManager.NotifyObj = gameObject;
                commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2f, false);
                commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
                break;
			case ERROR_KIND.API:
				base.OnError();
                break;
			}
        }

		/**************************************************/
		// ボタン押下イベント
		/**************************************************/
		public override void OnTapProc(ButtonName btnName)
		{
            // The log runs before the tap guard, so ignored taps are also logged.
            string btnNameStr = btnName.getButtonName();
            Debug.Log("RaceStageSelect.OnTapProc() : btnName [" + btnNameStr + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

            if (!menuUIInfo.IsButtonTapEnabled) {
                return;
            }

            // The screen handles two buttons; other names do nothing.
            switch(btnNameStr) {
                case "BackSceneBtn":   //戻るボタン

                    // ボタンタップ不許可
                    menuUIInfo.IsButtonTapEnabled = false;

                    // サウンド再生
                    SoundManager.Instance.PlaySe("se01");

                    // Set before closing any open dialog, so that the OnClosed handlers return
                    // without sending FSM events during the scene switch.
                    isDialogCloseEventDisabled = true;

                    // ダイアログ閉じる
                    if(commonDialogUIManager.IsDialogOpen){
                        commonDialogUIManager.OnCloseDialog();
                    }
                    
                    // The sub-stage selection is cleared so the next screen does not start with
                    // it.
                    menuUIInfo.SelectSubStage = null;

                    // Friend multiplay and party play go back to the tournament entry screen.
                    // Solo, global multiplay and INVALID go back to the race top.
                    switch (RaceMode) {
                    case MenuUIInfo.RACE_MODE.FRIEND_MULTI_PLAY:
                        SetMainRootFsmString("NextSceneName", "RaceTournamentEntrySelect");
                        break;
                    case MenuUIInfo.RACE_MODE.PARTY_PLAY:
                        SetMainRootFsmString("NextSceneName", "RaceTournamentEntrySelect");
                        break;
                    default:
                        // ＴＯＰへ移行
                        SetMainRootFsmString("NextSceneName", "RaceTop");
                        break;
                    }

                    SetMainRootFsmEvent("DO_SCENE_SWITCH");

					break;
				// Flips between normal and event races, leaving INVALID unchanged, and reloads
				// this scene. CreateButtonList then rebuilds with the other schedule list.
				case "SwitchQuestKindBtn":  // 切り替えボタン

                    // ボタンタップ不許可
                    menuUIInfo.IsButtonTapEnabled = false;

                    // サウンド再生
                    SoundManager.Instance.PlaySe("se00");

                    isDialogCloseEventDisabled = true;

                    // ダイアログ閉じる
                    if(commonDialogUIManager.IsDialogOpen){
                        commonDialogUIManager.OnCloseDialog();
                    }

                    // レース種別を切り替え
					if (RaceKind == MenuUIInfo.RACE_KIND.EVENT_RACE) {
						RaceKind = MenuUIInfo.RACE_KIND.NORMAL_RACE;
                    }
                    else if (RaceKind == MenuUIInfo.RACE_KIND.NORMAL_RACE) {
						RaceKind = MenuUIInfo.RACE_KIND.EVENT_RACE;
                    }

                    menuUIInfo.SelectSubStage = null;

                    // このＵＩの最初のシステムへ移行
                    SetMainRootFsmString("NextSceneName", "RaceStageSelect");
                    SetMainRootFsmEvent("DO_SCENE_SWITCH");

                    break;
				default:
					break;
				}
        }

        /**
         * ステージボタンタップイベント
         */
        public void OnTapStageSelectBtn(StageSelectButtonInfo selectStage) {
            if (!menuUIInfo.IsButtonTapEnabled) {
                return;
            }

            // サウンド再生
			SoundManager.Instance.PlaySe("se00");

			DateTimeUtil dtUtil = DateTimeUtil.Instance;
            DateTime nowDate = dtUtil.NowDateTime;

			StageSchedulePacket stageSchedule = selectStage.StageSchedule;
			StagePacket stagePacket = stageSchedule.stagePacket;

			// A negative CompareTo means now is earlier than the start date. For example, an
			// announced stage that starts tomorrow sends DO_ERROR with
			// SPECIAL_EVENT_STAGE_ANNOUNCE.
			if (stagePacket.announce && nowDate.CompareTo(stageSchedule.schedulePacket.startDate) < 0) {
				// 期間前
				errKind = ERROR_KIND.SPECIAL_EVENT_STAGE_ANNOUNCE;
				SetUIManagerFsmEvent("DO_ERROR");
				return;
			}
        }

		/**
		 * ステージ・難易度選択ボタンタップイベント
		 */
		public void OnTapStageSelectSubBtn(StageSelectSubButtonInfo selectSubStage) {
            if (!menuUIInfo.IsButtonTapEnabled) {
                return;
            }

            // サウンド再生
			SoundManager.Instance.PlaySe("se00");

			DateTimeUtil dtUtil = DateTimeUtil.Instance;
            DateTime nowDate = dtUtil.NowDateTime;

			StageSchedulePacket stageSchedule = selectSubStage.StageSchedule;
			StagePacket stagePacket = stageSchedule.stagePacket;
			RaceSeriesPacket raceSeries = selectSubStage.RaceSeries;

			if (stagePacket.announce && nowDate.CompareTo(stageSchedule.schedulePacket.startDate) < 0) {
				// 期間前
				errKind = ERROR_KIND.SPECIAL_EVENT_STAGE_ANNOUNCE;
				SetUIManagerFsmEvent("DO_ERROR");
				return;
			}

            PlayerObject player = PlayerObject.getInstance();
			// Maximum stamina is tested first, so a cost no recovery could cover never offers
			// recovery.
			if (selectSubStage.Cost > player.PlayerStatus.maxStamina) {
				// 最大スタミナが足らない
                errKind = ERROR_KIND.SHORTAGE_MAX_STAMINA;
				SetUIManagerFsmEvent("DO_ERROR");
				return;
			}
			if (selectSubStage.Cost > player.PlayerStatus.nowStamina) {
				// 現在のスタミナが足らない
                menuUIInfo.IsButtonTapEnabled = false;
				menuUIInfo.SelectSubStage = selectSubStage;
                CrystalEntity crystal = menuUIInfo.CrystalEntity;
				// Free and paid crystals are summed. For example, 0 free and 3 paid gives 3, which
				// offers recovery; 0 and 0 goes to the shop prompt.
				int crystalNum = crystal.freeCrystal + crystal.chargeCrystal;
				if (crystalNum > 0) {
                    errKind = ERROR_KIND.SHORTAGE_NOW_STAMINA;

                    // The entry cache is filled only when recovery is offered, the same values the
                    // direct entry path writes below.
                    RaceEntryDataCache.GetInstance().stageId = stagePacket.stageId;
                    RaceEntryDataCache.GetInstance().raceSeriesId = raceSeries.raceSeriesId;
                    RaceEntryDataCache.GetInstance().partyType = stagePacket.partyTypeCode;
				} else {
					// クリスタル以外で追加課金アイテムが０個なら、追加課金アイテムがないエラー
					errKind = ERROR_KIND.SHORTAGE_BILLING_ITEM;
				}

                // This branch advances with DO_NEXT and the ERROR dialog kind, so OnShowDialog
                // builds the yes/no dialog. DO_ERROR and OnError are used only for the other two
                // errors.
                raceStageSelectDialogKind = RACE_STAGE_SELECT_DIALOG_KIND.ERROR;

                SetUIManagerFsmEvent("DO_NEXT");

                return;
			}

            // ボタンタップ不許可
            menuUIInfo.IsButtonTapEnabled = false;

			menuUIInfo.SelectSubStage = selectSubStage;

            // The cache is filled before the scene switch, with the stage, race series and party
            // type of the chosen sub button.
            RaceEntryDataCache.GetInstance().stageId = stagePacket.stageId;
            RaceEntryDataCache.GetInstance().raceSeriesId = raceSeries.raceSeriesId;
            RaceEntryDataCache.GetInstance().partyType = stagePacket.partyTypeCode;

            // パーティレースへ移行
			SetUIManagerFsmEvent("DO_SCENE_SWITCH");
		}

        /**
		 * ステージ・難易度選択ボタン内包情報ボタンタップイベント
		 */
        public void OnTapStageSelectSubInformationBtn(StageSelectSubButtonInfo selectSubStage) {
            if (!menuUIInfo.IsButtonTapEnabled) {
                return;
            }

            // ボタンタップ不許可
            menuUIInfo.IsButtonTapEnabled = false;

            SoundManager.Instance.PlaySe("se00");

			menuUIInfo.SelectSubStage = selectSubStage;

            raceStageSelectDialogKind = RACE_STAGE_SELECT_DIALOG_KIND.STANDARD_TIME;

            SetUIManagerFsmEvent("DO_NEXT");
		}

        /// <summary>
        /// DO_NEXT is sent only when no back or switch tap has disabled close events.
        /// </summary>
        public void OnClosedInformationDialog() {
            if(isDialogCloseEventDisabled){
                return;
            }

            SetUIManagerFsmEvent("DO_NEXT");
        }

        /// <summary>
        /// yesOrNo is set by OnTapDialogProc before the dialog closes. YES acts on
        /// SHORTAGE_NOW_STAMINA or SHORTAGE_BILLING_ITEM and does nothing for other kinds. NO
        /// always cancels.
        /// </summary>
        public void OnClosedConfirmDialog() {
            if(isDialogCloseEventDisabled){
                return;
            }

            if (yesOrNo == YES_NO.YES) {
                switch(errKind){
                case ERROR_KIND.SHORTAGE_NOW_STAMINA:
				    SetUIManagerFsmEvent("DO_STAMINA_RECOVER");
                    break;
                case ERROR_KIND.SHORTAGE_BILLING_ITEM:
                    // ショップへ移行
                    SetMainRootFsmString("NextSceneName", "ShopTop");
                    SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    break;
                }
            }else{
			    SetUIManagerFsmEvent("DO_CANCEL");
            }
        }

        /**
         * スタンダードタイムダイアログイベント NGUI命名規則
         */
        public void OnClosedStandardTimeDialog() {
            // Turns off the camera that OnShowDialog turned on. This handler does not check
            // isDialogCloseEventDisabled.
            dialogCameraObj.SetActive(false);

			SetUIManagerFsmEvent("DO_CANCEL");
        }

        /// <summary>
        /// Each handled button disables taps before closing. OnShowList re-enables them when the
        /// FSM returns to the list.
        /// </summary>
        public override void OnTapDialogProc(ButtonName btnName)
        {
            string btnNameStr = btnName.getButtonName();
            Debug.Log("RaceStageSelect.OnTapDialogProc() : btnName [" + btnNameStr + "], IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

            if (!menuUIInfo.IsButtonTapEnabled) {
                return;
            }

            switch(btnNameStr) {
                
                // Closes the common dialog, such as an information dialog, which then leads to
                // OnClosedInformationDialog.
                case "OKBtn":
                    // ボタンタップ不許可
                    menuUIInfo.IsButtonTapEnabled = false;

                    SoundManager.Instance.PlaySe("se00");

                    commonDialogUIManager.OnCloseDialog();
                    break;
                
                // Acts only for the standard time dialog. Otherwise taps stay enabled and nothing
                // closes.
                case "CloseBtn":
                    if (raceStageSelectDialogKind == RACE_STAGE_SELECT_DIALOG_KIND.STANDARD_TIME) {
                        // ボタンタップ不許可
                        menuUIInfo.IsButtonTapEnabled = false;

                        SoundManager.Instance.PlaySe("se00");

                        standardTimeDialog.OnCloseDialog();
                    }
                    break;

                case "LeftBtn":
                    // ボタンタップ不許可
                    menuUIInfo.IsButtonTapEnabled = false;

                    SoundManager.Instance.PlaySe("se00");

                    // The answer is stored before closing, because OnClosedConfirmDialog reads it.
                    yesOrNo = YES_NO.NO;
                    commonDialogUIManager.OnCloseDialog();
                    break;
                case "RightBtn":
                    // ボタンタップ不許可
                    menuUIInfo.IsButtonTapEnabled = false;

                    SoundManager.Instance.PlaySe("se00");

                    // YES is stored before closing. OnClosedConfirmDialog then branches on
                    // errKind.
                    yesOrNo = YES_NO.YES;
                    commonDialogUIManager.OnCloseDialog();
                    break;
                    
                default:
                    break;
            }
		}

        /**
         * スクロールバー変化時
         */
        public void OnValueChangeScrollBar() {
            if (!isShowInformationPanel || !isMoveInFinished) {
                return;
            }
			// A hidden or still-fading bar hides both arrows and disables dragging when the
			// content fits.
			if (!mainStageScrollBar.gameObject.activeSelf || mainStageScrollBar.alpha < 1.0f) {
				upSprite.enabled = false;
				downSprite.enabled = false;
				mainStageScrollView.disableDragIfFits = true;
				return;
			}
            // The value is rounded to two decimals. For example, 0.03 shows only the down arrow,
            // 0.951 becomes 0.95 and shows only the up arrow, and 0.5 shows both.
            double val = Math.Round(mainStageScrollBar.value, 2, MidpointRounding.AwayFromZero);

            if (val <= 0.05f) {
				// 上の時はdown表示
                upSprite.enabled = false;
                downSprite.enabled = true;
            }else if (val >= 0.95f){
				// 下の時はup表示
                upSprite.enabled = true;
                downSprite.enabled = false;
            }else{
				// それ以外はup,down表示
                upSprite.enabled = true;
                downSprite.enabled = true;
            }
			// ボタンが領域に収まる時は表示しない場合はスクロールしない
			if (mainStageScrollBar.barSize < 1.0f) {
                mainStageScrollView.disableDragIfFits = false;
            } else {
                mainStageScrollView.disableDragIfFits = true;
            }
        }

        /**************************************************/
        // その他
        /**************************************************/
        /**
         * ステージボタンリスト作成
         */
        private void CreateButtonList() {

			DateTimeUtil dtUtil = DateTimeUtil.Instance;
            DateTime nowDate = dtUtil.NowDateTime;

            List<StageSchedulePacket> stageSchedulePacketList = new List<StageSchedulePacket>();

            MissionMasterPacket challengeMission = menuUIInfo.ChallengeMission;
            BannerItemPacket bannerItemPacket = menuUIInfo.SelectedBannerItem;
            int timeAttackEntryStageId = menuUIInfo.TimeAttackEntryStageId;

            // 遷移先ステージＩＤ
            int transViewStageId = -1;

            // The first source present wins: a mission that targets a race stage, then a banner,
            // then a valid time-attack stage ID.
            if (challengeMission != null && challengeMission.transViewCode == TransViewCode.RACE_STAGE) {
                // ミッションチャレンジからステージ遷移
                transViewStageId = challengeMission.transViewStageId;
                Debug.Log("challengeMission.transViewStageId [" + challengeMission.transViewStageId + "]");
            }else if (bannerItemPacket != null) {
                // バナー遷移
                transViewStageId = bannerItemPacket.transViewStageId;
                Debug.Log("bannerItemPacket.transViewStageId [" + bannerItemPacket.transViewStageId + "]");
            }else if (Validator.isValidId(timeAttackEntryStageId)) {
                // タイムアタックからステージ遷移
                transViewStageId = timeAttackEntryStageId;
                Debug.Log("TimeAttackEntryStageId [" + timeAttackEntryStageId + "]");
            }

            // ステージ指定による遷移先決め
            if (Validator.isValidId(transViewStageId)) {
                StageDataContainer stageDataContainer = StageDataContainer.GetInstance();
                if (stageDataContainer.StagePacketDictionary.ContainsKey(transViewStageId)) {
                    StagePacket stagePacket = stageDataContainer.StagePacketDictionary[transViewStageId];
    				switch (stagePacket.playTypeCode) {
                    case PlayTypeCode.SINGLE:
                        RaceMode = MenuUIInfo.RACE_MODE.SOLO_PLAY;
                        break;
    				case PlayTypeCode.MULTI:
                        if (stagePacket.isFriend) {
                            RaceMode = MenuUIInfo.RACE_MODE.FRIEND_MULTI_PLAY;
                        } else {
                            RaceMode = MenuUIInfo.RACE_MODE.GLOBAL_MULTI_PLAY;
                        }
    					break;
    				case PlayTypeCode.PARTY:
                        RaceMode = MenuUIInfo.RACE_MODE.PARTY_PLAY;
    					break;
    				}
    				switch (stagePacket.stageTypeCode) {
    				case StageTypeCode.NORMAL:
                        RaceKind = MenuUIInfo.RACE_KIND.NORMAL_RACE;
    					break;
    				case StageTypeCode.EVENT:
                        RaceKind = MenuUIInfo.RACE_KIND.EVENT_RACE;
    					break;
    				}
                } else {
                    // 見つからないなら初期化
                    RaceMode = MenuUIInfo.RACE_MODE.SOLO_PLAY;
                    RaceKind = MenuUIInfo.RACE_KIND.NORMAL_RACE;

                    challengeMission = null;
                    menuUIInfo.ChallengeMission = null;

                    timeAttackEntryStageId = -1;
                }
            }

            AllStageSchedulePacket allStageSchedulePacket = menuUIInfo.AllStageSchedule;

            PlayModeStageSchedulePacket playModePacket = null;
			// Global and friend multiplay share one list and are separated later by isFriend. Any
			// other mode logs a warning and leaves the list empty.
			switch (RaceMode) {
            case MenuUIInfo.RACE_MODE.SOLO_PLAY:
				playModePacket = allStageSchedulePacket.singlePlayStageSchedulePacket;
				break;
            case MenuUIInfo.RACE_MODE.GLOBAL_MULTI_PLAY:
            case MenuUIInfo.RACE_MODE.FRIEND_MULTI_PLAY:
				playModePacket = allStageSchedulePacket.multiPlayStageSchedulePacket;
				break;
            case MenuUIInfo.RACE_MODE.PARTY_PLAY:
				playModePacket = allStageSchedulePacket.partyPlayStageSchedulePacket;
				break;
			default:
				Debug.LogWarning("illegal RaceMode:" + RaceMode);
				break;
			}

			// イベントレース区分取得
			if (playModePacket != null) {
                // Normal and event races read separate lists. An invalid kind also leaves the list
                // empty.
                switch (RaceKind) {
				case MenuUIInfo.RACE_KIND.NORMAL_RACE:
					stageSchedulePacketList = playModePacket.normalStageSchedulePacketList;
					break;
				case MenuUIInfo.RACE_KIND.EVENT_RACE:
					stageSchedulePacketList = playModePacket.eventStageSchedulePacketList;
					break;
				default:
					Debug.LogWarning("illegal RaceKind:" + RaceKind);
					break;
				}
			}

            int stageObjectId = DEFAULT_STAGE_OBJECT_ID;

            // ステージ記録ＤＩＣ
            Dictionary<int, PlayerStageRecordPacket> playerStageRecordDictionary = menuUIInfo.PlayerStageRecordDictionary;

            // レースシリーズ記録ＤＩＣ
            Dictionary<int, PlayerRaceSeriesRecordPacket> playerRaceSeriesRecordDictionary = menuUIInfo.PlayerRaceSeriesRecordDictionary;

            // チュートリアルステージ取得
            GameDesignPacket gameDesignPacket = MasterDataContainer.GetInstance().GameDesign;
            // Rebuilt on every call, holding the fire, water and wood tutorial IDs in that order.
            // The tutorial check below uses this order.
            tutorialStageIdList = new List<int>();
            tutorialStageIdList.Add(gameDesignPacket.fireTutorialStageId);
            tutorialStageIdList.Add(gameDesignPacket.waterTutorialStageId);
            tutorialStageIdList.Add(gameDesignPacket.woodTutorialStageId);

			// Each continue skips a stage without creating its button or advancing the name
			// counter.
			foreach (StageSchedulePacket ssPacket in stageSchedulePacketList) {

				SchedulePacket sPacket = ssPacket.schedulePacket;
                StagePacket stagePacket = ssPacket.stagePacket;
                Debug.Log("stageId [" + ssPacket.stageId + "], nowDate [" + nowDate + "], scheduleTypeCode [" + sPacket.scheduleTypeCode + "], startDate [" + sPacket.startDate + "], endDate [" + sPacket.endDate + "], nowDate.DayOfWeek [" + nowDate.DayOfWeek + "], dayOfWeekCode [" + sPacket.dayOfWeekCode + "]");

                // Global multiplay hides friend stages and friend multiplay shows only friend
                // stages. Other modes show both.
                switch(RaceMode) {
                case MenuUIInfo.RACE_MODE.GLOBAL_MULTI_PLAY:
                    if (stagePacket.isFriend) {
                        continue;
                    }
                    break;
                case MenuUIInfo.RACE_MODE.FRIEND_MULTI_PLAY:
                    if (!stagePacket.isFriend) {
                        continue;
                    }
                    break;
                }

				List<RaceSeriesPacket> raceSeriesPacketList = stagePacket.raceSeriesPacketList;

				// A stage with no race series gets no button.
				if (raceSeriesPacketList.Count == 0) {
					continue;
				}

				// Announced stages are shown before they start, so a tap can raise the announce
				// dialog, and hidden after they end. Unannounced stages appear only within their
				// period. For weekly stages, today's weekday code must also match.
				if (stagePacket.announce) {

                    if (nowDate.CompareTo(sPacket.startDate) < 0) {
						// 期間前
					}else{
                        if (nowDate.CompareTo(sPacket.endDate) > 0){
							// 期間後
							continue;
						}else{
							// 期間内
							if (sPacket.scheduleTypeCode == ScheduleTypeCode.WEEKLY) {
								// 曜日開催
                                if (DayOfWeekUtil.GetDayOfWeekCode(nowDate.DayOfWeek) != sPacket.dayOfWeekCode) {
									continue;
								}
							}
						}
					}
				}else{
                    if (nowDate.CompareTo(sPacket.startDate) < 0 || nowDate.CompareTo(sPacket.endDate) > 0){
						// 期間外
                        continue;
					}else{
						// 期間内
						if (sPacket.scheduleTypeCode == ScheduleTypeCode.WEEKLY) {
							// 曜日開催
                            if (DayOfWeekUtil.GetDayOfWeekCode(nowDate.DayOfWeek) != sPacket.dayOfWeekCode) {
								continue;
							}
						}
					}
				}

                // For a stage with a key stage, the player needs a record of that key stage.
                // One-time stages are then hidden once they have their own record; other stages
                // need the key stage cleared.
                Debug.Log("stageId [" + stagePacket.stageId + "], playTypeCode [" + stagePacket.playTypeCode + "], entryRulePacket [" + stagePacket.entryRulePacket + "], keyStageId [" + stagePacket.keyStageId + "], keyItemId [" + stagePacket.keyItemId + "]" + ", announce [" + stagePacket.announce + "], oneTime [" + stagePacket.oneTime + "], stageName [" + stagePacket.stageName + "], stageText [" + stagePacket.stageText + "], tutorialStage [" + stagePacket.tutorialStage + "], raceSeriesPacketList.Count [" + raceSeriesPacketList.Count + "], attributeTypeCode [" + stagePacket.attributeTypeCode + "], isFriend [" + stagePacket.isFriend + "]");

				// キーステージが指定されているなら、キーステージチェック
                if (stagePacket.keyStageId != -1) {
                    // プレイヤーがキーステージのレコードを持っているか
                    if (!playerStageRecordDictionary.ContainsKey(stagePacket.keyStageId)) {
                        continue;
                    }

					// 1回こっきりなら
                    if (stagePacket.oneTime) {
                        // 遊んでいる場合は表示しない
                        if (playerStageRecordDictionary.ContainsKey(stagePacket.stageId)) {
                            continue;
                        }
                    }else{
						// 無限なら
                        PlayerStageRecordPacket playerStageRecordPacket = playerStageRecordDictionary[stagePacket.keyStageId];
                        // クリアしていなければ表示しない
                        if (playerStageRecordPacket.clearFlag == false) {
                            continue;
                        }
					}
				}else if(stagePacket.tutorialStage == true){
					// チュートリアルなら
					PlayerStageRecordPacket playerStageRecordPacket = null;
					// The first tutorial ID with a record decides. For example, with no fire
					// record, an uncleared water record and a cleared wood record, water is used
					// and the stage stays visible.
					foreach (int tutorialStageId in tutorialStageIdList) {
						if (playerStageRecordDictionary.ContainsKey(tutorialStageId)) {
							playerStageRecordPacket = playerStageRecordDictionary[tutorialStageId];
							break;
						}
					}

					// プレイヤーがチュートリアルのレコードを持っていて、クリアしていれば表示しない
					if (playerStageRecordPacket != null && playerStageRecordPacket.clearFlag) {
						continue;
					}
				}

				// キーアイテムが指定されているなら、キーアイテムチェック
                if (stagePacket.keyItemId != -1) {
                    // プレイヤーがキーアイテムを持っているか
                    Dictionary<int, PlayerItemPacket> dictionary = PlayerObject.getInstance().PlayerItemDictionary;
                    // A key item must be owned, and its count must be at least 1.
                    if (!dictionary.ContainsKey(stagePacket.keyItemId)) {
                        continue;
                    }

                    // キーアイテムの個数は足りているか
                    PlayerItemPacket playerItemPacket = dictionary[stagePacket.keyItemId];

					if (playerItemPacket.numItem <= 0) {
                        continue;
                    }
                }

                // 手順選択ボタンエリアの作成
                GameObject castObj = Instantiate(stageSelectBtnAreaPref) as GameObject;
                castObj.SetActive(true);
                castObj.transform.parent = mainUIGrid.gameObject.transform;
                castObj.transform.localScale = Vector3.one;

				int stageId = ssPacket.stageId;

                // The zero-padded counter keeps names in creation order when compared as text. For
                // example, counter 3 and stage 1204 give "00003-1204_StageSelectBtnArea".
                castObj.name = string.Format("{0:D05}-{1}", stageObjectId, ssPacket.stageId) + "_StageSelectBtnArea";

                stageObjectId++;

                PlayerStageRecordPacket playerStageRecordPacket2 = null;
                // プレイヤーがステージレコードを持っている場合
                if (playerStageRecordDictionary.ContainsKey(ssPacket.stageId)) {
                    playerStageRecordPacket2 = playerStageRecordDictionary[ssPacket.stageId];
                }

                StageSelectButtonInfo stageSelectButtonInfo = castObj.GetComponent<StageSelectButtonInfo>();
                stageSelectButtonInfo.init(ssPacket, playerStageRecordPacket2);

                // ステージ指定遷移の時、対象ステージ
                if (challengeMission != null) {
                    if (challengeMission.transViewStageId == stageId) {
                        specificStageSelectButtonInfo = stageSelectButtonInfo;
                    }
                    menuUIInfo.ChallengeMission = null;
                }
                if (bannerItemPacket != null) {
                    if (bannerItemPacket.transViewStageId == stageId) {
                        specificStageSelectButtonInfo = stageSelectButtonInfo;
                    }
                    menuUIInfo.SelectedBannerItem = null;
                }
				if (Validator.isValidId(timeAttackEntryStageId)) {
					if (timeAttackEntryStageId == stageId) {
						specificStageSelectButtonInfo = stageSelectButtonInfo;
                    }
                    menuUIInfo.TimeAttackEntryStageId = -1;
                }

                GameObject stageParent = stageSelectButtonInfo.SubMenuGridObj;

                // The sub-button counter restarts at 1 for each stage.
                int stageObjectSubId = DEFAULT_STAGE_OBJECT_ID;
                
                // 難易度選択ボタンの作成
				foreach (RaceSeriesPacket rsPacket in raceSeriesPacketList) {

					// キーレースシリーズが指定されているなら、キーレースシリーズチェック
					if (rsPacket.keyRaceSeriesId != -1) {
						// プレイヤーがキーレースシリーズのレコードを持っているか
                        Debug.Log(rsPacket.raceSeriesId + ":keyRaceSeriesId [" + rsPacket.keyRaceSeriesId + "]");
						// A series with a key series needs a cleared record of that key series.
						// Otherwise it is skipped, and its stage may end up with no sub buttons.
						if (!playerRaceSeriesRecordDictionary.ContainsKey(rsPacket.keyRaceSeriesId)) {
							continue;
						}

						PlayerRaceSeriesRecordPacket keyPlayerRaceSeriesRecordPacket = playerRaceSeriesRecordDictionary[rsPacket.keyRaceSeriesId];
						// クリアしていなければ表示しない
						if (keyPlayerRaceSeriesRecordPacket.clearFlag == false) {
							continue;
						}
					}

                    // Each sub button sits in its stage's SubMenuGridObj. Its drag components
                    // scroll that stage's own sub scroll view rather than the main list.
                    GameObject subCastObj = Instantiate(stageSelectSubBtnPref) as GameObject;
                    subCastObj.SetActive(true);
                    subCastObj.transform.parent = stageParent.transform;
                    subCastObj.transform.localScale = Vector3.one;
					subCastObj.GetComponent<UIDragScrollView>().scrollView = stageSelectButtonInfo.SubStageScrollViewObj.GetComponent<UIScrollView>();
					subCastObj.GetComponentInChildren<UIDragScrollView>().scrollView = stageSelectButtonInfo.SubStageScrollViewObj.GetComponent<UIScrollView>();
				
                    // For example, counter 1, stage 1204 and series 7 give
                    // "00001-1204-7_SubStageBtn".
                    subCastObj.name = string.Format("{0:D05}-{1}-{2}", stageObjectSubId, ssPacket.stageId, rsPacket.raceSeriesId) + "_SubStageBtn";
                    stageObjectSubId++;

                    StageSelectSubButtonInfo stageSelectSubButtonInfo = subCastObj.GetComponent<StageSelectSubButtonInfo>();

                    PlayerRaceSeriesRecordPacket playerRaceSeriesRecordPacket = null;
                    // プレイヤーがレースシリーズレコードを持っている場合
                    if (playerRaceSeriesRecordDictionary.ContainsKey(rsPacket.raceSeriesId)) {
                        playerRaceSeriesRecordPacket = playerRaceSeriesRecordDictionary[rsPacket.raceSeriesId];
                    }

                    // The half-stamina state comes from the parent stage button's info.
                    stageSelectSubButtonInfo.init(ssPacket, rsPacket, playerRaceSeriesRecordPacket, stageSelectButtonInfo.IsHalfStamina);
                }
				
                GameObject subScrollViewObj = stageSelectButtonInfo.SubStageScrollViewObj;

				// The sub grid is laid out while active and then hidden. Its scroll bar is reset
				// to the top.
				stageParent.GetComponent<UIGrid>().repositionNow = true;
				stageParent.GetComponent<UIGrid>().Reposition();
				stageParent.SetActive(false);   // SubMenuGridObj
				// 高さ初期化（つまみ初期化）
				stageSelectButtonInfo.SubStageScrollBar.value = 0f;
			}

            // The counter only grows when a stage button is created, so an unchanged value means
            // every stage was filtered out.
            if (stageObjectId == DEFAULT_STAGE_OBJECT_ID) {
                // 該当ステージがない時はそのメッセージをだす
                this.stageEmptyLabel.text = ExLocalization.Get("Menu_Race_No_Stage_Data");
            }

            // Layout runs once after all children exist. Then the scroll view and bar return to
            // the top before the fixed grid positions are applied.
            mainUIGrid.repositionNow = true;
            mainUIGrid.Reposition();
			mainStageScrollView.ResetPosition();
			mainStageScrollBar.value = 0f;

            // アトリビュートグリッドのポジションを初期化する
            attributeGridParts.transform.localPosition = new Vector3(-20f, 0f, 0f);
			mainUIGrid.gameObject.transform.localPosition = new Vector3(-10f, 300, 0f);

            // UI生成完了
            isInitializeComplete = true;
        }
    }
}
