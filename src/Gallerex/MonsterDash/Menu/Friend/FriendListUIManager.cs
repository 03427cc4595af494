/*
 * Builds and runs the friend list menu screen from the friend data held in the shared MenuUIInfo.
 * On Awake, CreateButtonInfo expands the friends into display entries (one entry per passive skill
 * when sorting by passive skill) and sorts them with PlayerSnapshotPacketComparer. It can then
 * move attribute-matching friends forward and instantiate one summary button per entry, with skill
 * name header bars in the skill sort modes. The flow advances through UI state machine events such
 * as DO_NEXT, moving from OnShowList to OnShowDialog and, for deletion, to OnFriendDelete and
 * OnFriendDeleteResult, while Update polls the delete request and keeps the scroll arrows in step.
 * Every tap handler is gated on MenuUIInfo.IsButtonTapEnabled, and handlers clear that flag before
 * starting a transition. A successful deletion replaces the shared friend data, fades out and in,
 * then switches back to the FriendList scene so the list is rebuilt.
 */
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Common.Player;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.NguiEx;
using System.Collections.Generic;
using UnityEngine;

using Gallerex.MonsterDash.Menu.Common.Dialog;

namespace Gallerex.MonsterDash.Menu.Friend
{
    /// <summary>
    /// フレンド一覧UI管理クラス
    /// </summary> 
    public class FriendListUIManager : BaseUIManager
    {
		/// <summary>
		/// ダイアログ種別
		/// </summary>
		private enum DIALOG_KIND
		{
			/// <summary>
			/// ダイアログ表示無し
			/// </summary>
			NONE,

			/// <summary>
			/// フレンドが存在しない
			/// </summary>
			NO_FRIEND,

			/// <summary>
			/// ソートダイアログ
			/// </summary>
			SORT,

			/// <summary>
			/// フレンド削除確認ダイアログ
			/// </summary>
			FRIEND_DELETE_CONFIRM,

			/// <summary>
			/// フレンド削除完了ダイアログ
			/// </summary>
			FRIEND_DELETE_COMPLETE,

			/// <summary>
			/// エラー発生
			/// </summary>
			ERROR,

			/// <summary>
			/// メンテナンス中
			/// </summary>
			MAINTENANCE
		}

		/// <summary>
		/// ダイアログ表示フラグ
		/// </summary>
		private DIALOG_KIND dialogKind = DIALOG_KIND.NONE;

		/// <summary>
		/// フレンド数
		/// </summary>
		private int friendCount = 0;

		/// <summary>
		/// 最大フレンド数
		/// </summary>
		private int maxFriendCount = 0;

        /// <summary>
        /// フレンド一覧
        /// </summary>
        private List<PlayerSnapshotPacket> friendList;

        /// <summary>
        /// 影パネル
        /// </summary>
        [SerializeField]
        private GameObject shadowPanel;

		/// <summary>
		/// スクロールバー
		/// </summary>
		[SerializeField]
		private UIScrollBar uiScrollBar;

		/// <summary>
		/// ScrollView
		/// </summary>
		[SerializeField]
		private UIScrollView uiScrollView;

		/// <summary>
		/// 上ボタン
		/// </summary>
		[SerializeField]
		private UISprite upSprite;

		/// <summary>
		/// 下ボタン
		/// </summary>
		[SerializeField]
		private UISprite downSprite;

		/// <summary>
		/// ユーザー情報サマリー
		/// </summary>
		[SerializeField]
        private GameObject userInfoSummaryPrefab;

        /// <summary>
        /// フレンドボタンを複数持つ親オブジェクト
        /// </summary>
        [SerializeField]
        private GameObject friendBtnParent;

        /// <summary>
        /// リスト情報パネル
        /// </summary>
        [SerializeField]
        private GameObject listInformationPanelObj;

        /// <summary>
        /// 属性テーブルオブジェクト
        /// </summary>
        [SerializeField]
        private UIGrid attributeGrid;

        /// <summary>
        /// フレンド個数背景オブジェクト
        /// </summary>
        [SerializeField]
        private GameObject friendCountBackgroundObj;

        /// <summary>
        /// スキル名バー
        /// </summary>
        [SerializeField]
        private Object skillNameBarObj;

        /// <summary>
        /// 属性スプライト
        /// </summary>
        [SerializeField]
        private List<GameObject> attributeSpriteObjList;

        /// <summary>
        /// フレンド人数ラベル
        /// </summary> 
        [SerializeField]
        private UILabel friendCountLabel;

		/// <summary>
		/// ソートダイアログ
		/// </summary>
		private SortDialog sortDialog;

		/// <summary>
		/// フレンド削除API
		/// </summary>
		private Assets.Script.ApiClient.FriendDeleteApiClient friendDeleteApiClient;

		/// <summary>
		/// フレンド削除API通信中フラグ
		/// </summary>
		private bool isFriendDeleteApiConnect = false;

		/// <summary>
		/// Friend chosen by the last long press on a summary monster; it is the target of
		/// OnShowMonsterDetail and of the delete request, and it stays null until such a press, in
		/// which case the FriendDelete tap does nothing.
		/// </summary>
		private PlayerSnapshotPacket selectPlayerSnapshotPacket;

		/// <summary>
		/// 再読込フラグ
		/// </summary>
		private bool isReload = false;

		/// <summary>
		/// メニュー画面共通UI管理クラス
		/// </summary>
		private MenuUIManager menuUIManager;

		/// <summary>
		/// 初期化
		/// </summary>
		private void Awake()
        {
			// メニュー画面共通UI管理クラス
			menuUIManager = MenuUIManager.Instance;

			// ソートダイアログを取得
			sortDialog = menuUIManager.MonsterSortDialog;
			// The sort dialog is shared through MenuUIManager, so its open flag is reset here;
			// OnTapProc and the summary handlers check isDialogOpen and would otherwise act on a
			// state left by another screen.
			sortDialog.DialogParentObj = gameObject;
			sortDialog.isDialogOpen = false;
            
			// ダイアログを取得
			commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
			// Registers this object as the dialog manager's NotifyObj; the OnClosed… handlers
			// below react to the dialogs that this screen opens.
			commonDialogUIManager.NotifyObj = gameObject;
			// フレンドボタン等の生成
			CreateButtonInfo();
            
        }
        
