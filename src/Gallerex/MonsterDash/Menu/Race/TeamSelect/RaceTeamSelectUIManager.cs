/*
 * Runs the race team-selection screen. Awake builds a cup banner and one paged item per player
 * team, and records for each team whether the OK button may be pressed. After that the screen
 * reacts to taps and to state handlers such as OnShowList and OnCommitData, which move the UI
 * manager FSM on with events like DO_NEXT. Update works as a priority chain: first a pending scene
 * fade-out, then the solo start API pair, then the last-entry-team request, then the party-match
 * enter request, and only when none is running the back key, page arrows and OK button. Taps are
 * gated by menuUIInfo.IsButtonTapEnabled; each handler clears it before acting, and fade-in,
 * dialogs and give-up paths set it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Gallerex.MonsterDash.Common.Define;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Chara.Data;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Monster.Data;
using Gallerex.MonsterDash.Menu.Race.StageSelect;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Menu.Race.TeamSelect
{
	public class RaceTeamSelectUIManager : BaseUIManager
	{
		/// <summary>
		/// Marks which step of the two-call solo start sequence is active. OnCommitData,
		/// OnCommitDataResult and Update all switch on it. It becomes Invalid after a give-up and
		/// Finished once the race packet is stored.
		/// </summary>
		private enum API_STATE
		{
			Invalid = -1,
			RaceSeriseStart = 0, // レース開始リクエスト通信,
			RaceStart = 1, // レース開始実行通信,
			Finished = 2 // 通信終了
		}

		/// <summary>
		/// Event sent to the UI manager FSM when CheckEntryRule refuses the selected team, which
		/// leads to OnEntryReject showing the reject dialog.
		/// </summary>
		private const string DO_ENTRY_REJECT = "DO_ENTRY_REJECT";

		// /////////////////////////////////////////////////////////////////////////////
		// プロパティ定義
		[SerializeField]
		private UnityEngine.Object cupInformationPref;
		[SerializeField]
		private GameObject cupInformationParent;
		[SerializeField]
		private UnityEngine.Object teamItemPref;
		[SerializeField]
		private GameObject teamItemParent;

		[SerializeField]
		private UIPagedView pagedView;
		[SerializeField]
		private UISprite pageLeft;
		[SerializeField]
		private UISprite pageRight;

		[SerializeField]
		private GameObject okBtnObj;

		[SerializeField]
		private GameObject shadowPanelObj;

		[SerializeField]
		private RaceTeamSelectDialogManager raceTeamSelectDialogManager = null;

		[SerializeField]
		private BoxCollider2D backSceneBtnColliderBlock;

		[SerializeField]
		private UIButton raceTeamHistoryBtn;

		/// <summary>
		/// Holds one flag per team, in the order CreateButtonInfo walks the team list; a flag is
		/// true when the team's first slot holds a monster. It is indexed by pagedView.CurrentPage,
		/// so page numbers must match team positions.
		/// </summary>
		private List<bool> isOkBtnActiveList = new List<bool>();

		private GameObject menuUI;

		private API_STATE apiState;
		/// <summary>
		/// Run id taken from the series-start result in OnCommitDataResult and passed to
		/// RaceStartApiManager for the second call.
		/// </summary>
		private string rsuid;
		/// <summary>
		/// Copied from menuUIInfo.SelectSubStage in CreateButtonInfo. When it is null,
		/// CreateButtonInfo and CheckEntryRule fall back to the stage and series ids held in
		/// raceEntryDataCache.
		/// </summary>
		private StageSelectSubButtonInfo stageSelectSubButtonInfo;    // クラスレース用

		// ヘルパーモンスター
		private PlayerSnapshotPacket helperMonster;

		// 詳細表示UIに表示するモンスターの muid
		private long monsterDetailMuId = -1;

		/// <summary>
		/// Set by OnFadePanel. Update waits until FadeUI stops fading, then shows the indicator and
		/// tips and loads the Race level.
		/// </summary>
		private bool isSceneFadeOut;

		private CommonUIManager commonUIManager;
		private SoundManager soundManager;

		/// <summary>
		/// Kept by CheckEntryRule so that OnEntryReject, reached later through the FSM, can fill
		/// the reject dialog with the same result.
		/// </summary>
		private RaceEntryRuleCheckUtil.RejectEntryRuleResult rejectEntryRuleResult;

		// メニュー系共通クラス.
		private MenuUIInfo menuUIInfo;
		private MonsterDataCache monsterDataCache;

		// 直近で参加したパーティーの情報を取る時のAPI管理クラス.
		private RaceEntryDataCache raceEntryDataCache;
		/// <summary>
		/// While true, and no race commit is running, Update polls lastEntryTeamInfoApiState each
		/// frame.
		/// </summary>
		private bool isLastEntryTeamInfoApiConnect = false;
		private MenuConstants.API_STATE lastEntryTeamInfoApiState = MenuConstants.API_STATE.Invalid;

		LastEntryTeamInfoApiManager lastEntryTeamInfoApiManager;

		// パーティーマッチング参加の時のAPI管理クラス
		private bool isRacePartyMatchEnterApiConnect = false;
		private MenuConstants.API_STATE racePartyMatchEnterApiState = MenuConstants.API_STATE.Invalid;
		RacePartyMatchEnterApiManager racePartyMatchEnterApiManager;

		/// <summary>
		/// Set by AsyncDataCommit. While true, Update only polls the solo start APIs and skips all
		/// normal UI handling. Only the give-up branches clear it.
		/// </summary>
		private bool isRaceApiCommit = false;

		// Use this for initialization
		private void Awake()
		{
			// Common dialog callbacks are sent to this GameObject.
			commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
			commonDialogUIManager.NotifyObj = this.gameObject;

			commonUIManager = Singleton<CommonUIManager>.Instance;
			soundManager = Singleton<SoundManager>.Instance;

			this.menuUIInfo = MenuUIInfo.getInstance();
			this.monsterDataCache = MonsterDataCache.getInstance();
			this.raceEntryDataCache = RaceEntryDataCache.GetInstance();

			// Needs menuUIInfo, monsterDataCache and raceEntryDataCache assigned first, because it
			// reads them to build the cup banner and the team pages.
			this.CreateButtonInfo();

			// The page arrows stay hidden until OnShowList sets isShowInformationPanel.
			this.isShowInformationPanel = false;
			this.pageLeft.enabled = false;
			this.pageRight.enabled = false;
		}

		// Use this for initialization
		private void Start()
		{

		}

		// Update is called once per frame
		private void Update()
		{
			// The fade check comes first, so nothing else runs in Update while the scene fades out
			// to the race.
			if (this.isSceneFadeOut) {
				if (!this.commonUIManager.FadeUI.IsFade()) {
					this.isSceneFadeOut = false;

					this.commonUIManager.IndicatorUI.Show();
					this.commonUIManager.TipsUI.Show();
                    // Copies the player's MaxPlayerMonsterMuId into menuUIInfo before the level
                    // change.
                    this.menuUIInfo.MaxPlayerMonsterMuId = PlayerObject.getInstance().MaxPlayerMonsterMuId;
					// Loads the scene directly, unlike the other transitions in this class, which
					// go through the main root FSM's DO_SCENE_SWITCH.
					Application.LoadLevel("Race");
				}
			} else if (this.isRaceApiCommit) {
				// Each case only acts while the FSM sits in CommitDataWait, so an API result that
				// arrives earlier is picked up on a later frame. When a call succeeds,
				// isRaceApiCommit stays set; the switch goes on with apiState RaceStart and then
				// Finished, which has no case.
				switch (this.apiState) {
				case API_STATE.RaceSeriseStart:
					// Give-up undoes the locks, hides the shadow panel and sends DO_GIVEUP.
					// Clearing isRaceApiCommit also ends the AsyncDataCommit loop.
					if (RaceSeriesStartApiManager.Instance.GiveUp) {
						if (this.uiManagerFsm.Fsm.ActiveStateName.Equals("CommitDataWait")) {
							this.apiState = API_STATE.Invalid;
							this.isRaceApiCommit = false;
							this.menuUIInfo.IsButtonTapEnabled = true;
							this.shadowPanelObj.SetActive(false);
							this.SetUIManagerFsmEvent("DO_GIVEUP");
						}
					} else if (RaceSeriesStartApiManager.Instance.IsApiComplete()) {
						if (this.uiManagerFsm.Fsm.ActiveStateName.Equals("CommitDataWait")) {
							this.SetUIManagerFsmEvent("DO_NEXT");
						}
					}
					break;
				case API_STATE.RaceStart:
					if (RaceStartApiManager.Instance.GiveUp) {
						if (this.uiManagerFsm.Fsm.ActiveStateName.Equals("CommitDataWait")) {
							this.apiState = API_STATE.Invalid;
							this.isRaceApiCommit = false;
							this.menuUIInfo.IsButtonTapEnabled = true;
							this.shadowPanelObj.SetActive(false);
							this.SetUIManagerFsmEvent("DO_GIVEUP");
						}
					} else if (RaceStartApiManager.Instance.IsApiComplete()) {
						if (this.uiManagerFsm.Fsm.ActiveStateName.Equals("CommitDataWait")) {
							this.SetUIManagerFsmEvent("DO_NEXT");
						}
					}
					break;
				}
			} else if (this.isLastEntryTeamInfoApiConnect) {
				// Start only idles here. Waiting polls the API manager, and Finish sends DO_NEXT
				// once.
				switch (this.lastEntryTeamInfoApiState) {
				case MenuConstants.API_STATE.Start:
					break;

				case MenuConstants.API_STATE.Waiting:
					if (this.lastEntryTeamInfoApiManager.IsApiComplete()) {
						// Completion alone is not enough: if the packet is still null, the state
						// stays Waiting and is checked again next frame.
						if (this.lastEntryTeamInfoApiManager.GetRaceSeriesLastEntryTeamPacket() != null) {
							this.lastEntryTeamInfoApiState = MenuConstants.API_STATE.Finish;
						}
					} else if (this.lastEntryTeamInfoApiManager.IsApiError() || this.lastEntryTeamInfoApiManager.IsApiMaintenance()) {
						// Retry puts the state back to Start, which this switch does not act on,
						// and sends DO_TEAM_EDIT to the FSM instead.
						if (this.lastEntryTeamInfoApiManager.Retry) {
							// リトライ
							this.lastEntryTeamInfoApiState = MenuConstants.API_STATE.Start;

							SetUIManagerFsmEvent("DO_TEAM_EDIT");
						}
						else if (this.lastEntryTeamInfoApiManager.GiveUp) {
							// 諦める
							this.isLastEntryTeamInfoApiConnect = false;
							// Give-up clears the connect flag so that normal UI handling comes
							// back next frame.
							this.menuUIInfo.IsButtonTapEnabled = true;
							this.shadowPanelObj.SetActive(false);

							SetUIManagerFsmEvent("DO_GIVEUP");
						}
					}
					break;

				case MenuConstants.API_STATE.Finish:
					// The flag is cleared before DO_NEXT so the event is sent only once.
					this.isLastEntryTeamInfoApiConnect = false;

					// 次のステートへ.
					this.SetUIManagerFsmEvent("DO_NEXT");
					break;

				default:
					break;
				}
			} else if (this.isRacePartyMatchEnterApiConnect) {
				// Start sends the request, and a retry comes back through Start. Waiting polls,
				// Result copies the reply into the cache and switches scene, and Finish idles.
				switch (this.racePartyMatchEnterApiState) {
				case MenuConstants.API_STATE.Start:
					this.racePartyMatchEnterApiManager = RacePartyMatchEnterApiManager.Instance;
					// A guest who was not given a match code enters the cached race series with
					// the ANYBODY open type.
					this.racePartyMatchEnterApiManager.StartApi(this.gameObject, PartyMatchOpenTypeCode.ANYBODY, this.raceEntryDataCache.raceSeriesId, null);
					this.racePartyMatchEnterApiState = MenuConstants.API_STATE.Waiting;
					break;

				case MenuConstants.API_STATE.Waiting:
					if (this.racePartyMatchEnterApiManager.IsApiComplete()) {
						// A completed call that reports an error or maintenance stays in Waiting;
						// the API manager's own handling decides what comes next.
						if (this.racePartyMatchEnterApiManager.IsApiError() || this.racePartyMatchEnterApiManager.IsApiMaintenance()) {
							// エラー・メンテ中は API_MANAGER 側で分岐するので、ここでは何もしない
						} else if (this.racePartyMatchEnterApiManager.GetRacePartyMatchEnterResultPacket() != null) {
							this.racePartyMatchEnterApiState = MenuConstants.API_STATE.Result;
						}
					} else if (this.racePartyMatchEnterApiManager.GiveUp) {
						// 諦める
						this.menuUIInfo.IsButtonTapEnabled = true;
						this.isRacePartyMatchEnterApiConnect = false;
						this.shadowPanelObj.SetActive(false);
						this.racePartyMatchEnterApiState = MenuConstants.API_STATE.Invalid;

						SetUIManagerFsmEvent("DO_GIVEUP");
					} else if (this.racePartyMatchEnterApiManager.Retry) {
						// リトライ
						this.racePartyMatchEnterApiState = MenuConstants.API_STATE.Start;
					}
					break;

				case MenuConstants.API_STATE.Result:
					RacePartyMatchEnterResultPacket packet = this.racePartyMatchEnterApiManager.GetRacePartyMatchEnterResultPacket();

					// Copies the matching host, party code, series, stage and timing values that
					// the RacePartyMatching scene reads from raceEntryDataCache.
					this.raceEntryDataCache.matchingServerUrl = packet.hostname;
					this.raceEntryDataCache.friendMatchCode = packet.partyMatchCode;
					this.raceEntryDataCache.raceSeriesId = packet.raceSeriesId;
					this.raceEntryDataCache.expire = packet.expire;
                    this.raceEntryDataCache.stageId = packet.stageId;
					this.raceEntryDataCache.keepaliveInterval = packet.keepaliveInterval;
					this.raceEntryDataCache.keepaliveTimeoutPeriod = packet.keepaliveTimeoutPeriod;
					// Local receipt time in 100-nanosecond ticks, as given by DateTime.Now.Ticks.
					this.raceEntryDataCache.receiveDatetimeRaceMatchEnterResult = System.DateTime.Now.Ticks;
					this.raceEntryDataCache.actionSkillTimeoutPeriod = packet.actionSkillTimeoutPeriod;

					// MainRoot からシーン切り替え.
					SetMainRootFsmString("NextSceneName", "RacePartyMatching");
					SetMainRootFsmEvent("DO_SCENE_SWITCH");

					// Moving to Finish stops the scene switch from being sent again on later
					// frames.
					this.racePartyMatchEnterApiState = MenuConstants.API_STATE.Finish;
					break;

				case MenuConstants.API_STATE.Finish:
					break;

				default:
					break;
				}
			} else {
				// Android のバックキー処理
				this.CheckAndroidKeyTap();

				// フェードイン終了直後メインルートを起動
				if (this.isMoveInEnabled && this.isInitializeComplete) {
					// The flag is cleared first so the move-in runs once. The return skips the
					// arrow and OK updates for this frame.
					this.isMoveInEnabled = false;
					SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
					SetUIManagerFsmEvent("DO_NEXT");
					return;
				}

				// Example with totalPages 3: page 0 shows only the right arrow, page 1 shows both,
				// and page 2 shows only the left. A single page shows neither.
				if (this.isShowInformationPanel) {
					// chara arrow
					if (this.pagedView.totalPages == 1) {
						this.pageLeft.enabled = false;
						this.pageRight.enabled = false;
					} else if (this.pagedView.CurrentPage == 0) {
						this.pageLeft.enabled = false;
						this.pageRight.enabled = true;
					} else if ((this.pagedView.CurrentPage + 1) == this.pagedView.totalPages) {
						this.pageLeft.enabled = true;
						this.pageRight.enabled = false;
					} else {
						this.pageLeft.enabled = true;
						this.pageRight.enabled = true;
					}
				}

				// OKボタンの状態を制御する。
				ButtonName okBtnCp = this.okBtnObj.GetComponent<ButtonName>();
				// Refreshed every frame from the current page's flag, so the button follows paging
				// at once.
				if (this.isOkBtnActiveList[this.pagedView.CurrentPage]) {
					okBtnCp.SetState(ButtonName.BUTTON_STATE.ENABLE);
				} else {
					okBtnCp.SetState(ButtonName.BUTTON_STATE.DISABLE);
				}
			}
		}

		/// <summary>
		/// Raises isRaceApiCommit and yields each frame until Update clears it, which only the
		/// give-up branches do.
		/// </summary>
		private IEnumerator AsyncDataCommit()
		{
			this.isRaceApiCommit = true;

			while (this.isRaceApiCommit) {
				yield return null;
			}
		}

		public override void OnClosedErrorDialog()
		{
			// Closing the error dialog moves the FSM on; for example, after the solo empty-team
			// DO_ERROR.
			this.SetUIManagerFsmEvent("DO_NEXT");
		}

		public void OnOpenedImageDialog()
		{
			// Taps are disabled while the image popup is shown, and re-enabled once it has opened.
			this.menuUIInfo.IsButtonTapEnabled = true;
		}

		private void OnInitialize()
		{
			this.menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_RACE_TEAM_SELECT;
		}

		private void OnShowList()
		{
			// The default team is the one stored in PlayerPrefs. It is replaced by the edit data's
			// TeamId when returning from the monster box or the team history screen.
			errKind = ERROR_KIND.NONE;

			this.shadowPanelObj.SetActive(false);

			// 表示チーム位置 デフォルトはプレイヤーが記憶しているチーム
			PlayerPrefsUtil playerPrefs = new PlayerPrefsUtil();
			int currentTeamId = playerPrefs.NowTeamId;

			// MonsterTeamEditData の情報があれば、基本はそちらを優先する。
			MonsterTeamEditData monsterTeamEditData = this.monsterDataCache.MonsterTeamEditSelectedData;
			if (this.menuUIInfo.BeforeScene == SceneNameDefine.SCENE.MAIN_MONSTER_BOX
			    && monsterTeamEditData != null) {
				currentTeamId = monsterTeamEditData.TeamId;
			} else if (this.menuUIInfo.BeforeScene == SceneNameDefine.SCENE.MAIN_RACE_TEAM_HISTORY
			           && monsterTeamEditData != null) {
				currentTeamId = monsterTeamEditData.TeamId;
			}
			Debug.Log("selectTeamId [" + currentTeamId + "]");

			// The team id is used directly as the page index.
			this.pagedView.gotoPage(currentTeamId);

			// The arrow logic in Update is only turned on when the starting team is 0.
			if (currentTeamId == 0) {
				this.isShowInformationPanel = true;
			}

			// The history button is enabled only if a record exists for the current raceSeriesId
			// and that record has a saved last-entry team.
			this.raceTeamHistoryBtn.isEnabled = false;
			var dictionary = this.menuUIInfo.PlayerRaceSeriesRecordDictionary;
			if (dictionary.ContainsKey(this.raceEntryDataCache.raceSeriesId)) {
				PlayerRaceSeriesRecordPacket packet = dictionary[this.raceEntryDataCache.raceSeriesId];
				if (packet.isSavedLastEntryTeam) {
					this.raceTeamHistoryBtn.isEnabled = true;
				}
			}

			this.SetUIManagerFsmEvent("DO_NEXT");
		}

		private void OnShowPopup()
		{
			// Taps are locked and the back-button collider block is turned off before the popup is
			// requested.
			this.menuUIInfo.IsButtonTapEnabled = false;
			this.backSceneBtnColliderBlock.enabled = false;

            // EnableTapButton is passed along, and is also called at once when
            // StartPopupImageDialog returns true.
            if (this.commonDialogUIManager.StartPopupImageDialog(this.menuUIInfo.NowScene, EnableTapButton)) {
                EnableTapButton();
            }
		}

		private void OnCommitData()
		{
			// Taps, the date-change check and the menu buttons stay locked through both API calls;
			// only the give-up path in Update re-enables taps.
			this.menuUIInfo.IsButtonTapEnabled = false;
			this.menuUIInfo.IsDateChangeCheckEnabled = false;
			MenuUIManager.Instance.IsMenuButtonTapEnabled = false;

			int selectTeamId = this.menuUIInfo.SelectTeamId;

			switch (this.apiState) {
			case API_STATE.RaceSeriseStart:
				// The helper's extraMemberId is sent, or -1 when no helper is selected.
				PlayerSnapshotPacket extraPackeMemberInfo = this.menuUIInfo.ExtraMemberPlayerSnapshot;
				List<RaceSeriesStartTeamPacket> teamList = new List<RaceSeriesStartTeamPacket>();
				RaceSeriesStartTeamPacket teamInfo = new RaceSeriesStartTeamPacket() {
					playerId = PlayerObject.getInstance().PlayerId ,
					teamId = selectTeamId,
					extraMemberPlayerId = (extraPackeMemberInfo != null)? extraPackeMemberInfo.extraMemberId : -1
				};
				teamList.Add(teamInfo);

				// First call. It uses the tournament id from stageSelectSubButtonInfo and sends a
				// single team: the player's selected team.
				RaceSeriesStartApiManager.Instance.StartApi(this.gameObject, null, null, stageSelectSubButtonInfo.TournamentId, teamList, false);

				this.SetUIManagerFsmEvent("DO_NEXT");
				break;
			case API_STATE.RaceStart:
				List<int> playerIdList = new List<int>();
				playerIdList.Add(PlayerObject.getInstance().PlayerId);
				// Second call. It uses the rsuid from the series-start result and a player list
				// that holds only this player.
				RaceStartApiManager.Instance.StartApi(this.gameObject, this.rsuid, null, playerIdList);

				this.SetUIManagerFsmEvent("DO_NEXT");
				break;
			}
		}

		private void OnCommitDataWait()
		{
			StartCoroutine(this.AsyncDataCommit());
		}

		private void OnCommitDataResult()
		{
			switch (this.apiState) {
			case API_STATE.RaceSeriseStart:
				// Stores the series result. It then sets apiState to RaceStart and sends
				// DO_COMMIT_DATA, so OnCommitData runs again for the race-start call.
				RaceSeriesStartResultPacket rssPacket = RaceSeriesStartApiManager.Instance.GetRaceSeriesStartResultPacket();
				// API - レースシリーズ開始結果
                RaceDataCache.GetInstance().RaceSeriesStartResult = rssPacket;
				this.rsuid = rssPacket.rsuid;

				this.apiState = API_STATE.RaceStart;
				this.SetUIManagerFsmEvent("DO_COMMIT_DATA");
				break;
			case API_STATE.RaceStart:
				// Stores the race packet in RaceDataCache, marks the sequence Finished and clears
				// errKind before sending DO_NEXT.
				RacePacket racePacket = RaceStartApiManager.Instance.GetRacePacket();
				// API - Race()
				RaceDataCache.GetInstance().Race = racePacket;

                this.apiState = API_STATE.Finished;
				this.errKind = ERROR_KIND.NONE;
                this.SetUIManagerFsmEvent("DO_NEXT");
				break;
			}
		}

		private void OnFadePanel()
		{
			// Update's first branch watches this flag and loads Race once the fade ends.
			this.isSceneFadeOut = true;

			this.commonUIManager.FadeUI.FadeOut(MenuConstants.SCENE_FADE_TIME);
		}

		private void OnShowMonsterDetail()
		{
			MonsterDetailUI monsterDetailUI = this.commonUIManager.MonsterDetailUI;
			monsterDetailUI.NotifyObj = this.gameObject;

			// A valid muid shows the player's own or a friend's monster. Otherwise the helper
			// packet is used. If both are unset, nothing is shown.
			if (this.monsterDetailMuId != -1) {
				// 自モンスターまたは、所持フレンドのモンスター

				monsterDetailUI.InitializeFromMuId(this.monsterDetailMuId);

				this.commonUIManager.ShowMonsterDetailUI();
			} else if (this.helperMonster != null) {
				// 他人のヘルパーモンスター

				monsterDetailUI.InitializeFromHelperMonsterPacket(this.helperMonster);

				this.commonUIManager.ShowMonsterDetailUI();
			} else {
				// エラー
			}
		}

		private void OnEntryReject()
		{
			// Taps stay locked while the reject dialog is open. OnTapProc's back-key check and
			// OnTapDialogProc's reject OK are the ways out.
			this.menuUIInfo.IsButtonTapEnabled = false;
			this.backSceneBtnColliderBlock.enabled = true;

			// 参加制限ダイアログを表示する.
			RejectEntryDialog rejectEntryDialog = this.raceTeamSelectDialogManager.RejectEntryDialog;
			rejectEntryDialog.initRejectEntry(this.rejectEntryRuleResult, null);
			this.raceTeamSelectDialogManager.OnOpenDialog(RaceTeamSelectDialogManager.DIALOG_TYPE.REJECT_ENTRY);
		}

		/*
         * 直近のレースチーム情報を取るとこから開始. 
         */
		private void OnGetLastHistoryInit()
		{
			// Locks input, starts the request for the series' last-entry team, and puts the state
			// straight into Waiting so Update begins polling it.
			this.menuUIInfo.IsButtonTapEnabled = false;
			this.menuUIInfo.IsDateChangeCheckEnabled = false;

			MenuUIManager.Instance.IsMenuButtonTapEnabled = false;

            this.lastEntryTeamInfoApiManager = LastEntryTeamInfoApiManager.Instance;
            this.lastEntryTeamInfoApiManager.StartApi(this.gameObject, this.raceEntryDataCache.raceSeriesId);

			this.lastEntryTeamInfoApiState = MenuConstants.API_STATE.Waiting;
			this.isLastEntryTeamInfoApiConnect = true;

			// Waitに入る
			this.SetUIManagerFsmEvent("DO_NEXT");
		}

		private void OnGetLastHistoryWait()
		{

		}

		private void OnGetLastHistoryResult()
		{
			// Saves the current page as the selected team, with slot and muid set to -1.
			// OnShowList uses that TeamId when the player returns from RaceTeamHistory.
			this.menuUIInfo.IsButtonTapEnabled = false;

			// 選択チームを登録する.
			this.menuUIInfo.SelectTeamId = this.pagedView.CurrentPage;

			MonsterTeamEditData monsterTeamEditData = new MonsterTeamEditData() {
				TeamId = this.menuUIInfo.SelectTeamId,
				SlotId = -1,
				MuId = -1
			};
			this.monsterDataCache.MonsterTeamEditSelectedData = monsterTeamEditData;

			// Hands the last-entry packet to the history scene through monsterDataCache.
			this.monsterDataCache.CurrentRaceSeriesLastEntryTeamPacket = this.lastEntryTeamInfoApiManager.GetRaceSeriesLastEntryTeamPacket();

			SetMainRootFsmString("NextSceneName", "RaceTeamHistory");
			SetMainRootFsmEvent("DO_SCENE_SWITCH");
		}

		public override void OnTapProc(ButtonName btnName)
		{
			// Routes taps on screen buttons.
			string tapKey = btnName.getButtonName();
			Debug.Log("RaceTeamSelect.OnTapProc() : btnName [" + tapKey + "], menuUIInfo.IsButtonTapEnabled [" + this.menuUIInfo.IsButtonTapEnabled + "]");

			// ダイアログが表示されている場合に、もう一回バックキーをおされた場合
            if (this.raceTeamSelectDialogManager.IsDialogOpen && tapKey == "BackSceneBtn") {
                this.raceTeamSelectDialogManager.OnCloseDialog();
                this.SetUIManagerFsmEvent("DO_NEXT");
                return;
            }

			// 押下停止中は反応しない
			if (!this.menuUIInfo.IsButtonTapEnabled) {
				return;
			}

			switch (tapKey) {
			case "BackSceneBtn":
				// Back plays the cancel sound, closes any open common dialog and goes to
				// RaceHelperSelect.
				this.menuUIInfo.IsButtonTapEnabled = false;
				this.isDialogCloseEventDisabled = true;
				this.soundManager.PlaySe("se01", false, 1f);

				if (this.commonDialogUIManager.IsDialogOpen) {
					this.commonDialogUIManager.OnCloseDialog(); // ダイアログが開かれていたら強制的に閉じる
				}

				SetMainRootFsmString("NextSceneName", "RaceHelperSelect");
				SetMainRootFsmEvent("DO_SCENE_SWITCH");
				break;
			case "OKBtn":
				// A refused OK tap still plays se04, whether a dialog is open or the team's first
				// slot is empty.
				if (raceTeamSelectDialogManager.IsDialogOpen) {
					// ダイアログ表示中は処理抜ける.
					this.soundManager.PlaySe("se04", false, 1f);
					return;
				}

				if (!this.isOkBtnActiveList[this.pagedView.CurrentPage]) {
					// 押したときにちゃんと音がなるようにするため.
					this.soundManager.PlaySe("se04", false, 1f);
					return;
				}

				this.menuUIInfo.IsButtonTapEnabled = false;
				this.soundManager.PlaySe("se00", false, 1f);

				// 選択チームを登録する.
				this.menuUIInfo.SelectTeamId = this.pagedView.CurrentPage;

				if (!CheckEntryRule()) {
					// 参加制限のチェックでひっかかったときに以下に処理は飛ばす.
					SetUIManagerFsmEvent(RaceTeamSelectUIManager.DO_ENTRY_REJECT);
					return;
				}

				raceEntryDataCache.teamId = this.menuUIInfo.SelectTeamId;

				// 他の条件でも遷移する場自シーンはありえるかも.
				// メタ的出力としては、 "DO_NEXT" につながず、 Main側から "DO_SCENE_SWITCH" を呼ぶと良い.
				switch (menuUIInfo.RaceMode) {
				// The shadow panel stays up during the solo start; OnShowList or a give-up hides
				// it again.
				case MenuUIInfo.RACE_MODE.SOLO_PLAY:
					this.shadowPanelObj.SetActive(true);

					// モンスターが1匹も選択されていない場合は弾くようにする.
					PlayerObject playerObj = PlayerObject.getInstance();

					List<TeamPacket> teamPacketList = playerObj.Player.teamPacketList;
					TeamPacket teamPacket = teamPacketList[menuUIInfo.SelectTeamId];
					List<long> teamPakcketMuidList = teamPacket.playerMonsterMuidList;
					bool isNoneMonster = true;
					// isNoneMonster stays true only if every slot is -1. For example, [-1, 42, -1]
					// clears it and [-1, -1, -1] leads to DO_ERROR.
					foreach (long teamPackageMuid in teamPakcketMuidList) {
						if (teamPackageMuid != -1) {
							isNoneMonster = false;
						}
					}

					if (isNoneMonster) {
						this.errKind = ERROR_KIND.APPLICATION;
						SetUIManagerFsmEvent("DO_ERROR");
						return;
					}

					// apiState must be set before DO_COMMIT_DATA so OnCommitData takes the
					// series-start branch.
					this.apiState = API_STATE.RaceSeriseStart;
					this.SetUIManagerFsmEvent("DO_COMMIT_DATA");
					break;
				case MenuUIInfo.RACE_MODE.GLOBAL_MULTI_PLAY:
					// マッチング待機へ遷移.
					SetMainRootFsmString("NextSceneName", "RaceGlobalMatching");
					SetMainRootFsmEvent("DO_SCENE_SWITCH");
					break;
				case MenuUIInfo.RACE_MODE.FRIEND_MULTI_PLAY:
					SetMainRootFsmString("NextSceneName", "RaceFriendMatching");
					SetMainRootFsmEvent("DO_SCENE_SWITCH");
					break;
				// The owner chooses how to open the party in a dialog. A guest with a match code
				// goes straight to the matching room; any other guest goes through the enter API
				// polled in Update.
				case MenuUIInfo.RACE_MODE.PARTY_PLAY:
					this.menuUIInfo.IsButtonTapEnabled = false;

					if (this.menuUIInfo.RaceOwnerGuest == MenuUIInfo.RACE_OWNER_GUEST.OWNER) {
						SelectPartyMethodDialog selectPartyMethodDialog = this.raceTeamSelectDialogManager.SelectPartyMethodDialog;
						selectPartyMethodDialog.initSelectPartyMethod();
						this.raceTeamSelectDialogManager.OnOpenDialog(RaceTeamSelectDialogManager.DIALOG_TYPE.SELECT_PARTY_METHOD);

					} else {
						if (this.raceEntryDataCache.partyMatchOpenType == PartyMatchOpenTypeCode.MATCH_CODE) {
							// パーティーマッチングルームへ遷移.
							SetMainRootFsmString("NextSceneName", "RacePartyMatching");
							SetMainRootFsmEvent("DO_SCENE_SWITCH");

						} else {
							// パーティーマッチング参加API開始

							this.isRacePartyMatchEnterApiConnect = true;
							this.racePartyMatchEnterApiState = MenuConstants.API_STATE.Start;
						}
					}

					break;
				}
				break;
			default:
				break;
			}
		}

		public void OnClickCollectTeamEdit()
		{
			// 押下停止中は反応しない.
			if (!this.menuUIInfo.IsButtonTapEnabled) {
				return;
			}

			// Opens the monster box in COLLECT_TEAM_EDIT mode for the current page's team, with no
			// slot or monster chosen, since SlotId and MuId are -1.
			this.menuUIInfo.IsButtonTapEnabled = false;
			this.soundManager.PlaySe("se00", false, 1f);

			// 選択チームを登録する.
			this.menuUIInfo.SelectTeamId = this.pagedView.CurrentPage;

			this.menuUIInfo.IsFromRaceTeamSelectToMonsterBox = true;

			MonsterTeamEditData monsterTeamEditData = new MonsterTeamEditData() {
				TeamId = this.menuUIInfo.SelectTeamId,
				SlotId = -1,
				MuId = -1
			};

			this.monsterDataCache.MonsterTeamEditSelectedData = monsterTeamEditData;
			this.monsterDataCache.MonsterBoxStatus = MenuConstants.MONSTER_BOX_STATUS.COLLECT_TEAM_EDIT;
			this.monsterDataCache.IsMonsterCollectTeamEditContinue = false;

			SetMainRootFsmString("NextSceneName", "MonsterBox");
			SetMainRootFsmEvent("DO_SCENE_SWITCH");
		}

		public void OnClickRaceTeamHistory()
		{
			// 押下停止中は反応しない.
			if (!this.menuUIInfo.IsButtonTapEnabled) {
				return;
			}

			// Only locks input and sends DO_HISTORY; the FSM decides what runs next.
			this.menuUIInfo.IsButtonTapEnabled = false;
			this.soundManager.PlaySe("se00", false, 1f);

			SetUIManagerFsmEvent("DO_HISTORY");
		}

		// 共通ダイアログでボタンが押された時の処理
		// appSE は該当ダイアログの Open 時に再生されているので、 BaseUIManager から呼ばれる
		public override void OnTapDialogProc(ButtonName btnName)
		{
			// Routes taps inside dialogs.
			string tapKey = btnName.getButtonName();
			Debug.Log("RaceTeamSelect.OnTapDialogProc() : btnName [" + tapKey + "], menuUIInfo.IsButtonTapEnabled [" + this.menuUIInfo.IsButtonTapEnabled + "]");

			// 押下停止中は反応しない
			if (!this.menuUIInfo.IsButtonTapEnabled) {
				return;
			}

			switch (tapKey) {
			case "OKBtn":
				this.soundManager.PlaySe("se00", false, 1f);
				this.commonDialogUIManager.OnCloseDialog();
				break;
			// Closes the entry-reject dialog and moves the FSM on with DO_NEXT.
			case "RaceEntryRejectOkBtn":
				this.soundManager.PlaySe("se00", false, 1f);
				this.raceTeamSelectDialogManager.OnCloseDialog();

				this.SetUIManagerFsmEvent("DO_NEXT");
				break;
			// The party owner picks hosting by match code, which leads to the code publish scene.
			case "RaceHoldPartyMatchCodeBtn":
				this.soundManager.PlaySe("se00", false, 1f);
				this.raceTeamSelectDialogManager.OnCloseDialog();

				// パーティーマッチングコード開催.
				raceEntryDataCache.partyMatchOpenType = PartyMatchOpenTypeCode.MATCH_CODE;

				// パーティーマッチングコード公開画面へ遷移.
				SetMainRootFsmString("NextSceneName", "RacePartyPublishCode");
				SetMainRootFsmEvent("DO_SCENE_SWITCH");

				break;
			// The party owner picks an open call for members, which leads straight to party
			// matching.
			case "RaceHoldPartyAnybodyBtn":
				this.soundManager.PlaySe("se00", false, 1f);
				this.raceTeamSelectDialogManager.OnCloseDialog();

				// 参加者募集.
				raceEntryDataCache.partyMatchOpenType = PartyMatchOpenTypeCode.ANYBODY;

				// マッチング待機へ遷移.
				SetMainRootFsmString("NextSceneName", "RacePartyMatching");
				SetMainRootFsmEvent("DO_SCENE_SWITCH");

				break;
			// Closes this screen's dialog if one is open; otherwise it closes the common dialog.
			case "CancelBtn":
			case "BackKeyBtn":
				this.soundManager.PlaySe("se01", false, 1f);
				if (this.raceTeamSelectDialogManager.IsDialogOpen) {
					this.raceTeamSelectDialogManager.OnCloseDialog();
				} else {
					this.commonDialogUIManager.OnCloseDialog();
				}
				break;
			default:
				break;
			}
		}

		/**
	         * 長押しされた場合.
	         */

		public void OnHoldMonster(long muId)
		{
			Debug.Log("OnHoldMonster(" + muId + ")");

			// A muid of -1 marks an empty slot, so it opens no detail.
			if (muId == -1) {
				// 虚像モンスターは反応返さない。
				return;
			}

			if (!this.menuUIInfo.IsButtonTapEnabled) {
				return;
			}

			// Sets the muid and clears the helper so OnShowMonsterDetail takes the muid path, then
			// asks the main root to move objects out.
			this.monsterDetailMuId = muId;
			this.helperMonster = null;

			this.menuUIInfo.IsButtonTapEnabled = false;
			this.soundManager.PlaySe("se00", false, 1f);

			SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
		}

		public void OnHoldHelperMonster(PlayerSnapshotPacket helperMonster)
		{
			// helperMonster and its snapshot must be non-null, because they are read for this log
			// and the -1 check before anything else.
			Debug.Log("OnHoldHelperMonster(" + helperMonster.playerMonsterSnapshot.muid + ")");

			if (helperMonster.playerMonsterSnapshot.muid == -1) {
				// 虚像モンスターは反応返さない。
				return;
			}

			if (!this.menuUIInfo.IsButtonTapEnabled) {
				return;
			}

			// Sets monsterDetailMuId to -1 so OnShowMonsterDetail uses the helper packet.
			this.monsterDetailMuId = -1;
			this.helperMonster = helperMonster;

			this.menuUIInfo.IsButtonTapEnabled = false;
			this.soundManager.PlaySe("se00", false, 1f);

			SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
		}

		/*
                 * モンスターボックスへ遷移
                 */

		public void OnTapMonster(long muId, int sId)
		{
			// Opens the monster box in TEAM_EDIT mode for the tapped slot. It records the current
			// page as the team along with the slot id and muid.
			if (!this.menuUIInfo.IsButtonTapEnabled) {
				return;
			}

			this.menuUIInfo.IsButtonTapEnabled = false;

			// このシーンが RaceTeamSelect である事を記録する.
			this.menuUIInfo.IsFromRaceTeamSelectToMonsterBox = true;
			this.soundManager.PlaySe("se00", false, 1f);

			Debug.Log("teamId:" + this.pagedView.CurrentPage + ", slotId:" + sId + ", MuId: " + muId);
			MonsterTeamEditData monsterTeamEditData = new MonsterTeamEditData() {
				TeamId = this.pagedView.CurrentPage,
				SlotId = sId,
				MuId = muId
			};

			this.monsterDataCache.MonsterTeamEditSelectedData = monsterTeamEditData;
			this.monsterDataCache.MonsterBoxStatus = MenuConstants.MONSTER_BOX_STATUS.TEAM_EDIT;

			// シーン切り替え.
			SetMainRootFsmString("NextSceneName", "MonsterBox");
			SetMainRootFsmEvent("DO_SCENE_SWITCH");
		}

		public void OnFinishedFadeOut()
		{
			FadeUI fadeUI = this.commonUIManager.FadeUI;
			// Keeps this object as the notify target so the fade-in can report back through
			// OnFinishedFadeIn.
			fadeUI.NotifyObj = this.gameObject;

			fadeUI.FadeIn(MenuConstants.SCENE_FADE_TIME);
		}

		public void OnFinishedFadeIn()
		{
			FadeUI fadeUI = this.commonUIManager.FadeUI;
			// Stops fade notifications and re-enables taps. The move-in is sent to the main FSM
			// before the header FSM.
			fadeUI.NotifyObj = null;

			this.menuUIInfo.IsButtonTapEnabled = true;

			// 先にメインの FSM にイベントを渡しておく
			SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");

			// 演出を行うかどうかは親FSMで判断される
			this.headerFsm.Fsm.Event("DO_OBJECT_MOVE_IN");
		}


		/*
         * ボタン情報.
         */

		private void CreateButtonInfo()
		{
			// シリーズ戦の場合は StageSelect から遷移してくる.
			// 擬似クエスト情報を使うので、ここで代わりの処理をする.
			stageSelectSubButtonInfo = this.menuUIInfo.SelectSubStage;

			// Places the cup banner under its parent at local y 210.
			GameObject cupInformationObj = Instantiate(this.cupInformationPref) as GameObject;
			cupInformationObj.SetActive(true);
			cupInformationObj.transform.parent = this.cupInformationParent.transform;
			cupInformationObj.transform.localScale = Vector3.one;
			cupInformationObj.transform.localPosition = new Vector3(0, 210, 0);

			CupInformation cupInformation = cupInformationObj.GetComponent<CupInformation>();
			// With no sub-stage from StageSelect, the banner is built from the cached stage and
			// series ids.
			if (this.stageSelectSubButtonInfo == null) {
				cupInformation.Initialize(this.raceEntryDataCache.stageId, this.raceEntryDataCache.raceSeriesId);
			} else {
				cupInformation.Initialize(this.stageSelectSubButtonInfo);
			}

			// ヘルパーモンスター情報
			PlayerSnapshotPacket playerSnapshotPacket = this.menuUIInfo.ExtraMemberPlayerSnapshot;

			// モンスター情報を含む.
			PlayerObject playerObj = PlayerObject.getInstance();
			Dictionary<long, PlayerMonsterPacket> playerMonsterDictionary = playerObj.PlayerMonsterDictionary;

			// チーム情報.
			List<TeamPacket> teamPacketList = playerObj.TeamList;

			// Rebuilt with one flag per team, in the same order as the team items added to the
			// grid.
			this.isOkBtnActiveList = new List<bool>();
			foreach (TeamPacket packet in teamPacketList) {
				GameObject teamItemObj = Instantiate(this.teamItemPref, new Vector3(0, -15, 0), Quaternion.identity) as GameObject;
				teamItemObj.SetActive(true);
				teamItemObj.transform.parent = this.teamItemParent.transform;
				teamItemObj.transform.localScale = Vector3.one;

				TeamItemInfo teamItemInfo = teamItemObj.GetComponent<TeamItemInfo>();
				teamItemInfo.init(packet, playerSnapshotPacket, teamPacketList.Count);

				// Only slot 0 is checked. For example, [-1, 42, 7] gives false and keeps OK
				// disabled, while [42, -1, -1] gives true.
				if (packet.playerMonsterMuidList[0] != -1) {
					this.isOkBtnActiveList.Add(true);
				} else {
					this.isOkBtnActiveList.Add(false);
				}
			}

			this.teamItemParent.GetComponent<UIGrid>().Reposition();
			// The page count equals the team count. isInitializeComplete then lets Update start
			// the move-in.
			this.pagedView.totalPages = teamPacketList.Count;

			this.isInitializeComplete = true;
		}

		private void EnableTapButton()
		{
			// Lifts the locks set by OnShowPopup or OnCommitData: tap, date-change check and menu
			// buttons.
			this.menuUIInfo.IsButtonTapEnabled = true;
			this.menuUIInfo.IsDateChangeCheckEnabled = true;
			MenuUIManager.Instance.IsMenuButtonTapEnabled = true;
		}

		/**
	         * 参加制限チェック.
	         */

		private bool CheckEntryRule()
		{
			// Finds the entry rule for the stage, from the cached stage id or from the sub-stage.
			// A stage with no rule accepts any team. Otherwise it checks the selected team's muids
			// and the helper snapshot against the rule.
			EntryRulePacket entryRulePacket;

			if (this.stageSelectSubButtonInfo == null) {
				// 擬似クエストに設定されたステージ情報が無い場合、キャッシュ保持しているステージ情報から取得する.
				int stageId = this.raceEntryDataCache.stageId;

				StageDataContainer stageDataContainer = StageDataContainer.GetInstance();
				Dictionary<int, StagePacket> dict = stageDataContainer.StagePacketDictionary;
				// The stage id must be a key in StagePacketDictionary; otherwise the indexer
				// throws KeyNotFoundException.
				StagePacket stagePacket = dict[stageId];

				// ステージに参加制限が設定されていない可能性があるので分岐.
				if (stagePacket.entryRulePacket == null) {
					return true;
				}

				entryRulePacket = stagePacket.entryRulePacket;
			} else {
				// ステージに参加制限が設定されていない可能性があるので分岐.
				StagePacket stagePacket = this.stageSelectSubButtonInfo.StageSchedule.stagePacket;
				if (stagePacket.entryRulePacket == null) {
					return true;
				}

				entryRulePacket = stagePacket.entryRulePacket;
			}

			RaceEntryRuleCheckUtil raceEntryRuleCheckUtil = new RaceEntryRuleCheckUtil();

			// モンスター情報を含む.
			PlayerObject playerObj = PlayerObject.getInstance();

			// チーム情報.
			List<TeamPacket> teamPacketList = playerObj.Player.teamPacketList;
			// Uses menuUIInfo.SelectTeamId, which OnTapProc sets just before calling.
			TeamPacket teamPacket = teamPacketList[this.menuUIInfo.SelectTeamId];
			List<long> muidList = teamPacket.playerMonsterMuidList;

			PlayerMonsterSnapshot snapshot = null;
			if (this.menuUIInfo.ExtraMemberPlayerSnapshot != null) {
				snapshot = this.menuUIInfo.ExtraMemberPlayerSnapshot.playerMonsterSnapshot;
			}
			
			RaceEntryRuleCheckUtil.RejectEntryRuleResult result = raceEntryRuleCheckUtil.GetRejectMonsterListEntryRule(muidList, snapshot, entryRulePacket);
			// The result is kept even when the team passes, and OnEntryReject reads the latest
			// one.
			this.rejectEntryRuleResult = result;

			if (!result.isReject) {
				// 参加制限にひっからなかった.
				return true;
			}

			return false;
		}
	}
}
