/*
 * Drives the global-matching waiting screen. Awake registers with the common dialog manager and
 * builds the cup information panel, and Start initializes the shared RoomManager for a global
 * room. While isRoomUpdate is set, Update pumps the room every frame, mirrors its network-dialog
 * flag, and enables or disables the cancel button. On ApiGiveUp it switches to Home; on Finish it
 * fades out and then loads the Race scene. An app pause or a room timeout arms a disconnect dialog
 * whose OK button fades to the Title scene. The bool flags make each of these transitions fire
 * only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Race.StageSelect;
using Gallerex.MonsterDash.Menu.Race.TeamSelect;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Packet;
using Gallerex.Coffee.Event;

namespace Gallerex.MonsterDash.Menu.Race.RaceGlobalMatching
{
    /// <summary>
    /// RaceGlobalMatching画面のUI管理用クラス.
    /// </summary>
    public class RaceGlobalMatchingUIManager : BaseUIManager
    {
		/// <summary>
		/// バトルカップ情報のPrefab.
		/// </summary>
		[SerializeField]
		private Object cupInformationPref;
		
		/// <summary>
		/// カップ情報の親オブジェクト.
		/// </summary>
		[SerializeField]
		private GameObject cupInformationParent;

		/// <summary>
		/// プレイヤー表示用画像のアクティブリスト.
		/// </summary>
		[SerializeField]
		private List<GameObject> playerActiveSpriteObjList;

		/// <summary>
		/// プレイヤー表示用画像の非アクティブリスト.
		/// </summary>
		[SerializeField]
		private List<GameObject> playerInactiveSpriteObjList;

		/// <summary>
		/// 戻るボタン.
		/// </summary>
		[SerializeField]
		private UIButton cancelBtnObj;
		
        /// <summary>
        /// シーンフェードアウトの実行中かを表すフラグ.<br />
        /// true : 実行中, false : 実行中ではない.
        /// </summary>
        private bool isSceneFadeOut;
		
		/// <summary>
		/// メニューUIInfoの参照.
		/// </summary>
		private MenuUIInfo menuUIInfo;

		/// <summary>
		/// サブステージ情報.
		/// </summary>
		private StageSelectSubButtonInfo stageSelectSubButtonInfo;
		
		/// <summary>
		/// ルームマネージャーの参照. 
		/// </summary>
		private RoomManager roomManager;
		
		/// <summary>
		/// ネットワークダイアログを表示しているかのフラグ.
		/// </summary>
		private bool isDispNetworkDialog;
		
		/// <summary>
		/// タイムアウト切断しているか.
		/// </summary>
		private bool isTimeOutDisconnect;
		
		/// <summary>
		/// 対戦画面へ遷移中.
		/// </summary>
		private bool isMovingRace;

		/// <summary>
		/// 戻るボタン.
		/// </summary>
		private UIButton cancelBtn;

		/// <summary>
		/// 戻るボタンのラベル.
		/// </summary>
		private UILabel cancelBtnLabel;
		
		/// <summary>
		/// Roomを監視.
		/// </summary>
		private bool isRoomUpdate;
		
		/// <summary>
		/// タイトルに戻るフラグ.
		/// </summary>
		private bool isGoToTitle;

		/// <summary>
		/// フェードUIの参照.
		/// </summary>
		private FadeUI fadeUI;

        /// <summary>
        /// 切断ダイアログ表示用コルーチン.
        /// </summary>
		private IEnumerator openDisconnectDialog;

        /// <summary>
        /// Awake.
        /// </summary>
        private void Awake()
        {
            // Dialog notifications from the shared dialog manager are sent to this object, so
            // OnTapDialogProc below receives the dialog's button taps.
            this.commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
            this.commonDialogUIManager.NotifyObj = this.gameObject;
			
			this.menuUIInfo = MenuUIInfo.getInstance();

			// CreateButtonInfo sets isInitializeComplete, which Update waits for before it starts
			// the move-in animation.
			this.CreateButtonInfo();
        }

        /// <summary>
        /// Start.
        /// </summary>
        private void Start()
        {
			this.roomManager = RoomManager.Instance;
			// Passes this screen and the player's id, and asks for a global room. The room manager
			// is pumped only from Update, so nothing happens before the first frame.
			this.roomManager.Initialize(this, PlayerObject.getInstance().PlayerId, 
				RoomManager.ROOM_PLAY_TYPE.Global, false);

			// フェードUIを取得.
			this.fadeUI = Singleton<CommonUIManager>.Instance.FadeUI;
			// Fade notifications go to this object. Update polls IsFade rather than waiting for a
			// callback.
			this.fadeUI.NotifyObj = this.gameObject;

			this.isDispNetworkDialog = false;
			this.isTimeOutDisconnect = false;
			this.isMovingRace = false;
			this.isGoToTitle = false;
			// Setting isRoomUpdate to true is what starts the per-frame room pumping. It is
			// cleared once a terminal state (ApiGiveUp or Finish) has been handled, so the scene
			// switch is triggered only once.
			this.isRoomUpdate = true;

			// ボタンオブジェクト取得.
			this.cancelBtn = this.cancelBtnObj.GetComponent<UIButton>();
			// The label is kept so that UpdateLeaveBtn can grey out the text together with the
			// disabled button.
			this.cancelBtnLabel = this.cancelBtnObj.GetComponentInChildren<UILabel>();
        }

        /// <summary>
        /// Update
        /// </summary>
        private void Update()
        {
			// サーバーとステートの更新.
        	if (this.roomManager != null && this.isRoomUpdate)
        	{
        		// Advances the room's server communication and state. Every check below reads the
        		// result of this call, so it must stay first.
        		this.roomManager.Update();

        		// ネットワークエラーの処理.
        		if (this.isDispNetworkDialog)
        		{
        			// The dialog is closed only if the dialog currently shown is the NETWORK one.
        			// A different dialog opened in the meantime is left open, and the flag stays
        			// set until the network dialog itself is shown and then closed.
        			if (!this.roomManager.isNetworkDialig() && this.commonDialogUIManager.DialogType == CommonDialogUIManager.DIALOG_TYPE.NETWORK)
        			{
        				this.commonDialogUIManager.OnCloseDialog();
        				this.isDispNetworkDialog = false;
        			}
        		}
        		else
        		{
					if (this.roomManager.isNetworkDialig())
					{
						this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2f, false);
						// The flag keeps the network dialog from being reopened on every frame
						// while the room keeps reporting the condition.
						this.isDispNetworkDialog = true;
					}
				}
				
				// 離脱できるかの判定.
				this.UpdateLeaveBtn(this.roomManager.IsAllowLeaving);
				
        		// ApiGiveUp sends the player back to Home through the main FSM. Clearing
        		// isRoomUpdate stops further room processing and prevents the event from firing
        		// again.
        		if (this.roomManager.RoomState == RoomManager.ROOM_STATE.ApiGiveUp)
        		{
					this.SetMainRootFsmString("NextSceneName", "Home");
					this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
					this.isRoomUpdate = false;
				}
        		else if (this.roomManager.RoomState == RoomManager.ROOM_STATE.Finish)
        		{
					// 対戦へ.
					this.isSceneFadeOut = true;
					// The Race scene is not loaded here. The fade starts now, and the
					// isSceneFadeOut branch below loads Race once the fade ends. isMovingRace
					// makes a resume from pause skip the disconnect dialog during this transition.
					Singleton<CommonUIManager>.Instance.FadeUI.FadeOut(MenuConstants.SCENE_FADE_TIME);
					this.isMovingRace = true;
					this.isRoomUpdate = false;
				}
			}
			
			// タイトルに戻る.
			if (this.isGoToTitle && !this.fadeUI.IsFade())
			{
				// Waits for the fade started by the dialog's OK button to finish before loading
				// Title. The flag is cleared so the scene is loaded only once.
				Application.LoadLevel("Title");
				this.isGoToTitle = false;
			}

			// フェード演出中にシーンを遷移する.
            if (this.isSceneFadeOut)
            {
                if (!Singleton<CommonUIManager>.Instance.FadeUI.IsFade())
                {
                    this.isSceneFadeOut = false;
                    // The player's maximum monster muid is copied into the MenuUIInfo instance
                    // before the scene change. MenuUIInfo is reached through getInstance, so the
                    // Race scene can read the value.
                    this.menuUIInfo.MaxPlayerMonsterMuId = PlayerObject.getInstance().MaxPlayerMonsterMuId;

					Singleton<CommonUIManager>.Instance.IndicatorUI.Show();
					// The loading indicator and tips are shown just before the synchronous scene
					// load.
					Singleton<CommonUIManager>.Instance.TipsUI.Show();
                    Application.LoadLevel("Race");
                }
            }
            else
            {
            	// アンドロイド処理.
				this.CheckAndroidKeyTap();
				
	            // 初期化完了後、UIの移動演出を開始する.
	            if (this.isMoveInEnabled && this.isInitializeComplete)
	            {
		            // The flag is cleared first so the move-in event and the FSM's DO_NEXT fire
		            // only once.
		            this.isMoveInEnabled = false;
		
		            // オブジェクトの移動演出.
		            this.SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
		
		            // 次の状態へ.
		            this.SetUIManagerFsmEvent("DO_NEXT");
		        }
		    }
        }

        /// <summary>
        /// アプリ一時停止通知.(スマホ出るかタスクキル)
        /// </summary>
        /// <param name="pauseStatus">true : 一時停止中, false : 通常動作中</param>
        private void OnApplicationPause(bool pauseStatus)
        {
        	// Going to the background disconnects the room and marks the session as timed out. On
        	// resume, that mark opens the disconnect dialog, and its OK button then leads to
        	// Title.
        	if (pauseStatus)
        	{
        		// ホームボタンorタスクキル.
				if (this.roomManager != null)
				{
					this.roomManager.Disconnect();
					this.isTimeOutDisconnect = true;
				}
			}
			else
			{
				// isMovingScene comes from the base class. During either scene transition the
				// resume is ignored, so no dialog appears over the transition.
				if (this.isMovingScene || this.isMovingRace)
				{
					// シーンを遷移する演出中であれば、何もしない.
					return;
				}
				
        		// ホームボタンから戻ってきた.
        		if (this.isTimeOutDisconnect)
        		{
        			// The coroutine is stored so that OnUpdateWhenMoveScene can stop it if the
        			// screen is left before the dialog opens.
        			this.openDisconnectDialog = this.OnOpenDisconnectDialog();
					StartCoroutine(openDisconnectDialog);
				}
			}
        }
        
        /// <summary>
        /// アプリケーション終了通知.
        /// </summary>
        private void OnApplicationQuit()
        {
        	if (this.roomManager != null)
        	{
        		// The room is disconnected only if Start has already set roomManager.
        		this.roomManager.Disconnect();
        	}
        }

		/// <summary>
		/// ネットワークダイアログを閉じたら呼び出す.
		/// </summary>
		public void OnClosedNetworkDialog()
		{
		}
		
		/// <summary>
		/// 汎用エラーダイアログを閉じたら呼び出す.
		/// </summary>
		public void OnClosedErrorDialog()
		{
		}

        /// <summary>
        /// ルームタイムアウト通知.
        /// </summary>
        public override void OnTimeOutDisconnect()
        {
        	// 親クラスの処理.
        	base.OnTimeOutDisconnect();

			// Sets the timeout flag so that OK in the upcoming dialog fades to Title instead of
			// simply closing the dialog.
			this.isTimeOutDisconnect = true;
			this.openDisconnectDialog = this.OnOpenDisconnectDialog();
			StartCoroutine(openDisconnectDialog);
		}
		
		/// <summary>
		/// 初期化.
		/// </summary>
		private void OnInitialize()
		{
			// Records this screen as the current scene in the shared menu info.
			this.menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_RACE_GLOBAL_MATCHING;
		}
		
		/// <summary>
		/// マッチング開始.
		/// </summary>
		private void OnShowList()
		{
			// While the room is being pumped, UpdateLeaveBtn overwrites this flag on every frame.
			// The value set here therefore lasts only until the next Update.
			this.menuUIInfo.IsButtonTapEnabled = true;
		}

		/// <summary>
		/// ハンドル1.
		/// </summary>
		/// <param name="btnName">ボタン名称</param>
		public override void OnTapProc(ButtonName btnName)
		{
			// ボタンタップで呼び出し.
			string sname = btnName.getButtonName();
			Debug.Log("RaceGlobalMatching.OnTapProc() : btnName [" + sname + "], IsButtonTapEnabled [" + this.menuUIInfo.IsButtonTapEnabled + "]");

			// ボタンのタップ禁止.
			if (!this.menuUIInfo.IsButtonTapEnabled) { return; }
		
			switch (sname)
			{
		        // キャンセル.
				case "BackSceneBtn":
				// Both button names take the same leave path.
				case "CancelBtn":
					// With no room manager, the code falls through and leaves without
					// disconnecting. If the room forbids leaving, the break ignores the tap and
					// the screen stays.
					if (this.roomManager == null)
					{
					}
					else if (this.roomManager.IsAllowLeaving)
					{
						this.roomManager.Disconnect();
					}
					else
					{
			        	// 抜けるアクションが取れるときのみ、制御有り.
						break;
					}
					
		        	// ボタンタップ禁止.
		        	this.menuUIInfo.IsButtonTapEnabled = false;
				
					// SE再生.
					Singleton<SoundManager>.Instance.PlaySe("se01");
					
					if (this.commonDialogUIManager.IsDialogOpen)
					{
						// Any open dialog is closed so it does not stay on screen across the scene
						// switch.
						this.commonDialogUIManager.OnCloseDialog();
					}
					
					// Returns to team selection through the main FSM's scene-switch event.
					this.SetMainRootFsmString("NextSceneName", "RaceTeamSelect");
					this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
					break;
		    }
		}

        /// <summary>
        /// ハンドル3.
        /// </summary>
        /// <param name="btnName">ボタン名称</param>
        public override void OnTapDialogProc(ButtonName btnName)
        {
        	// ボタンタップで呼び出し.
			string sname = btnName.getButtonName();
			Debug.Log ("RaceGlobalMatching.OnTapDialogProc() : btnName [" + sname + "]");
				
			switch (sname)
			{
				// OK fades to Title only after a timeout or a pause disconnect; in any other case
				// it just closes the dialog.
				case "OKBtn":
					// タイムアウト切断時はタイトルに戻る.
					if (this.isTimeOutDisconnect)
					{
						this.fadeUI.FadeOut(MenuConstants.SCENE_FADE_TIME);
						this.isGoToTitle = true;
					}
					break;
			}
			// The dialog is closed for every button, including names this switch does not handle.
			this.commonDialogUIManager.OnCloseDialog();
        }
        
        /// <summary>
        /// プレイヤーの参加人数更新.
        /// </summary>
        /// <param name="count">参加人数</param>
		public override void OnUpdateEntryPlayerInfo(int count)
		{
			// Each index toggles one pair of active and inactive sprites, so the inactive list
			// must be at least as long as the active list. For example, with 4 slots and count 3,
			// slots 0 to 2 show active and slot 3 shows inactive. A count of zero or less makes
			// every slot inactive, and a count above the list length makes every slot active.
			for (int i = 0; i < this.playerActiveSpriteObjList.Count; i++)
			{
				if (i < count)
				{
					this.playerActiveSpriteObjList[i].SetActive(true);
					this.playerInactiveSpriteObjList[i].SetActive(false);
				}
				else
				{
					this.playerActiveSpriteObjList[i].SetActive(false);
					this.playerInactiveSpriteObjList[i].SetActive(true);
				}
			}
		}
		
		/// <summary>
		/// ボタン情報を生成.
		/// </summary>
		private void CreateButtonInfo()
		{
			// ステージ情報を設定.
			this.stageSelectSubButtonInfo = this.menuUIInfo.SelectSubStage;
			
			// インスタンスを生成.
			GameObject cupInfoObj = Instantiate(this.cupInformationPref) as GameObject;
			// The cast yields a GameObject only if the prefab reference is itself a GameObject.
			cupInfoObj.SetActive(true);
			// 親を設定.
			cupInfoObj.transform.parent = this.cupInformationParent.transform;
			// Setting transform.parent keeps the object's world transform. The scale is therefore
			// reset to one afterwards, and the local position is set to 240 units above the
			// parent's origin.
			cupInfoObj.transform.localScale = Vector3.one;
			// 表示位置を設定.
			cupInfoObj.transform.localPosition = new Vector3(0.0f, 240.0f, 0.0f);
			// 初期化処理.
			CupInformation cupInfo = cupInfoObj.GetComponent<CupInformation>();
			// The cup panel shows the sub-stage that was selected earlier and stored in the shared
			// menu info.
			cupInfo.Initialize(this.stageSelectSubButtonInfo);
			
            // This flag, together with isMoveInEnabled, lets Update start the move-in animation.
            this.isInitializeComplete = true;
		}
		
        /// <summary>
        /// 明示的に画面を閉じようとした際に、<br />
        /// 画面遷移を通常時と変えて良いかを決定するために使用する
        /// </summary>
        public override void OnUpdateWhenMoveScene()
        {
			// Without a room manager, the base scene-move handling is skipped entirely.
			if (this.roomManager == null) { return; }
			
			// 離脱出来るかチェック.
			if (this.roomManager.IsAllowLeaving || this.roomManager.RoomState == RoomManager.ROOM_STATE.ApiGiveUp)
			{
				// 離脱可能状態.
				this.roomManager.Disconnect();
			}
			else
			{
				// 離脱不可能状態.
				return;
			}
			
        	// 親クラス実装.
			base.OnUpdateWhenMoveScene();
			
			// Any dialog and any pending disconnect-dialog coroutine are cleared, so neither pops
			// up after the screen starts moving away.
			if (this.commonDialogUIManager != null)
			{
				this.commonDialogUIManager.OnCloseDialog();
			}
			
        	// コルーチン停止.
			if (this.openDisconnectDialog != null)
			{
            	StopCoroutine(this.openDisconnectDialog);
            }
        }
        
        /// <summary>
        /// 離脱ボタンの表示更新.
        /// </summary>
        /// <param name="isAllow">離脱出来るか</param>
        private void UpdateLeaveBtn(bool isAllow)
        {
        	// One flag drives three things: the button's enabled state, the label colour (white or
        	// grey) and the global tap flag that OnTapProc checks.
        	if (isAllow)
        	{
        		this.cancelBtn.isEnabled = true;
        		this.cancelBtnLabel.color = Color.white;
        		this.menuUIInfo.IsButtonTapEnabled = true;
        	}
        	else
        	{
        		this.cancelBtn.isEnabled = false;
        		this.cancelBtnLabel.color = Color.gray;
        		this.menuUIInfo.IsButtonTapEnabled = false;
        	}
        }
	}
}
