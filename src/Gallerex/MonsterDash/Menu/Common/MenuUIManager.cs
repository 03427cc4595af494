/*
 * Runs the header and footer shared by the menu screens through one static instance. Each frame it
 * redraws the rank, experience, gold, crystal and stamina readouts, the footer badges and the
 * background crossfade. It also keeps at most one registered main-root object for the current
 * scene. Awake caches singletons, derives stamina from the last recovery timestamp, and builds the
 * race schedule lists read by a self-rescheduling home notice check. Footer taps pass two flags,
 * IsMenuButtonTapEnabled here and IsButtonTapEnabled on MenuUIInfo, before MoveScene runs. An
 * inherited state machine advances on DO_NEXT: its server-date handlers request the date, Update
 * polls for it, and the result re-seeds the clock; a day rollover opens a dialog whose OK button
 * fades out to the Download scene.
 */
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Common.Dialog;
using Gallerex.MonsterDash.Menu.Friend;
using Gallerex.MonsterDash.Menu.Home;
using Gallerex.MonsterDash.Menu.Race;
using Gallerex.MonsterDash.Menu.StartUp;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.NguiEx;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Common
{
	/// <summary>
	/// メニュー画面のユーザインターフェース管理クラス.
	/// </summary>
	public class MenuUIManager : BaseUIManager
	{
		/// <summary>
		/// 所持クリスタル増加時エフェクトの表示時間.
		/// </summary>
		private readonly float BILLING_ITEM_EFFECT_TIME = 1.5f;

		/// <summary>
		/// メニュー種別を表す列挙型.
		/// </summary>
		enum MENU_BUTTON_KIND
		{
			/// <summary>
			/// The order HOME to OTHER is cast to an index into iconObjList and
			/// iconAdditiveObjList, so both inspector lists must hold their icons in this same
			/// order.
			/// </summary>
			HOME,
			MONSTER,
			SHOP,
			GACHA,
			FRIEND,
			OTHER,
		};

		#region public object

		/// <summary>
		/// プロパティ：フレンド通知存在判定フラグ.
		/// </summary>
		public bool IsFriendNotice { get; set; }

		/// <summary>
		/// プロパティ：メニュー-UIルートパネルパネル.
		/// </summary>
		public UIPanel MenuUIRootPanel
		{
			get { return menuUiRootPanel; }
		}

		/// <summary>
		/// プロパティ：変更エリアオブジェクト.
		/// </summary>
		public GameObject VariabilityAreaObj
		{
			get { return variabilityAreaObj; }
		}

		/// <summary>
		/// プロパティ：ボタンエリアオブジェクト.
		/// </summary>
		public GameObject BtnAreaObj
		{
			get { return btnAreaObj; }
		}

		/// <summary>
		/// プロパティ：モンスターソートダイアログ.
		/// </summary>
		public SortDialog MonsterSortDialog
		{
			get { return sortDialog; }
		}

		/// <summary>
		/// プロパティ：所有数超過ダイアログ.
		/// </summary>
		public MonsterBoxOverflowDialog MonsterBoxOverflowDialog
		{
			get { return monsterBoxOverflowDialog; }
		}

		/// <summary>
		/// プロパティ：メニュー[Menu帯]-カメラオブジェクト.
		/// </summary>
		public GameObject MenuCameraObj
		{
			get { return menuCameraObj; }
		}

		/// <summary>
		/// プロパティ：レース開催中通知表示フラグ
		/// </summary>
		public bool IsRaceNoticeShow
		{
			get { return isRaceNoticeShow; }
		}

		/// <summary>
		/// プロパティ：インスタンス.
		/// </summary>
		public static MenuUIManager Instance
		{
			// Set in Awake, so it refers to the most recently awakened MenuUIManager and is null
			// before any Awake has run.
			get { return instance; }
		}

		/// <summary>
		/// プロパティ：シングルプレイレース開催中通知対象リスト.
		/// </summary>
		public List<StageSchedulePacket> SingleStageSchedulePacketList
		{
			// Awake replaces these lists with freshly built ones, so a reference taken from these
			// properties before Awake points to the initial empty lists.
			get { return singleStageSchedulePacketList; }
		}

		/// <summary>
		/// プロパティ：マルチプレイレース開催中通知対象リスト.
		/// </summary>
		public List<StageSchedulePacket> MultiStageSchedulePacketList
		{
			get { return multiStageSchedulePacketList; }
		}

		/// <summary>
		/// プロパティ：パーティプレイレース開催中通知対象リスト.
		/// </summary>
		public List<StageSchedulePacket> PartyStageSchedulePacketList
		{
			get { return partyStageSchedulePacketList; }
		}
		#endregion

		#region private object
		/// <summary>
		/// メニュー-UIルートパネルパネル.
		/// </summary>
		[SerializeField]
		private UIPanel menuUiRootPanel;

		/// <summary>
		/// ランクバッジ.
		/// </summary>
		[SerializeField]
		private UISprite rankBadge;

		/// <summary>
		/// ランク[☆]マーク.
		/// </summary>
		[SerializeField]
		private UISprite[] rankStars;

		/// <summary>
		/// ユーザーランクラベル.
		/// </summary>
		[SerializeField]
		private UILabel playerRankLabel;

		/// <summary>
		/// 残りExPラベル.
		/// </summary>
		[SerializeField]
		private UILabel nextExpLabel;

		/// <summary>
		/// 所持金ラベル.
		/// </summary>
		[SerializeField]
		private UILabel goldLabel;

		/// <summary>
		/// 所持クリスタルラベル.
		/// </summary>
		[SerializeField]
		private UILabel billingItemLabel;

		/// <summary>
		/// 所持クリスタル増加時エフェクト.
		/// </summary>
		[SerializeField]
		private GameObject billingItemEffectObj;

		/// <summary>
		/// 所持クリスタル増加時エフェクト停止時間.
		/// </summary>
		private float billingItemEffectCountDown;

		/// <summary>
		/// ユーザー名ラベル.
		/// </summary>
		[SerializeField]
		private UILabel playerNameLabel;

		/// <summary>
		/// 体力ラベル.
		/// </summary>
		[SerializeField]
		private UILabel vitalityLabel;

		/// <summary>
		/// 体力回復時間オブジェクト.
		/// </summary>
		[SerializeField]
		private GameObject vitalityFillTimeObj;

		/// <summary>
		/// 経験値ゲージゲージオブジェクト.
		/// </summary>
		[SerializeField]
		private GameObject expGaugeForegroundObj;

		/// <summary>
		/// 体力ゲージゲージオブジェクト.
		/// </summary>
		[SerializeField]
		private GameObject vitalityGaugeForegroundObj;

		/// <summary>
		/// 名誉ポイントラベル.
		/// </summary>
		[SerializeField]
		private UILabel honorPointLabel;

		/// <summary>
		/// メニューボタンリスト.
		/// </summary>
		[SerializeField]
		private List<UIButton> menuButtonList;

		/// <summary>
		/// 変更エリアオブジェクト.
		/// </summary>
		[SerializeField]
		private GameObject variabilityAreaObj;

		/// <summary>
		/// ボタンエリアオブジェクト.
		/// </summary>
		[SerializeField]
		private GameObject btnAreaObj;

		/// <summary>
		/// ソート条件ダイアログ.
		/// </summary>
		[SerializeField]
		private SortDialog sortDialog;

		/// <summary>
		/// 所有数超過ダイアログ.
		/// </summary>
		[SerializeField]
		private MonsterBoxOverflowDialog monsterBoxOverflowDialog;

		/// <summary>
		/// メニュー[ホーム]-通知オブジェクト.
		/// </summary>
		[SerializeField]
		private GameObject homeNoticeObj;

		/// <summary>
		/// メニュー[モンスター]-通知オブジェクト.
		/// </summary>
		[SerializeField]
		private GameObject monsterNoticeObj;

		/// <summary>
		/// メニュー[ショップ]-通知オブジェクト.
		/// </summary>
		[SerializeField]
		private GameObject shopNoticeObj;

		/// <summary>
		/// メニュー[ガチャ]-通知オブジェクト.
		/// </summary>
		[SerializeField]
		private GameObject gachaNoticeObj;

		/// <summary>
		/// メニュー[フレンド]-通知オブジェクト.
		/// </summary>
		[SerializeField]
		private GameObject friendNoticeObj;

		/// <summary>
		/// メニュー[その他]-通知オブジェクト.
		/// </summary>
		[SerializeField]
		private GameObject otherNoticeObj;

		/// <summary>
		/// アイコンオブジェクトリスト.
		/// </summary>
		[SerializeField]
		private List<GameObject> iconObjList;

		/// <summary>
		/// アイコン@加算モードオブジェクトリスト.
		/// </summary>
		[SerializeField]
		private List<GameObject> iconAdditiveObjList;

		/// <summary>
		/// 背景：個別オブジェクト.
		/// </summary>
		[SerializeField]
		private GameObject backgroundHomeObj;

		/// <summary>
		/// 背景：一般オブジェクト.
		/// </summary>
		[SerializeField]
		private GameObject backgroundDefaultObj;

		/// <summary>
		/// ボタン被りオブジェクト.
		/// </summary>
		[SerializeField]
		private GameObject btnShadowObj;

		/// <summary>
		/// メニュー[Menu帯]-カメラオブジェクト.
		/// </summary>
		[SerializeField]
		private GameObject menuCameraObj;

		/// <summary>
		/// レース開催中通知表示フラグ
		/// </summary>
		private bool isRaceNoticeShow = false;
		#endregion

		#region private static object

		/// <summary>
		/// インスタンス.
		/// </summary>
		private static MenuUIManager instance;
		#endregion

		#region
		/// <summary>
		/// 体力回復時間計測用カウントダウン.
		/// </summary>
		private float countDown;

		/// <summary>
		/// プレイヤーに設定されている最大体力.
		/// </summary>
		private int maxStamina;

		/// <summary>
		/// メニューボタンタップ処理有効フラグ.
		/// </summary>
		/// <remarks>ボタンタップ処理を無効にしたい場合はこちらを使用する.</remarks>
		public bool IsMenuButtonTapEnabled = false;
		#endregion

		/// <summary>
		/// 初期化フラグ.
		/// </summary>
		private bool isInitialized = false;

		/// <summary>
		/// Set only by OnOpenedInformationDialog; OnTapDialogProc and OnClosedInformationDialog
		/// read it to treat the open information dialog as the date-change dialog.
		/// </summary>
		private bool isDateChange = false;

		private SoundManager soundManager;

		/// <summary>
		/// PlayerPrefs関連処理ユーティリティクラス.
		/// </summary>
		private PlayerPrefsUtil playerPrefsUtil;

		/// <summary>
		/// バックグラウンド移行時間.
		/// </summary>
		DateTime pauseDateTime;

		/// <summary>
		/// プレイヤーオブジェクト.
		/// </summary>
		private PlayerObject playerObject;

		/// <summary>
		/// 計算済み体力回復完了予定時間.
		/// </summary>
		private DateTime recoveryDateTime;

		/// <summary>
		/// 計算済み起床時点での体力値.
		/// </summary>
		private int nowStaminaForAwake;

		/// <summary>
		/// 所持クリスタル保持用変数.
		/// </summary>
		private int orgTotalCrystal;

		/// <summary>
		/// メニュー-UI共通情報オブジェクト.
		/// </summary>
		private MenuUIInfo menuUIInfo;

		/// <summary>
		/// チャック日付情報APIの接続中フラグ.
		/// </summary>
		private bool isGetServerDateApiConnect = false;

		/// <summary>
		/// 日時ユーティリティクラス.
		/// </summary>
		private DateTimeUtil dateTimeUtil;

		/// <summary>
		/// Created anew by OnGetServerDateInit for each request; Update polls it while
		/// isGetServerDateApiConnect is true, and OnGetServerDateResult reads its outcome.
		/// </summary>
		private Assets.Script.ApiClient.SystemDateApiClient systemDateApiClient;

		// メインルートのオブジェクトを所持管理するキュー
		private Queue<GameObject> mainRootQueue = new Queue<GameObject>();

		/// <summary>
		/// 開催中通知用シングル対象ステージリスト(ミドルフォーマット).
		/// </summary>
		List<StageSchedulePacket> singleStageSchedulePacketList = new List<StageSchedulePacket>();

		/// <summary>
		/// 開催中通知用マルチ対象ステージリスト(ミドルフォーマット).
		/// </summary>
		List<StageSchedulePacket> multiStageSchedulePacketList = new List<StageSchedulePacket>();

		/// <summary>
		/// 開催中通知用パーティ対象ステージリスト(ミドルフォーマット).
		/// </summary>
		List<StageSchedulePacket> partyStageSchedulePacketList = new List<StageSchedulePacket>();
		#region Unity methods

		/// <summary>
		/// 起動時の処理.
		/// </summary>
		private void Awake()
		{
			// A later MenuUIManager's Awake overwrites this reference.
			instance = this;

			playerObject = PlayerObject.getInstance();
			PlayerStatusPacket playerStatus = playerObject.PlayerStatus;

			dateTimeUtil = DateTimeUtil.Instance;

			playerPrefsUtil = new PlayerPrefsUtil();
			soundManager = Singleton<SoundManager>.Instance;

			// Briefly activating each dialog lets Unity run its own Awake before it is hidden
			// again. It is left at zero scale while inactive.
			sortDialog.gameObject.SetActive(true);
			sortDialog.gameObject.transform.localScale = Vector3.zero;
			sortDialog.gameObject.SetActive(false);

			monsterBoxOverflowDialog.gameObject.SetActive(true);
			monsterBoxOverflowDialog.gameObject.transform.localScale = Vector3.zero;
			monsterBoxOverflowDialog.gameObject.SetActive(false);

			// The common dialog's notifications go to this object from the start; OnDateChange and
			// OnTapProcForMenu reassign NotifyObj later.
			commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
			commonDialogUIManager.NotifyObj = gameObject;

			// Must run after playerObject and dateTimeUtil are assigned above, since it reads
			// both. Passing true stores the full-recovery time and the stamina baseline that every
			// later frame's recalculation starts from.
			CalcStaminaRecoverySeconds(true);	// スリープ起床分

			// 背景：一般用を透明にして非表示
			backgroundDefaultObj.GetComponent<UITexture>().alpha = 0;
			// The general background starts transparent and inactive so that UpdateBackground can
			// later activate it and fade it in from zero.
			backgroundDefaultObj.SetActive(false);

			menuUIInfo = MenuUIInfo.getInstance();
			PlayerFriendPacket playerFriendPacket = menuUIInfo.PlayerFriend;

			// Baseline crystal count; UpdatePlayerInfo plays the gain effect only when a later
			// count exceeds this value.
			this.orgTotalCrystal = menuUIInfo.GetCrystalEntityNum();
			UpdateFriendNotice();

			Debug.Log("IsFriendNotice [" + IsFriendNotice + "]");

			// 開催中レース:ホームお知らせ用レース開催日時情報取得・設定
			AllStageSchedulePacket allStageSchedulePacket = menuUIInfo.AllStageSchedule;

			// 開催中レース情報 シングルプレイ
			PlayModeStageSchedulePacket singlePlayModeStageSchedulePacket = allStageSchedulePacket.singlePlayStageSchedulePacket;
			// Each mode's list is the normal schedules followed by the event schedules, rebuilt
			// from MenuUIInfo every time Awake runs.
			this.singleStageSchedulePacketList = new List<StageSchedulePacket>();
			this.singleStageSchedulePacketList.AddRange(singlePlayModeStageSchedulePacket.normalStageSchedulePacketList);
			this.singleStageSchedulePacketList.AddRange(singlePlayModeStageSchedulePacket.eventStageSchedulePacketList);

			// 開催中レース情報 マルチプレイ
			PlayModeStageSchedulePacket multiPlayModeStageSchedulePacket = allStageSchedulePacket.multiPlayStageSchedulePacket;
			this.multiStageSchedulePacketList = new List<StageSchedulePacket>();
			this.multiStageSchedulePacketList.AddRange(multiPlayModeStageSchedulePacket.normalStageSchedulePacketList);
			this.multiStageSchedulePacketList.AddRange(multiPlayModeStageSchedulePacket.eventStageSchedulePacketList);
			
			// 開催中レース情報 パーティプレイ
			PlayModeStageSchedulePacket partyPlayModeStageSchedulePacket = allStageSchedulePacket.partyPlayStageSchedulePacket;
			this.partyStageSchedulePacketList = new List<StageSchedulePacket>();
			this.partyStageSchedulePacketList.AddRange(partyPlayModeStageSchedulePacket.normalStageSchedulePacketList);
			// The single and multi lists must be filled before the home notice check that follows,
			// because that check reads them.
			this.partyStageSchedulePacketList.AddRange(partyPlayModeStageSchedulePacket.eventStageSchedulePacketList);

			// 開催中レース：開催中レースお知らせ
			UpdateFooterNoticeHome();

		}

		/// <summary>
		/// 体力回復時間に回復体力を算出する.
		/// </summary>
		/// <remarks>
		/// 例えば、１分間に１体力回復するマスタで、最大体力が９９、設置時点での体力が９８、
		/// 経過時間が１０分であれば、最大体力９９に対して１に体力回復する.
		/// </remarks>
		/// <param name="isAwake">スリープ起床フラグ.</param>
		private void CalcStaminaRecoverySeconds(bool isAwake)
		{
			// Does nothing when the player status is missing.
			PlayerStatusPacket playerStatus = playerObject.PlayerStatus;
			if (playerStatus == null)
			{
				return;
			}

			// At or above max stamina the countdown is forced to 0, which UpdateStamina reads as
			// "no timer to show".
			if (playerStatus.nowStamina < playerStatus.maxStamina)
			{
				DateTime lastStaminaDate = playerStatus.lastStaminaDate;

				MasterDataContainer master = MasterDataContainer.GetInstance();
				float staminaRecoverySeconds = master.GameDesign.staminaRecoverySeconds;
				// Only the awake call sets the full-recovery target: last recovery time plus (max
				// − current) intervals, truncated to whole seconds. Example with 60 s intervals,
				// max 99, current 90 and last recovery at 10:00:00: the target is 10:00:00 + 540 s
				// = 10:09:00.
				if (isAwake)
				{
					// スリープ起動時、前回体力回復時間を取得して０になるまでの時間を更新する
					recoveryDateTime = lastStaminaDate.AddSeconds((int)((playerStatus.maxStamina - playerStatus.nowStamina) * staminaRecoverySeconds));
					// Later calls add recovered points to this saved baseline instead of to the
					// live value. Each frame therefore recomputes stamina from the same start and
					// does not accumulate increments.
					nowStaminaForAwake = playerStatus.nowStamina;		// スリープ起動時状態の体力を保存（重要！）
				}

				DateTime nowDate = dateTimeUtil.NowDateTime;
				TimeSpan tsNow_recovery = recoveryDateTime - nowDate;
				// Example continued: at 10:05:30 the time to full is 210 s and the time since the
				// last recovery is 330 s.
				TimeSpan tsNow_last = nowDate - lastStaminaDate;
				// Once the target time has passed, stamina snaps to max, however long the app was
				// away.
				if (tsNow_recovery.TotalSeconds <= 0)
				{
					playerStatus.nowStamina = playerStatus.maxStamina;
					countDown = 0.0f;

				} else
				{
					// Whole intervals elapsed since the last recovery. In the example, 330 / 60
					// gives 5 points, so stamina becomes 90 + 5 = 95.
					int recoveryStamina = (int)(tsNow_last.TotalSeconds / staminaRecoverySeconds);
					playerStatus.nowStamina = nowStaminaForAwake + recoveryStamina;
					// Seconds until the next point is the time to full modulo one interval: 210 %
					// 60 = 30 s in the example.
					countDown = (float)(tsNow_recovery.TotalSeconds % staminaRecoverySeconds);
				}

			} else
			{
				countDown = 0.0f;
			}
		}

		/// <summary>
		/// Start処理.
		/// </summary>
		private void Start()
		{
			// Forcing black first makes the fade-in always start from a fully dark screen.
			CommonUIManager commonUI = Singleton<CommonUIManager>.Instance;
			commonUI.FadeUI.BlackOut();

			commonUI.FadeUI.FadeIn(MenuConstants.SCENE_FADE_TIME);
		}

		/// <summary>
		/// Update毎に行う処理.
		/// </summary>
		private void Update()
		{
			// Runs before the fade check, so the header stays current even during the fade-out. It
			// can also leave for StartUp if player data is gone.
			UpdatePlayerInfo();

			// 暗転中の処理制御
			if (isFadeOut)
			{
				// After a date-change fade-out, the scene load is issued once the fade has
				// finished. Returning every frame skips all other updates until the scene changes.
				if (Singleton<CommonUIManager>.Instance.FadeUI.IsFade() == false)
				{
					// NOTE フェードアウト完了後にローディング画面にまだ遷移していない場合はこちらで遷移処理を行なう
					Application.LoadLevel("Download");
				}

				return;
			}

			// Polls the request sent by OnGetServerDateInit. Clearing the flag reopens input
			// before the state machine moves on to the result handler.
			if (uiManagerFsm.Fsm.ActiveStateName.Equals("GetServerDateWait") && isGetServerDateApiConnect)
			{
				if (systemDateApiClient.CheckUpdateComplete())
				{
					isGetServerDateApiConnect = false;
					SetUIManagerFsmEvent("DO_NEXT");
				}
			}

			// Recalculates stamina from the clock before UpdateStamina draws it, so
			// UpdateStamina's own countdown only affects the display within a frame.
			CalcStaminaRecoverySeconds(false);
			UpdateStamina();						// 毎フレーム更新

			// フッター-通知関連更新
			UpdateFooterNotice();

			// 背景フェード制御
			UpdateBackground();

			// The early return skips the main-root trimming and the button-shadow toggle for that
			// frame.
			if (IsDateChange())
			{
				// 日付が変わっていてかつ入力を抑止されていないときにダイアログを表示する.
				OnDateChange();	// 日付変更時処理
				return;
			}

			// メインルート保持オブジェクト数が2つ以上ある場合は1つに抑えておく
			if ( mainRootQueue.Count > 1 )
			{
				// 現在のシーン名を取得
				SceneNameDefine.SCENE nowScene = menuUIInfo.NowScene;

				// Example with the queue [A(home), B(monster), C(home)] while on home: B is
				// destroyed for the wrong scene, A is destroyed as the older home object, and only
				// C is kept.
				Queue<GameObject> tempQueue = new Queue<GameObject>();

				while ( mainRootQueue.Count > 0 )
				{
					GameObject gameObj = mainRootQueue.Dequeue();
					// A destroyed Unity object compares equal to null, so objects already
					// destroyed elsewhere simply drop out of the queue.
					if ( gameObj == null )
					{
						// オブジェクトがnullの場合処理しない
						continue;
					}

					// オブジェクトのシーン名確認
					SceneName nowSceneName = gameObj.GetComponent<SceneName>();
					// An object without a SceneName component counts as belonging to another scene
					// and is destroyed.
					if ( nowSceneName == null || nowSceneName.Scene != nowScene )
					{
						// 保持しているオブジェクトが保持すべきでないシーンに属している場合は無条件に削除
						Destroy( gameObj );

					} else
					{
						// 現在シーンに属しているオブジェクトは控えておく
						tempQueue.Enqueue( gameObj );
					}
				}

				// 保持可能数1件まで古いものから削除する
				while ( tempQueue.Count > 1 )
				{
					// Dequeuing removes the oldest entries first, so the most recently registered
					// object survives.
					Destroy( tempQueue.Dequeue() );
				}

				// 保持するべきメインルート保持オブジェクトのみセットしなおす
				mainRootQueue = tempQueue;
			}

			// The shadow object is shown whenever taps are disabled, covering the menu buttons.
			if (IsMenuButtonTapEnabled)
			{
				// メニューボタン押下可能時
				btnShadowObj.SetActive(false);

			} else
			{
				// メニューボタン押下不可時
				btnShadowObj.SetActive(true);
			}
		}

		/// <summary>
		/// アプリケーション中断時処理.
		/// </summary>
		/// <param name="pauseStatus">中断状態.</param>
		void OnApplicationPause(bool pauseStatus)
		{
			// Unity passes true when the app moves to the background and false when it returns.
			if (pauseStatus)
			{
				Debug.Log("applicationWillResionActive or onPause");

			} else
			{
				Debug.Log("applicationDidBecomeActive or onResume");

				// Only the Wait state advances on resume; in any other state, returning from the
				// background changes nothing here.
				if (uiManagerFsm.Fsm.ActiveStateName.Equals("Wait"))
				{
					SetUIManagerFsmEvent("DO_NEXT");
				}
			}
		}

		#endregion

		#region private method

		/// <summary>
		/// 日付変更チェック.
		/// </summary>
		/// <returns>日付変更が發生している場合はtrue.</returns>
		private bool IsDateChange()
		{
			// Every guard below returns false, which postpones the date-change dialog to a later
			// frame rather than dropping it, since Update asks again each frame.
			if (menuUIInfo.IsDateChangeCheckEnabled == false)
			{
				return false;
			}

			if (menuUIInfo.IsButtonTapEnabled == false)
			{
				return false;
			}

			if (commonDialogUIManager.IsDialogOpen)
			{
				// 表示中はfalse（このダイアログが重複して表示されると押下不可になる）
				return false;
			}

			CommonUIManager commonManager = Singleton<CommonUIManager>.Instance;
			if (commonManager.MonsterDetailUI.CameraObj.activeSelf)
			{
				// メニュー画面ではモンスター詳細画面表示中の場合はfalse(モンスター詳細画面表示中にメニューボタンを押すと画面遷移が中途半端になり操作不可になる為)
				return false;
			}

			WebViewUIManager webViewUIManager = Singleton<WebViewUIManager>.Instance;
			if (webViewUIManager.CameraObj.activeSelf)
			{
				// ウェブ画面表示中はfalse
				return false;
			}

			// Only after every UI guard passes is the actual day comparison delegated to
			// DateTimeUtil.
			return dateTimeUtil.IsDateChange();
		}

		/// <summary>
		/// Any pending friend request sets the notice. Without requests, the notice is set if any
		/// current friend's id is missing from the id list kept in PlayerPrefs. With no requests
		/// and no friends it is false. Update only reads the resulting flag, so callers must call
		/// this again for it to change.
		/// </summary>
		public void UpdateFriendNotice()
		{
			bool isFriendNotice = false;
			// フレンドリクエスト者の人数 (1名以上でフレンド通知表示)
			PlayerFriendPacket playerFriendPacket = menuUIInfo.PlayerFriend;
			List<PlayerSnapshotPacket> friendRequestList = playerFriendPacket.friendRequestList;
			if (friendRequestList.Count > 0)
			{
				isFriendNotice = true;
			} else
			{
				List<PlayerSnapshotPacket> mFriendList = playerFriendPacket.friendList;
				// Checked only when there are no requests. The loop stops at the first friend
				// whose id is not in the stored list.
				List<int> friendIdList = playerPrefsUtil.FriendIdList;
				foreach (PlayerSnapshotPacket snapshot in mFriendList)
				{
					if (!friendIdList.Contains(snapshot.playerId))
					{
						isFriendNotice = true;
						break;
					}
				}
			}

			IsFriendNotice = isFriendNotice;
		}

		/// <summary>
		/// メニューボタンタップ時の処理.
		/// </summary>
		/// <param name="btnArea">ボタンエリア.</param>
		/// <param name="btnObj">押下されたボタンオブジェクト.</param>
		public void OnTapProcForMenu(GameObject btnArea, GameObject btnObj)
		{
			// Four gates must all pass: MenuUIInfo's tap flag, this class's tap flag, a finished
			// menu move-in, and no server-date request in flight.
			if (menuUIInfo.IsButtonTapEnabled == false)
			{
				return;
			}

			// ボタン押下処理不可
			if (IsMenuButtonTapEnabled == false)
			{
				return;
			}

			if (menuUIInfo.IsMenuMoveInFinished == false)
			{
				return;
			}

			if (isGetServerDateApiConnect)
			{
				return;
			}

			NextSceneName nextSceneName = btnObj.GetComponent<NextSceneName>();
			Debug.Log("menuUIInfo.isNowSceneMenuTop() [" + menuUIInfo.isNowSceneMenuTop() + "], menuUIInfo.NowScene [" + menuUIInfo.NowScene + "], nextSceneName.nextScene [" + nextSceneName.nextScene + "]");
			// Re-tapping the current screen's button does nothing beyond sound while at a menu top
			// scene or on the billing-item shop screen. Any other sub-screen of the same menu
			// falls through and moves scene.
			if (menuUIInfo.NowScene == nextSceneName.nextScene)
			{
				// 現在のシーンと移動しようとするシーンが一緒の場合に、メニュー画面のｽｺｱ反映等のポジション位置であれば何もしない.
				if (menuUIInfo.isNowSceneMenuTop() || menuUIInfo.NowScene == SceneNameDefine.SCENE.MAIN_SHOP_BUY_BILLING_ITEM)
				{
					Debug.Log("menuUIInfo.NowScene [" + menuUIInfo.NowScene + "]");
					Singleton<SoundManager>.Instance.PlaySe("se04", false, 1.0f);
					menuUIInfo.IsButtonTapEnabled = true;
					return;
				}
			}

			// [NOTE] クリスタル購入は専用画面のためここに記載
			if (nextSceneName.getNextSceneName() == "ShopExchangeGold")
			{
				// クリスタル購入画面(Monster Dashでは未使用)は、フラグを戻しておく
				menuUIInfo.IsButtonTapEnabled = true;
				return;
			}

			// Both flags are cleared before MoveScene, so the guards above reject further taps
			// until they are set true again.
			menuUIInfo.IsButtonTapEnabled = false;
			menuUIInfo.IsMenuMoveInFinished = false;

			// ソート条件ダイアログがオープン中の場合はクローズ
			if (sortDialog.isDialogOpen)
			{
				sortDialog.isSortConditionUpdate = false;
				sortDialog.OnCloseDialog();
				Singleton<SoundManager>.Instance.PlaySe("se05", false, 1.0f);
			}

			// 所有数超過ダイアログがオープン中の場合はクローズ
			if (monsterBoxOverflowDialog.isDialogOpen)
			{
				monsterBoxOverflowDialog.OnCloseDialog();
				Singleton<SoundManager>.Instance.PlaySe("se05", false, 1.0f);
			}

			// 操作説明機能共通ダイアログが表示中の場合はクローズする.
			if (commonDialogUIManager.IsDialogOpen && commonDialogUIManager.DialogType != CommonDialogUIManager.DIALOG_TYPE.NETWORK)
			{
				// NOTE それぞれのダイアログで開くモンスターIDはすぐ閉じるので指定する必要はない為nullを指定する
				commonDialogUIManager.NotifyObj = null;
				// Only non-network dialogs are closed; a NETWORK dialog stays open across the
				// scene change.
				commonDialogUIManager.OnCloseDialog();
			}

			FriendRequestListUIManager friendRequestListUIManager = FriendRequestListUIManager.Instance;
			// The null check skips this step when no FriendRequestListUIManager instance exists.
			if (friendRequestListUIManager != null)
			{
				FriendRequestDialogManager friendRequestDialogManager = friendRequestListUIManager.FriendRequestDialogManager;
				friendRequestDialogManager.NotifyObj = null;
				friendRequestDialogManager.OnCloseDialog();
			}

			Debug.Log("Next Scene [" + nextSceneName + "]");
			Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);

			TweenScale tweenScale = btnObj.GetComponentInChildren<TweenScale>();
			if (tweenScale != null)
			{
				// Resetting before enabling replays the button's press animation from its start,
				// even if it was mid-play.
				tweenScale.ResetToBeginning();
				tweenScale.enabled = true;
			}

			// シーンの移動（ｽｺｱ反映等の処理も行う場所）
			MoveScene(nextSceneName);
		}

		/// <summary>
		/// [ホームのみ表示するボタンの]ボタンタップ時の処理.
		/// </summary>
		/// <param name="btnName">ボタン名.</param>
		public void OnTapButtonHomeOnly(ButtonName btnName)
		{
			// The tag is read before the scene check, but only the RankBadgeBtn name does
			// anything, and only on the home scene.
			string tagName = btnName.getButtonName();

			Debug.Log("Menu.OnTapButton():btnName [" + btnName + "]");
			if (menuUIInfo.NowScene != SceneNameDefine.SCENE.MENU_HOME)
			{
				// ホーム限定で有効
				Debug.Log("is only home scene valid");
				return;
			}

			// Taps are ignored while a server-date request is in flight.
			if (isGetServerDateApiConnect)
			{
				return;
			}

			HomeUIManager homeUIManager = HomeUIManager.Instance;
			switch (tagName)
			{
				case "RankBadgeBtn":
					// ランクバッジをタップした場合はランキング画面を開く
					Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
					homeUIManager.OnOpenRankWebView();
					break;

				default:
					break;
			}
		}

		public override void OnTapDialogProc(ButtonName btnName)
		{
			// Only the OK button matters, and only while the date-change dialog is open; other
			// dialogs' OK taps fall through unhandled here.
			string tagName = btnName.getButtonName();

			Debug.Log("Menu.OnTapDialogProc() : btnName [" + tagName + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

			if (menuUIInfo.IsButtonTapEnabled == false)
			{
				return;
			}

			if (isGetServerDateApiConnect)
			{
				return;
			}

			switch (tagName)
			{
				case "OKBtn":
					// OKボタンをタップした場合はゲームを継続
					if (isDateChange)
					{
						// Taps stay disabled; closing the dialog leads to
						// OnClosedInformationDialog, which starts the fade-out that ends in the
						// Download scene load.
						menuUIInfo.IsButtonTapEnabled = false;
						soundManager.PlaySe("se00", false, 1.0f);

						commonDialogUIManager.OnCloseDialog();
					}
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Called when the information dialog opens; this marks any later OK tap or close as
		/// belonging to the date-change dialog.
		/// </summary>
		public override void OnOpenedInformationDialog()
		{
			// 日付変更フラグをtrueにする.
			isDateChange = true;
		}

		/// <summary>
		/// インフォメーションダイアログ 閉じる処理.
		/// </summary>
		public void OnClosedInformationDialog()
		{
			// 日付変更ダイアログのクローズの場合は、フェード処理を実施する.
			if (isDateChange)
			{
				// Setting isFadeOut makes Update stop normal processing and load the Download
				// scene once the fade completes.
				Singleton<CommonUIManager>.Instance.FadeUI.FadeOut(MenuConstants.SCENE_FADE_TIME);

				isFadeOut = true;
			}
		}

		/// <summary>
		/// 初期化処理.
		/// </summary>
		private void OnInitialize()
		{
			// Draws the header once before the state machine moves on, so the first visible frame
			// is already filled.
			UpdatePlayerInfo();

			SetUIManagerFsmEvent("DO_NEXT");
		}

		/// <summary>
		/// アニメーション再生.
		/// </summary>
		private void OnFadeIn()
		{
			// フッター-ホームボタン演出再生
			GameObject homeIcon = iconObjList[0];
			// Index 0 is HOME in MENU_BUTTON_KIND; the home icon's scale and glow tweens play as
			// part of the opening.
			TweenScale tween = homeIcon.GetComponent<TweenScale>();
			tween.enabled = true;

			GameObject homeAdditiveIcon = iconAdditiveObjList[0];
			TweenAlpha tweenAlpha = homeAdditiveIcon.GetComponent<TweenAlpha>();
			tweenAlpha.enabled = true;

			// Menu taps become possible only once this opening step has run; until then the button
			// shadow stays on.
			IsMenuButtonTapEnabled = true;

			SetUIManagerFsmEvent("DO_NEXT");
		}

		/// <summary>
		/// ユーザー操作待ち.
		/// </summary>
		private void OnWait()
		{
		}

		/// <summary>
		/// サーバから日付を取得する.
		/// </summary>
		private void OnGetServerDateInit()
		{
			// A new client is created for every request. OnGetServerDateWait then sets the flag
			// that makes Update poll this client.
			systemDateApiClient = new Assets.Script.ApiClient.SystemDateApiClient();
			systemDateApiClient.Request();

			SetUIManagerFsmEvent("DO_NEXT");
		}

		/// <summary>
		/// サーバから日付情報が返却されるまでWait.
		/// </summary>
		private void OnGetServerDateWait()
		{
			// While this flag is true, all three tap handlers ignore input.
			isGetServerDateApiConnect = true;
		}

		/// <summary>
		/// サーバから受け取った日付を受け取り処理する.
		/// </summary>
		private void OnGetServerDateResult()
		{
			// On an error or maintenance response the state machine advances without touching the
			// clock or stamina.
			if (systemDateApiClient.CheckError())
			{
				SetUIManagerFsmEvent("DO_NEXT");
				return;
			}

			if (systemDateApiClient.CheckMaintenance())
			{
				SetUIManagerFsmEvent("DO_NEXT");
				return;
			}

			SystemDatePacket serverDatePacket = systemDateApiClient.GetResult();

			// DateTimeUtilクラスの日時初期化処理
			DateTime date = serverDatePacket.date;
			// The field is replaced by the instance InitializeForResume returns, so every later
			// NowDateTime read is based on the server date.
			dateTimeUtil = DateTimeUtil.InitializeForResume(date);
			DateTime nowDate = dateTimeUtil.NowDateTime;

			DateTime systemDateTime = DateTime.Now;
			// The offset between server-based time and device time is only logged.
			TimeSpan tsNow = nowDate - systemDateTime;
			Debug.Log("NowDateTime : DateTimeUtil [" + nowDate + "], System [" + systemDateTime + "], tsNow.TotalSeconds [" + tsNow.TotalSeconds + "]");

			// 体力値再計算
			CalcStaminaRecoverySeconds(false);

			SetUIManagerFsmEvent("DO_NEXT");
		}

		/// <summary>
		/// 日付変更時の処理.
		/// </summary>
		public virtual void OnDateChange()
		{
			// isDialogCloseEventDisabled is a BaseUIManager field set before the dialog opens.
			isDialogCloseEventDisabled = true;

			// ダイアログ表示
			InformationDialog infoDialog = commonDialogUIManager.InfoDialog;
			string contents = ExLocalization.Get("Menu_Common_DateChangeDialog_Title");
			string detail = ExLocalization.Get("Menu_Common_DateChangeDialog_Detail");
			infoDialog.init(0, 608, 320, contents, detail);

			// The dialog reports back to this object, which is how OnOpenedInformationDialog,
			// OnTapDialogProc and OnClosedInformationDialog receive its events.
			commonDialogUIManager.NotifyObj = this.gameObject;

			// ダイアログ起動.
			commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2f, false);
			// The dialog camera's collider is switched on after opening so the dialog receives
			// touches.
			commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = true;
		}

		/// <summary>
		/// Refreshes every header readout; Update calls it each frame and OnInitialize calls it
		/// once. If the player object, its status or the master data is missing, it destroys the
		/// common dialog manager's object and loads StartUp instead.
		/// </summary>
		public void UpdatePlayerInfo()
		{
			PlayerObject playerObject = PlayerObject.getInstance();

			//プレイヤー情報タグが登録されていない場合はスタートアップ画面に戻る
			if (playerObject == null)
			{
				Destroy(commonDialogUIManager.gameObject);
				Application.LoadLevel("StartUp");
				return;
			}

			// ステータス情報が取得できない場合も.
			PlayerStatusPacket playerStatusPacket = playerObject.PlayerStatus;
			if (playerStatusPacket == null)
			{
				Destroy(commonDialogUIManager.gameObject);
				Application.LoadLevel("StartUp");
				return;
			}

			// マスタ
			MasterDataContainer masterData = MasterDataContainer.GetInstance();
			if (masterData == null)
			{
				Destroy(commonDialogUIManager.gameObject);
				Application.LoadLevel("StartUp");
				return;
			}
			playerRankLabel.text = string.Format("{0}", playerStatusPacket.level);

			// 経験値表示左右基準からExpの割合を計算する
			float percentExp = 1.0f;
			// At the level limit the label is blank and the gauge stays full at scale 1.
			if (playerStatusPacket.level == masterData.GameDesign.levelLimit)
			{
				// 現在=レベルリミット
				nextExpLabel.text = string.Empty;

			} else
			{
				int startExp = playerStatusPacket.levelStartExp;
				int totalExp = playerStatusPacket.totalExp;

				int nextExp = playerStatusPacket.levelUpExp;
				int nextNext = nextExp - totalExp;

				if (nextNext > 0)
				{
					// Progress within the current level. With a level start of 100, a level-up at
					// 300 and a total of 250, this gives 150 / 200 = 0.75, and the label shows 50
					// remaining.
					percentExp = (float)(totalExp - startExp) / (float)(nextExp - startExp);
					nextExpLabel.text = ExLocalization.Get("Menu_NextExp") + MenuUtil.GetReadableNumberText(nextNext);
				} else
				{
					// Reached when total experience has already hit the level-up value; the gauge
					// stays full and the label is blank.
					nextExpLabel.text = string.Empty;
				}
			}
			Vector3 expLocalScale = expGaugeForegroundObj.transform.localScale;
			// The gauge fills by scaling the foreground along x only, keeping its y and z scale.
			expLocalScale.x = percentExp;
			expGaugeForegroundObj.transform.localScale = expLocalScale;

			goldLabel.text = MenuUtil.GetReadableNumberText(playerStatusPacket.gold);

			// 所持クリスタルの変化時、エフェクトを表示
			CrystalEntity crystalEntity = menuUIInfo.CrystalEntity;
			if (crystalEntity != null)
			{
				int afterTotalCrystal = menuUIInfo.GetCrystalEntityNum();
				// Because orgTotalCrystal is updated to the current count every frame, each
				// increase triggers the effect and sound once. A decrease only updates the label.
				if (orgTotalCrystal < afterTotalCrystal)
				{
					// エフェクト表示＋クランチサウンド
					billingItemEffectObj.SetActive(true);
					billingItemEffectCountDown = BILLING_ITEM_EFFECT_TIME;

					// クリスタルの増加音
					Singleton<SoundManager>.Instance.PlaySe("se59", false, 1.0f);
				}

				// エフェクト表示カウントダウン用
				if (billingItemEffectCountDown > 0)
				{
					// The effect timer only advances while CrystalEntity is non-null, since it
					// lives inside this block; after 1.5 s the effect object is hidden.
					billingItemEffectCountDown -= Time.deltaTime;
					if (billingItemEffectCountDown <= 0)
					{
						billingItemEffectObj.SetActive(false);
					}
				}

				billingItemLabel.text = MenuUtil.GetReadableNumberText(afterTotalCrystal);
				orgTotalCrystal = afterTotalCrystal;
			}

			// Turning off NGUI encoding shows color tags inside a player name as literal text
			// instead of applying them.
			playerNameLabel.supportEncoding = false;
			playerNameLabel.text = playerObject.PlayerName;

			GameObject mainRoot = GameObject.Find("MainRoot");
			GameObject uiRoot = GameObject.Find("UIRoot");
			// While neither root object exists, DO_LOAD_HOME is sent again every frame.
			if (mainRoot == null && uiRoot == null)
			{
				SetUIManagerFsmEvent("DO_LOAD_HOME");
			}

			honorPointLabel.text = string.Format("{0}pt", playerObject.PlayerStatus.honorPoint);

			PlayerSubRankCode playerSubRankCode = playerObject.PlayerStatus.PlayerSubRankCode;
			// The sub-rank code is zero-padded to two digits, so code 3 selects the sprite
			// "rank_badge03".
			rankBadge.spriteName = string.Format("rank_badge{0:D2}", (int)playerSubRankCode);
		}

		/// <summary>
		/// Shows the recovery timer only below max stamina. It also draws the stamina gauge and the
		/// "current/max" label. When the countdown runs out within a frame, stamina goes up by one
		/// point and the countdown restarts at one full interval.
		/// </summary>
		private void UpdateStamina()
		{
			PlayerStatusPacket playerStatus = playerObject.PlayerStatus;
			maxStamina = playerStatus.maxStamina;

			// 体力回復時刻から回復までの時刻表示を更新
			if (playerStatus.nowStamina < maxStamina)
			{
				vitalityFillTimeObj.SetActive(true);

				countDown -= Time.deltaTime;
				UILabel vitalityFillTime = vitalityFillTimeObj.GetComponentInChildren<UILabel>();

				// Example: a countdown of 95.4 s gives 1 minute and 35 seconds, shown as "1：35".
				int min = (int)(countDown / 60);
				int sec = (int)(countDown % 60);
				vitalityFillTime.text = string.Format("{0}：{1:00}", min, sec);

				if (countDown <= 0.0f)
				{
					// 次の体力の回復時間設定
					MasterDataContainer masterData = MasterDataContainer.GetInstance();
					float staminaRecoverySeconds = masterData.GameDesign.staminaRecoverySeconds;
					playerStatus.nowStamina++;
					playerObject.PlayerStatus = playerStatus;

					countDown = staminaRecoverySeconds;
				}

			} else
			{
				vitalityFillTimeObj.SetActive(false);
			}

			// 体力の経過率によって表示を更新
			float percentStaminna = 1.0f;
			// With a max of 0 the ratio would divide by zero, so the gauge stays full; the result
			// is then clamped to 0–1.
			if (maxStamina > 0)
			{
				percentStaminna = (float)playerStatus.nowStamina / (float)maxStamina;
			}
			// 1を超えないように調整
			if (percentStaminna > 1.0f)
			{
				percentStaminna = 1.0f;
			} else if (percentStaminna < 0.0f)
			{
				percentStaminna = 0.0f;
			}
			Vector3 vitalityLocalScale = vitalityGaugeForegroundObj.transform.localScale;
			vitalityLocalScale.x = percentStaminna;
			vitalityGaugeForegroundObj.transform.localScale = vitalityLocalScale;

			// Stamina above max, for example 120 of 99, is shown in yellow using NGUI color tags.
			// A negative value is shown as 0.
			string nowStaminaText = playerStatus.nowStamina > maxStamina ? string.Format("[ffff00]{0}[-]", playerStatus.nowStamina) : string.Format("{0}", Math.Max(0, playerStatus.nowStamina));
			vitalityLabel.text = string.Format("{0}/{1}", nowStaminaText, maxStamina);
		}

		/// <summary>
		/// 画面下メニュー更新.
		/// </summary>
		public void UpdateFooter()
		{
			// コンテンツの表示（ボタンの上部に表示される画像等）

			SceneNameDefine.SCENE nowScene = menuUIInfo.NowScene;

			// First every icon is reset to normal scale and its color tween is stopped at white,
			// and every additive glow is hidden. Only the current menu's icon is then highlighted.
			iconObjList.ForEach(gameObject =>
			{
				gameObject.transform.localScale = Vector3.one;

				// ただしColor演出用モーションだけは一旦止めて白に戻しておく
				TweenColor tweenColor = gameObject.GetComponent<TweenColor>();
				if (tweenColor != null)
				{
					tweenColor.enabled = false;
					gameObject.GetComponent<UISprite>().color = Color.white;
				}
			});

			iconAdditiveObjList.ForEach(gameObject =>
			{
				TweenAlpha tweenAlpha = gameObject.GetComponent<TweenAlpha>();
				if (tweenAlpha != null)
				{
					tweenAlpha.enabled = false;
					gameObject.GetComponent<UITexture>().enabled = false;
				}
			});

			GameObject btnObj = null;
			GameObject addObj = null;
			// Each menu matches its own top scene or a block of 100 scene enum values; for
			// example, the value 350 selects MONSTER. Scenes outside these blocks leave no icon
			// highlighted.
			if (nowScene == SceneNameDefine.SCENE.MENU_HOME || (100 <= ((int)nowScene) && ((int)nowScene) <= 199))
			{
				// ホーム画面
				btnObj = iconObjList[(int)MENU_BUTTON_KIND.HOME];
				addObj = iconAdditiveObjList[(int)MENU_BUTTON_KIND.HOME];

			} else if (nowScene == SceneNameDefine.SCENE.MENU_MONSTER || (300 <= ((int)nowScene) && ((int)nowScene) <= 399))
			{
				// モンスター詳細画面
				btnObj = iconObjList[(int)MENU_BUTTON_KIND.MONSTER];
				addObj = iconAdditiveObjList[(int)MENU_BUTTON_KIND.MONSTER];

			} else if (nowScene == SceneNameDefine.SCENE.MENU_SHOP || (400 <= ((int)nowScene) && ((int)nowScene) <= 499))
			{
				// ショップ一覧画面
				btnObj = iconObjList[(int)MENU_BUTTON_KIND.SHOP];
				addObj = iconAdditiveObjList[(int)MENU_BUTTON_KIND.SHOP];

			} else if (nowScene == SceneNameDefine.SCENE.MENU_GACHA || (500 <= ((int)nowScene) && ((int)nowScene) <= 599))
			{
				// ガチャ画面
				btnObj = iconObjList[(int)MENU_BUTTON_KIND.GACHA];
				addObj = iconAdditiveObjList[(int)MENU_BUTTON_KIND.GACHA];

			} else if (nowScene == SceneNameDefine.SCENE.MENU_FRIEND || (600 <= ((int)nowScene) && ((int)nowScene) <= 699))
			{
				// フレンド画面
				btnObj = iconObjList[(int)MENU_BUTTON_KIND.FRIEND];
				addObj = iconAdditiveObjList[(int)MENU_BUTTON_KIND.FRIEND];

			} else if (nowScene == SceneNameDefine.SCENE.MENU_OTHER || (700 <= ((int)nowScene) && ((int)nowScene) <= 799))
			{
				// その他画面
				btnObj = iconObjList[(int)MENU_BUTTON_KIND.OTHER];
				addObj = iconAdditiveObjList[(int)MENU_BUTTON_KIND.OTHER];

			}

			if (btnObj != null)
			{
				// 表示演出再生
				TweenColor tweenColor = btnObj.GetComponent<TweenColor>();
				if (tweenColor != null)
				{
					tweenColor.enabled = true;
				}

				// The selected icon is enlarged to 1.2 in x and y.
				btnObj.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);
			}

			if (addObj != null)
			{
				addObj.GetComponent<UITexture>().enabled = true;
				TweenAlpha tweenAlpha = addObj.GetComponent<TweenAlpha>();
				if (tweenAlpha != null)
				{
					tweenAlpha.enabled = true;
				}
			}
		}

		/// <summary>
		/// 背景画像の演出更新.
		/// </summary>
		private void UpdateBackground()
		{
			// On home, the home image fades in until its alpha rises above 0, which then sets
			// isInitialized. Elsewhere, nothing happens until isInitialized is set; after that the
			// general image is activated and crossfaded in over the home image.
			SceneNameDefine.SCENE nowScene = menuUIInfo.NowScene;
			if (nowScene == SceneNameDefine.SCENE.MENU_HOME)
			{
				// ホーム固有画像時

				if (backgroundHomeObj.GetComponent<UITexture>().alpha <= 0.0f)
				{
					// Home固有画像がまだ表示されていない場合はフェードイン処理
					TweenAlpha.Begin(backgroundHomeObj, MenuConstants.MENU_BACKGROUND_FADE_TIME, 1.0f);
					if (backgroundDefaultObj.activeSelf == true)
					{
						TweenAlpha.Begin(backgroundDefaultObj, MenuConstants.MENU_BACKGROUND_FADE_TIME, 0.0f);
					}
				} else if (backgroundHomeObj.GetComponent<UITexture>().alpha >= 0.0f)
				{
					// 初期アニメーション終了後判定
					isInitialized = true;
				}

			} else
			{
				// それ以外の固有画像

				if (isInitialized == false)
				{
					// 初期アニメーション終了前はこのタイミングで＠処理しない
					return;
				}

				// The general background is switched on lazily on the first non-home frame after
				// initialization; Awake left it inactive at alpha 0.
				if (backgroundDefaultObj.activeSelf == false)
				{
					// 背景の表示判定が入ったタイミングで表示開始する
					backgroundDefaultObj.SetActive(true);
				}

				// The crossfade starts only while the general image is still fully transparent.
				if (backgroundDefaultObj.GetComponent<UITexture>().alpha <= 0.0f)
				{
					// 一般画像がまだ表示されていない場合はフェードイン処理
					TweenAlpha.Begin(backgroundHomeObj, MenuConstants.MENU_BACKGROUND_FADE_TIME, 0.0f);
					TweenAlpha.Begin(backgroundDefaultObj, MenuConstants.MENU_BACKGROUND_FADE_TIME, 1.0f);
				}
			}
		}

		/// <summary>
		/// ホームのみの画面下お知らせ更新.
		/// </summary>
		private void UpdateFooterNoticeHome()
		{
			// The single-play list is always checked; the multi list is checked only if no single
			// race gave a notice and the player's level has reached the multi unlock level.
			DateTime nowDate = dateTimeUtil.NowDateTime;
			//
			// レース開催中お知らせ
			//
			var result = RaceNoticeCheckUtil.IsRaceNoticeIncluded(this.singleStageSchedulePacketList, nowDate, RaceNoticeCheckUtil.RACE_NOTICE_CHECK_MODE.SINGLE);
			this.isRaceNoticeShow = result.Notice;
			DateTime resultNextCheckDateTime = result.NextCheckDateTime;
			MasterDataContainer master = MasterDataContainer.GetInstance();
			int multiUnlockLevel = master.GameDesign.multiUnlockLevel;
			PlayerObject playerObject = PlayerObject.getInstance();
			// 開放済みの場合、その後判定を行う
			bool isUnlock = playerObject.PlayerStatus.level >= multiUnlockLevel ? true : false;
			// すでにお知らせ理由が見つかっている場合は判定しない
			if (!this.isRaceNoticeShow && isUnlock)
			{
				// マルチプレイを開放済みならマルチのレース情報を含めて判定する.
				var resultNotResult = RaceNoticeCheckUtil.IsRaceNoticeIncluded(this.multiStageSchedulePacketList, nowDate, RaceNoticeCheckUtil.RACE_NOTICE_CHECK_MODE.MULTI_ALL);
				// Keeps the earlier of the two next-check times. If single returns 12:00 and multi
				// 11:30, the next check is at 11:30.
				resultNextCheckDateTime = resultNextCheckDateTime.CompareTo(resultNotResult.NextCheckDateTime) >= 0 ? resultNotResult.NextCheckDateTime : resultNextCheckDateTime;
				this.isRaceNoticeShow = resultNotResult.Notice;
			}
			// フッターお知らせ：レース開催中に文字を出すかどうか
			homeNoticeObj.SetActive(this.isRaceNoticeShow);

			// Passes itself with the next check time to SetReservedAction, so the notice is
			// re-evaluated when a race opens or closes.
			this.SetReservedAction(resultNextCheckDateTime, UpdateFooterNoticeHome);
		}

		/// <summary>
		/// フッターお知らせの更新
		/// </summary>
		private void UpdateFooterNotice()
		{
			// The monster badge counts PlayerPrefs' new-monster list, and the gacha badge counts
			// possible pulls. The friend badge mirrors IsFriendNotice, and the shop and other
			// badges are always hidden.
			PlayerObject playerObject = PlayerObject.getInstance();

			int newMonsterCount = playerPrefsUtil.NewMonsterMuIdList.Count;
			if (newMonsterCount > 0)
			{
				monsterNoticeObj.SetActive(true);
				// Counts above MenuConstants.MAX_BADGE_COUNT are shown as "99+".
				monsterNoticeObj.GetComponentInChildren<UILabel>().text = newMonsterCount > MenuConstants.MAX_BADGE_COUNT ? "99+" : string.Format("{0}", newMonsterCount);
			} else
			{
				monsterNoticeObj.SetActive(false);
			}

			// ショップ購入可能判定はない
			shopNoticeObj.SetActive(false);

			// 開催中の通常ガチャのガチャポイントで引ける回数を数字表記する
			// NOTE ガチャポイント数÷必要ポイント数がガチャポイントで引く回数になる.
			DateTime nowDate = dateTimeUtil.NowDateTime;
			AllGachaSchedulePacket allGachaSchedulePacket = menuUIInfo.AllGachaSchedule;
			List<GachaSchedulePacket> gachaSchedulePacketList = allGachaSchedulePacket.normalGachaSchedulePacketList;
			int gachaPoint = 0;
			if (gachaSchedulePacketList != null)
			{
				foreach (GachaSchedulePacket gachaSchedulePacket in gachaSchedulePacketList)
				{
					// A gacha counts as running when now lies between its start and end dates,
					// both included; the first running normal gacha supplies the cost per pull.
					DateTime startDate = gachaSchedulePacket.startDate;
					DateTime endDate = gachaSchedulePacket.endDate;
					// 開催時間内
					if (nowDate.CompareTo(startDate) < 0 || nowDate.CompareTo(endDate) > 0)
					{
						// 開催時間外なのでスキップ
						continue;
					}
					// ここまで来たなら開催中の情報
					gachaPoint = gachaSchedulePacket.gachaPoint;
					break;
				}
			}
			int totalGachaPoint = playerObject.PlayerStatus.gachaPoint;
			// 整数のため端数は切り捨て
			int availableGachaCount = 0;
			if (gachaPoint > 0)
			{
				// Integer division drops the remainder: 250 points at 100 per pull allow 2 pulls.
				// With no running gacha the cost stays 0 and no badge is shown.
				availableGachaCount = (int)(totalGachaPoint / gachaPoint);
			}

			if (availableGachaCount > 0)
			{
				gachaNoticeObj.SetActive(true);
				var tempGachaLabel = gachaNoticeObj.GetComponentInChildren<UILabel>();
				if (tempGachaLabel != null)
					tempGachaLabel.text = availableGachaCount > MenuConstants.MAX_BADGE_COUNT ? "99+" : string.Format("{0}", availableGachaCount);
			} else
			{
				gachaNoticeObj.SetActive(false);
			}

			// フレンド通知
			if (IsFriendNotice)
			{
				friendNoticeObj.SetActive(true);
			} else
			{
				friendNoticeObj.SetActive(false);
			}

			// その他通知（UI作成されていないため常に表示しない）
			otherNoticeObj.SetActive(false);
		}

		/// <summary>
		/// メインルート追加時の呼び出しメソッド.
		/// </summary>
		/// <param name="mainRoot">メインルート.</param>
		public void RegisterMainRootObject(GameObject mainRoot)
		{
			// Only objects tagged MainUI are queued; Update later trims the queue to one object
			// belonging to the current scene.
			if ( mainRoot.tag.Equals( "MainUI" ) )
			{
				mainRootQueue.Enqueue( mainRoot );
			}
		}
		#endregion
	}
}
