/*
 * Runs the time attack ranking screen as a per-frame state machine in Update. It requests the
 * first page, or reuses a packet handed over by a jump, then initializes labels and a placeholder
 * list sized to the entry count, plays the move-in and idles in CheckLoadQueue. As the list shows
 * rows it calls OnCalledSetItemData, which queues index ranges near the loaded edges. Update
 * dequeues one range at a time, requests it, and SetRankingData fills the matching placeholders. A
 * page with a newer updateDate stops loading and prompts a reload. A jump requests a window around
 * the target and reloads this screen, passing the packet and start index through MenuUIInfo.
 */
#region Namespaces

using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Assets.Script.ApiClient;
using Gallerex.Coffee.UI;
using Gallerex.Coffee.Mask;
using Gallerex.GeneralNativePlugin;
using Gallerex.MonsterDash;
using Gallerex.MonsterDash.Documents.MEEntity;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Common.Dialog;
using Gallerex.MonsterDash.Menu.Common.Mission;
using Gallerex.MonsterDash.Menu.Home.Mission.Dialog;
using Gallerex.Sdk.NguiEx;

#endregion Namespaces

namespace Gallerex.MonsterDash.Menu.TimeAttack
{
	/// <summary>
	/// TIME ATTACKランキング画面
	/// </summary>
	public class TimeAttackRankingUIManager : BaseUIManager {

		#region structs/enums

		/// <summary>
		/// TIME ATTACKランキング画面の状態
		/// </summary>
		private enum TimeAttackRankingStatus {
			/// <summary>
			/// Initial value only. Awake replaces it before the first Update.
			/// </summary>
			Invalid = -1,
			Request	= 0,
			WaitResult,
			Initialize,
			ShowInformation,
			Finally,
			/// <summary>
			/// Idle state once the screen is shown. It moves to AddRequest whenever loadQueue holds
			/// a range.
			/// </summary>
			CheckLoadQueue,
			AddRequest,
			JumpWait,
			/// <summary>
			/// Update does no state work here, but back key and scroll arrow handling still run
			/// after the switch.
			/// </summary>
			End
		}

		#endregion structs/enums

		#region Const variables

		/// <summary>
		/// How close a shown row may get to a loaded edge before the next page is reserved. With
		/// loadedIndexTo 29 and index 20, the gap 9 is under 10, so a load is triggered.
		/// </summary>
		private const int TRIGGER_LOADING_RANKING_NUM = 10;
		/// <summary>
		/// Jump targets are multiples of this value: 100, 200 and so on.
		/// </summary>
		private const int JUMP_BUTTON_INTERVAL_NUM = 100;
		/// <summary>
		/// At most this many jump targets (100 through 900), further filtered by entryRankingCount.
		/// </summary>
		private const int JUMP_BUTTON_COTINUES_LIMIT = 9;

		#endregion Const variables

		#region Properties

		/// <summary>
		/// TIME ATTACKランキング画面 インスタンス取得
		/// </summary>
		public static TimeAttackRankingUIManager Instance {
			// Holds the instance that ran Awake most recently.
			get { return instance; }
		}

		#endregion Properties

		#region SerializeFields

		[SerializeField]
		private Gallerex.MonsterDash.Menu.Common.Header header;

		/// <summary>
		/// 自分のタイムアタックランキングアイテム
		/// </summary>
		[SerializeField]
		private TimeAttackRankingItem playerTimeAttackRankingItem;

		/// <summary>
		/// ランキング一覧スクロールコンポーネント
		/// </summary>
		[SerializeField]
		private AdvanceListContent advancedListContent;
	
		/// <summary>
		/// スクロールバーコンポーネント
		/// </summary>
		[SerializeField]
		private UIScrollBar uiScrollBar;

		/// <summary>
		/// ドラッグパネルコンポーネント
		/// </summary>
		[SerializeField]
		private UIScrollView uiScrollView;

		/// <summary>
		/// 上矢印スプライトオブジェクト
		/// </summary>
		[SerializeField]
		private UISprite upSprite;

		/// <summary>
		/// 下矢印スプライトオブジェクト
		/// </summary>
		[SerializeField]
		private UISprite downSprite;

		/// <summary>
		/// 最終更新日時テキストラベル
		/// </summary>
		[SerializeField]
		private UILabel lastUpdateLabel;

		/// <summary>
		/// サブタイトルブロックオブジェクト
		/// </summary>
		[SerializeField]
		private GameObject SubtitleBlockObj;
	
		/// <summary>
		/// ランキング無しテキスト
		/// </summary>
		[SerializeField]
		private GameObject noRecordLabel;

