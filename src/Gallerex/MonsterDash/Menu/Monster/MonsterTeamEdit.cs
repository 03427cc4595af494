/*
 * Drives the team formation screen. Awake creates one paged item per team in the player's team
 * list, copies each team's id and member list, and shows the name of the saved current team.
 * OnInitialize jumps to that team's page and fills every team's four slot components with their
 * member ids. Update keeps the page arrows, the saved current team and the name label in step with
 * the paged view, and polls any running team-name request. The tap handlers share the MenuUIInfo
 * tap flag: each accepted tap clears it, and the dialog handling, fade-in or popup callback sets
 * it again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Monster.Data;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.NguiEx;
using Assets.Script.ApiClient;

namespace Gallerex.MonsterDash.Menu.Monster
{
	/// <summary>
	/// チーム編成を画面制御するための Component です。
	/// </summary>
	class MonsterTeamEditManager : BaseUIManager
	{
		// イベント　
		private const string DO_TOUCH_TEAM_EDIT_SLOT = "DO_TOUCH_TEAM_EDIT_SLOT";
		// イベント　
		private const string DO_ACCEPTING = "ACCEPTING";
		// イベント　
		private const string DO_TOUCH_TEAM_NAME_CHANGE = "DO_TOUCH_TEAM_NAME_CHANGE";

		/// <summary>
		/// チーム名変更を入力できる最大文字数
		/// </summary>
		private const int MAX_INPUT_TEAM_NAME_LENGTH = 12;

		/// <summary>
		/// チーム名変更ダイアログONかのフラグのイベント
		/// </summary>
		private const string UIFSM_CHANGE_NAME_DIALOG_STATE = "ShowChangeNameDialog";

		// ページレフトアイコン
		[SerializeField] private UISprite pageLeft;
		// ページライトアイコン
		[SerializeField] private UISprite pageRight;
		// チーム名表示テキスト
		[SerializeField] private UILabel teamNameLabel;

		/// <summary>
		/// One page per team. CurrentPage is used both as the index into teamList and as the saved
		/// current team id, so page order has to match teamList order.
		/// </summary>
		public UIPagedView			pagedView;
		// 5つあるチームのprefab
		public GameObject			item;
		// チームのprefabの親
		public Transform			itemParent;

		// チームメンバーリスト
		private List<TeamPacket> teamList;
		// チームslotへのアクセス用
		private Monsters[] monstersArray;
		// チーム編成シーン繊維時の指定するチームです
		private List<TeamEditPacket> teamEditPacketList;
		// チームdata
		private PlayerPrefsUtil playerPrefsUtil;
		// チーム名変更用api
		private TeamNameEditApiClient teamNameEditApiClient;
		// チーム名変更中にtrueで変更処理中にはチーム名変更しないためにするためのもの
		private bool isTeamNameEditApiClient = false;
		//入力ダイアログクラス
		private CommonInputDialog inputDialog;

		// 各パックインスタンス
		private MenuUIInfo menuUIInfo;
		private MonsterDataCache monsterDataCache;

		// モンスターの詳細情報を表示する際のMuIdを格納する
		private long monsterDetailMuId = -1;		
		// 現在表示中のページ番号
		private int nowPage = -1;

		/// <summary>
		/// Awake() 
		/// </ summary>
		private void Awake()
		{
			// ダイアログシングルトンの初期設定
			commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
			// Dialog callbacks are sent to this screen's GameObject.
			commonDialogUIManager.NotifyObj = gameObject;

			// 各パックインスタンス
			menuUIInfo = MenuUIInfo.getInstance();
			playerPrefsUtil = new PlayerPrefsUtil();
			// The order of this list sets the page order and the order of monstersArray.
			// CreateTeamInfo and the name-change result also index by monsterTeamId, so team ids
			// are expected to run from 0 to Count-1 in list order.
			teamList = PlayerObject.getInstance().TeamList;
			monsterDataCache = MonsterDataCache.getInstance();

			// チームスロットアクセスリスト作製
			monstersArray = new Monsters[teamList.Count];
			for (int i = 0; i < teamList.Count; i++)
			{
				// One prefab instance per team, parented under itemParent with unit scale. For
				// example, with three teams three instances are created, and monstersArray[0..2]
				// hold their Monsters components in teamList order.
				GameObject child = Instantiate(item, Vector3.zero, Quaternion.identity) as GameObject;
				child.transform.parent = itemParent;
				child.transform.localScale = Vector3.one;
				Monsters monsters = child.GetComponentInChildren<Monsters>();
				monstersArray[i] = monsters;
			}

			// スクロールページ指定
			pagedView.totalPages = teamList.Count;

			// チーム情報
			teamEditPacketList = new List<TeamEditPacket>();
			// Builds a parallel edit list holding each team's id and member list; CreateTeamInfo
			// reads it later to fill the slots.
			foreach (TeamPacket teamPacket in teamList)
			{
				int teamId = teamPacket.monsterTeamId;
				List<long> muIdList = teamPacket.playerMonsterMuidList;

				TeamEditPacket teamEditPacket = new TeamEditPacket
				{
					monsterTeamId = teamId,
					playerMonsterMuidList = muIdList
				};
				teamEditPacketList.Add(teamEditPacket);
			}

			// チーム名取得
			teamNameLabel.text = teamList[playerPrefsUtil.NowTeamId].monsterTeamName;

			// ステータス非表示
			isShowInformationPanel = false;
			// ページ送り表示初期化
			pageLeft.enabled = false;
			// The arrows stay hidden until Update runs with isShowInformationPanel true. Setting
			// isInitializeComplete after this lets Update start the move-in.
			pageRight.enabled = false;
			// 初期化完了
			isInitializeComplete = true;
		}

		/// <summary>
		/// OnUpdate() 
		/// </ summary>
		private void Update()
		{
			CheckAndroidKeyTap();

			// 画面移動開始フラグの監視
			if (isMoveInEnabled && isInitializeComplete)
			{
				// The flag is cleared first, so the move-in and DO_NEXT events are sent only once
				// per move-in request.
				isMoveInEnabled = false;

				SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
				SetUIManagerFsmEvent("DO_NEXT");
			}
			else
			{
				// ステータスが表示されている
				if (isShowInformationPanel)
				{
					// 画面移動に伴うページ送りIcon表示設定
					if (pagedView.totalPages == 1)
					{
						// Arrow example with 5 pages: page 0 shows only the right arrow, page 4
						// only the left, and pages 1 to 3 show both. A single page shows neither.
						pageLeft.enabled = false;
						pageRight.enabled = false;
					}
					else if (pagedView.CurrentPage == 0)
					{
						pageLeft.enabled = false;
						pageRight.enabled = true;
					}
					else if (pagedView.CurrentPage + 1 == pagedView.totalPages)
					{
						pageLeft.enabled = true;
						pageRight.enabled = false;
					}
					else
					{
						pageLeft.enabled = true;
						pageRight.enabled = true;
					}

					// プレイヤーデータの更新
					int beforePage = playerPrefsUtil.NowTeamId;
					// The saved current team is written only when the page actually changed.
					// Because nowPage starts at -1, the name label below is refreshed on the first
					// frame the panel is shown.
					if (beforePage != pagedView.CurrentPage)
					{
						playerPrefsUtil.NowTeamId = pagedView.CurrentPage;
					}

					// ページ移動したらチーム名を更新
					if (pagedView.CurrentPage != nowPage){
						// 現在のページ番号設定
						nowPage = pagedView.CurrentPage;
						// チーム名取得
						teamNameLabel.text = teamList[nowPage].monsterTeamName;;
					}
				}

				// チーム名編集中
				if (isTeamNameEditApiClient)
				{
					// チーム名編集完了
					if (teamNameEditApiClient.CheckUpdateComplete()){
						// フラグを戻す
						isTeamNameEditApiClient = false;
						// チーム名変更errorの時
						if (teamNameEditApiClient.CheckError())
						{
							// Polling has already stopped because the flag was cleared. The error
							// packet and kind are stored before DO_ERROR is sent, and the return
							// skips both the maintenance check and the result.
							errPacket = teamNameEditApiClient.ErrorPacket;
							errKind = ERROR_KIND.API;
							Debug.LogError("PlayerNameChangeApiClient error");
							Debug.Log(Newtonsoft.Json.JsonConvert.SerializeObject(errPacket));
							SetUIManagerFsmEvent("DO_ERROR");
							return;
						}
						// メンテナンスの時
						if (teamNameEditApiClient.CheckMaintenance())
						{
							// This is checked only when there was no error. A maintenance result
							// also returns without touching teamList.
							maintenancePacket = teamNameEditApiClient.MaintenancePacket;
							errKind = ERROR_KIND.MAINTENANCE;
							Debug.LogError("PlayerNameChangeApiClient maintenance");
							Debug.Log(Newtonsoft.Json.JsonConvert.SerializeObject(maintenancePacket));
							SetUIManagerFsmEvent("DO_ERROR");
							return;
						}
				
						// On success, the returned team replaces the list entry at its own
						// monsterTeamId, and the whole list is written back to the player object.
						TeamPacket team = teamNameEditApiClient.GetResult();

						// 編集したチーム情報を再代入
						teamList[team.monsterTeamId] = team;
					    PlayerObject.getInstance().TeamList = teamList;

						// DO_NEXT is sent only after the updated team is stored in the player
						// object.
						SetUIManagerFsmEvent("DO_NEXT");
					}
				}
			}
		}

		/// <summary>
		/// Wraps a single NGUI EventDelegate that calls _methodName on _target and sets its first
		/// parameter to _info. Reading parameters[0] assumes the named method takes at least one
		/// argument.
		/// </summary>
		private List<EventDelegate> CreateDelegate(MonoBehaviour _target, string _methodName, MonsterTeamEditInfo _info)
		{
			List<EventDelegate> eventDelegateList = new List<EventDelegate>();
			EventDelegate eventDelegate = new EventDelegate
			{
				target = _target,				// NotifyするBehaviour
				methodName = _methodName		// 実行メソッド。引数の指定がなければパラメータは送信しない
			};
			eventDelegateList.Add(eventDelegate);
			EventDelegate.Parameter parameter = eventDelegate.parameters[0];
			parameter.obj = _info;

			return eventDelegateList;
		}

		/// <summary>
		/// OnMoveInFinished() 
		/// 移動するシーン \のTweenFinished()の後に呼ばれる
		/// </ summary>
		public override void OnMoveInFinished()
		{
			// Once the move-in has finished, the menu buttons and the date-change check are turned
			// back on.
			base.OnMoveInFinished();

			// ボタンタップ有効化
			MenuUIManager.Instance.IsMenuButtonTapEnabled = true;
			menuUIInfo.IsDateChangeCheckEnabled = true;
		}


		#region event
		/// <summary>
		/// OnInitialize() 
		/// </ summary>
		private void OnInitialize()
		{
			// 画面情報を設定する
			menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_MONSTER_TEAM_EDIT;

			// チーム編成シーン画面表示時にキャッシュ値をリセットしたい項目はこちらに追加する
			// クエストメインから遷移した時にチームを選択されている場合は、そのチームを表示させる
			int nowTeamId = playerPrefsUtil.NowTeamId;
			// Opens on the saved current team, for example the page stored by OnClickTeamEditSlot
			// before leaving for the monster box.
			pagedView.gotoPage(nowTeamId);

			// クエストから遷移してステータスを表示させてからステータスのフラグをONにする
			if (nowTeamId == 0){
				// The panel flag turns on arrows and page tracking in Update; this line sets it
				// only when the saved team is 0.
				isShowInformationPanel = true;
			}

			// ボックス移動フラグ
			MonsterDataCache.getInstance().MonsterBoxStatus = MenuConstants.MONSTER_BOX_STATUS.TEAM_EDIT;

			// チーム情報作る
			CreateTeamInfo();
		}

		/// <summary>
		/// OnSelectTeam() 
		/// </ summary>
		private void OnSelectTeam()
		{
			// 画面情報を設定する
			menuUIInfo.IsButtonTapEnabled = false;

			// ポップアップ画像がある場合表示
			if (commonDialogUIManager.StartPopupImageDialog(menuUIInfo.NowScene, EnableTapButton))
			{
				// ボタン操作可能にする
				EnableTapButton ();
			}
		}

		/// <summary>
		/// OnShowChangeNameDialog() 
		/// チーム名変更ダイアログが呼ばれたら
		/// </ summary>
		private void OnShowChangeNameDialog()
		{
			// Prefills the input dialog with the current page's team name and caps input at
			// MAX_INPUT_TEAM_NAME_LENGTH characters.
			inputDialog = commonDialogUIManager.InputDialog;
			inputDialog.initInputDialog(ExLocalization.Get("Menu_Monster_TeamEdit_Change_Name_Title"),
				ExLocalization.Get("Menu_Monster_TeamEdit_Change_Name_Detail"),
				ExLocalization.Get("Menu_Monster_TeamEdit_Change_Name_Notice"),
				teamList[nowPage].monsterTeamName,
				null, null, MAX_INPUT_TEAM_NAME_LENGTH);
			
			// ダイアログ表示 [v1.6 モーダル化]
			commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INPUT, 2.0f, false);
			// スクロールビュー OFF
			pagedView.enabled = false;
			// Paging and dragging stay off while the dialog is up, so nowPage cannot change before
			// OnRequstNameChange reads it. The cancel path in OnTapDialogProc turns them back on.
			pagedView.draggablePanel.enabled = false;
		}

		/// <summary>
		/// OnRequstNameChange() 
		/// チーム名変更ボタンが押されたら
		/// </ summary>
		private void OnRequstNameChange()
		{
			// APIクライアント
			teamNameEditApiClient = new TeamNameEditApiClient();
			// A new client is created for each request, and Update polls it while
			// isTeamNameEditApiClient is true.
			TeamNameEditPacket teamNameEditPacket = new TeamNameEditPacket();
			// The team id sent is the page index that was showing when the dialog opened.
			teamNameEditPacket.monterTeamId = nowPage;
			teamNameEditPacket.monsterTeamName = inputDialog.GetInputText();

			//名前を引数にリクエスト
			teamNameEditApiClient.Request(teamNameEditPacket);
			// Setting the flag after Request makes Update start polling this client.
			isTeamNameEditApiClient = true;
		}

		/// <summary>
		/// OnReloadScene() 
		/// 同じシーンを再読み込みする
		/// </ summary>
		private void OnReloadScene(){

			// 画面遷移　同じシーンに飛んで再読み込みしてもらう
			SetMainRootFsmString("NextSceneName", "MonsterTeamEdit");
			// Switching to this same scene name rebuilds the screen, so Awake reads the team list
			// written back after a successful rename.
			SetMainRootFsmEvent("DO_SCENE_SWITCH");
		}

		/// <summary>
		/// OnShowMonsterDetail() 
		/// MonsterDetailUIを表示する
		/// </ summary>
		private void OnShowMonsterDetail()
		{
			// 画面情報を設定する
			CommonUIManager commonUIManager = Singleton<CommonUIManager>.Instance;
			// Detail UI notifications come back to this object. monsterDetailMuId holds the id
			// stored by OnHoldMonster.
			MonsterDetailUI monsterDetailUI = commonUIManager.MonsterDetailUI;
			monsterDetailUI.NotifyObj = gameObject;

			// モンスタ詳細情報を表示する
			monsterDetailUI.InitializeFromMuId(monsterDetailMuId);

			// モンスター詳細を表示
			commonUIManager.ShowMonsterDetailUI();
		}

		/// <summary>
		/// ユーザが触ったボタンごとに処理を呼びだす
		/// </summary>
		/// <param name="btnName">名前</param>
		public override void OnTapProc(ButtonName btnName)
		{
			string name = btnName.getButtonName();
			// Taps are ignored while another tap's transition or dialog is in progress. Each
			// handled case clears the flag before acting, which blocks double taps.
			if (menuUIInfo.IsButtonTapEnabled == false)
			{
				return;
			}

			switch (name)
			{
				// タグメニューを閉じる
				case "BackSceneBtn":
					// Always returns to the MonsterTop scene by name.
					menuUIInfo.IsButtonTapEnabled = false;
					Singleton<SoundManager>.Instance.PlaySe("se01", false, 1f);
					NextSceneName nextScene = new NextSceneName();
					nextScene.nextScene = menuUIInfo.BeforeScene;
					//モンスターTOPファイルに戻る
					SetMainRootFsmString("NextSceneName", "MonsterTop");
					SetMainRootFsmEvent("DO_SCENE_SWITCH");

					break;
				// チーム名編集ボタン
				case "TeamEditNameChange":
					// Taps stay off until OnTapDialogProc re-enables them after the dialog's OK,
					// cancel or back key.
					menuUIInfo.IsButtonTapEnabled = false;
					Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
					SetUIManagerFsmEvent(DO_TOUCH_TEAM_NAME_CHANGE);

					break;
				// Other button names are ignored and never reach the base class.
				default:
					break;
			}
		}

		public void OnClickTeamEditSlot(MonsterTeamEditInfo info)
		{
			// 画面情報を設定する
			if (menuUIInfo.IsButtonTapEnabled == false)
			{
				return;
			}
			// Guarded like OnTapProc. The flag stays off because this tap leaves the scene.
			menuUIInfo.IsButtonTapEnabled = false;
			// se00
			Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
			menuUIInfo.SelectTeamId = info.teamId;

			// スロット情報
			MonsterTeamEditData monsterTeamEditData = new MonsterTeamEditData
			{
				TeamId = info.teamId,
				SlotId = info.slotId,
				MuId = info.muId
			};
			// The chosen team, slot and monster id are left in MonsterDataCache for the monster
			// box scene to read.
			this.monsterDataCache.MonsterTeamEditSelectedData = monsterTeamEditData;

			this.monsterDataCache.MonsterBoxStatus = MenuConstants.MONSTER_BOX_STATUS.TEAM_EDIT;
			// Saving the page lets OnInitialize reopen the same team when this screen is shown
			// again.
			playerPrefsUtil.NowTeamId = pagedView.CurrentPage;	// ページ番号代入
			//モンスターボックスファイルに戻る
			SetMainRootFsmString("NextSceneName", "MonsterBox");
			SetMainRootFsmEvent(DO_TOUCH_TEAM_EDIT_SLOT);
		}

		/// <summary>
		/// チーム編集(コリジョン)が押された時の処理
		/// </summary>
		public void OnClickCollectTeamEdit()
		{
			// 画面情報を設定する
			if (menuUIInfo.IsButtonTapEnabled == false)
			{
				return;
			}
			menuUIInfo.IsButtonTapEnabled = false;
			//se00
			Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
			// The page is saved first because SelectTeamId is read back from the saved value.
			playerPrefsUtil.NowTeamId = pagedView.CurrentPage;	// ページ番号代入

			menuUIInfo.SelectTeamId = playerPrefsUtil.NowTeamId;	// 選択したチーム id

			// スロット情報
			MonsterTeamEditData monsterTeamEditData = new MonsterTeamEditData
			{
				TeamId = menuUIInfo.SelectTeamId,
				SlotId = -1,
				MuId = -1
			};
			// SlotId and MuId of -1 mark that no single slot was tapped, unlike
			// OnClickTeamEditSlot.
			this.monsterDataCache.MonsterTeamEditSelectedData = monsterTeamEditData;

			this.monsterDataCache.MonsterBoxStatus = MenuConstants.MONSTER_BOX_STATUS.COLLECT_TEAM_EDIT;
			// 630対応:モンスターボックス遷移時に編成スロットを埋める処理遂行済みの真偽値を初期化
			this.monsterDataCache.IsMonsterCollectTeamEditContinue = false;
			SetMainRootFsmString("NextSceneName", "MonsterBox");
			SetMainRootFsmEvent(DO_TOUCH_TEAM_EDIT_SLOT);
		}

		/// <summary>
		/// モンスターを長押ししたときの処理
		/// </summary>
		/// <param name="muId"></param>
		public void OnHoldMonster(long muId)
		{
			// 監査対策: [ポップアップ表示中は長押しや編集ボタンも含めて操作不可とする]
			//【背景】複数モンスターを短時間で連続タップをすると、クエストチームメンバをタップしていないのに、タップしたかのように誤動作をする。
			//【修正点】ポップアップ中はすべてのタップイベントを無効にする。

			// 未選択スロットの場合は何もしない
			if (muId != -1)
			{
				// ステータスボタンが無効の時は何もしない
				if (menuUIInfo.IsButtonTapEnabled == false)
				{
					// A hold is dropped here while taps are disabled, before monsterDetailMuId is
					// overwritten. A hold on an empty slot (-1) never gets this far.
					return;
				}
				// モンスターの詳細情報を表示する際のMuIdを格納する
				this.monsterDetailMuId = muId;
				// 押したボタンを無効にする。
				menuUIInfo.IsButtonTapEnabled = false;
				// se00
				Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
				// UIを消す
				SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
			}
		}
		#endregion

		public override void OnTapDialogProc(ButtonName btnName)
		{
			string name = btnName.getButtonName();
			UnityEngine.Debug.Log("MonsterTeamEdit.OnTapDialogProc() : btnName [" + name + "]");
	
			// Dialog buttons are ignored when no dialog is open, and in that case taps are not
			// re-enabled either.
			if (commonDialogUIManager.IsDialogOpen == false)
			{
				return;
			}
	
			switch (name)
			{
				// OK
			    case "OKBtn":
					Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
					// ダイアログを閉じる
					commonDialogUIManager.OnCloseDialog();
					// 名前変更完了ステートだったらやりたいこと(終了処理)す
					if (uiManagerFsm.Fsm.ActiveStateName.Equals (UIFSM_CHANGE_NAME_DIALOG_STATE)) {
						Debug.Log("UIFSM_CHANGE_NAME_DIALOG_STATE TAP");
						// On OK, paging stays disabled; only the cancel path below re-enables it.
						SetUIManagerFsmEvent("DO_NEXT");
					}

					break;
			    // キャンセル
			    case "CancelBtn":
				// [AndroidBack対応] キャンセルのみ
				case "BackKeyBtn":
					// Cancel and the Android back key share this path.
					Singleton<SoundManager>.Instance.PlaySe("se01", false, 1f);
					// ダイアログを閉じる
					commonDialogUIManager.OnCloseDialog();
					// 名前変更完了ステートだったらやりたいこと(終了処理)す
					if (uiManagerFsm.Fsm.ActiveStateName.Equals (UIFSM_CHANGE_NAME_DIALOG_STATE)) {
						// スクロールビュー ON
						// [v1.5.2バグ修正] "20140616ドラッグ可能判定修正"
						pagedView.enabled = true;
						// Restores the paging and dragging that OnShowChangeNameDialog turned off,
						// before leaving the name-change state.
						pagedView.draggablePanel.enabled = true;
						SetUIManagerFsmEvent("DO_NEXT");
					}
						
					break;
			    // Any button name, known or not, falls through to re-enabling taps below, as long
			    // as a dialog was open.
			    default:
			        break;
			}
	
			//ボタンタップ有効にする
			menuUIInfo.IsButtonTapEnabled = true;
		}

		/// <summary>
		/// OnFinishedFadeOut()
		/// FSMシーン呼び出しの終わりに呼び出す
		/// FadeOutの終了時に呼ばれる
		/// </summary>
		public void OnFinishedFadeOut()
		{
			// フェードインを行う
			CommonUIManager commonUIManager = Singleton<CommonUIManager>.Instance;
			FadeUI fadeUI = commonUIManager.FadeUI;
			// The fade UI reports to this object during the fade-in; OnFinishedFadeIn clears that
			// registration again.
			fadeUI.NotifyObj = gameObject;
			fadeUI.FadeIn(MenuConstants.SCENE_FADE_TIME);
		}

		/// <summary>
		/// OnFinishedFadeIn()
		/// FadeInの終了時に呼ばれる
		/// </summary>
		public void OnFinishedFadeIn()
		{
			CommonUIManager commonUIManager = Singleton<CommonUIManager>.Instance;
			FadeUI fadeUI = commonUIManager.FadeUI;
			// Clears the registration made in OnFinishedFadeOut, then re-enables taps and moves
			// both the main UI and the header back in.
			fadeUI.NotifyObj = null;
	
			// 再度タップ有効にする
			menuUIInfo.IsButtonTapEnabled = true;
			SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
			headerFsm.Fsm.Event("DO_OBJECT_MOVE_IN");
		}

		#region Private function
		/// <summary>
		/// チーム情報を作る関数
		/// </summary>
		private void CreateTeamInfo()
		{
			// Each team's four slot components receive the team id, the slot index and the member
			// id. For example, team 2 with members [10, 11, -1, 12] gives slot 2 the values (2, 2,
			// -1). The member list must hold at least four ids, and monsterTeamId must be a valid
			// index into monstersArray.
			foreach (TeamEditPacket teamEdit in teamEditPacketList)
			{
				int monsterTeamId = teamEdit.monsterTeamId;
				List<long> selectedMuIdList = teamEdit.playerMonsterMuidList;

				Debug.Log("monstersArray.Length [" + monstersArray.Length + "], monsterTeamId [" + monsterTeamId + "]");
				// チームslotへのリスト番号アクセス
				Monsters cloneMonsters = monstersArray[monsterTeamId];
				// Runs from 0 to 3 inclusive, so exactly four slots per team.
				for (int i = 0; i <= 3; i++)
				{
					GameObject obj = cloneMonsters.GetMonster(i);
					// 該当箇所の MonsterTeamEditInfo を変更します。
					MonsterTeamEditInfo monsterTeamEditInfoComp = obj.GetComponent<MonsterTeamEditInfo>();
					monsterTeamEditInfoComp.set(monsterTeamId, i, selectedMuIdList[i]);
				}
			}
		}

		/// <summary>
		/// ボタン操作可能にする関数
		/// </summary>
		private void EnableTapButton ()
		{
			// ボタン操作可能にする
			menuUIInfo.IsButtonTapEnabled = true;
		}
		#endregion
	}
}
