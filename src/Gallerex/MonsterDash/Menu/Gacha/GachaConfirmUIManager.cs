/*
 * Runs the screen shown before a gacha draw. It checks the selected gacha's cost times the draw
 * count against the player's crystals, gacha points or medals, then shows either a confirm dialog
 * or a shortage dialog. After confirmation it sends the draw request, waits for the reply, writes
 * the result into the player and menu state, and fades into the run scene. The handlers in the
 * PlayMaker region move the UI state machine forward with SetUIManagerFsmEvent. Tap handlers
 * record dialogAnswer and close the dialog, and the close callbacks then route by the active FSM
 * state. Update polls the API client while isGachaApiConnect is set, and it loads the next scene
 * once the fade started by OnGachaResult has finished.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Serialize;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.ObjectStore;
using Assets.Script.ApiClient;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.Gacha
{
	/// <summary>
	/// ガチャ実行前確認シーン.シーン管理クラス
	/// </summary>
	/// <remarks>
	/// ガチャ実行前確認シーン.シーン管理クラス
	/// </remarks>
	public class GachaConfirmUIManager : BaseUIManager
	{
		// Dialogの答え
		private enum DIALOG_ANSWER
		{
			/// <summary>
			/// INVALID is the reset value set in CreateButtonInfo. OnClosedConfirmDialog has no
			/// case for it, so a dialog closed before any answer is recorded triggers nothing.
			/// </summary>
			INVALID = 0,		/**< 不正値  */
			RUN_GACHA = 1,		/**< ガチャを実行  */
			BACK,			/**< 戻る  */
			SHOP_BUY_BILLING_ITEM	/**< ショップでクリスタルを購入  */
		};

		// 選択したガチャ情報
		private GachaInfo selectedGachaInfo;

		// Dialogの答え
		private DIALOG_ANSWER dialogAnswer = DIALOG_ANSWER.INVALID;

		// 確認ダイアログ
		private GameObject dialog;
		// ガチャAPI呼び出しクラス
		private GachaApiClient gachaApiClient;

		// ガチャAPI呼び出しフラグ
		private bool isGachaApiConnect = false;

		private MenuUIManager menuUIManager;

		/// <summary>
		/// Set by OnGachaResult when the fade-out starts. Update reads it together with the fade
		/// state to decide when to load the run scene.
		/// </summary>
		private bool isFadeNextScene;

		
		/// <summary>
		/// 初期化.
		/// </summary>
		private void Awake()
		{
			// Loads the menu BGM entry and starts playing it as soon as the screen is created.
			Singleton<SoundManager>.Instance.LoadBgmData("bgm01", false, "bgm01");
			Singleton<SoundManager>.Instance.PlayBgm("bgm01");

			// Points the shared dialog manager's notifications at this screen's GameObject for as
			// long as this screen is active.
			commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
			commonDialogUIManager.NotifyObj = gameObject;

			// Must run in Awake, because it sets selectedGachaInfo and isInitializeComplete.
			// Update waits on isInitializeComplete before it requests the move-in.
			CreateButtonInfo();

			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			// Turns off the menu's date-change check while the player is on this screen.
			menuUIInfo.IsDateChangeCheckEnabled = false;
		}
		
		/// <summary>
		/// Use this for initialization.
		/// </summary>
		void Start ()
		{
		}
		
		/// <summary>
		/// Update is called once per frame.
		/// </summary>
		void Update ()
		{
			// While a request is in flight, Update only polls the client and skips taps, move-in
			// and fade handling. On completion it clears the flag, which ends AsyncGacha's loop,
			// and it closes the network dialog opened by OnGachaWait.
			if (isGachaApiConnect)
			{
				// ガチャAPI呼び出し処理
				if (gachaApiClient.CheckUpdateComplete())
				{
					isGachaApiConnect = false;
					commonDialogUIManager.OnCloseDialog();
				}
				return;
			}

			CheckAndroidKeyTap();
			
			// UI移動(登場)指示を受けたら
			if (isMoveInEnabled && isInitializeComplete)
			{
				isMoveInEnabled = false;
				SetMainRootFsmEvent(MenuConstants.FSM_EV_DO_OBJECT_MOVE_IN);
			}
			
			if (isMoveInFinished)
			{
				isMoveInFinished = false;
				SetUIManagerFsmEvent(MenuConstants.FSM_EV_DO_NEXT);
			}

			// Waits until the fade-out started in OnGachaResult is over. It then adds the run
			// scene on top and destroys this scene's root object.
			if (isFadeNextScene && !(Singleton<CommonUIManager>.Instance.FadeUI.IsFade()))
			{
				Application.LoadLevelAdditive(MenuConstants.SCENE_GACHA_RUN);
				Destroy(mainRoot);
			}
		}

		#region PlayMaker Event Handler

		/// <summary>
		/// 確認ダイアログのCloseボタン処理
		/// </summary>
		/// <remarks>
		/// 確認ダイアログのCloseボタン
		/// </remarks>
		public void OnClosedConfirmDialog()
		{
			// Answers are honoured only in the confirm-dialog or error state. A close arriving in
			// any other state is ignored.
			if (uiManagerFsm.Fsm.ActiveStateName.Equals(MenuConstants.FSM_STATE_CONFIIRM_DIALOG) ||
				uiManagerFsm.Fsm.ActiveStateName.Equals(MenuConstants.FSM_STATE_ERROR))
			{
				switch (dialogAnswer)
				{
				case DIALOG_ANSWER.RUN_GACHA:
					SetUIManagerFsmEvent(MenuConstants.FSM_EV_DO_NEXT);
					break;

				// Only reachable from the crystal-shortage dialog, where the right button sets
				// this answer.
				case DIALOG_ANSWER.SHOP_BUY_BILLING_ITEM:
					SetMainRootFsmString(MenuConstants.FSM_VAL_NEXTSCENENAME, MenuConstants.SCENE_SHOP_BUY_BILLING_ITEM);
					SetMainRootFsmEvent(MenuConstants.FSM_EV_DO_SCENE_SWITCH);
					break;

				case DIALOG_ANSWER.BACK:
					// 戻るボタンでGachaTopに戻るった際、選択ガチャを保持しておく
					MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
					// Writes the current gacha back into MenuUIInfo so that the top screen can
					// show it as still selected.
					menuUIInfo.SelectedGachaInfo = selectedGachaInfo;
					Debug.Log("menuUIInfo.SelectedGachaInfo [" + menuUIInfo.SelectedGachaInfo + "]");

					SetMainRootFsmString(MenuConstants.FSM_VAL_NEXTSCENENAME, MenuConstants.SCENE_GACHA_TOP);
					SetMainRootFsmEvent(MenuConstants.FSM_EV_DO_SCENE_SWITCH);
					break;
				}
			}
		}

		/// <summary>
		/// 通信中ダイアログのCloseボタン処理
		/// </summary>
		/// <remarks>
		/// 通信中ダイアログのCloseボタン
		/// </remarks>
		public void OnClosedNetworkDialog()
		{
			// Closing the network dialog advances the FSM only while it is waiting for the draw
			// reply.
			if (uiManagerFsm.Fsm.ActiveStateName.Equals(MenuConstants.FSM_STATE_GACHA_WAIT))
			{
				SetUIManagerFsmEvent(MenuConstants.FSM_EV_DO_NEXT);
			}
		}

		/// <summary>
		/// 通知ダイアログのCloseボタン処理
		/// </summary>
		/// <remarks>
		/// 通知ダイアログのCloseボタン
		/// </remarks>
		public void OnClosedInformationDialog()
		{
			// After a maintenance notice the game returns to the Title scene.
			if (uiManagerFsm.Fsm.ActiveStateName.Equals(MenuConstants.FSM_STATE_MAINTENANCE))
			{
				Application.LoadLevel("Title");
			}
			else if (uiManagerFsm.Fsm.ActiveStateName.Equals(MenuConstants.FSM_STATE_ERROR))
			{
				// The three shortage kinds send the player back to the gacha top screen. Any other
				// error kind just advances the FSM.
				if (errKind == ERROR_KIND.SHORTAGE_BILLING_ITEM ||
					errKind == ERROR_KIND.SHORTAGE_GACHA_POINT ||
					errKind == ERROR_KIND.SHORTAGE_MEDAL)
				{
					MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
					Debug.Log("menuUIInfo.SelectedGachaInfo [" + menuUIInfo.SelectedGachaInfo + "]");

					SetMainRootFsmString(MenuConstants.FSM_VAL_NEXTSCENENAME, MenuConstants.SCENE_GACHA_TOP);
					SetMainRootFsmEvent(MenuConstants.FSM_EV_DO_SCENE_SWITCH);
				}
				else
				{
					SetUIManagerFsmEvent(MenuConstants.FSM_EV_DO_NEXT);
				}
			}
		}

		/// <summary>
		/// エラーダイアログのCloseボタン処理
		/// </summary>
		/// <remarks>
		/// エラーダイアログのCloseボタン
		/// </remarks>
		public void OnClosedErrorDialog()
		{
			// Error-dialog closes are acted on only in the error state, and they always lead back
			// to the gacha top screen.
			if (uiManagerFsm.Fsm.ActiveStateName.Equals(MenuConstants.FSM_STATE_ERROR))
			{
				SetMainRootFsmString(MenuConstants.FSM_VAL_NEXTSCENENAME, MenuConstants.SCENE_GACHA_TOP);
				SetMainRootFsmEvent(MenuConstants.FSM_EV_DO_SCENE_SWITCH);
			}
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		private void OnInitialize()
		{
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_GACHA_CONFIRM;
			// Clears the polling flag so that Update does not poll a client left over from an
			// earlier request.
			isGachaApiConnect = false;
		}

		/// <summary>
		/// 確認ダイアログを出す
		/// </summary>
		private void OnConfirmDialog()
		{
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			PlayerObject playerObject = PlayerObject.getInstance();

			// Every per-draw cost below is multiplied by this count. For example, 10 draws at 200
			// points each need 2000 points; a player holding 1500 gets SHORTAGE_GACHA_POINT and no
			// confirm dialog.
			int gachaCount = menuUIInfo.GachaCount;
			// Reset to NONE so that OnTapDialogProc treats the right button as "run gacha" unless
			// a shortage is found below.
			errKind = ERROR_KIND.NONE;

			CrystalEntity crystalEntity = menuUIInfo.CrystalEntity;
			// Paid and free crystals are pooled for the cost check. For example, 30 paid plus 20
			// free gives 50 available.
			int haveCrystal = crystalEntity.chargeCrystal + crystalEntity.freeCrystal;
			int haveMedal = playerObject.PlayerStatus.medal;

			string strTitle = string.Empty;
			string strDetail = string.Empty;

			switch (selectedGachaInfo.GachaType)
			{
			case GachaTypeCode.NORMAL:
				// 無料ガチャ
				if (menuUIInfo.GachaKind == MenuUIInfo.GACHA_KIND.NORMAL_FREE)
				{
					strTitle = ExLocalization.Get("Menu_Gacha_TitleFree");
					strDetail = ExLocalization.Get("Menu_Gacha_DetailFree");
				}
				// 通常ガチャ(ポイント)
				else
				{
					int gachaPoint = playerObject.PlayerStatus.gachaPoint;
					// On a shortage the method returns before building any dialog. OnError then
					// shows the shortage message through the error event.
					if (gachaPoint < selectedGachaInfo.GachaPoint * gachaCount)
					{
						errKind = ERROR_KIND.SHORTAGE_GACHA_POINT;
						SetUIManagerFsmEvent(MenuConstants.FSM_EV_DO_ERROR);
						return;
					}

					strTitle = ExLocalization.Get("Menu_Gacha_TitleNormal");
					strDetail = ExLocalization.Get("Menu_Gacha_DetailPoint");
					strDetail = ReplaceTagText.ReplaceText(strDetail, "[GachaPointNum]", string.Format("{0}", gachaCount * selectedGachaInfo.GachaPoint));
					strDetail = ReplaceTagText.ReplaceText(strDetail, "[GachaCount]", string.Format("{0}", gachaCount));
					strDetail = ReplaceTagText.ReplaceText(strDetail, "[NowGachaPoint]", string.Format("{0}", gachaPoint));
				}
				break;

			case GachaTypeCode.PREMIER:
				// 通常ガチャ(クリスタル)
				if (haveCrystal < selectedGachaInfo.Crystal * gachaCount)
				{
					errKind = ERROR_KIND.SHORTAGE_BILLING_ITEM;
					SetUIManagerFsmEvent(MenuConstants.FSM_EV_DO_ERROR);
					return;
				}

				strTitle = ExLocalization.Get("Menu_Gacha_TitlePremium");
				strDetail = ExLocalization.Get("Menu_Gacha_DetailCrystal");
				strDetail = ReplaceTagText.ReplaceText(strDetail, "[CrystalNum]", string.Format("{0}", gachaCount * selectedGachaInfo.Crystal));
				strDetail = ReplaceTagText.ReplaceText(strDetail, "[GachaCount]", string.Format("{0}", gachaCount));
				break;

			case GachaTypeCode.EVENT:
				// イベントガチャ
				if (selectedGachaInfo.PaymentType == PaymentTypeCode.CRYSTAL)
				{
					// クリスタルで購入
					if (haveCrystal < selectedGachaInfo.Crystal * gachaCount)
					{
						errKind = ERROR_KIND.SHORTAGE_BILLING_ITEM;
						SetUIManagerFsmEvent(MenuConstants.FSM_EV_DO_ERROR);
						return;
					}
				}
				else if (selectedGachaInfo.PaymentType == PaymentTypeCode.MEDAL)
				{
					// メダルで購入
					if (haveMedal < selectedGachaInfo.Medal * gachaCount)
					{
						errKind = ERROR_KIND.SHORTAGE_MEDAL;
						SetUIManagerFsmEvent(MenuConstants.FSM_EV_DO_ERROR);
						return;
					}
				}

				strTitle = ExLocalization.Get("Menu_Gacha_TitleEvent");
				if (selectedGachaInfo.PaymentType == PaymentTypeCode.CRYSTAL)
				{
					strDetail = ExLocalization.Get("Menu_Gacha_DetailCrystal");
					strDetail = ReplaceTagText.ReplaceText(strDetail, "[CrystalNum]", string.Format("{0}", gachaCount * selectedGachaInfo.Crystal));
				}
				else if (selectedGachaInfo.PaymentType == PaymentTypeCode.MEDAL)
				{
					strDetail = ExLocalization.Get("Menu_Gacha_DetailMedal");
					strDetail = ReplaceTagText.ReplaceText(strDetail, "[MedalNum]", string.Format("{0}", gachaCount * selectedGachaInfo.Medal));
					strDetail = ReplaceTagText.ReplaceText(strDetail, "[NowMedal]", string.Format("{0}", haveMedal));
				}
				// The draw count tag is filled for both payment types, after the currency-specific
				// text has been chosen.
				strDetail = ReplaceTagText.ReplaceText(strDetail, "[GachaCount]", string.Format("{0}", gachaCount));
				break;
			}

			string strLeftButton = ExLocalization.Get("Common_Back");
			string strRightButton = ExLocalization.Get("Menu_Gacha_RunGacha");

			ConfirmDialog confirmDialog = commonDialogUIManager.ConfirmDialogTypeB;
			// Left is Back and right is Run Gacha. OnTapDialogProc maps these two buttons to BACK
			// and RUN_GACHA.
			confirmDialog.initWithBtn(0, 608, 320, strTitle, strDetail, strLeftButton, strRightButton);
			commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2f);
			// After opening the dialog, the dialog camera's BoxCollider2D is switched off. OnError
			// and OnMaintenance repeat the same step after their dialogs.
			commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
		}

		/// <summary>
		/// ガチャ実行準備
		/// </summary>
		private void OnGachaInitialize()
		{
			// 回数
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			// The count, id and type are sent to the server unchanged. The balances were already
			// checked in OnConfirmDialog.
			int gachaCount = menuUIInfo.GachaCount;

			// ガチャID
			int gachaId = selectedGachaInfo.GachaId;

			// ガチャ種別
			GachaTypeCode gachaType = selectedGachaInfo.GachaType;

			Debug.Log("gachaCount [" + gachaCount + "], gachaId [" + gachaId + "], gachaType [" + gachaType + "]");

			// ガチャAPI実行
			gachaApiClient = new GachaApiClient();
			GachaPacket packet = new GachaPacket ();
			packet.count = gachaCount;
			packet.gachaId = gachaId;
			packet.gachaTypeCode = gachaType;
			// Starts the request. The FSM is advanced right away; the result is collected later
			// through polling and is not awaited here.
			gachaApiClient.Request (packet);

			SetUIManagerFsmEvent (MenuConstants.FSM_EV_DO_NEXT);
		}

		/// <summary>
		/// ガチャ実行応答待ち
		/// </summary>
		private void OnGachaWait()
		{
			// Opens the network dialog. Update closes it once the client reports that the request
			// is complete.
			commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2f);

			StartCoroutine(AsyncGacha());
		}

		private IEnumerator AsyncGacha()
		{
			// Setting the flag here is what starts Update's polling. The coroutine then just
			// yields each frame until Update clears the flag.
			isGachaApiConnect = true;

			while (isGachaApiConnect)
			{
				yield return null;
			}

			yield break;
		}

		/// <summary>
		/// ガチャ結果処理
		/// </summary>
		private void OnGachaResult()
		{
			// The error check runs first and the maintenance check second. Either one returns
			// before any player or local data is changed.
			if (gachaApiClient.CheckError())
			{
				errKind = ERROR_KIND.API;
				errPacket = gachaApiClient.ErrorPacket;
				SetUIManagerFsmEvent(MenuConstants.FSM_EV_DO_ERROR);
				return;
			}

			if (gachaApiClient.CheckMaintenance())
			{
				errKind = ERROR_KIND.MAINTENANCE;
				maintenancePacket = gachaApiClient.MaintenancePacket;
				SetUIManagerFsmEvent(MenuConstants.FSM_EV_DO_MAINTENANCE);
				return;
			}

			// プレイヤー情報を取得して更新
			PlayerObject playerObj = PlayerObject.getInstance();
			GachaResultPacket packet = gachaApiClient.GetResult();
			// Player status and the monster list are replaced wholesale by the server's copies,
			// not merged.
			playerObj.Player.playerStatusPacket = packet.playerStatusPacket;

			// モンスターリスト
			playerObj.PlayerMonsterList = packet.playerMonsterPacketList;

			// モンスターマスターリスト
			Dictionary<int, MonsterMasterPacket> monMasterDict = MasterDataContainer.GetInstance().MonsterMasterDictionary;

			// ローカルストレージの「ロック中モンスター」と「新規入手したけどまだ見てないモンスター」情報も更新
			PlayerPrefsUtil util = new PlayerPrefsUtil();
			List<long> lockList = util.LockMonsterMuIdList;
			List<long> newMonList = util.NewMonsterMuIdList;
			List<long> showDetailList = util.ShowDetailMonsterMuIdList;

			foreach (PlayerMonsterPacket monPacket in playerObj.PlayerMonsterList)
			{
				// A monsterId of -1 marks a deleted entry. It gets an INVALID attribute and is
				// skipped, so it is never looked up in the master dictionary.
				if (monPacket.monsterId == -1) {//モンスター削除ポインター
					monPacket.attributeTypeCode = AttributeTypeCode.INVALID;
					continue;
				}

				// Monsters the server reports as locked are added to the local lock list with no
				// duplicates. Nothing is ever removed from that list here.
				if (monPacket.block && !lockList.Contains(monPacket.muid))
				{
					lockList.Add(monPacket.muid);
				}

				// Uses the dictionary indexer, so a monsterId missing from the master data throws
				// KeyNotFoundException.
				MonsterMasterPacket monMasterPacket = monMasterDict[monPacket.monsterId];
				monPacket.attributeTypeCode = monMasterPacket.attributeTypeCode;
			}

			// 新規モンスター
			foreach (PlayerMonsterPacket monPacket in packet.addMonsterPacketList)
			{
				// 詳しく見るをタップしてない かつ 新規リストに入っていない場合、新規リストに追加
				if (!showDetailList.Contains(monPacket.muid) && !newMonList.Contains(monPacket.muid))
				{
					newMonList.Add(monPacket.muid);
				}

				// モンスターマスター
				MonsterMasterPacket monMasterPacket = monMasterDict[monPacket.monsterId];
				// The rarity 4 and rarity 5 auto-lock settings are checked separately. Other
				// rarities are never auto-locked.
				if ( monMasterPacket.rareCode == RareCode.RARE_4
				&& util.IsAutoLockRare4 )
				{
					// レア④の自動ロック = ON の場合は、ロック操作
					if (!lockList.Contains(monPacket.muid))
					{
						lockList.Add(monPacket.muid);
					}
				}
				else if (monMasterPacket.rareCode == RareCode.RARE_5
				&& util.IsAutoLockRare5)
				{
					// レア⑤の自動ロック = ON の場合は、ロック操作
					if (!lockList.Contains(monPacket.muid))
					{
						lockList.Add(monPacket.muid);
					}
				}
			}
			// Only the lock list and the new-monster list are saved back. The detail-viewed list
			// is read but left unchanged.
			util.LockMonsterMuIdList = lockList;
			util.NewMonsterMuIdList = newMonList;

			// 結果情報を退避
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			menuUIInfo.GachaResult = packet;

			menuUIInfo.CrystalEntity = packet.crystalEntity;
			menuUIInfo.AllPlayerBeastiary = packet.allPlayerBeastiaryPacket;
			// The three Add loops append daily, weekly and season missions, in that order, to the
			// same list object taken from the packet.
			menuUIInfo.PlayerMissionList = packet.playerMissionPacketList;
			packet.dailyPlayerTermMissionPacketList.ForEach(a => menuUIInfo.PlayerMissionList.Add(a));
			packet.weeklyPlayerTermMissionPacketList.ForEach(a => menuUIInfo.PlayerMissionList.Add(a));
			packet.seasonPlayerTermMissionPacketList.ForEach(a => menuUIInfo.PlayerMissionList.Add(a));
			menuUIInfo.RunGachaSchedulePacket = selectedGachaInfo.GachaSchedule;

			// Sets the global isUpdateRecord flag after a successful draw.
			Singleton<GlobalParameter>.Instance.isUpdateRecord = true;

			// The flag is set before the fade starts so that Update can load the run scene once
			// IsFade reports the fade has ended.
			isFadeNextScene = true;
			Singleton<CommonUIManager>.Instance.FadeUI.FadeOut(MenuConstants.SCENE_FADE_TIME);
		}

		public override void OnError()
		{
			// Turns menu buttons back on, since the right-button tap in OnTapDialogProc disables
			// them before a draw.
			MenuUIManager.Instance.IsMenuButtonTapEnabled = true;

			InformationDialog infoDialog = commonDialogUIManager.InfoDialog;
			string strTitle = string.Empty;
			string strDetail = string.Empty;
			string strOK = string.Empty;

			switch (errKind)
			{
			// クリスタル不足
			case ERROR_KIND.SHORTAGE_BILLING_ITEM:
				// Crystal shortage uses the two-button confirm dialog, whose right button
				// OnTapDialogProc maps to the shop answer.
				ConfirmDialog confirmDialog = commonDialogUIManager.ConfirmDialogTypeB;
				
				strTitle = ExLocalization.Get("Menu_Gacha_ShortageTitleCrystal");
				strDetail = ExLocalization.Get("Menu_Gacha_ShortageDetailCrystal");
				string strLeftButton = ExLocalization.Get("Common_Back");
				string strRightButton = ExLocalization.Get("Menu_Gacha_GoShop");
				confirmDialog.initWithBtn(0, 608, 320, strTitle, strDetail, strLeftButton, strRightButton);
				
				
				commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2.0f);
				
				commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
				break;
				
			// ガチャポイント不足
			case ERROR_KIND.SHORTAGE_GACHA_POINT:
				// The point and medal shortage dialogs show the player's current balance through
				// the tag replacement.
				int gachaPoint = PlayerObject.getInstance().PlayerStatus.gachaPoint;

				strTitle = ExLocalization.Get("Menu_Gacha_ShortageTitlePoint");
				strDetail = ExLocalization.Get("Menu_Gacha_ShortageDetailPoint");
				strDetail = ReplaceTagText.ReplaceText(strDetail, "[NowGachaPoint]", string.Format("{0}", gachaPoint));
				strOK = ExLocalization.Get("Common_Back");
				infoDialog.initWithOKBtn(0, 608, 320, strTitle, strDetail, strOK);
				
				commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2.0f);
				commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
				break;
				
			// メダル不足
			case ERROR_KIND.SHORTAGE_MEDAL:
				int medal = PlayerObject.getInstance().PlayerStatus.medal;
				
				strTitle = ExLocalization.Get("Menu_Gacha_ShortageTitleMedal");
				strDetail = ExLocalization.Get("Menu_Gacha_ShortageDetailMedal");
				strDetail = ReplaceTagText.ReplaceText(strDetail, "[NowMedal]", string.Format("{0}", medal));
				strOK = ExLocalization.Get("Common_Back");
				infoDialog.initWithOKBtn(0, 608, 320, strTitle, strDetail, strOK);
				
				commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2.0f);
				commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
				break;

			// API errors and any other kinds are handed to the base class's error handling.
			default:
				commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
				base.OnError();
				break;
			}
		}

		public override void OnMaintenance()
		{
			commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
			base.OnMaintenance();
		}

		#endregion

		#region 入力イベントハンドラ

		/// <summary>
		/// タップされた際の処理.
		/// </summary>
		/// <remarks>
		/// タップ成立したら、該当ボタンに応じた処理を実施する。
		/// </remarks>
		/// <param name="btnName">ボタン名</param>
		public override void OnTapProc(ButtonName btnName)
		{
			string strBtnName = btnName.getButtonName();
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			
			Debug.Log("GachaConfirm.OnTapProc() : btnName [" + strBtnName + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");
			
			// Each handled tap clears IsButtonTapEnabled, so a second tap that arrives before the
			// scene changes is dropped.
			if (!menuUIInfo.IsButtonTapEnabled)
			{
				return;
			}
			
			switch (strBtnName)
			{
				// 戻る
			case MenuConstants.OBJ_NAME_BACK_SCENE_BTN:
				// The scene's back button behaves the same as the dialog's left button: it closes
				// with the BACK answer.
				menuUIInfo.IsButtonTapEnabled = false;
				dialogAnswer = DIALOG_ANSWER.BACK;

				Singleton<SoundManager>.Instance.PlaySe("se01", false, 1.0f);
				commonDialogUIManager.OnCloseDialog();
				break;

			default:
				break;
			}
		}

		/// <summary>
		/// タップされた際の処理 (ダイアログView).
		/// </summary>
		/// <remarks>
		/// ダイアログのタップ成立したら、該当ボタンに応じた処理を実施する。
		/// </remarks>
		/// <param name="btnName">ボタン名</param>
		public override void OnTapDialogProc(ButtonName btnName)
		{
			string strBtnName = btnName.getButtonName();
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			
			Debug.Log("GachaConfirm.OnTapDialogProc() : btnName [" + strBtnName + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");
			
			if (!menuUIInfo.IsButtonTapEnabled)
			{
				return;
			}

			switch (strBtnName)
			{
			// 確認ダイアログ [左]
			case MenuConstants.OBJ_NAME_BUTTON_LEFT:
				menuUIInfo.IsButtonTapEnabled = false;
				dialogAnswer = DIALOG_ANSWER.BACK;

				Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
				commonDialogUIManager.OnCloseDialog();
				break;

			// 確認ダイアログ [右]
			case MenuConstants.OBJ_NAME_BUTTON_RIGHT:
				// With no error, the right button confirms the draw. With a crystal shortage it
				// goes to the shop. Any other error kind does nothing and leaves taps enabled.
				if (errKind == ERROR_KIND.NONE)
				{
					menuUIInfo.IsButtonTapEnabled = false;
					MenuUIManager.Instance.IsMenuButtonTapEnabled = false;
					dialogAnswer = DIALOG_ANSWER.RUN_GACHA;
					
					Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
					commonDialogUIManager.OnCloseDialog();
				}
				else if (errKind == ERROR_KIND.SHORTAGE_BILLING_ITEM)
				{
					menuUIInfo.IsButtonTapEnabled = false;
					dialogAnswer = DIALOG_ANSWER.SHOP_BUY_BILLING_ITEM;

					Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
					commonDialogUIManager.OnCloseDialog();
				}
				break;
				
			// 情報ダイアログ [OK]
			case MenuConstants.OBJ_NAME_DIALOG_OK_BUTTON:
				// Both branches play the same sound. Routing happens in OnClosedInformationDialog,
				// which the close triggers.
				menuUIInfo.IsButtonTapEnabled = false;
				
				if (uiManagerFsm.Fsm.ActiveStateName.Equals(MenuConstants.FSM_STATE_ERROR)
					&& (errKind == ERROR_KIND.SHORTAGE_GACHA_POINT
					|| errKind == ERROR_KIND.SHORTAGE_BILLING_ITEM
					|| errKind == ERROR_KIND.SHORTAGE_MEDAL))
				{
					Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
				}
				else
				{
					Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
				}
				
				commonDialogUIManager.OnCloseDialog();
				break;

			default:
				break;
			}
		}
		#endregion
		
		#region プライベートメソッド

		/// <summary>
		/// ボタン情報作成.
		/// </summary>
		/// <remarks>
		/// 選択したガチャ情報を取得し、初期化完了とする。
		/// </remarks>
		private void CreateButtonInfo()
		{
			// Resets the recorded answer and the polling flag, so a reused instance starts with no
			// answer and no pending request.
			dialogAnswer = DIALOG_ANSWER.INVALID;
			isGachaApiConnect = false;

			// 選択したガチャを取得
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			// The selected gacha is read only once, here. Every later step uses this copy, not
			// MenuUIInfo.
			selectedGachaInfo = menuUIInfo.SelectedGachaInfo;

			menuUIManager = MenuUIManager.Instance;

			isInitializeComplete = true;
		}
		#endregion
	}
}