		/// <summary>
		/// 自分のランキング情報オブジェクト
		/// </summary>
		[SerializeField]
		private GameObject myTimeAttackRankingInfoObj;

		/// <summary>
		/// ランキング無しオブジェクト
		/// </summary>
		[SerializeField]
		private GameObject rankingNothingLabel;

		/// <summary>
		/// タイトルテキストラベル
		/// </summary>
		[SerializeField]
		private UILabel timeAttackTitleLabel;

		/// <summary>
		/// TIME ATTACK ダイアログマネージャー
		/// </summary>
		[SerializeField]
		private TimeAttackDialogManager timeAttackDialogManager;

		#endregion SerializeFields

		#region Private variables

		/// <summary>
		/// TIME ATTACK ランキング画面 インスタンス
		/// </summary>
		private static TimeAttackRankingUIManager instance;

		/// <summary>
		/// TIME ATTACKランキングAPIクライアント
		/// </summary>
		private TimeAttackRankingApiClient timeAttackRankingApiClient;

		/// <summary>
		/// TIMEATTACKランキング初回リクエスト
		/// </summary>
		private bool isFirstRequest = false;

		/// <summary>
		/// ランキング再取得が必要な状態になったか
		/// （表示中のTIMEATTACKランキングが更新された場合）
		/// </summary>
		private bool reloadRanking = false;

		/// <summary>
		/// エラー発生フラグ
		/// </summary>
		private bool errorOccured = false;

		/// <summary>
		/// TIMEATTACKランキングAPIからのレスポンスパケット
		/// </summary>
		private TimeAttackRankingResponsePacket responsePacket;

		/// <summary>
		/// 現在TimeAttack画面の状態
		/// </summary>
		private TimeAttackRankingStatus taRankingStatus = TimeAttackRankingStatus.Invalid;

		/// <summary>
		/// モンスター詳細表示対象のモンスターID
		/// </summary>
		private int monsterDetailMonsterId = -1;

		/// <summary>
		/// ランキング最終更新日時
		/// </summary>
		private DateTime lastUpdateDate = new DateTime();

		/// <summary>
		/// TIMEATTACKランキングリスト
		/// </summary>
		private List<object> gotRankingList;

		/// <summary>
		/// ランキング表示数
		/// </summary>
		private int entryRankingCount;

		/// <summary>
		/// 自分のランキング
		/// </summary>
		private int playerRank = -1;

		/// <summary>
		/// 読み込み済みランキング下部Index（indexが小さいほうがランキング上位側）
		/// </summary>
		private int loadedIndexFrom = -1;

		/// <summary>
		/// 読み込み済みランキング上部Index（indexが大きいほうがランキング下位側）
		/// </summary>
		private int loadedIndexTo = -1;

		/// <summary>
		/// 前回のロードでのインデックス
		/// </summary>
		private int previousLoadIndex = 0;

		/// <summary>
		/// ロード予約キュー
		/// </summary>
		private Queue<ReserveLoadQueue> loadQueue = new Queue<ReserveLoadQueue> ();

		/// <summary>
		/// メニューUI共通情報
		/// </summary>
		private MenuUIInfo menuUIInfo;

		/// <summary>
		/// ジャンプターゲットランキング
		/// </summary>
		private int jumpTarget = -1;

		/// <summary>
		/// ジャンプ時のスクロール移動の強さ
		/// </summary>
		private float springStrength = 8f;

		#endregion Private variables

		#region MonoBehaviour

		/// <summary>
		/// TIME ATTACK ランキング画面 初期化処理
		/// </summary>
		private void Awake ()
		{
			// Static and overwritten on every Awake, so the most recently loaded screen wins.
			instance = this;

			commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
			// Both dialog managers are given this GameObject as their notify target.
			commonDialogUIManager.NotifyObj = gameObject;

			timeAttackDialogManager.NotifyObj = gameObject;

			menuUIInfo = MenuUIInfo.getInstance ();
			menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_HOME_TIME_ATTACK_RANKING;
			this.SetSceneName (SceneNameDefine.SCENE.MAIN_HOME_TIME_ATTACK_RANKING);

			// Only a default. The CheckedRankingResponsePacket branch below decides the real
			// starting state.
			taRankingStatus = TimeAttackRankingStatus.Request;

			// Makes sure a start index exists for the current target id, defaulting to 0. Update's
			// Request case and FinallyProc index this dictionary directly and would throw
			// KeyNotFoundException without the entry.
			if (menuUIInfo.TimeAttackRankingFromDictionary == null) {
				menuUIInfo.TimeAttackRankingFromDictionary = new Dictionary<int, int> ();
			}
			if (!menuUIInfo.TimeAttackRankingFromDictionary.ContainsKey (menuUIInfo.TimeAttackTargetId)) {
				menuUIInfo.TimeAttackRankingFromDictionary.Add (menuUIInfo.TimeAttackTargetId, 0);
			}

			// A stored packet means CheckJumpRankingResponse reloaded this screen. Its data and
			// updateDate are reused, the first request is skipped, and the packet is cleared so a
			// later entry fetches fresh data.
			if (menuUIInfo.CheckedRankingResponsePacket != null) {
				responsePacket = menuUIInfo.CheckedRankingResponsePacket;
				lastUpdateDate = responsePacket.updateDate;
				menuUIInfo.CheckedRankingResponsePacket = null;
				taRankingStatus = TimeAttackRankingStatus.Initialize;
			} else {
				taRankingStatus = TimeAttackRankingStatus.Request;
			}

		}

