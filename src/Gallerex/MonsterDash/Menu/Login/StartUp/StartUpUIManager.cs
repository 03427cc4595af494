/*
 * Runs the startup screen as a series of FSM-driven steps that fetch game data, master data and
 * login from the server, plus registration data and a race result when needed. Each fetch has an
 * Init step that sends the request, a Wait step that raises a connect flag, and a Result step that
 * stores the data or records an error. Update polls whichever request is in flight, fires DO_NEXT
 * when it completes, and picks the next scene once a fade-out has finished. Result handlers record
 * a route in nextState and close the network dialog, and OnClosedNetworkDialog maps that route to
 * an FSM event. The login result also decides whether to offer resuming an unfinished race, report
 * a disconnected one, or send the player to registration.
 */
using Assets.Script.ApiClient;
using Gallerex.GALLANO;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.NguiEx;
using SmartBeat;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Login.StartUp
{
	/// <summary>
	/// StartUp画面(初期処理画面)UIマネージャー
	/// </summary>
	[RequireComponent (typeof (AudioSource))]
	public class StartUpUIManager : BaseUIManager
	{
		/// <summary>
		/// Route chosen by a result handler; OnClosedNetworkDialog turns each value into an FSM
		/// event, except FADE_OUT, which starts the scene fade directly, and NONE, which does
		/// nothing.
		/// </summary>
		enum NEXT_STATE
		{
			NONE,				//なし
			NEXT,				// 次へ
			ERROR,				// エラー
			MAINTENANCE, 		// メンテナンス
			NEED_APP_VERSION_UP, // アプリバージョンアップ必要

			RACE_RESUME_CONFIRM,// レースの復帰確認
			RACE_DISCONNECT_ERROR,// レースが終了する旨のメッセージ
			FADE_OUT,			// フェードアウトへ
		}

		// 通信中フラグ
		bool isStartUpFadeOut;
		/// <summary>
		/// Each flag is true while its request is in flight. Update checks them in a fixed order
		/// (game data, master data, login, race result, registration) and clears the first one
		/// whose client reports completion.
		/// </summary>
		bool isLoginApiConnect;
		bool isGameDataApiConnect;
		bool isGameMasterDataApiConnect;
		bool isPlayerRegistDataApiConnect;
		bool isRaceResultApiConnect;

		/// <summary>
		/// Race outcome decided from the login packet: resume means an unfinished race can be
		/// continued, disconnect means it has ended. OnLoginResult leaves at most one of them true.
		/// </summary>
		bool isRaceResume;
		bool isRaceDisconnect;
		/// <summary>
		/// Records which penalty dialog is open, so the OKBtn tap closes the right one before
		/// fading out.
		/// </summary>
		bool isHonnerPointDown;
		bool isSubRankDown;

		/// <summary>
		/// Dialog shown after a disconnect when honor points were deducted but the sub rank stayed
		/// the same. It is filled in OnClosedErrorDialog.
		/// </summary>
		[SerializeField]
		GameObject pointDownDialogObject;
		[SerializeField]
		CommonDialog pointDownDialog;
		[SerializeField]
		UILabel pointDownStageNameParam;
		[SerializeField]
		UILabel pointDownRaceSeriesNameParam;
		[SerializeField]
		UILabel pointDownHonnerPointParam;
		// ゲームパラメータ
		GlobalParameter globalParam;
		/// <summary>
		/// Dialog shown after a disconnect when the sub rank code also changed; its sprite shows
		/// the new rank badge.
		/// </summary>
		[SerializeField]
		GameObject subRankDownDialogObject;
		[SerializeField]
		CommonDialog subRankDownDialog;
		[SerializeField]
		UILabel subRankDownStageNameParam;
		[SerializeField]
		UILabel subRankDownRaceSeriesNameParam;
		[SerializeField]
		UILabel subRankDownHonnerPointParam;
		[SerializeField]
		UISprite subRankDownSubRankSprite;

		/// <summary>
		/// End-of-day boundary from master data. OnLoginResult passes it to DateTimeUtil, so if
		/// master data has not been received before login, the default DateTime is used instead.
		/// </summary>
		DateTime daySeparateDate;

		/// <summary>
		/// ログインAPIクライアント.
		/// </summary>
		LoginApiClient 			loginApiClient;

		/// <summary>
		/// ゲームデータAPIクライアント.
		/// </summary>
		GameDataApiClient 		gameDataApiClient;

		/// <summary>
		/// ゲームマスタデータAPIクライアント.
		/// </summary>
		GameMasterDataApiClient gameMasterDataApiClient;

		/// <summary>
		/// プレイヤー登録データAPIクライアント.
		/// </summary>
		PlayerRegistDataApiClient playerRegistDataApiClient;

		// RACE結果取得APIクライアント
		RaceReturnApiClient raceReturnApiClient;

		// レースのステータス
		RaceReturnStatusPacket raceReturnStatusPacket;

		// 遷移先
		NEXT_STATE nextState;
		// プレイヤープリファレンスユーティル
		PlayerPrefsUtil playerPrefsUtil;
		// 共通UIマネージャー
		CommonUIManager commonUIManager;
		// Gpgs管理クラス
		GpgsManager gpgsManager;

		/// <summary>
		/// Sets up shared singletons, closes any dialog still open, restores the saved player ID
		/// for API calls and starts the title BGM.
		/// </summary>
		void Awake ()
		{
			MenuUIInfo.initialize ();

			// プレイヤープリファレンスユーティル
			playerPrefsUtil = new PlayerPrefsUtil ();

			// ネットワークダイアログ初期化
			commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
			// Points dialog notifications at this object.
			commonDialogUIManager.NotifyObj = gameObject;

			if (commonDialogUIManager.IsDialogOpen) {
				commonDialogUIManager.OnCloseDialog ();
			}

			// Both penalty dialogs stay hidden until OnClosedErrorDialog opens one.
			pointDownDialogObject.SetActive (false);
			subRankDownDialogObject.SetActive (false);

			//ApiClientConfigの初期化
			ApiClientConfig.Uid = SystemInfo.deviceUniqueIdentifier;
			Debug.Log ("ApiClientConfig.uid [" + ApiClientConfig.Uid + "]");

			String playerIdStr = playerPrefsUtil.PlayerIdStr;
			int playerId = -1;
			// A missing or non-numeric stored ID gives -1; "000000123" parses to 123, because
			// leading zeros are accepted.
			ApiClientConfig.playerId = (playerIdStr != null && int.TryParse (playerIdStr, out playerId)) ? playerId : -1;

			// ゲームパラメータ
			globalParam = Singleton<GlobalParameter>.Instance;

			// Soundマネージャー
			Singleton<SoundManager>.Instance.StopBgm (0.0f);
			// BGM is stopped at once and the non-always clips are removed before bgm01 is loaded
			// and played.
			Singleton<SoundManager>.Instance.RemoveNotAlwaysBgmClip ();
			Singleton<SoundManager>.Instance.RemoveNotAlwaysSeClip ();
			Singleton<SoundManager>.Instance.LoadBgmData ("bgm01", false, "bgm01");
			Singleton<SoundManager>.Instance.PlayBgm ("bgm01", 0.0f, 1.0f);

			// 共通UIマネージャー
			commonUIManager = Singleton<CommonUIManager>.Instance;

			// Gpgsマネージャー
			gpgsManager = Singleton<GpgsManager>.Instance;
		}

		void Start ()
		{
			// フェードイン
			commonUIManager.FadeUI.BlackOut ();
			// The BlackOut just before makes the fade-in start from a dark screen.
			commonUIManager.FadeUI.FadeIn (MenuConstants.SCENE_FADE_TIME);

			// Google Play Gameへのログインを試みる
			if (playerPrefsUtil.IsGpgsLogin) {
				// Google Play Games sign-in runs only when the saved preference asks for it. Its
				// result is only logged and does not hold up startup.
				gpgsManager.Authenticate (success => {
					Debug.Log ("login : " + success);
				});
			}
		}

		void Update ()
		{
			// Because of the else-chain, only the first raised flag is checked in a frame. The
			// scene switch at the bottom runs only when no request is in flight.
			if (isGameDataApiConnect) {
				if (gameDataApiClient.CheckUpdateComplete ()) {
					isGameDataApiConnect = false;
					SetUIManagerFsmEvent ("DO_NEXT");
				}
			} else {

				if (isGameMasterDataApiConnect) {
					if (gameMasterDataApiClient.CheckUpdateComplete ()) {
						isGameMasterDataApiConnect = false;
						SetUIManagerFsmEvent ("DO_NEXT");
					}
				} else {

					if (isLoginApiConnect) {
						if (loginApiClient.CheckUpdateComplete ()) {
							isLoginApiConnect = false;
							SetUIManagerFsmEvent ("DO_NEXT");
						}
					} else {

						if (isRaceResultApiConnect) {
							if (raceReturnApiClient.CheckUpdateComplete ()) {
								isRaceResultApiConnect = false;
								SetUIManagerFsmEvent ("DO_NEXT");
							}
						} else {
							if (isPlayerRegistDataApiConnect) {
								if (playerRegistDataApiClient.CheckUpdateComplete ()) {
									isPlayerRegistDataApiConnect = false;
									SetUIManagerFsmEvent ("DO_NEXT");
								}
							} else {

								if (isStartUpFadeOut) {
									// Once the fade-out has finished, the scene is chosen: Race
									// for a resumed race, otherwise SeasonResult if a season
									// result is pending, then LoginBonus on the first login of the
									// day, else Menu.
									if (!commonUIManager.FadeUI.IsFade ()) {
										if (globalParam.isRaceSuspend) {
											MenuUIInfo.getInstance ().MaxPlayerMonsterMuId = PlayerObject.getInstance ().MaxPlayerMonsterMuId;
											Application.LoadLevel ("Race");
										} else {
											MenuUIInfo menuUIInfo = MenuUIInfo.getInstance ();

											if (menuUIInfo.SeasonResult != null) {
												Application.LoadLevel ("SeasonResult");

											} else if (menuUIInfo.PlayerLoginBonus.isFirstLoginInDay) {
												// Clearing the flag means a later pass through this
												// choice goes to Menu instead of LoginBonus.
												menuUIInfo.PlayerLoginBonus.isFirstLoginInDay = false;
												Application.LoadLevel ("LoginBonus");
											} else {
												Application.LoadLevel ("Menu");
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Turns nextState, set by a result handler before it closed the network dialog, into the
		/// matching FSM event. FADE_OUT starts the fade that Update waits on.
		/// </summary>
		public void OnClosedNetworkDialog ()
		{
			switch (nextState) {
			case NEXT_STATE.NEXT:
				SetUIManagerFsmEvent ("DO_NEXT");
				break;

			case NEXT_STATE.ERROR:
				SetUIManagerFsmEvent ("DO_ERROR");
				break;

			case NEXT_STATE.MAINTENANCE:
				SetUIManagerFsmEvent ("DO_MAINTENANCE");
				break;

			case NEXT_STATE.NEED_APP_VERSION_UP:
				SetUIManagerFsmEvent ("DO_NEED_APP_VERSION_UP");
				break;
			case NEXT_STATE.RACE_RESUME_CONFIRM:
				SetUIManagerFsmEvent ("DO_RACE_RESUME_CONFIRM");
				break;

			case NEXT_STATE.RACE_DISCONNECT_ERROR:
				SetUIManagerFsmEvent ("DO_RACE_DISCONNECT_ERROR");
				break;

			case NEXT_STATE.FADE_OUT:
				isStartUpFadeOut = true;
				commonUIManager.FadeUI.FadeOut (MenuConstants.SCENE_FADE_TIME);
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// After a disconnect notice, a positive deposited honor point amount opens a penalty
		/// dialog: the sub-rank version when the before and after sub rank codes differ, otherwise
		/// the point version. Zero or less fades straight out. Any other error dialog advances with
		/// DO_NEXT.
		/// </summary>
		public override void OnClosedErrorDialog ()
		{
			if (isRaceDisconnect) {
				if (raceReturnStatusPacket.depositHonnerPoint > 0) {
					//報酬はゼロでは無いため表示する
					String honnerPointText = ExLocalization.Get ("Menu_Race_Disconnect_Text2");
					// Puts the amount in place of the [DownHonnerPoint] tag; for example, 50
					// replaces the tag with "50".
					honnerPointText = ReplaceTagText.ReplaceText (honnerPointText, "[DownHonnerPoint]", raceReturnStatusPacket.depositHonnerPoint + "");
					if (raceReturnStatusPacket.beforePlayerSubRankCode != raceReturnStatusPacket.afterPlayerSubRankCode) {
						//前回とサブランクのコードが違うのでランクダウンダイアログを表示する
						isSubRankDown = true;
						subRankDownHonnerPointParam.text = honnerPointText;
						subRankDownStageNameParam.text = raceReturnStatusPacket.stageName;
						subRankDownRaceSeriesNameParam.text = raceReturnStatusPacket.raceSeriesName;
						// Sprite name uses the new sub rank code padded to two digits; for
						// example, code 3 gives rank_badge03.
						subRankDownSubRankSprite.spriteName = "rank_badge" + string.Format ("{0:D2}", (int)raceReturnStatusPacket.afterPlayerSubRankCode);
						subRankDownDialogObject.SetActive (true);
						subRankDownDialog.OnOpenDialog ();
					} else {
						isHonnerPointDown = true;
						pointDownHonnerPointParam.text = honnerPointText;
						pointDownStageNameParam.text = raceReturnStatusPacket.stageName;
						pointDownRaceSeriesNameParam.text = raceReturnStatusPacket.raceSeriesName;
						pointDownDialogObject.SetActive (true);
						pointDownDialog.OnOpenDialog ();
					}
				} else {
					//報酬がゼロにのためそのまま画面遷移するよう処置
					isStartUpFadeOut = true;
					commonUIManager.FadeUI.FadeOut (MenuConstants.SCENE_FADE_TIME);
				}
			} else {

				SetUIManagerFsmEvent ("DO_NEXT");
			}
		}

		/// <summary>
		/// Fires the race result request. The Left/Right choice from OnTapDialogProc is carried in
		/// isRaceSuspend, which OnGetRaceResultInit reads.
		/// </summary>
		public void OnClosedConfirmDialog ()
		{
			// 強制終了
			SetUIManagerFsmEvent ("DO_GET_RACE_RESULT");
		}

		public void OnClosedInformationDialog ()
		{
			SetUIManagerFsmEvent ("DO_NEXT");
		}

		// 初期化
		void OnInitialize ()
		{
			// ダイアログ表示
			commonDialogUIManager.OnOpenDialog (CommonDialogUIManager.DIALOG_TYPE.NETWORK, 0.0f, false);

			// The network dialog opened above stays up across the requests until a result handler
			// closes it.
			SetUIManagerFsmEvent ("DO_NEXT");
		}

		// ゲームデータ受信開始
		void OnGameDataInit ()
		{
			// 送信
			gameDataApiClient = new GameDataApiClient ();
			// A new client is created for each request, so Update and OnGameDataResult read this
			// request's state.
			gameDataApiClient.Request ();

			SetUIManagerFsmEvent ("DO_NEXT");
		}

		// ゲームデータ受信待ち
		void OnGameDataWait ()
		{
			StartCoroutine (AsyncGameData ());
		}

		// ゲームデータ受信待ち
		private IEnumerator AsyncGameData ()
		{
			// The coroutine only raises the flag and idles. Update clears the flag and sends
			// DO_NEXT, which also ends this loop.
			isGameDataApiConnect = true;

			while (isGameDataApiConnect) {
				yield return null;
			}
		}

		// ゲームデータ受信結果
		void OnGameDataResult ()
		{
			// エラーチェック
			if (gameDataApiClient.CheckError ()) {
				errPacket = gameDataApiClient.ErrorPacket;

				// 300:新規登録
				if (errPacket.errorCode == 300) {
					// Error code 300 sends the player to registration instead of the error dialog.
					// It returns without closing the network dialog.
					SetUIManagerFsmEvent ("DO_NEED_REGIST");
					return;
				}
					
				errKind = ERROR_KIND.API;
				// With ERROR set, closing the dialog below leads OnClosedNetworkDialog to send
				// DO_ERROR.
				nextState = NEXT_STATE.ERROR;
				commonDialogUIManager.OnCloseDialog ();

			} else {
				// メンテナンスチェック
				if (gameDataApiClient.CheckMaintenance ()) {
					maintenancePacket = gameDataApiClient.MaintenancePacket;

					errKind = ERROR_KIND.MAINTENANCE;
					// With MAINTENANCE set, the dialog close leads to DO_MAINTENANCE, and
					// maintenancePacket holds the server's details.
					nextState = NEXT_STATE.MAINTENANCE;
					commonDialogUIManager.OnCloseDialog ();

				} else {

					// Copies each schedule list from the packet into the shared MenuUIInfo, and
					// also builds StageDataContainer from the stage schedule.
					GameDataPacket gameData = gameDataApiClient.GetResult ();
					MenuUIInfo menuUIInfo = MenuUIInfo.getInstance ();

					AllGachaSchedulePacket allGachaSchedulePacket = gameData.allGachaSchedulePacket;
					menuUIInfo.AllGachaSchedule = allGachaSchedulePacket;

					AllStageSchedulePacket allStageSchedulePacket = gameData.allStageSchedulePacket;
					menuUIInfo.AllStageSchedule = allStageSchedulePacket;

					//ステージを登録
					StageDataContainer.Initialize (allStageSchedulePacket);

					UrlPacket urlPacket = gameData.urlPacket;
					menuUIInfo.URL = urlPacket;

					List<ItemShopSchedulePacket> itemShopScheduleList = gameData.itemShopSchedulePacketList;
					menuUIInfo.ItemShopScheduleList = itemShopScheduleList;

					List<MissionSchedulePacket> missionScheduleList = gameData.missionSchedulePacketList;
					menuUIInfo.MissionScheduleList = missionScheduleList;

					List<BannerSchedulePacket> bannerScheduleList = gameData.bannerSchedulePacketList;
					menuUIInfo.BannerScheduleList = bannerScheduleList;

					List<MarqueeSchedulePacket> marqueeScheduleList = gameData.marqueeSchedulePacketList;
					menuUIInfo.MarqueeScheduleList = marqueeScheduleList;

					List<MenuPacket> menuList = gameData.menuPacketList;
					menuUIInfo.MenuList = menuList;

					//招待スケジュールの取得
					List<InviteFriendSchedulePacket> inviteFriendSchedulePacketList = gameData.inviteFriendSchedulePacketList;
					menuUIInfo.InviteFriendScheduleList = inviteFriendSchedulePacketList;


					//合体キャンペーンの取得
					List<FusionCampaignPacket> fusionCampaignPacketList = gameData.fusionCampaignPacketList;
					menuUIInfo.FusionCampaignList = fusionCampaignPacketList;

					//お知らせの更新日時取得
					menuUIInfo.NoticeUpdateDate = gameData.noticeUpdateDatePacket.noticeUpdateDate;

					//タイムアタック
					List<TimeAttackSchedulePacket> timeAttackScheduleList = gameData.timeAttackSchedulePacketList;
					menuUIInfo.TimeAttackScheduleList = timeAttackScheduleList;

					SetUIManagerFsmEvent ("DO_NEXT");
				}
			}
		}

		// ゲームマスタデータ受信開始
		void OnGameMasterDataInit ()
		{
			// 送信
			gameMasterDataApiClient = new GameMasterDataApiClient ();
			gameMasterDataApiClient.Request ();

			SetUIManagerFsmEvent ("DO_NEXT");
		}

		// ゲームマスタデータ受信待ち
		void OnGameMasterDataWait ()
		{
			StartCoroutine (AsyncGameMasterData ());
		}

		// ゲームマスタデータ受信待ち
		private IEnumerator AsyncGameMasterData ()
		{
			isGameMasterDataApiConnect = true;

			while (isGameMasterDataApiConnect) {
				yield return null;
			}
		}

		// ゲームマスタデータ受信結果
		void OnGameMasterDataResult ()
		{
			// エラーチェック
			if (gameMasterDataApiClient.CheckError ()) {
				errPacket = gameMasterDataApiClient.ErrorPacket;

				// 300:新規登録
				if (errPacket.errorCode == 300) {
					// Code 300 goes to registration here too, with the network dialog left open.
					SetUIManagerFsmEvent ("DO_NEED_REGIST");
					return;
				}
					
				errKind = ERROR_KIND.API;
				nextState = NEXT_STATE.ERROR;
				commonDialogUIManager.OnCloseDialog ();

			} else {
				// メンテナンスチェック
				if (gameMasterDataApiClient.CheckMaintenance ()) {
					maintenancePacket = gameMasterDataApiClient.MaintenancePacket;

					errKind = ERROR_KIND.MAINTENANCE;
					nextState = NEXT_STATE.MAINTENANCE;
					commonDialogUIManager.OnCloseDialog ();

				} else {
					MasterDataPacket masterData = gameMasterDataApiClient.GetResult ();

					// 現実世界の一日の終わりを表す日付
					String daySeparateDateText = masterData.gameDesignPacket.daySeparateDate;
					// DateTime.Parse throws on text it cannot read and nothing here catches it, so
					// unreadable daySeparateDate text stops this handler before DO_NEXT.
					daySeparateDate = DateTime.Parse (daySeparateDateText);

					// マスターデータ初期化
					MasterDataContainer.Initialize (masterData);

					Dictionary<int, MonsterMasterPacket> dic = MasterDataContainer.GetInstance ().MonsterMasterDictionary;

					SetUIManagerFsmEvent ("DO_NEXT");
				}
			}
		}

		// ログイン受信開始
		void OnLoginInit ()
		{
			// 送信
			loginApiClient = new LoginApiClient ();
			loginApiClient.Request ();

			SetUIManagerFsmEvent ("DO_NEXT");
		}

		// ログイン受信待ち
		void OnLoginWait ()
		{
			StartCoroutine (AsyncLogin ());
		}

		// ログイン受信待ち
		private IEnumerator AsyncLogin ()
		{
			isLoginApiConnect = true;

			while (isLoginApiConnect) {
				yield return null;
			}
		}

		// ログイン受信結果
		void OnLoginResult ()
		{
			// エラーチェック
			if (loginApiClient.CheckError ()) {
				errPacket = loginApiClient.ErrorPacket;

				// 300:新規登録
				if (errPacket.errorCode == 300) {
					// Code 300 goes to registration, as in the other data steps.
					SetUIManagerFsmEvent ("DO_NEED_REGIST");
					return;
				}

				errKind = ERROR_KIND.API;
				nextState = NEXT_STATE.ERROR;
				commonDialogUIManager.OnCloseDialog ();

			} else {
				// メンテナンスチェック
				if (loginApiClient.CheckMaintenance ()) {
					maintenancePacket = loginApiClient.MaintenancePacket;

					errKind = ERROR_KIND.MAINTENANCE;
					nextState = NEXT_STATE.MAINTENANCE;
					commonDialogUIManager.OnCloseDialog ();

				} else {
					LoginPacket login = loginApiClient.GetResult ();

					// Sets the server's current time together with the day boundary taken from the
					// master data step.
					DateTimeUtil.Initialize (login.nowDate, daySeparateDate);

					PlayerProfilePacket playerProfile = login.playerProfilePacket;

					// Formats the server ID to nine digits (123 becomes "000000123") and compares
					// it exactly with the saved string. A missing or differently padded saved ID
					// sends the player to registration.
					String playerIdStr = String.Format ("{0:D9}", playerProfile.playerId);
					String playerPrefsPlayerId = null;

					// プレイヤーIDチェック
					playerPrefsPlayerId = playerPrefsUtil.PlayerIdStr; 

					Debug.Log ("playerIdStr [" + playerIdStr + "], playerPrefsPlayerId [" + playerPrefsPlayerId + "]");

					if (playerPrefsPlayerId == null || !playerPrefsPlayerId.Equals (playerIdStr)) {
						SetUIManagerFsmEvent ("DO_NEED_REGIST");
						return;
					}

					PlayerObject playerObject = SetDataFromLoginPacket (login);

					// A player whose tutorial is not complete is also sent to registration.
					if (!playerObject.IsTutorialComplete) {

						SetUIManagerFsmEvent ("DO_NEED_REGIST");
						return;
					}

					// レースのステータスチェック
					raceReturnStatusPacket = login.raceReturnStatusPacket;

					// A saved retire preference overrides both EXIST and DISCONNECT, so neither
					// resume nor disconnect handling runs.
					if (raceReturnStatusPacket.raceReturnStatusCode == RaceReturnStatusCode.EXIST
						&& !playerPrefsUtil.IsRaceRetire) {
						isRaceResume = true;
						isRaceDisconnect = false;
					} else if (raceReturnStatusPacket.raceReturnStatusCode == RaceReturnStatusCode.DISCONNECT
							   && !playerPrefsUtil.IsRaceRetire) {
						isRaceResume = false;
						isRaceDisconnect = true;
					} else {
						isRaceResume = false;
						isRaceDisconnect = false;
					}

					if (isRaceResume) {
						// 強制終了
						nextState = NEXT_STATE.RACE_RESUME_CONFIRM;
						commonDialogUIManager.OnCloseDialog ();

					} else if (isRaceDisconnect) {
						// レース復帰しない場合
						nextState = NEXT_STATE.RACE_DISCONNECT_ERROR;
						commonDialogUIManager.OnCloseDialog ();
					} else {
						// With no race to handle, the suspend flag is cleared, so Update later
						// loads one of the menu scenes rather than Race.
						globalParam.isRaceSuspend = false;
						nextState = NEXT_STATE.FADE_OUT;
						commonDialogUIManager.OnCloseDialog ();
					}
				}
			}
		}

		// プレイヤー登録データ受信開始
		void OnPlayerRegistDataInit ()
		{
			// ダイアログ表示
			commonDialogUIManager.OnOpenDialog (CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2.0f, false);

			// 送信
			playerRegistDataApiClient = new PlayerRegistDataApiClient ();
			playerRegistDataApiClient.Request ();

			SetUIManagerFsmEvent ("DO_NEXT");
		}

		// プレイヤー登録データ受信待ち
		void OnPlayerRegistDataWait ()
		{
			StartCoroutine (AsyncPlayerRegistData ());
		}

		// プレイヤー登録データ受信待ち
		private IEnumerator AsyncPlayerRegistData ()
		{
			isPlayerRegistDataApiConnect = true;

			while (isPlayerRegistDataApiConnect) {
				yield return null;
			}
		}

		// プレイヤー登録データ受信結果
		void OnPlayerRegistDataResult ()
		{
			// エラーチェック
			if (playerRegistDataApiClient.CheckError ()) {
				// Unlike the other result handlers, this one gives code 300 no special route.
				errPacket = playerRegistDataApiClient.ErrorPacket;

				errKind = ERROR_KIND.API;
				nextState = NEXT_STATE.ERROR;
				commonDialogUIManager.OnCloseDialog ();

			} else {
				// メンテナンスチェック
				if (playerRegistDataApiClient.CheckMaintenance ()) {
					maintenancePacket = playerRegistDataApiClient.MaintenancePacket;

					errKind = ERROR_KIND.MAINTENANCE;
					nextState = NEXT_STATE.MAINTENANCE;
					commonDialogUIManager.OnCloseDialog ();

				} else {
					// Fills MenuUIInfo from the registration packet, initializes
					// MasterDataContainer from its master packet, then loads the monster icon
					// cache before routing NEXT.
					PlayerRegistDataPacket playerRegistData = playerRegistDataApiClient.GetResult ();

					MenuUIInfo menuUIInfo = MenuUIInfo.getInstance ();

					List<MonsterMasterPacket> leaderMonsterMasterList = playerRegistData.leaderMonsterMasterPacketList;
					menuUIInfo.LeaderMonsterMasterList = leaderMonsterMasterList;

					// マスターデータ初期化
					MasterDataContainer.Initialize (playerRegistData.masterDataPacket);

					List<TutorialStagePacket> tutorialStageList = playerRegistData.tutorialStagePacketList;
					menuUIInfo.TutorialStageList = tutorialStageList;

					UrlPacket urlPacket = playerRegistData.urlPacket;
					menuUIInfo.URL = urlPacket;

					commonUIManager.MonsterIconCache.Load ();

					nextState = NEXT_STATE.NEXT;
					commonDialogUIManager.OnCloseDialog ();
				}
			}
		}

		// レース復帰確認
		void OnRaceResumeConfirm ()
		{
			String titleText = ExLocalization.Get ("Menu_Race_Resume_Title");
			String confirmText = ExLocalization.Get ("Menu_Race_Resume");
			String leftButtonText = ExLocalization.Get ("Common_NO");
			String rightButtonText = ExLocalization.Get ("Common_YES");
			// Confirm dialog: LeftBtn (NO) and RightBtn (YES) are handled in OnTapDialogProc, and
			// closing it calls OnClosedConfirmDialog.
			commonDialogUIManager.ConfirmDialogTypeB.initWithBtn (0, 608, 320, titleText, confirmText, leftButtonText, rightButtonText);
			commonDialogUIManager.OnOpenDialog (CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2.0f, false);
		}

		// レースが終了になる旨のメッセージ
		void OnRaceDisconnectError ()
		{
			String titleText = ExLocalization.Get ("Menu_Race_Disconnect_Title");
			String messageText = ExLocalization.Get ("Menu_Race_Disconnect");
			// When this error dialog closes, OnClosedErrorDialog runs with isRaceDisconnect set
			// and shows the penalty or fades out.
			commonDialogUIManager.ErrDialog.init (0, 608, 350, titleText, messageText);
			commonDialogUIManager.OnOpenDialog (CommonDialogUIManager.DIALOG_TYPE.ERROR, 2.0f, false);
		}

		// RACE結果取得開始
		void OnGetRaceResultInit ()
		{
			commonDialogUIManager.OnOpenDialog (CommonDialogUIManager.DIALOG_TYPE.NETWORK, 0.0f, false);

			raceReturnApiClient = new RaceReturnApiClient ();
			// Reuses the login result for rsuid, so the login step must already have succeeded.
			// isRaceSuspend picks RETURN_RACE for YES and RETIRE for NO.
			LoginPacket login = loginApiClient.GetResult ();

			RaceReturnPacket raceReturnPacket = new RaceReturnPacket ();
			if (globalParam.isRaceSuspend) {
				raceReturnPacket.raceReturnCode = RaceReturnCode.RETURN_RACE;
			} else {
				raceReturnPacket.raceReturnCode = RaceReturnCode.RETIRE;
			}
			raceReturnPacket.rsuid = login.raceReturnStatusPacket.rsuid;
			raceReturnApiClient.Request (raceReturnPacket);
			SetUIManagerFsmEvent ("DO_NEXT");
		}

		// RACE結果取得待ち
		void OnGetRaceResultWait ()
		{
			// Sets the flag directly without a coroutine; Update still polls the client and sends
			// DO_NEXT.
			isRaceResultApiConnect = true;
		}

		// RACE結果取得結果
		void OnGetRaceResultResult ()
		{
			// エラーチェック
			if (raceReturnApiClient.CheckError ()) {

				errPacket = raceReturnApiClient.ErrorPacket;

				errKind = ERROR_KIND.API;
				nextState = NEXT_STATE.ERROR;
				commonDialogUIManager.OnCloseDialog ();

			} else {
				// メンテナンスチェック
				if (raceReturnApiClient.CheckMaintenance ()) {
					maintenancePacket = raceReturnApiClient.MaintenancePacket;
					errKind = ERROR_KIND.MAINTENANCE;
					nextState = NEXT_STATE.MAINTENANCE;
					commonDialogUIManager.OnCloseDialog ();
				} else {
						
					RaceReturnResultPacket raceReturnResult = raceReturnApiClient.GetResult ();
				
					// Keeps the race, series start and race end results in the shared
					// RaceDataCache.
					RaceDataCache raceDataCache = RaceDataCache.GetInstance ();
					raceDataCache.Race = raceReturnResult.racePacket;
					raceDataCache.RaceSeriesStartResult = raceReturnResult.raceSeriesStartPacket;
					raceDataCache.RaceEndResult = raceReturnResult.raceEndResultPacket;
				
					isRaceResume = false;
					nextState = NEXT_STATE.FADE_OUT;
					commonDialogUIManager.OnCloseDialog ();

					// The indicator and tips are shown only on resume, together with the fade that
					// leads to the Race scene.
					if (globalParam.isRaceSuspend) {
						commonUIManager.IndicatorUI.Show ();
						commonUIManager.TipsUI.Show ();
					}

				}
			}
		}

		// プレイヤー登録へ
		void OnGoRegist ()
		{
			// The scene name is set first so it is in place when DO_SCENE_SWITCH fires.
			SetMainRootFsmString ("NextSceneName", "Regist");
			SetMainRootFsmEvent ("DO_SCENE_SWITCH");
		}

		/// <summary>
		/// ダイアログのタップイベント
		/// </summary>
		public override void OnTapDialogProc (ButtonName btnName)
		{
			String btnNameText = btnName.getButtonName ();

			Debug.Log ("StartUp.OnTapDialogProc() : btnName [" + btnNameText + "]");

			// OKBtn closes whichever penalty dialog is open and fades out, or else closes the
			// common dialog. LeftBtn and RightBtn answer the resume confirm dialog.
			switch (btnNameText) {
			case "OKBtn":
				if (isSubRankDown) {
					subRankDownDialog.OnCloseDialog ();
					isStartUpFadeOut = true;
					commonUIManager.FadeUI.FadeOut (MenuConstants.SCENE_FADE_TIME);

				} else if (isHonnerPointDown) {
					pointDownDialog.OnCloseDialog ();
					isStartUpFadeOut = true;
					commonUIManager.FadeUI.FadeOut (MenuConstants.SCENE_FADE_TIME);

				} else {
					commonDialogUIManager.OnCloseDialog ();
				}

				break;
			case "LeftBtn":
				commonDialogUIManager.OnCloseDialog ();

				// レースIDを破棄する
				if (isRaceResume) {
					// NO retires the race: with isRaceSuspend cleared, OnGetRaceResultInit sends
					// RETIRE.
					globalParam.isRaceSuspend = false;
				}

				break;
			case "RightBtn":
				commonDialogUIManager.OnCloseDialog ();

				// レース再開する
				if (isRaceResume) {
					// YES resumes: OnGetRaceResultInit sends RETURN_RACE, and Update later loads
					// Race.
					globalParam.isRaceSuspend = true;
				}
				break;
			default:
				break;
			}
		}
	}
}