        /// <summary>
        /// 開始処理
        /// </summary>
        private void Start()
        {
            
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        private void Update()
        {
			// While a delete request is in flight, Update skips everything else: no back-key
			// check, no move-in and no scroll arrow update.
			if (isFriendDeleteApiConnect)
			{
				// Polled once per frame; on completion the flag is cleared before the network
				// dialog opened by OnFriendDelete is closed, and OnClosedNetworkDialog then
				// advances the state machine out of FriendDeleteWait.
				if (friendDeleteApiClient.CheckUpdateComplete())
				{
					isFriendDeleteApiConnect = false;
					commonDialogUIManager.OnCloseDialog();
				}
				return;
			}
			CheckAndroidKeyTap();

			// シーン開始処理
			if (isMoveInEnabled && isInitializeComplete)
			{
				// Clearing the flag first makes the move-in events fire only once; both it and
				// isInitializeComplete must be true, and CreateButtonInfo sets the latter.
				isMoveInEnabled = false;
				SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
				SetUIManagerFsmEvent("DO_NEXT");
			}
			else
			{
				//スクロールバーの値変動を検知
				OnValueChangeScrollBar();
			}
		}

		/// <summary>
		/// スクロールバーの値変動を検知
		/// </summary>
		private void OnValueChangeScrollBar()
		{
			// Arrows and drag are only managed after OnShowList has shown the panel, which happens
			// only for a non-empty list.
			if (isShowInformationPanel)
			{
				// フレンド0人の場合
				if (uiScrollBar.alpha < 1)
				{
					// 上下の矢印を非アクティブ化
					upSprite.enabled = false;
					downSprite.enabled = false;
					// With the bar hidden, dragging is disabled when the content fits, so a short
					// list stays fixed.
					uiScrollView.disableDragIfFits = true;
				}
				// フレンド1人以上の場合
				else
				{
					// スクロールバーの値を取得
					double scrollBarValue = System.Math.Round(uiScrollBar.value, 2, System.MidpointRounding.AwayFromZero);

					// スクロールバーの値がMinの時は上ボタンを非アクティブ
					if (scrollBarValue <= 0.05f)
					{
						// The bar value is rounded to two decimals first, so a raw 0.046 becomes
						// 0.05 and is treated as the top: only the down arrow shows.
						upSprite.enabled = false;
						downSprite.enabled = true;
					}
					// スクロールバーの値がMaxの時は下ボタンを非アクティブ
					else if (scrollBarValue >= 0.95f)
					{
						// Example: a raw 0.951 rounds to 0.95 and counts as the bottom, so only
						// the up arrow shows.
						upSprite.enabled = true;
						downSprite.enabled = false;
					}
					// スクロールバーの値が0.05~0.95の範囲でスクロールが可能な状態の場合は上下ボタンを共にアクティブ
					else
					{
						// Example: a value of 0.5 leaves room both ways, so both arrows show.
						upSprite.enabled = true;
						downSprite.enabled = true;
					}
					// The scroll view is re-enabled on every frame in which the list has content.
					uiScrollView.enabled = true;
					// スクロールバーの大きさが最大ではない場合はドラッグを可能とする
					if (uiScrollBar.barSize < 1)
					{
						// A bar size below 1 means the content is taller than the view, so
						// dragging must be allowed; at 1 everything already fits.
						uiScrollView.disableDragIfFits = false;
					}
					else
					{
						uiScrollView.disableDragIfFits = true;
					}
				}
				// 属性グリッドの位置を修正
				attributeGrid.gameObject.transform.localPosition = new Vector3(-120f, 0f, 0f);
			}
		}

		/// <summary>
		/// メニュー画面共通UI管理クラスからの初期化
		/// </summary>
		private void OnInitialize()
        {
            // MenuUIInfoの取得
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            // 現在のシーンを設定
            menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_FRIEND_LIST;
        }
        
        /// <summary>
        /// フレンド一覧を表示
        /// </summary>
        private void OnShowList()
        {
            // フレンドが存在しない
            if (friendList.Count == 0)
            {
				// With no friends, NO_FRIEND makes the next state's OnShowDialog open the info
				// dialog, and returning early leaves the panels that CreateButtonInfo hid still
				// inactive.
				dialogKind = DIALOG_KIND.NO_FRIEND;
                //ダイアログの表示イベントを発行
                SetUIManagerFsmEvent("DO_NEXT");
                return;
            }
            else
            {
				// Clearing dialogKind here means a later OnShowDialog opens nothing until a tap
				// sets a new kind.
				dialogKind = DIALOG_KIND.NONE;
                // リスト情報パネルを有効化
                listInformationPanelObj.SetActive(true);
                // 属性グリッドを有効化
                attributeGrid.gameObject.SetActive(true);
                // フレンド個数背景オブジェクトを有効化
                friendCountBackgroundObj.SetActive(true);
                // メニュー画面共通UIクラスから、状態設定用のクラスを取得
                MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
                // Taps and the date-change check are enabled only on this path; OnShowDialog turns
                // the date-change check off again.
                menuUIInfo.IsButtonTapEnabled = true;
                menuUIInfo.IsDateChangeCheckEnabled = true;
                // すべてのオブジェクトを初期化完了状態に
                isShowInformationPanel = true;
            }
        }

        /// <summary>
        /// ダイアログ表示
        /// </summary>
        private void OnShowDialog()
        {
            // 日付変更チェックを停止させる
            var menuUIInfo = MenuUIInfo.getInstance();
            menuUIInfo.IsDateChangeCheckEnabled = false;

			//リスト情報パネルを無効化
			listInformationPanelObj.SetActive(false);

            // ダイアログ毎の処理
            switch (dialogKind)
            {
				// フレンドが存在しない
				case DIALOG_KIND.NO_FRIEND:

					// タイトルと詳細テキストの文字列をセットしてダイアログを表示する
					commonDialogUIManager.InfoDialog.init(0, 608, 320, ExLocalization.Get("Menu_Frient_List_NoFriend_DialogTitle"), ExLocalization.Get("Menu_Frient_List_NoFriend_DialogDetail"));
					// The OK tap on this dialog goes to OnTapDialogProc, which returns to
					// FriendTop because friendList is empty.
					commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2.0f, false);
					commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
					break;
				// ソート
				case DIALOG_KIND.SORT: 
					// The sort dialog is prepared in friend mode and the shadow panel is shown
					// behind it; OnClosedSortDialog hides the shadow again when the sort is
					// cancelled.
					sortDialog.Initialize(SortDialog.SORT_DIALOG_KIND.FRIEND);
					sortDialog.gameObject.SetActive(true);
					sortDialog.OnOpenDialog();
					shadowPanel.SetActive(true);
					break;
				// フレンド削除確認
				case DIALOG_KIND.FRIEND_DELETE_CONFIRM:
					// The button texts are passed as NO then YES, matching OnTapDialogProc, where
					// LeftBtn records NO and RightBtn records YES for OnClosedConfirmDialog to
					// read.
					commonDialogUIManager.ConfirmDialogTypeB.initWithBtn(0, 608, 320, ExLocalization.Get("Common_FriendDetail_DeleteConfirmDialogTitle"),
						ExLocalization.Get("Common_FriendDetail_DeleteConfirmDialogDetail"), ExLocalization.Get("Common_NO"), ExLocalization.Get("Common_YES"));
					commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2.0f, false);
					break;
                // For NONE, FRIEND_DELETE_COMPLETE, ERROR and MAINTENANCE no dialog is opened
                // here, although the list panel has already been hidden above.
                default:
                    break;
            }
        }