		/// <summary>
		/// TIME ATTACK ランキング画面 更新処理
		/// </summary>
		private void Update ()
		{
			// Runs one state step per frame. Network states poll until their response is complete.
			switch (taRankingStatus) {
			case TimeAttackRankingStatus.End:
				break;
			case TimeAttackRankingStatus.CheckLoadQueue:
				CheckLoadQueue ();
				break;
			case TimeAttackRankingStatus.AddRequest:
				// Takes one reserved range. Only loadFrom is sent, and the page size is fixed at
				// 30 regardless of loadTo.
				ReserveLoadQueue queue = loadQueue.Dequeue ();
				RequestRanking (queue.loadFrom, 30);
				taRankingStatus = TimeAttackRankingStatus.WaitResult;
				break;
			case TimeAttackRankingStatus.WaitResult:
				CheckRankingResponse ();
				break;
			case TimeAttackRankingStatus.JumpWait:
				CheckJumpRankingResponse ();
				break;
			case TimeAttackRankingStatus.Request:
				// Makes RequestRanking call RequestRankingAtFirst, and makes CheckRankingResponse
				// go to Initialize instead of merging a page.
				isFirstRequest = true;
				// The first request ignores this value, so here it only appears in the debug log.
				int fromNum = menuUIInfo.TimeAttackRankingFromDictionary [menuUIInfo.TimeAttackTargetId];


				RequestRanking (fromNum, 30);
				taRankingStatus = TimeAttackRankingStatus.WaitResult;
				break;
			case TimeAttackRankingStatus.Initialize:
				// Uses the packet stored by CheckRankingResponse or Awake. It must run before
				// FinallyProc so the list exists before any jump scroll.
				InitializeInformation ();

				taRankingStatus = TimeAttackRankingStatus.ShowInformation;
				break;
			case TimeAttackRankingStatus.ShowInformation:
				SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");

				taRankingStatus = TimeAttackRankingStatus.Finally;
				break;
			case TimeAttackRankingStatus.Finally:
				// FinallyProc can call TopOnRanking, which needs the list content set up in
				// InitializeInformation.
				FinallyProc ();

				taRankingStatus = TimeAttackRankingStatus.CheckLoadQueue;
				// Returns before the back key and scroll bar handling for this one frame. They
				// resume on the next frame in CheckLoadQueue.
				return;
			}

			// Reached in every state except Finally, including End and the waiting states.
			CheckAndroidKeyTap ();
			OnValueChangeScrollBar ();
		}

		/// <summary>
		/// ランキングロードのキューを確認
		/// </summary>
		private void CheckLoadQueue()
		{
			//次のキューがなければ何もしない
			if (loadQueue.Count <= 0) {
				// The state stays CheckLoadQueue, so the queue is checked again next frame.
				return;
			}

			//次のキューがあれば受け取る
			taRankingStatus = TimeAttackRankingStatus.AddRequest;

		}

		/// <summary>
		/// TimeAttackランキング取得APIリクエストを投げる
		/// </summary>
		/// <param name="fromNum">取得ランキングスタート位置</param>
		/// <param name="limit">取得ランキング件数</param>
		private void RequestRanking (int fromNum, int limit)
		{
			// A fresh client per request. Only the newest one is polled by CheckRankingResponse or
			// CheckJumpRankingResponse.
			timeAttackRankingApiClient = new TimeAttackRankingApiClient ();
			if (isFirstRequest) {
				timeAttackRankingApiClient.RequestRankingAtFirst(menuUIInfo.TimeAttackTargetId);				
			} else {
				timeAttackRankingApiClient.RequestRanking (menuUIInfo.TimeAttackTargetId, fromNum, limit);
			}

			Debug.Log ("<color=yellow>Requested Ranking. TimeAttackId:" + menuUIInfo.TimeAttackTargetId + ", from:" + fromNum + ", limit:" + limit + "</color>");

		}

