/*
 * Drives the friend-search screen by firing events such as DO_NEXT, DO_ERROR and DO_MAINTENANCE on
 * a UI state machine. It first shows a numeric input dialog; closing it advances to the search.
 * The search request is sent with a network dialog shown, and Update polls the API client until
 * the request completes, then closes that dialog. OnClosedNetworkDialog then advances. The result
 * is either an error, maintenance, an ID-not-found dialog or a result window. That window's Submit
 * button sends a friend request, which is polled the same way and confirmed with an information
 * dialog. MenuUIInfo.IsButtonTapEnabled gates taps throughout and is switched off while work is
 * pending.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Script.ApiClient;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Utility;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Friend;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.Friend
{
	/// <summary>
	/// フレンド検索
	/// </summary>
	public class FriendSearchUIManager : BaseUIManager {
		
		[SerializeField]
		private FriendSearchDialogManager friendSearchDialogManager;
		[SerializeField]		
		private GameObject searchResultWindow;
		[SerializeField]
		private UserInfoSummary userInfoSummary;
		
		/// <summary>
		/// True while Update polls friendSearchApiClient. Update clears it on completion, which
		/// also ends the AsyncCommitData loop.
		/// </summary>
		private bool isFriendSearchApiClient;
		private FriendSearchApiClient friendSearchApiClient;
		/// <summary>
		/// Polling flag for friendRequestApiClient. It is set both in OnFriendRequest and again in
		/// OnFriendRequestWait.
		/// </summary>
		private bool isFriendRequestApiClient;
		private FriendRequestApiClient friendRequestApiClient;
		/// <summary>
		/// Snapshot chosen by a long press. OnShowDetail later uses it to fill the monster detail
		/// view.
		/// </summary>
		private PlayerSnapshotPacket selectPlayerSnapshotPacket;
		
		private static Dictionary<string, int> m_ButtonClick;
		private static Dictionary<string, int> m_ButtonDialogClick;
		
		/// <summary>
		/// Awake
		/// </summary>
		void Awake()
		{
			commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
			// Makes this object the receiver of the common dialogs' close notifications, such as
			// OnClosedErrorDialog and OnClosedNetworkDialog.
			commonDialogUIManager.NotifyObj = gameObject;
			// Only marks initialization complete. Update needs this flag before it starts the
			// move-in.
			CreateButtonList();
		}
		/// <summary>
		/// Use this for initialization
		/// </summary>
		void Start () {
			
		}
		/// <summary>
		/// Update is called once per frame
		/// </summary>
		void Update () {
			// While a request is pending, the rest of Update is skipped, so key taps and move-in
			// wait. Closing the network dialog on completion leads to OnClosedNetworkDialog, which
			// advances the state machine.
			if (isFriendSearchApiClient)
			{
				if (friendSearchApiClient.CheckUpdateComplete())
				{
					isFriendSearchApiClient = false;
					commonDialogUIManager.OnCloseDialog();
				}
				return;
			}
			else if (isFriendRequestApiClient)
			{
				if (friendRequestApiClient.CheckUpdateComplete())
				{
					isFriendRequestApiClient = false;
					commonDialogUIManager.OnCloseDialog();
				}
				return;
			}
			
			CheckAndroidKeyTap();
			
			// Each flag is cleared before its event is sent, so each transition fires once.
			if (isMoveInEnabled && isInitializeComplete) {
				isMoveInEnabled = false;
				SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
			}
			
			if (isMoveInFinished) {
				isMoveInFinished = false;
				SetUIManagerFsmEvent("DO_NEXT");
			}
		}
		
		/// <summary>
		/// ネットワーク障害ダイアログを閉じたことの通知を受け取る
		/// </summary>
		public void OnClosedNetworkDialog() {
			string stateName = uiManagerFsm.Fsm.ActiveStateName;

            // Only the two waiting states advance. A network dialog closed in any other state is
            // ignored.
            if (stateName.Equals("CommitDataWait") || stateName.Equals("FriendRequestWait"))
            {
				SetUIManagerFsmEvent("DO_NEXT");				
			}
		}
		
		/// <summary>
		/// エラーダイアログを閉じたことの通知を受け取る
		/// </summary>
		public void OnClosedErrorDialog() {
			// Set when leaving through the back button, so dialogs closed on the way out do not
			// step the state machine.
			if (isDialogCloseEventDisabled) {
				return;
			}
			
			commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = true;
			
			if (uiManagerFsm.Fsm.ActiveStateName.Equals("Error")) {
				SetUIManagerFsmEvent("DO_NEXT");
			}
		}
		
		/// <summary>
		/// インフォメーションダイアログを閉じたことの通知を受け取る
		/// </summary>
		public void OnClosedInformationDialog() {
			if (isDialogCloseEventDisabled) {
				return;
			}
			
			// Re-enables the collider that OnError and OnFriendRequestResult disable when they
			// show an information dialog.
			commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = true;
			
			// Only in FriendRequestResult does closing an information dialog advance.
			if (uiManagerFsm.Fsm.ActiveStateName.Equals("FriendRequestResult")) {
				SetUIManagerFsmEvent("DO_NEXT");
			}
		}
		
		/// <summary>
		/// 入力ダイアログを閉じたことの通知を受け取る
		/// </summary>
		public void OnClosedInputDialog() {
			if (isDialogCloseEventDisabled) {
				return;
            }
			
			if (uiManagerFsm.Fsm.ActiveStateName.Equals("ShowDialog")) {
				SetUIManagerFsmEvent("DO_NEXT");
			}
		}
		
		/// <summary>
		/// 初期化
		/// </summary>
		void OnInitialize()
		{
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_FRIEND_SEARCH;
		}
		
		/// <summary>
		/// 入力ダイアログ表示
		/// </summary>
		void OnShowDialog()
		{
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			menuUIInfo.IsButtonTapEnabled = true;
			menuUIInfo.IsDateChangeCheckEnabled = false;

            // Supplies the player's own ID, which replaces the [UserId] tag in the detail text.
            var playerIdPref = new PlayerPrefsUtil();

            // FriendSearchDialog内で、 InputDialogを呼び出し
            InputDialog inputDialog = friendSearchDialogManager.InputDialog;
            inputDialog.initInputDialog(0, ExLocalization.Get("Menu_Friend_Search_DialogTitle"), 
                                        ReplaceTagText.ReplaceKey("Menu_Friend_Search_DialogDetail", "[UserId]", playerIdPref.PlayerIdStrForScreen),
                                        string.Empty, ExLocalization.Get("Common_Send"));

			friendSearchDialogManager.NotifyObj = gameObject;
            // Integer validation and a nine-character limit keep the text within int range for
            // Convert.ToInt32 in OnCommitData. Nine digits reach at most 999,999,999, below
            // int.MaxValue (2,147,483,647).
            friendSearchDialogManager.InputDialog.UIInput.validation = UIInput.Validation.Integer;
            friendSearchDialogManager.InputDialog.UIInput.characterLimit = 9;
            inputDialog.DetailLabel.alignment = NGUIText.Alignment.Center;
            // NotifyObj was set above, so when this dialog finishes closing, OnClosedInputDialog
            // runs here.
            friendSearchDialogManager.OnOpenDialog(FriendSearchDialogManager.DIALOG_TYPE.INPUT);
		}
		
		/// <summary>
		/// データ送信開始（成功時/エラー）
		/// </summary>
		void OnCommitData()
		{
            // 通信中ダイアログを表示
            commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2.0f, false);
			
			// フレンド検索送信
            friendSearchApiClient = new FriendSearchApiClient();
            // Read before the field is cleared below, since the clear would lose the ID.
            int playerId = Convert.ToInt32(friendSearchDialogManager.InputDialog.GetInputText());
			
			// フレンド検索
			PlayerFriendSearchPacket playerSearchPacket = new PlayerFriendSearchPacket()
			{
				playerId = playerId,
			};

            // Only sends the request. Completion is polled in Update once AsyncCommitData sets
            // isFriendSearchApiClient.
            friendSearchApiClient.Request(playerSearchPacket);

            // 入力してあった内容を破棄する
			InputDialog inputDialog = friendSearchDialogManager.InputDialog;
			inputDialog.UIInput.value = string.Empty;
			
			SetUIManagerFsmEvent("DO_NEXT");
		}
		
		/// <summary>
		/// データ送信開始（成功時/エラー）待ち
		/// </summary>
		void OnCommitDataWait()
		{
			// The coroutine sets the polling flag and then only yields each frame until Update
			// clears it.
			StartCoroutine(AsyncCommitData());
		}
		
		/// <summary>
		/// データ送信検索待ちコルーチン
		/// </summary>
		private IEnumerator AsyncCommitData()
		{
            // フレンド検索送信
            isFriendSearchApiClient = true;
			while(isFriendSearchApiClient)
			{
				yield return null;
			}
		}
		
		/// <summary>
		/// データ送信結果（成功時/エラー）
		/// </summary>
		void OnCommitDataResult()
		{
            // Checked in order: API error, maintenance, then a null result. A null result is
            // treated as no player with that ID, not as a failure.
            if (friendSearchApiClient.CheckError())
            {
                errPacket = friendSearchApiClient.ErrorPacket;
                errKind = ERROR_KIND.API;
                SetUIManagerFsmEvent("DO_ERROR");
            }
            else if (friendSearchApiClient.CheckMaintenance())
            {
                maintenancePacket = friendSearchApiClient.MaintenancePacket;
                errKind = ERROR_KIND.MAINTENANCE;
                SetUIManagerFsmEvent("DO_MAINTENANCE");
            }
            else if (friendSearchApiClient.GetResult() == null)
            {
                Debug.Log("FriendSearch Result is Null");
                errKind = ERROR_KIND.FRIEND_SEARCH_ID_NOT_EXISTS;
                SetUIManagerFsmEvent("DO_ERROR");
            }
			else
			{
				SetUIManagerFsmEvent("DO_NEXT");
			}
		}
		
		/// <summary>
		/// 検索結果を表示
		/// </summary>
		void OnShowDataResult()
		{
			// Reads the same result that OnCommitDataResult just checked.
			PlayerSnapshotPacket playerSnapshotPacket = friendSearchApiClient.GetResult();
			ShowSearchResult(playerSnapshotPacket);
		}
		
		/// <summary>
		/// 友達リクエスト
		/// </summary>
		void OnFriendRequest()
		{
			// Date-change checks stay off while the request runs; ShowSearchResult had turned them
			// on.
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			menuUIInfo.IsDateChangeCheckEnabled = false;
			
			// 友達リクエスト送信
            friendRequestApiClient = new FriendRequestApiClient();
			
			// 友達リクエスト
			PlayerFriendRequestPacket playerFriendRequestPacket = new PlayerFriendRequestPacket()
			{
				playerId = friendSearchApiClient.GetResult().playerId, // フレンド検索で取得したプレイヤーID
			};

            // The target ID is taken from the earlier search result, so friendSearchApiClient must
            // still hold it.
            friendRequestApiClient.Request(playerFriendRequestPacket);
			
			// データ送信待ちフラグを有効にする
			isFriendRequestApiClient = true;

            // 通信中ダイアログを表示
            commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2.0f, false);
			
			SetUIManagerFsmEvent("DO_NEXT");
		}
		
		/// <summary>
		/// 友達リクエスト待ち
		/// </summary>
		void OnFriendRequestWait()
		{
			// Sets the flag again so Update keeps polling; it was already set in OnFriendRequest.
			isFriendRequestApiClient = true;
		}
		
		/// <summary>
		/// 友達リクエスト結果
		/// </summary>
		void OnFriendRequestResult()
		{
			if (friendRequestApiClient.CheckError()){
				
				errPacket = friendRequestApiClient.ErrorPacket;
				errKind = ERROR_KIND.API;
				commonDialogUIManager.OnCloseDialog();
				SetUIManagerFsmEvent("DO_ERROR");
				
			} else if (friendRequestApiClient.CheckMaintenance()) {
				
				maintenancePacket = friendRequestApiClient.MaintenancePacket;
				errKind = ERROR_KIND.MAINTENANCE;
				SetUIManagerFsmEvent("DO_MAINTENANCE");
				
			} else {
				InformationDialog infoDialog = commonDialogUIManager.InfoDialog;
				// Confirms the request with an OK dialog and re-enables taps. The camera collider
				// is disabled until OnClosedInformationDialog turns it back on.
				infoDialog.initWithOKBtn(0, 608, 320, 
					ExLocalization.Get("Friend_Request_Button"),
					ExLocalization.Get("Firend_Request_OK_Detail2"),
	                string.Empty);
				
				MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
				menuUIInfo.IsButtonTapEnabled = true;
				MenuUIManager.Instance.IsMenuButtonTapEnabled = true;
				commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2.0f, false);
				commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
			}
		}
		
		/// <summary>
		/// エラー処理
		/// </summary>
		public override void OnError(){
			
			// Menu buttons are re-enabled here because Submit and the OK button in ShowDialog
			// turned them off.
			MenuUIManager.Instance.IsMenuButtonTapEnabled = true;
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			menuUIInfo.IsDateChangeCheckEnabled = false;
			
			switch (errKind) {
			// An unknown ID shows an information dialog instead of the base error dialog. Every
			// other error kind goes to base.OnError.
			case ERROR_KIND.FRIEND_SEARCH_ID_NOT_EXISTS:
				InformationDialog infoDialog = commonDialogUIManager.InfoDialog;
				infoDialog.initWithOKBtn(0, 608, 320, 
					ExLocalization.Get("Menu_Friend_Search_ResultUserNotExistsDialogTitle"),
					ExLocalization.Get("Menu_Friend_Search_ResultUserNotExistsDialogDetail"),
	                string.Empty);
				commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2.0f, false);
				commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
				break;
			default:
				base.OnError();
				break;
			}
		}
		
		/// <summary>
		/// 検索結果を表示するモンスターの詳細を表示
		/// </summary>
		void OnShowDetail()
		{
			CommonUIManager commonUIManager = Singleton<CommonUIManager>.Instance;
			MonsterDetailUI monsterDetailUI = commonUIManager.MonsterDetailUI;
			monsterDetailUI.NotifyObj = gameObject;
			
			// Uses the snapshot stored by OnHoldUserInfoSummaryMonster before the move-out.
			monsterDetailUI.InitializeFromHelperMonsterPacket(selectPlayerSnapshotPacket);
			commonUIManager.ShowMonsterDetailUI();
		}
		
		/// <summary>
		/// タップ時の処理
		/// </summary>
		public override void OnTapProc(ButtonName btnName)
		{
            string buttonName = btnName.getButtonName();

            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			
			// Taps are ignored while any request, dialog close or scene change has them disabled.
			if (menuUIInfo.IsButtonTapEnabled == false)
			{
				return;
			}
			
			switch (buttonName)
			{
				// もどる
				case "BackSceneBtn":
					menuUIInfo.IsButtonTapEnabled = false;
					// Stops the close handlers from advancing the state machine while leaving.
					// Each dialog is closed only if it is open.
					isDialogCloseEventDisabled = true;
					Singleton<SoundManager>.Instance.PlaySe("se01", false, 1.0f);
					
					if (friendSearchDialogManager.IsDialogOpen)
					{
						friendSearchDialogManager.OnCloseDialog();
					}
					if (commonDialogUIManager.IsDialogOpen)
					{
						commonDialogUIManager.OnCloseDialog();
					}

					SetMainRootFsmString("NextSceneName", "FriendTop");
					SetMainRootFsmEvent("DO_SCENE_SWITCH");
					break;
				
				// キャンセル
				case "CancelBtn":
					menuUIInfo.IsButtonTapEnabled = false;
					Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
					// The result window is hidden before the state machine picks the next state
					// from the yes/no event.
					searchResultWindow.SetActive(false);
					
					SetUIManagerFsmEvent("DO_TAP_NO_BTN");
					break;
				
				// 共通（申請）
				case "SubmitBtn":
					// Menu buttons stay off until OnFriendRequestResult or OnError turns them back
					// on.
					MenuUIManager.Instance.IsMenuButtonTapEnabled = false;
					menuUIInfo.IsButtonTapEnabled = false;
					Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
					searchResultWindow.SetActive(false);
					
					SetUIManagerFsmEvent("DO_TAP_YES_BTN");
					break;
				
				default:
					break;
			}
		}
		
		/// <summary>
		/// ダイアログ上でタップ時の処理
		/// </summary>
		public override void OnTapDialogProc(ButtonName btnName)
		{
            string buttonName = btnName.getButtonName();

			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			
			Debug.Log("FriendSearchUIManager.OnTapDialogProc() : btnName [" + buttonName + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");
			
			if (menuUIInfo.IsButtonTapEnabled == false)
			{
				return;
			}
			
			switch (buttonName)
			{
				case "OKBtn":
					// OK acts by the current state. In ShowDialog it closes the input dialog only
					// when the dialog allows OK; otherwise it plays a different sound. In the
					// result, error and maintenance states it closes the common dialog, whose
					// close notification decides what follows.
					if (uiManagerFsm.Fsm.ActiveStateName.Equals("ShowDialog"))
					{
						if (friendSearchDialogManager.InputDialog.IsOkBtnEnabled == true)
						{
							MenuUIManager.Instance.IsMenuButtonTapEnabled = false;
							menuUIInfo.IsButtonTapEnabled = false;
							Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
							
							// The close completes through CompleteCloseHandler into
							// OnClosedInputDialog, which moves on to the search.
							friendSearchDialogManager.OnCloseDialog();
						}
                        else
						{
							Singleton<SoundManager>.Instance.PlaySe("se04", false, 1.0f);
						}
					}
					else if (uiManagerFsm.Fsm.ActiveStateName.Equals("FriendRequestResult"))
					{
						menuUIInfo.IsButtonTapEnabled = false;
						Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
						
						commonDialogUIManager.OnCloseDialog();
					}
					else if (uiManagerFsm.Fsm.ActiveStateName.Equals("Error") || uiManagerFsm.Fsm.ActiveStateName.Equals("Maintenance"))
					{
						menuUIInfo.IsButtonTapEnabled = false;
						Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
						
						commonDialogUIManager.OnCloseDialog();
					}
					break;
			}
		}
		
		/// <summary>
		/// 検索結果を表示
		/// </summary>
		/// <param name="playerSnapshotPacket">Player snapshot packet.</param>
		private void ShowSearchResult(PlayerSnapshotPacket playerSnapshotPacket)
		{
			searchResultWindow.SetActive(true);
			userInfoSummary.Initialize(playerSnapshotPacket, false);
			
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			// Taps, menu buttons and date checks come back on only once the result is visible.
			menuUIInfo.IsButtonTapEnabled = true;
			menuUIInfo.IsDateChangeCheckEnabled = true;
			
			MenuUIManager.Instance.IsMenuButtonTapEnabled = true;
		}
		
		/// <summary>
		/// ユーザー情報サマリーのタップ時の処理
		/// </summary>
		public void OnTapUserInfoSummary(UserInfoSummary userInfoSummary)
		{
			
		}
		
		/// <summary>
		/// ユーザー情報サマリーのモンスター部分を長押し時のタップ時の処理
		/// </summary>
		public void OnHoldUserInfoSummaryMonster(UserInfoSummary userInfoSummary)
		{
			// A muid of -1 returns before the tap gate, so no sound plays and no state changes.
			PlayerSnapshotPacket playerSnapshotPacket = userInfoSummary.FriendPlayerSnapshot;
			
			// モンスターのUIDが-1の場合はモンスターの詳細を見ることは出来ない
			if (playerSnapshotPacket.playerMonsterSnapshot.muid == -1)
			{
				return;
			}
			
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			
			if (menuUIInfo.IsButtonTapEnabled == false)
			{
				return;
			}
			
			Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
			
			// Stored before the move-out so OnShowDetail can hand it to the detail view.
			selectPlayerSnapshotPacket = playerSnapshotPacket;
			menuUIInfo.IsButtonTapEnabled = false;
			SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
		}
		
		/// <summary>
		/// フェードアウト完了時の処理
		/// </summary>
		public void OnFinishedFadeOut()
		{
			CommonUIManager commonUIManager = Singleton<CommonUIManager>.Instance;
			FadeUI fadeUI = commonUIManager.FadeUI;
			// NotifyObj points at this object only during the fade-in; OnFinishedFadeIn clears it
			// again.
			fadeUI.NotifyObj = gameObject;
			fadeUI.FadeIn(MenuConstants.SCENE_FADE_TIME);
		}
		
		/// <summary>
		/// フェードイン完了時の処理
		/// </summary>
		public void OnFinishedFadeIn()
		{
			CommonUIManager commonUIManager = Singleton<CommonUIManager>.Instance;
			FadeUI fadeUI = commonUIManager.FadeUI;
			fadeUI.NotifyObj = null;
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			menuUIInfo.IsButtonTapEnabled = true;
			// The main root and the header both get the move-in event, so the whole screen
			// returns.
			SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
			headerFsm.Fsm.Event("DO_OBJECT_MOVE_IN");
		}
		
		/// <summary>
		/// 初期化完了を設定する
		/// </summary>
		private void CreateButtonList () {
			isInitializeComplete = true;
		}
	}
}