		/// <summary>
		/// モンスター詳細表示
		/// </summary>
		private void OnShowMonsterDetail()
		{
			// Shows the monster of the friend stored by OnHoldUserInfoSummaryMonster, so that long
			// press must have set selectPlayerSnapshotPacket first; the detail UI is pointed back
			// at this object.
			var commonUI = CommonUIManager.Instance;
			var monsterDetailUI = commonUI.MonsterDetailUI;
			monsterDetailUI.InitializeFromHelperMonsterPacket(selectPlayerSnapshotPacket);
			monsterDetailUI.NotifyObj = gameObject;
			commonUI.ShowMonsterDetailUI();
		}

        /// <summary>
        /// フレンド削除APIを送信
        /// </summary>
        private void OnFriendDelete()
        {
            // The network dialog opens before the request, and setting isFriendDeleteApiConnect
            // afterwards hands completion tracking to Update; a new client is created for each
            // deletion.
            commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2.0f, false);
            friendDeleteApiClient = new Assets.Script.ApiClient.FriendDeleteApiClient();
            friendDeleteApiClient.Request(new PlayerFriendDeletePacket { playerId = selectPlayerSnapshotPacket.playerId });
            isFriendDeleteApiConnect = true;
        }

        /// <summary>
        /// フレンド削除結果：フレンド情報を更新して一覧を再読込
        /// </summary>
        private void OnFriendDeleteResult()
        {
            // Errors are checked before maintenance, and each routes to its own state machine
            // event and returns, so the friend data is replaced only when neither applies.
            if (friendDeleteApiClient.CheckError())
            {
                errPacket = friendDeleteApiClient.ErrorPacket;
                errKind = ERROR_KIND.API;
                SetUIManagerFsmEvent("DO_ERROR");
                return;
            }
            if (friendDeleteApiClient.CheckMaintenance())
            {
                maintenancePacket = friendDeleteApiClient.MaintenancePacket;
                errKind = ERROR_KIND.MAINTENANCE;
                SetUIManagerFsmEvent("DO_MAINTENANCE");
                return;
            }
            // The returned friend list goes through SetPlayerSnapshotAttribute before it replaces
            // the shared PlayerFriend that CreateFriendList reads on the next build.
            var playerFriend = friendDeleteApiClient.GetResult();
            SetPlayerSnapshotAttribute(playerFriend.friendList);
            MenuUIInfo.getInstance().PlayerFriend = playerFriend;

            // isReload makes OnFinishedFadeIn switch to the FriendList scene instead of moving the
            // UI back in; the chain runs fade out, then OnFinishedFadeOut fades in, then
            // OnFinishedFadeIn.
            isReload = true;
            var fadeUI = CommonUIManager.Instance.FadeUI;
            fadeUI.NotifyObj = gameObject;
            fadeUI.FadeOut(MenuConstants.SCENE_FADE_TIME);
        }

        /// <summary>
        /// フレンドIDリストを更新
        /// </summary>
        private void OnUpdateFriendIdList()
        {
            // プレイヤープリファレンスを取得
            PlayerPrefsUtil playerPrefs = new PlayerPrefsUtil();
            //  MenuUIInfoを取得
            var menuUIInfo = MenuUIInfo.getInstance();

            // フレンドIDリストを作成
            List<int> friendIdList = new List<int>();
            // This local list shadows the field and reads the shared PlayerFriend data, so the
            // passive-skill copies made by CreateFriendList do not add repeated ids.
            var friendList = menuUIInfo.PlayerFriend.friendList;
            friendList.ForEach((packet) =>
            {
                friendIdList.Add(packet.playerId);
            });

            // After saving, every current friend id is stored, so SetSkillView and SetNormalView
            // will no longer give these friends a new mark; the menu notice is refreshed to match.
            playerPrefs.FriendIdList = friendIdList;
			menuUIManager.UpdateFriendNotice();
		}

        /// <summary>
        /// ボタンタップ処理
        /// </summary>
        /// <param name="btnName">押されたボタンの名前</param>
        public override void OnTapProc(ButtonName btnName)
        {
			var buttonName = btnName.getButtonName();
			// MenuUIInfoの取得
			var menuUIInfo = MenuUIInfo.getInstance();
			Debug.Log("FriendList.OnTapProc() : btnName [" + buttonName + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

			// ボタン押下有効ならば
			if (!menuUIInfo.IsButtonTapEnabled)
			{
				// Every tap is ignored while the flag is off; the handlers below turn it off
				// before a transition so a second tap cannot start another.
				return;
			}

			// タップされたボタンで条件分岐
			switch (buttonName)
            {
				// 戻る
				case "BackSceneBtn":
					// ボタン押下無効に
					menuUIInfo.IsButtonTapEnabled = false;

					// スクロールバーの値を初期化
					menuUIInfo.ScrollBarValue = 0f;

					SoundManager.Instance.PlaySe("se01");
					// Set before any dialog is closed so that the OnClosed… handlers return at
					// once and raise no state machine event while the screen is leaving.
					isDialogCloseEventDisabled = true;
					if (sortDialog.isDialogOpen)
					{
						sortDialog.OnCloseDialog();
						SoundManager.Instance.PlaySe("se05");
					}
					if (commonDialogUIManager.IsDialogOpen)
					{
						commonDialogUIManager.OnCloseDialog();
					}
					OnGoFriendTop();
					break;

				// フレンド削除
				case "FriendDelete":
					// 選択中（モンスター長押し）のフレンドが対象
					if (selectPlayerSnapshotPacket == null) break;
					// The tap flag stays enabled here; the confirm dialog is opened through
					// DO_NEXT with the FRIEND_DELETE_CONFIRM kind.
					SoundManager.Instance.PlaySe("se00");
					dialogKind = DIALOG_KIND.FRIEND_DELETE_CONFIRM;
					SetUIManagerFsmEvent("DO_NEXT");
					break;

				// ソートボタン押下
				case "SortBtn":
					// The sort button toggles the dialog; when closing, isSortConditionUpdate is
					// forced false so OnClosedSortDialog takes the cancel path instead of
					// reloading the scene.
					menuUIInfo.IsButtonTapEnabled = false;
					if (sortDialog.isDialogOpen)
					{
						sortDialog.isSortConditionUpdate = false;
						sortDialog.OnCloseDialog();
						SoundManager.Instance.PlaySe("se05");
					}
					else
					{
						// When opening, OnShowDialog shows the sort dialog on the next state
						// because dialogKind is SORT.
						SoundManager.Instance.PlaySe("se00");
						dialogKind = DIALOG_KIND.SORT;
						SetUIManagerFsmEvent("DO_NEXT");
					}
					break;
                default:
                    break;
            }
        }

		/// <summary>
		/// ユーザー情報サマリーのタップ処理
		/// </summary>
		public void OnTapUserInfoSummary(UserInfoSummary userInfoSummary)
		{
			// Tapping either the summary or its monster opens the same friend detail.
			OnShowFriendDetail(userInfoSummary);
		}

		/// <summary>
		/// ユーザー情報サマリーのモンスタータップ処理
		/// </summary>
		public void OnTapUserInfoSummaryMonster(UserInfoSummary userInfoSummary)
		{
			OnShowFriendDetail(userInfoSummary);
		}

		/// <summary>
		/// フレンド詳細を表示する
		/// </summary>
		/// <param name="userInfoSummary"></param>
		private void OnShowFriendDetail(UserInfoSummary userInfoSummary)
		{
			// モンスター未取得なら詳細画面へ遷移しない
			var playerSnapshotPacket = userInfoSummary.FriendPlayerSnapshot;
			// The checks run in this order: monster present, taps enabled, sort dialog closed; a
			// tap that fails any of them changes no state.
			if (playerSnapshotPacket.playerMonsterSnapshot.muid == -1)
			{
				return;
			}
			// MenuUIInfoの取得
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			//  ボタン押下無効なら処理を中断
			if (!menuUIInfo.IsButtonTapEnabled)
			{
				return;
			}
			//ソートダイアログが開いている時は詳細に遷移しない
			if (sortDialog.isDialogOpen)
			{
				return;
			}

			// サウンド再生
			SoundManager.Instance.PlaySe("se00");

			// ボタン押下を無効にする
			menuUIInfo.IsButtonTapEnabled = false;
			// モンスター詳細画面で再計算した値を叩いたフレンドの情報に反映
			menuUIInfo.SelectedUserInfoSummary = userInfoSummary;
			// スクロールバーの位置を保持する
			menuUIInfo.ScrollBarValue = uiScrollBar.value;
			// シーン遷移
            SetMainRootFsmString("NextSceneName", "FriendDetail");
            // The scroll value saved just before this is restored by SetSkillView or SetNormalView
            // when the list is built again.
            SetMainRootFsmEvent("DO_SCENE_SWITCH");
		}

		/// <summary>
		/// ユーザー情報サマリーのモンスター長押し処理
		/// </summary>
		public void OnHoldUserInfoSummaryMonster(UserInfoSummary userInfoSummary)
		{
            // モンスター未取得なら詳細画面へ遷移しない
            var playerSnapshotPacket = userInfoSummary.FriendPlayerSnapshot;
			// Same three guards as OnShowFriendDetail, in the same order.
			if (playerSnapshotPacket.playerMonsterSnapshot.muid == -1)
			{
				return;
			}
			// MenuUIInfoの取得
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			//  ボタン押下無効なら処理を中断
			if (!menuUIInfo.IsButtonTapEnabled)
			{
				return;
			}
			//ソートダイアログが開いている時は詳細に遷移しない
			if (sortDialog.isDialogOpen)
			{
				return;
			}

			// サウンド再生
			SoundManager.Instance.PlaySe("se00");

			// Stored for OnShowMonsterDetail and for a later FriendDelete tap, which needs this
			// value to be non-null.
			selectPlayerSnapshotPacket = playerSnapshotPacket;
			// ボタン押下を無効にする
			menuUIInfo.IsButtonTapEnabled = false;
			// 選択したモンスターの詳細表示
			friendDetailKind = FRIEND_DETAIL_KIND.MONSTER_DETAIL;
			// friendDetailKind is set before the move-out so that the following step shows the
			// monster detail.
			SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
		}

		/// <summary>
		/// ダイアログタップ処理
		/// </summary>
		/// <param name="btnName">押されたボタンの名前</param>
		public override void OnTapDialogProc(ButtonName btnName)
		{
			var buttonName = btnName.getButtonName();
			// MenuUIInfoの取得
			var menuUIInfo = MenuUIInfo.getInstance();
			// Same gate as OnTapProc: dialog buttons are ignored while taps are disabled.
			Debug.Log("FriendList.OnTapDialogProc() : btnName [" + buttonName + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

            // ボタン押下有効でなければ処理を終了
            if (!menuUIInfo.IsButtonTapEnabled)
			{
				return;
			}

			// タップされたボタンで条件分岐
			switch (buttonName)
			{
				// OK
				case "OKBtn":
					// フレンド0人の場合
					if (friendList.Count == 0)
					{
						// ボタン押下無効に
						menuUIInfo.IsButtonTapEnabled = false;
						// サウンド再生
						SoundManager.Instance.PlaySe("se00");
						// ダイアログを閉じる
						commonDialogUIManager.OnCloseDialog();
						// シーン遷移
						OnGoFriendTop();
					}
					//ソートダイアログを閉じる場合
					else if (dialogKind == DIALOG_KIND.SORT)
					{
						// Sort OK closes the dialog and leaves isSortConditionUpdate as the dialog
						// set it, so OnClosedSortDialog decides whether to reload; the empty-list
						// check comes first, so with no friends OK always returns to FriendTop.
						menuUIInfo.IsButtonTapEnabled = false;
						// サウンド再生
						SoundManager.Instance.PlaySe("se00");
						// ダイアログを閉じる
						sortDialog.OnCloseDialog();
						SoundManager.Instance.PlaySe("se05");
					}
					else
					{
						// 基底クラスで処理を行う
						base.OnTapDialogProc(btnName);
					}
					break;
				// LeftBtn
				case "LeftBtn":
					// サウンド再生
					SoundManager.Instance.PlaySe("se00");
					// The choice is recorded before closing so OnClosedConfirmDialog can read it
					// in its close notification.
					yesOrNo = YES_NO.NO;
					commonDialogUIManager.OnCloseDialog();
					break;
				// RightBtn
				case "RightBtn":
					// サウンド再生
					SoundManager.Instance.PlaySe("se00");
					yesOrNo = YES_NO.YES;
					commonDialogUIManager.OnCloseDialog();
					break;
                default:
                    break;
            }
		}

        /// <summary>
        /// ネットワークダイアログページ送り完了通知
        /// </summary>
        public void OnClosedNetworkDialog()
        {
            // Only the FriendDeleteWait state reacts, so a network dialog closing at another time
            // does not advance the state machine.
            if (uiManagerFsm.Fsm.ActiveStateName.Equals("FriendDeleteWait"))
            {
                SetUIManagerFsmEvent("DO_NEXT");
            }
        }

        /// <summary>
        /// 情報ダイアログを閉じた設定
        /// </summary>
        public void OnClosedInformationDialog()
        {
			if (isDialogCloseEventDisabled)
			{
				return;
			}
		}

		/// <summary>
        /// ソートダイアログを閉じた処理
        /// </summary>
        public void OnClosedSortDialog()
		{
			// Suppressed when the back button is leaving the screen.
			if (isDialogCloseEventDisabled)
			{
				return;
			}

			// Acts only while the ShowDialog state is active; confirmed sort conditions reload
			// FriendList with the scroll reset to 0, and a cancel marks the dialog closed, hides
			// the shadow and advances.
			if (uiManagerFsm.Fsm.ActiveStateName.Equals("ShowDialog"))
			{
				//ソートダイアログの操作後、OKしたか否かのフラグ
				if (sortDialog.isSortConditionUpdate)
				{
                    var menuUIInfo = MenuUIInfo.getInstance();
                    menuUIInfo.ScrollBarValue = 0;
					// シーン遷移
					SetMainRootFsmString("NextSceneName", "FriendList");
					SetMainRootFsmEvent("DO_SCENE_SWITCH");
				}
				else
				{
					sortDialog.isDialogOpen = false;
					shadowPanel.SetActive(false);
					SetUIManagerFsmEvent("DO_NEXT");
				}
			}
		}

		/// <summary>
		/// 確認ダイアログを閉じた処理
		/// </summary>
		public void OnClosedConfirmDialog()
        {
			if (isDialogCloseEventDisabled)
			{
				return;
			}

			// YES raises DO_TAP_YES_BTN, leading toward the delete request; any other value,
			// including the NO set by LeftBtn, just advances with DO_NEXT.
			if (uiManagerFsm.Fsm.ActiveStateName.Equals("ShowDialog"))
            {
                //OKの場合は先に進める
                if (yesOrNo == YES_NO.YES)
                {
                    SetUIManagerFsmEvent("DO_TAP_YES_BTN");
                }
                else
                {
                    SetUIManagerFsmEvent("DO_NEXT");
                }
            }
        }

        /// <summary>
        /// フェードアウト終了後通知
        /// </summary>
        public void OnFinishedFadeOut()
        {
			// The fade in starts as soon as the fade out ends, with the same duration, and this
			// object stays the NotifyObj so OnFinishedFadeIn is called.
			var commonUI = CommonUIManager.Instance;
			var fadeUI = commonUI.FadeUI;
			fadeUI.NotifyObj = gameObject;
			fadeUI.FadeIn(MenuConstants.SCENE_FADE_TIME);
		}

        /// <summary>
        /// フェードイン終了後通知
        /// </summary>
        public void OnFinishedFadeIn()
        {
            var commonUI = CommonUIManager.Instance;
            var fadeUI = commonUI.FadeUI;
            // Releases the fade UI's NotifyObj before deciding what to do next.
            fadeUI.NotifyObj = null;

			if (isReload)
			{
				// シーン遷移
				SetMainRootFsmString("NextSceneName", "FriendList");
				SetMainRootFsmEvent("DO_SCENE_SWITCH");
			}
			else
			{ 
				var menuUIInfo = MenuUIInfo.getInstance();
				// Without a pending reload, taps are enabled again and the main and header objects
				// move back in.
				menuUIInfo.IsButtonTapEnabled = true;
				SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
				headerFsm.Fsm.Event("DO_OBJECT_MOVE_IN");
			}
        }

        /// <summary>
        /// ボタン情報を作成
        /// </summary>
        private void CreateButtonInfo()
        {
            // Builds the whole list once; it must finish before Update's move-in check, which
            // waits for isInitializeComplete.
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

            // フレンド一覧を作成
            friendList = CreateFriendList();

            // Only RARITY, SPEED, STAMINA, PLAYER_RANK, LAST_PLAY, DASH_VALUE and PLAYER_LEVEL ask
            // the comparer for its secondary sort; every other kind, including the skill kinds, is
            // sorted without it.
            bool isSecondarySort = false;
            switch (menuUIInfo.FriendSortKind)
            {
                case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.RARITY:
                case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.SPEED:
                case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.STAMINA:
                case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.PLAYER_RANK:
                case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.LAST_PLAY:
                case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.DASH_VALUE:
                case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.PLAYER_LEVEL:
                    isSecondarySort = true;
                    break;
                default:
                    break;
            }

            var comparer = new PlayerSnapshotPacketComparer(menuUIInfo.FriendSortKind, isSecondarySort);
            // Sorting comes before the attribute reorder, and ResortFriendList walks this sorted
            // list, so entries keep their sorted order within each group it forms.
            friendList.Sort(comparer);

            // スプライト非表示処理
            foreach (var v in attributeSpriteObjList)
            {
                // Every attribute sprite is hidden first; only the selected codes are shown again
                // below.
                v.SetActive(false);
            }

            // 属性条件
            // 属性を全選択
            if (menuUIInfo.IsFriendSortDialogAttributeAllCheck)
            {
                // With all attributes selected every entry is active; if neither branch runs, the
                // deactive flags keep whatever values the packets already had.
                foreach (var v in friendList)
                {
                    v.deactive = false;
                }
            }
            // 属性を個別選択
            else if (menuUIInfo.FriendAttributeTypeCodeList.Count > 0)
            {
                friendList = ResortFriendList(friendList);

                foreach (var v in menuUIInfo.FriendAttributeTypeCodeList)
                {
                    // Each attribute code, cast to int, indexes attributeSpriteObjList, so the
                    // list needs an entry at every selectable code.
                    attributeSpriteObjList[(int)v].SetActive(true);
                }
                attributeGrid.repositionNow = true;
                attributeGrid.Reposition();
            }

            // スキル別
            if (menuUIInfo.FriendSortKind == PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL ||
                menuUIInfo.FriendSortKind == PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.LEADER_SKILL ||
                menuUIInfo.FriendSortKind == PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.ACTION_SKILL)
            {
                // Only the three skill sort kinds get skill name header bars.
                SetSkillView(friendList);
            }
            // スキル別以外
            else
            {
                SetNormalView(friendList);
            }

            // friendCount counts created buttons; SetSkillView skips entries without a snapshot or
            // master data, so the count can be below friendList.Count. Since this runs after the
            // view methods, the bar ends at 0 whenever any button exists.
            if (friendCount > 0)
            {
                friendBtnParent.GetComponent<UITable>().repositionNow = true;
                friendBtnParent.GetComponent<UITable>().Reposition();
                uiScrollView.ResetPosition();
                uiScrollBar.value = 0f;
            }

            // リスト情報パネルを無効化
            listInformationPanelObj.SetActive(false);
            // 属性グリッドを無効化
            attributeGrid.gameObject.SetActive(false);
            // フレンド個数背景オブジェクトを無効化
            friendCountBackgroundObj.SetActive(false);
            // ラベルに表示するフレンド席数[現在フレンド数/最大フレンド数]
            friendCountLabel.text = menuUIInfo.PlayerFriend.friendList.Count + "/" + PlayerObject.getInstance().PlayerStatus.maxFriend;

            // すべてのオブジェクトを初期化完了状態に
            isInitializeComplete = true;
        }

        /// <summary>
        /// 表示されているフレンドリストを作成
        /// </summary>
        /// <returns></returns>
        private List<PlayerSnapshotPacket> CreateFriendList()
        {
            // For PASSIVE_SKILL each friend becomes one entry per passive skill of its monster;
            // for example, a monster with two passive skills yields two entries. For other kinds
            // the shared packets are returned as they are.
            var menuUIInfo = MenuUIInfo.getInstance();
            var displyFriendList = new List<PlayerSnapshotPacket>();
            var mmdict = MasterDataContainer.GetInstance().MonsterMasterDictionary;

            foreach (var v in menuUIInfo.PlayerFriend.friendList)
            {
                if (menuUIInfo.FriendSortKind == PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL)
                {
                    // モンスターマスタに記載がない場合
                    if (!mmdict.ContainsKey(v.playerMonsterSnapshot.monsterId))
                    {
                        // A monster missing from the master is kept as one entry, and its skillId
                        // is not set.
                        displyFriendList.Add(v);
                        continue;
                    }
                    var monsterMaster = mmdict[v.playerMonsterSnapshot.monsterId];
                    var passiveSkillPacketList = monsterMaster.passiveSkillPacketList;

                    // パッシブスキルなしの場合
                    if (passiveSkillPacketList.Count <= 0)
                    {
                        // This -1 is written onto the shared packet itself, and SetSkillView turns
                        // it into the localized no-skill label.
                        v.skillId = -1;
                        displyFriendList.Add(v);
                        continue;
                    }

                    // 通常のパッシブスキルがある場合
                    foreach (var p in passiveSkillPacketList)
                    {
                        // Each passive skill gets its own copy so the entries can carry different
                        // skillId values without touching the shared packet.
                        var packet = v.ClonePacket();
                        packet.skillId = p.passiveSkillId;
                        displyFriendList.Add(packet);
                    }
                }
                else
                {
                    displyFriendList.Add(v);
                }
            }
            Debug.Log("friend count : " + displyFriendList.Count.ToString());
            return displyFriendList;
        }

        /// <summary>
        /// スキル表示したビューを設定する
        /// </summary>
        /// <param name="friendList"></param>
        private void SetSkillView(List<PlayerSnapshotPacket> friendList)
        {
            var masterData = MasterDataContainer.GetInstance();
            // モンスターマスタを取得
            var monsterMasterDict = masterData.MonsterMasterDictionary;
            // スキルマスタを取得
            var passiveSkillMasterDict = masterData.PassiveSkillDictionary;
            // リーダースキルを取得
            var leaderSkillMasterDict = masterData.LeaderSkillDictionary;
            // アクションスキルを取得
            var actionSkillMasterDict = masterData.ActionSkillDictionary;

            // The -9999 start value differs from every skill id, including -1, so the first shown
            // entry always gets a header bar.
            var tempSkillId = -9999;
            var menuUIInfo = MenuUIInfo.getInstance();
            var monsterSortKind = menuUIInfo.FriendSortKind;
            PlayerPrefsUtil playerPrefs = new PlayerPrefsUtil();
            // Ids saved by OnUpdateFriendIdList; a friend not yet in this list gets the new mark.
            var friendIdList = playerPrefs.FriendIdList;

            friendCount = 0;
            foreach (var v in friendList)
            {
                var playerMonsterSnapshot = v.playerMonsterSnapshot;
                // Skipped entries get neither a button nor a header and are not counted in
                // friendCount.
                if (playerMonsterSnapshot == null)
                {
                    continue;
                }

                if (!monsterMasterDict.ContainsKey(playerMonsterSnapshot.monsterId))
                {
                    continue;
                }
                var monsterMasterPacket = monsterMasterDict[v.playerMonsterSnapshot.monsterId];

                // スキルIDとスキル名を取得
                var skillId = -1;
                // If the skill id is missing from the matching master dictionary, the header keeps
                // "-".
                var skillName = "-";
                switch (monsterSortKind)
                {
                    case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL:
                        skillId = v.skillId;
                        // -1 is the value CreateFriendList gives friends whose monster has no
                        // passive skill.
                        if (skillId == -1)
                        {
                            skillName = ExLocalization.Get("Menu_Common_NonProperty");
                        }
                        else if (passiveSkillMasterDict.ContainsKey(skillId))
                        {
                            skillName = passiveSkillMasterDict[skillId].passiveSkillName;
                        }
                        break;
                    case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.LEADER_SKILL:
                        skillId = monsterMasterPacket.leaderSkillId;
                        if (leaderSkillMasterDict.ContainsKey(skillId))
                        {
                            skillName = leaderSkillMasterDict[skillId].leaderSkillName;
                        }
                        break;
                    case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.ACTION_SKILL:
                        skillId = monsterMasterPacket.actionSkillId;
                        if (actionSkillMasterDict.ContainsKey(skillId))
                        {
                            skillName = actionSkillMasterDict[skillId].actionSkillName;
                        }
                        break;
                    default:
                        break;
                }

                // スキル名バーを追加
                if (tempSkillId != skillId)
                {
                    // A header is added whenever the skill id differs from the previous entry, so
                    // it groups only neighbouring entries; for example, ids 3, 3, 5, 3 produce
                    // headers 3, 5, 3.
                    GameObject skillBarObj = Instantiate(skillNameBarObj) as GameObject;
                    skillBarObj.transform.parent = friendBtnParent.transform;
                    skillBarObj.transform.localScale = Vector3.one;
                    skillBarObj.transform.localPosition = Vector3.zero;

                    // ラベルの見出しの文字列がスキル名
                    var skillNameBar = skillBarObj.GetComponent<SkillNameBar>();
                    var label = skillNameBar.SkillNameLabel;
                    label.text = skillName;
                    // Remembering the id makes the following entries with the same skill share
                    // this header.
                    tempSkillId = skillId;
                }
                
                // フレンドボタンを追加
                var userInfoSummary = Instantiate(userInfoSummaryPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                // Headers and buttons become children of friendBtnParent in the order they are
                // created, and the UITable lays them out below.
                userInfoSummary.transform.parent = friendBtnParent.transform;
                userInfoSummary.transform.localScale = Vector3.one;
                userInfoSummary.transform.localPosition = Vector3.zero;
                var newMark = false;
                //初めて閲覧するユーザーの場合
                if (!friendIdList.Contains(v.playerId))
                {
                    newMark = true;
                }
                var summary = userInfoSummary.GetComponent<UserInfoSummary>();
                summary.Initialize(v, newMark);
                summary.NotifyObj = gameObject;
                // Counted only after the button is fully set up, so friendCount matches the
                // buttons created.
                friendCount++;
            }

            // ボタンの整理
            var table = friendBtnParent.GetComponent<UITable>();
            table.repositionNow = true;
            table.Reposition();

            // スクロールバーの位置を修正
            var menuUI = MenuUIInfo.getInstance();
            // Restores the value saved in MenuUIInfo.ScrollBarValue, which OnShowFriendDetail
            // stores and which the back button and a confirmed sort reset to 0.
            uiScrollBar.value = menuUI.ScrollBarValue;
        }

        /// <summary>
        /// スキル表示以外のビューを設定する
        /// </summary>
        /// <param name="friendList"></param>
        private void SetNormalView(List<PlayerSnapshotPacket> friendList)
        {
            // Unlike SetSkillView, no entry is skipped here, so friendCount ends equal to
            // friendList.Count.
            PlayerPrefsUtil playerPrefs = new PlayerPrefsUtil();
            var friendIdList = playerPrefs.FriendIdList;

            friendCount = 0;
            
            foreach (var v in friendList)
            {
                // フレンドボタンを追加
                var userInfoSummary = (GameObject)Instantiate(userInfoSummaryPrefab, Vector3.zero, Quaternion.identity);
                userInfoSummary.transform.parent = friendBtnParent.transform;
                userInfoSummary.transform.localScale = Vector3.one;
                userInfoSummary.transform.localPosition = Vector3.zero;
                var newMark = false;
                //初めて閲覧するユーザーの場合
                if (!friendIdList.Contains(v.playerId))
                {
                    newMark = true;
                }
                var summary = userInfoSummary.GetComponent<UserInfoSummary>();
                summary.Initialize(v, newMark);
                summary.NotifyObj = gameObject;
                friendCount++;
            }

            // ボタンの整理
            var table = friendBtnParent.GetComponent<UITable>();
            table.repositionNow = true;
            table.Reposition();

            // スクロールバーの位置を修正
            var menuUI = MenuUIInfo.getInstance();
            uiScrollBar.value = menuUI.ScrollBarValue;
        }

        /// <summary>
        /// 属性で選ばれたフレンドを前に、選ばれてないフレンドを後に再生成したフレンドリストを返却
        /// </summary>
        /// <param name="friendList"></param>
        /// <returns></returns>
        private List<PlayerSnapshotPacket> ResortFriendList(List<PlayerSnapshotPacket> friendList)
        {
            // Returns a new list and sets deactive on every entry; selected means the entry's
            // attributeTypeCode is in FriendAttributeTypeCodeList.
            var resortedFriendList = new List<PlayerSnapshotPacket>();
            var menuUIInfo = MenuUIInfo.getInstance();
            var monsterMasterDict = MasterDataContainer.GetInstance().MonsterMasterDictionary;

            if (menuUIInfo.FriendSortKind == PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL ||
                menuUIInfo.FriendSortKind == PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.ACTION_SKILL ||
                menuUIInfo.FriendSortKind == PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.LEADER_SKILL)
            {
                //スキル別モードでＵＩ表示
                Dictionary<int, List<PlayerSnapshotPacket>> selectDict = new Dictionary<int, List<PlayerSnapshotPacket>>();
                Dictionary<int, List<PlayerSnapshotPacket>> unselectDict = new Dictionary<int, List<PlayerSnapshotPacket>>();
                // スキルが存在しない場合をnullの代わりにキー-1として格納する
                selectDict.Add(-1, new List<PlayerSnapshotPacket>());
                // Key -1 is created up front in both dictionaries so the final AddRange calls on
                // [-1] always find a list, even when no entry lands there.
                unselectDict.Add(-1, new List<PlayerSnapshotPacket>());

                foreach (var v in friendList)
                {
                    // スキルIDを初期化
                    int skillId = -1;

                    // フレンドのモンスターIDから辞書にモンスターマスタ情報を格納
                    if (monsterMasterDict.ContainsKey(v.playerMonsterSnapshot.monsterId))
                    {
                        var monsterMasterPacket = monsterMasterDict[v.playerMonsterSnapshot.monsterId];

                        switch (menuUIInfo.FriendSortKind)
                        {
                            case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL:
                                // For passive skills the id comes from the entry itself, set by
                                // CreateFriendList; the other skill kinds read it from the monster
                                // master.
                                skillId = v.skillId;
                                break;
                            case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.ACTION_SKILL:
                                skillId = monsterMasterPacket.actionSkillId;
                                break;
                            case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.LEADER_SKILL:
                                skillId = monsterMasterPacket.leaderSkillId;
                                break;
                            default:
                                break;
                        }

                        // 属性条件を満たしているか
                        if (menuUIInfo.FriendAttributeTypeCodeList.Contains(v.attributeTypeCode))
                        {
                            // A matching entry is active and is grouped under its skill id.
                            v.deactive = false;

                            // スキルIDごとに登録する
                            if (!selectDict.ContainsKey(skillId))
                            {
                                selectDict.Add(skillId, new List<PlayerSnapshotPacket>());
                            }
                            selectDict[skillId].Add(v);
                        }
                        else
                        {
                            v.deactive = true;

                            if (!unselectDict.ContainsKey(skillId))
                            {
                                unselectDict.Add(skillId, new List<PlayerSnapshotPacket>());
                            }
                            unselectDict[skillId].Add(v);
                        }
                    }
                    // モンスターマスタにないならばキー-1で登録する
                    else
                    {
                        // A monster missing from the master is always inactive and goes under -1,
                        // whatever its attribute.
                        v.deactive = true;
                        if (!unselectDict.ContainsKey(skillId))
                        {
                            unselectDict.Add(skillId, new List<PlayerSnapshotPacket>());
                        }
                        unselectDict[skillId].Add(v);
                    }
                }

                // Groups are emitted only for skill ids found as keys of the master dictionary, in
                // its enumeration order, with selected before unselected for each id; for example,
                // skill 10 with fire A and water B and skill 20 with fire C gives A, B, C when
                // fire is selected.
                switch (menuUIInfo.FriendSortKind)
                {
                    case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL:
                        var passiveSkillMasterDict = MasterDataContainer.GetInstance().PassiveSkillDictionary;

                        foreach (var v in passiveSkillMasterDict)
                        {
                            // スキルIDに応じて条件を満たしているフレンドをソート毎に分けて格納
                            if (selectDict.ContainsKey(v.Key))
                            {
                                resortedFriendList.AddRange(selectDict[v.Key]);
                            }
                            // スキルIDに応じて条件を満たしていないフレンドをソート毎に分けて格納
                            if (unselectDict.ContainsKey(v.Key))
                            {
                                resortedFriendList.AddRange(unselectDict[v.Key]);
                            }                
                        }
                        break;
                    case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.ACTION_SKILL:
                        var actionSkillMasterDict = MasterDataContainer.GetInstance().ActionSkillDictionary;
                        foreach (var v in actionSkillMasterDict)
                        {
                            if (selectDict.ContainsKey(v.Key))
                            {
                                resortedFriendList.AddRange(selectDict[v.Key]);
                            }
                            if (unselectDict.ContainsKey(v.Key))
                            {
                                resortedFriendList.AddRange(unselectDict[v.Key]);
                            }                        }
                        break;
                    case PlayerSnapshotPacketComparer.MONSTER_SORT_KIND.LEADER_SKILL:
                        var leaderSkillMasterDict = MasterDataContainer.GetInstance().LeaderSkillDictionary;
                        foreach (var v in leaderSkillMasterDict)
                        {
                            if (selectDict.ContainsKey(v.Key))
                            {
                                resortedFriendList.AddRange(selectDict[v.Key]);
                            }
                            if (unselectDict.ContainsKey(v.Key))
                            {
                                resortedFriendList.AddRange(unselectDict[v.Key]);
                            }
                        }
                        break;
                    default:
                        break;
                }

                //マスタにないフレンドはソートされないのでリストの最後に格納
                resortedFriendList.AddRange(selectDict[-1]);
                resortedFriendList.AddRange(unselectDict[-1]);

                return resortedFriendList;
            }
            //デフォルトモードでＵＩ表示
            else
            {
                // In the default mode the order is a stable split: with fire selected, a sorted
                // W1, F1, W2, F2 becomes F1, F2, W1, W2.
                List<PlayerSnapshotPacket> selectedFriendList = new List<PlayerSnapshotPacket>();
                List<PlayerSnapshotPacket> unSelectedFriendList = new List<PlayerSnapshotPacket>();

                foreach (var v in friendList)
                {
                    if (menuUIInfo.FriendAttributeTypeCodeList.Contains(v.attributeTypeCode))
                    {
                        v.deactive = false;
                        selectedFriendList.Add(v);
                    }
                    else
                    {
                        v.deactive = true;
                        unSelectedFriendList.Add(v);
                    }
                }

                resortedFriendList.AddRange(selectedFriendList);
                resortedFriendList.AddRange(unSelectedFriendList);

                return resortedFriendList;
            }
        }

        /// <summary>
        /// トップに戻る処理
        /// </summary>
        private void OnGoFriendTop()
		{
			// シーン遷移
			SetMainRootFsmString("NextSceneName", "FriendTop");
			// Used by the back button and by OK on the no-friend dialog.
			SetMainRootFsmEvent("DO_SCENE_SWITCH");
		}
	}
}