		/// <summary>
		/// TimeAttackランキングAPI結果チェック
		/// </summary>
		private void CheckRankingResponse()
		{
			// Nothing happens until the client reports completion. Until then the state stays the
			// same and this is polled again next frame.
			if (timeAttackRankingApiClient.CheckUpdateComplete()) {
				if (timeAttackRankingApiClient.CheckError()) {
					errPacket = timeAttackRankingApiClient.ErrorPacket;
					errKind = Gallerex.MonsterDash.Menu.Common.BaseUIManager.ERROR_KIND.API;
					OnError ();
					// Makes the dialog OK or Cancel handlers leave for TimeAttackTop instead of
					// only closing the dialog.
					errorOccured = true;
				} else if (timeAttackRankingApiClient.CheckMaintenance()) {
					maintenancePacket = timeAttackRankingApiClient.MaintenancePacket;
					errKind = Gallerex.MonsterDash.Menu.Common.BaseUIManager.ERROR_KIND.MAINTENANCE;
					OnMaintenance ();
					errorOccured = true;
				} else {
					responsePacket = timeAttackRankingApiClient.GetResult();

					//初回リクエストなら、必要な情報を渡す
					if (isFirstRequest) {
						//最終更新日時を保存して、
						lastUpdateDate = responsePacket.updateDate;
						// Cleared so later page requests go through RequestRanking with fromNum
						// and limit.
						isFirstRequest = false;
						//初期化ステートへ
						taRankingStatus = TimeAttackRankingStatus.Initialize;
					} else {
						//最終更新日時が変わっていたら初めからやり直しを警告
						if (responsePacket.updateDate > lastUpdateDate) {
							// The ranking was rebuilt on the server since the first page, so
							// merging this page could mix two rankings. reloadRanking makes OK or
							// Cancel reload this scene.
							reloadRanking = true;
							InformationDialog infoDialog = commonDialogUIManager.InfoDialog;
							String title = ExLocalization.Get ("Menu_Home_Time_Attack_Ranking_Updated_Dialog_Title");
							String detail = ExLocalization.Get ("Menu_Home_Time_Attack_Ranking_Updated_Dialog_Detail");
							// Shows an info dialog with an OK button and the localized title and
							// detail texts.
							infoDialog.initWithOKBtn (0, 608, 320, title, detail, null);
							commonDialogUIManager.OnOpenDialog (CommonDialogUIManager.DIALOG_TYPE.INFO, 2f, false);
							// End stops further queue processing. The remaining reserved ranges
							// are never requested.
							taRankingStatus = TimeAttackRankingStatus.End;
						} else {
							// Merges the page into the placeholders, then returns to idle to serve
							// the next queued range.
							SetRankingData ();
							taRankingStatus = TimeAttackRankingStatus.CheckLoadQueue;
						}
					}
				}
			}
		}

		/// <summary>
		/// TimeAttackランキングAPI結果チェック（ジャンプランキング）
		/// </summary>
		private void CheckJumpRankingResponse()
		{
			if (timeAttackRankingApiClient.CheckUpdateComplete()) {
				if (timeAttackRankingApiClient.CheckError()) {
					errPacket = timeAttackRankingApiClient.ErrorPacket;
					errKind = Gallerex.MonsterDash.Menu.Common.BaseUIManager.ERROR_KIND.API;
					OnError ();
					errorOccured = true;
				} else if (timeAttackRankingApiClient.CheckMaintenance()) {
					maintenancePacket = timeAttackRankingApiClient.MaintenancePacket;
					errKind = Gallerex.MonsterDash.Menu.Common.BaseUIManager.ERROR_KIND.MAINTENANCE;
					OnMaintenance ();
					errorOccured = true;
				} else {
					//コールバック終了状態へ
					taRankingStatus = TimeAttackRankingStatus.End;

					//次の画面に次の画面で利用したい情報を渡す
					menuUIInfo.TimeAttackRankingFromDictionary [menuUIInfo.TimeAttackTargetId] = jumpTarget - 1;
					// The start index is stored as jumpTarget - 1, turning the 1-based rank into a
					// 0-based list index; target 200 stores 199, which FinallyProc later scrolls
					// to the top. The packet lets the reloaded screen's Awake skip its first
					// request.
					menuUIInfo.CheckedRankingResponsePacket = timeAttackRankingApiClient.GetResult ();

					//次の画面に遷移
					this.SetMainRootFsmString("NextSceneName", "TimeAttackRanking");
					// Reloads this same ranking screen instead of scrolling in place.
					this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
				}
			}
		}

		/// <summary>
		/// 画面の初期情報を取得
		/// </summary>
		private void InitializeInformation()
		{
			// Throws KeyNotFoundException if the target id has no master entry.
			TimeAttackMasterPacket taMasterData = MasterDataContainer.GetInstance ().TimeAttackDictionary [menuUIInfo.TimeAttackTargetId];
			timeAttackTitleLabel.text = taMasterData.timeAttackName;

			//更新日時
			lastUpdateLabel.text = ReplaceTagText.ReplaceKey ("Menu_Home_Time_Attack_Ranking_Update_Date", "[Date]", lastUpdateDate.ToString ("yyyy/MM/dd HH:mm"));
			//自分のランキング情報
			if (responsePacket.myTimeAttackRankingPacket != null) {
				// Fills the player's own row and keeps its rankOrder for the jump dialog. Without
				// a record, playerRank stays -1.
				TimeAttackRankingData data = new TimeAttackRankingData ();
				data.isLoaded = true;
				data.timeAttackRankingPacket = responsePacket.myTimeAttackRankingPacket;
				playerTimeAttackRankingItem.OnSetItemData (0, data);
				playerRank = data.timeAttackRankingPacket.rankOrder;
				noRecordLabel.gameObject.SetActive (false);
			} else {
				myTimeAttackRankingInfoObj.SetActive (false);
				noRecordLabel.gameObject.SetActive (true);
			}

			// A null or empty page list hides the scroll view and shows the no-ranking label
			// instead.
			if (responsePacket.timeAttackRankingPacketList != null && responsePacket.timeAttackRankingPacketList.Count > 0) {
				uiScrollView.gameObject.SetActive (true);
				rankingNothingLabel.SetActive (false);
				gotRankingList = new List<object> ();
				entryRankingCount = responsePacket.entryCount;
				// Caps the list at 10000 rows. SetRankingData skips packets whose rankOrder falls
				// beyond the cap.
				if (entryRankingCount > 10000) {
					entryRankingCount = 10000;
				}

				// Adds exactly entryRankingCount empty slots, indexed 0 to count-1, which
				// SetRankingData fills by rankOrder.
				for (int i = 1; i <= entryRankingCount; i++) {
					TimeAttackRankingData data = new TimeAttackRankingData ();
					gotRankingList.Add (data);
				}
				// Fills the first page before handing the list over. It also nulls responsePacket.
				SetRankingData ();
				advancedListContent.SetData (gotRankingList);
			} else {
				rankingNothingLabel.SetActive (true);
				uiScrollView.gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// 終了処理前の念押し処理
		/// </summary>
		private void FinallyProc()
		{
			// Enables button taps and turns on the scroll arrow logic in OnValueChangeScrollBar.
			menuUIInfo.IsButtonTapEnabled = true;
			isShowInformationPanel = true;
			// A non-zero start index means a jump reloaded this screen. Index 0 is already at the
			// top, so no scroll is needed.
			int jumpFromNum = menuUIInfo.TimeAttackRankingFromDictionary [menuUIInfo.TimeAttackTargetId];
			if (jumpFromNum != 0) {
				TopOnRanking (jumpFromNum);
			}
		}

		#endregion MonoBehaviour

		#region Public Methods

		/// <summary>
		/// タップ時の処理
		/// </summary>
		/// <param name="btnName">タップされたボタン</param>
		public override void OnTapProc(ButtonName btnName) {
			string selectedButton = btnName.getButtonName ();

			Debug.Log("TimeAttackRankingUIManager.OnTapProc() : btnName [" + selectedButton + "], IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

			// Checked before the IsButtonTapEnabled guard, because opening a dialog disables taps.
			// Back then closes the dialog and restores taps instead of leaving the screen.
			if (timeAttackDialogManager.IsDialogOpen && selectedButton == "BackSceneBtn") {
				timeAttackDialogManager.OnCloseDialog ();
				menuUIInfo.IsButtonTapEnabled = true;
				return;
			}

			// Ignores taps while a dialog is open or a scene switch is pending.
			if(!menuUIInfo.IsButtonTapEnabled) return;
			switch (selectedButton) {
			case "BackSceneBtn":
				// Stays false so repeated Back taps cannot start a second scene switch.
				menuUIInfo.IsButtonTapEnabled = false;
				Singleton<SoundManager>.Instance.PlaySe ("se01");

				if (commonDialogUIManager.IsDialogOpen) {
					commonDialogUIManager.OnCloseDialog ();
				}

				this.SetMainRootFsmString("NextSceneName", "TimeAttackTop");
				this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
				break;
			case "TimeAttackRankingJumpBtn":
				menuUIInfo.IsButtonTapEnabled = false;
				//ランキングジャンプダイアログを呼び出す
				TimeAttackRankingJumpDialog rankJumpDialog = timeAttackDialogManager.TimeAttackRankingJumpDialog;
				List<int> jumpList = new List<int> ();
				// With entryRankingCount 450, the loop yields 100, 200, 300 and 400.
				for (int i = 1; i <= JUMP_BUTTON_COTINUES_LIMIT; i++) {
					int jumpNum = i * JUMP_BUTTON_INTERVAL_NUM;
					if (jumpNum <= entryRankingCount) {
						jumpList.Add (jumpNum);
					}
				}
				// playerRank is -1 when the player has no record.
				rankJumpDialog.initDialog (playerRank, jumpList);
				timeAttackDialogManager.OnOpenDialog (TimeAttackDialogManager.DIALOG_TYPE.TIMEATTACK_RANKING_JUMP);
				break;
			default:
				base.OnTapProc (btnName);
				break;
			}
		}

		/// <summary>
		/// TIME ATTACK ランキング画面 ダイアロガ上のタップ時処理
		/// </summary>
		/// <param name="btnName">押されたボタン</param>
		public override void OnTapDialogProc(ButtonName btnName) {
			string selectedButton = btnName.getButtonName();
			Debug.Log("TimeAttackRanking.OnTapDialogProc() : btnName [" + selectedButton + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");
			if(!menuUIInfo.IsButtonTapEnabled) return;
			switch (selectedButton) {
			case "CancelBtn":
			case "BackKeyBtn":
				Singleton<SoundManager>.Instance.PlaySe ("se01");
				// Branch order matters: an error leaves for TimeAttackTop first, then a ranking
				// update reloads this screen, and otherwise only the open dialog is closed.
				if (errorOccured) {
					commonDialogUIManager.OnCloseDialog();
					this.SetMainRootFsmString("NextSceneName", "TimeAttackTop");
					this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
				} else if (reloadRanking && commonDialogUIManager.IsDialogOpen) {
					commonDialogUIManager.OnCloseDialog ();
					this.SetMainRootFsmString("NextSceneName", "TimeAttackRanking");
					this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
				} else {
					if (timeAttackDialogManager.IsDialogOpen) {
						timeAttackDialogManager.OnCloseDialog ();
					} else {
						commonDialogUIManager.OnCloseDialog ();
					}
				}
				break;
			case "OKBtn":
				// Same priority as Cancel. In the last branch only the time attack dialog is
				// closed, and a common dialog is left open.
				Singleton<SoundManager>.Instance.PlaySe ("se00");
				if (errorOccured) {
					commonDialogUIManager.OnCloseDialog();
					this.SetMainRootFsmString("NextSceneName", "TimeAttackTop");
					this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
				} else if (reloadRanking && commonDialogUIManager.IsDialogOpen) {
					commonDialogUIManager.OnCloseDialog ();
					this.SetMainRootFsmString("NextSceneName", "TimeAttackRanking");
					this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
				} else {
					if (timeAttackDialogManager.IsDialogOpen) {
						timeAttackDialogManager.OnCloseDialog ();
					}
				}
				break;
			default:
				base.OnTapProc (btnName);
				break;
			}
		}

		/// <summary>
		/// ランキング情報のタップ処理
		/// </summary>
		/// <param name="data">ランキング情報</param>
		public void OnTapRecordItem(TimeAttackRankingData data)
		{
			// Taps stay disabled while the record dialog is open. Back in OnTapProc closes it and
			// re-enables them.
			menuUIInfo.IsButtonTapEnabled = false;
			TimeAttackRankingRecordDialog dialog = timeAttackDialogManager.TimeAttackRankingRecordDialog;
			dialog.initDialog (data);
			timeAttackDialogManager.OnOpenDialog (TimeAttackDialogManager.DIALOG_TYPE.TIMEATTACK_RANKING_RECORD);
		}

		/// <summary>
		/// ジャンプボタンのタップ処理
		/// </summary>
		/// <param name="targetRank">ターゲットとなるランキング</param>
		public void OnTapJumpButton(int targetRank)
		{
			timeAttackDialogManager.OnCloseDialog ();
			menuUIInfo.IsButtonTapEnabled = false;
			Debug.Log ("TimeAttackRanking:OnTapJumpButton, targetRank = " + targetRank);
			jumpTarget = targetRank;

			// The old client is dropped and the state becomes JumpWait, so any pending page
			// response is never read.
			timeAttackRankingApiClient = null;
			timeAttackRankingApiClient = new TimeAttackRankingApiClient ();
			int fromNum = targetRank;
			// isFirstRequest is already false at this point, so RequestRanking sends fromNum and
			// limit.
			int limit = 30;
			// -1はしない
			if (fromNum > 0) {
				// A positive target asks for 30 entries before it and doubles the limit. Target
				// 200 gives from 170 with limit 60, and target 20 gives from -10 before the clamp
				// below.
				fromNum -= 30;
				limit *= 2;
			}
			if (fromNum < 0) {
				// Clamps to 0, so target 20 requests from 0 with limit 60, and target 0 requests
				// from 0 with limit 30.
				fromNum = 0;
			}
			RequestRanking (fromNum, limit);
			taRankingStatus = TimeAttackRankingStatus.JumpWait;
		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// スクロールバー位置時の矢印表示切り替え処理
		/// </summary>
		private void OnValueChangeScrollBar() {
			// Stays off until FinallyProc sets isShowInformationPanel.
			if(isShowInformationPanel) {
				// ScrollBarの長さが一定以下で、ScrollViewが使用不可になっていたら処理しない
				if (uiScrollBar.alpha < 1) {
					// ドラックパネル使用不可
					// 矢印は使用不可
					upSprite.enabled = false;
					// An alpha below 1 is treated as a hidden scroll bar. Both arrows are hidden
					// and dragging is blocked when the content fits.
					downSprite.enabled = false;
					uiScrollView.disableDragIfFits = true;
					return;
				}

				// 小数点２位以下閾値設定
				double value = System.Math.Round(uiScrollBar.value, 2, MidpointRounding.AwayFromZero);
				// 上へボタン使用不可
				if(value <= 0.05f) {
					// The value is rounded to two places first. For example, 0.049 becomes 0.05
					// and counts as the top, so only the down arrow shows.
					upSprite.enabled = false;
					downSprite.enabled = true;
				// 下へボタン使用不可
				} else if(value >= 0.95f) {
					upSprite.enabled = true;
					downSprite.enabled = false;
				// 上下ボタン使用可
				} else {
					upSprite.enabled = true;
					downSprite.enabled = true;
				}

				uiScrollView.enabled = true;
				// ScrollBarの長さが一定以上ならパネルが使用可
				if (uiScrollBar.barSize < 1f) {
					// A bar size below 1 means the content is taller than the view, so dragging
					// stays allowed.
					uiScrollView.disableDragIfFits = false;
				} else {
					// ScrollBarの長さが一定以下ならパネルは使用不可
					uiScrollView.disableDragIfFits = true;
				}
			}
		}

		/// <summary>
		/// TIMEATTACKランキング情報を更新
		/// </summary>
		private void SetRankingData()
		{
			//responsePacketがないとき、とかreturn
			if (responsePacket == null) {
				// Null once a packet has been merged, so repeated calls do nothing.
				return;
			}

			// rankOrder is used as a 0-based index into gotRankingList.
			foreach (TimeAttackRankingPacket rankingPacket in responsePacket.timeAttackRankingPacketList) {
				Debug.Log("Set Ranking Data. rankorder:" + rankingPacket.rankOrder + ", rank: " + rankingPacket.rank);
				if (rankingPacket.rankOrder >= gotRankingList.Count) {
					// Skips rows beyond the 10000 cap.
					continue;
				}
				// Changes the shared placeholder in place rather than replacing it in the list.
				TimeAttackRankingData data = gotRankingList [rankingPacket.rankOrder] as TimeAttackRankingData;
				data.timeAttackRankingPacket = rankingPacket;

				data.isLoaded = true;

				// Widens the loaded bounds only outward. -1 means nothing has been loaded yet.
				if (loadedIndexFrom == -1 || rankingPacket.rankOrder < loadedIndexFrom) {
					loadedIndexFrom = rankingPacket.rankOrder;
				}
				if (loadedIndexTo == -1 || rankingPacket.rankOrder > loadedIndexTo) {
					loadedIndexTo = rankingPacket.rankOrder;
				}

				if (rankingPacket.rankOrder == entryRankingCount - 1) {
					// Only the first and last rows are reloaded explicitly here.
					advancedListContent.ReloadLastItem ();
				} else if (rankingPacket.rankOrder == 0) {
					advancedListContent.ReloadFirstItem ();
				}
			}

			// Cleared so the same page is not merged twice.
			responsePacket = null;

		}

		/// <summary>
		/// OnSetItemData（下位ランキングが呼ばれると最初に来る関数）が呼ばれたときの処理
		/// </summary>
		/// <param name="index">index.</param>
		public void OnCalledSetItemData(int index)
		{
			Debug.Log("<color=red>called set item data. index: " + index + ", loadedIndexFrom: " + loadedIndexFrom + ", loadedIndexTo: " + loadedIndexTo + "</color>");
			//ロード方向を確認
			bool isGoingLow = false;

			//前回のロードインデックスと今回のロードインデックスを比較し、ロードが下に進んでいたらTrue
			if (index > previousLoadIndex) {
				// An index equal to the previous one counts as moving toward the top.
				isGoingLow = true;
			}
			//前回のロードインデックスを現在のものへ
			previousLoadIndex = index;

			//ランキングリスト更新要求を出す
			int count = TRIGGER_LOADING_RANKING_NUM;

			// Both ends stay 0 unless a threshold below is met, which leaves an empty range that
			// is not queued.
			int reserveFromNum = 0;
			int reserveToNum = 0;

			//全データ読み込み済みならはじく
			if (isGoingLow) {
				// Loading down stops once loadedIndexTo reaches entryRankingCount. With
				// loadedIndexTo 29 and index 20, the range 30 to 59 is reserved.
				if (loadedIndexTo == entryRankingCount) {
					Debug.Log ("Already All Higher Ranking Data is loaded.");
					return;
				} else if (loadedIndexTo - index < count) {
					//ロード中indexから一番上にある読み込み済みindexを引いてcountより小さくなったら
					//読み込み済みの一番上indexから30足した数を上への読み込みキューの上限indexにする
					reserveToNum = loadedIndexTo + 30;
					// Clamps to the entry count. With 45 entries, the range ends at 45 and
					// loadedIndexTo becomes 45, so later calls return early.
					if (reserveToNum > entryRankingCount) {
						reserveToNum = entryRankingCount;
					}
					//その直後の順位を上への読み込みキューの下限indexにする
					reserveFromNum = loadedIndexTo + 1;

					//読み込み済み最上部位置を更新
					loadedIndexTo = reserveToNum;
				}
			} else {
				// Moving up stops at index 0. After a jump with loadedIndexFrom 170, index 175
				// reserves 140 to 169.
				if (loadedIndexFrom == 0) {
					Debug.Log ("Already Lower Ranking Data is loaded.");
					return;
				} else if (index - loadedIndexFrom < count) {
					//ロード中indexから下にある読み込み済みindexを引いてcountより小さくなったら
					//読み込み済みの一番下indexから30引いた数を下への読み込みキューの下限indexにする
					reserveFromNum = loadedIndexFrom - 30;
					if (reserveFromNum < 0) {
						reserveFromNum = 0;
					}
					//その直前の順位を下への読み込みキューの上限indexにする
					reserveToNum = loadedIndexFrom - 1;

					//読み込み済み最下部位置を更新
					loadedIndexFrom = reserveFromNum;
				}
			}

			// Only ranges with to above from are queued. The bounds were already moved above, so
			// further scrolling will not queue the same range again before its response arrives.
			if (reserveToNum - reserveFromNum > 0) {
				loadQueue.Enqueue (new ReserveLoadQueue (reserveFromNum, reserveToNum));
				Debug.Log("<color=green>Enqueue ReserveLoadQueue. from:" + reserveFromNum + ", to:" + reserveToNum + "</color>");
			} else {
				return;
			}
		}

		/// <summary>
		/// ジャンプ元ランキングリストのトップ
		/// </summary>
		/// <param name="index">先頭に表示するランキングのindex</param>
		private void TopOnRanking(int index) {

			// Scrolls the panel so that row index sits at the top of the visible area.
			var baseWorldCorners = uiScrollView.panel.worldCorners;
			// The reference point is the content origin shifted down by the panel's vertical clip
			// softness.
			var worldPosBaseCenter = advancedListContent.transform.TransformPoint(new Vector3(0, -1f * uiScrollView.panel.clipSoftness.y));
			var worldPosBaseValue = Vector3.zero + worldPosBaseCenter;
			// Each row is cellHeight tall going downward. Index 199 with cellHeight 100 lies at y
			// -19900 in content space.
			var worldPosTarget = advancedListContent.transform.TransformPoint
				(new Vector3(0f, -1f * index * advancedListContent.cellHeight));

			var panelTr = uiScrollView.panel.cachedTransform;

			// Both points are converted into panel-local space so their difference is a panel
			// offset.
			var localBasePos = panelTr.InverseTransformPoint(worldPosBaseValue);
			var localTargetPos = panelTr.InverseTransformPoint(worldPosTarget);

			var localOffset = localTargetPos - localBasePos;

			// Zeroes any axis the scroll view cannot move along.
			if (!uiScrollView.canMoveHorizontally)
				localOffset.x = 0f;
			if (!uiScrollView.canMoveVertically)
				localOffset.y = 0f;

			localOffset.z = 0;
			// SpringPanel animates the panel toward localPosition minus the offset, using
			// springStrength 8.
			SpringPanel.Begin(uiScrollView.panel.cachedGameObject, panelTr.localPosition - localOffset, springStrength);
		}

		#endregion Private Methods
	}
}
