/*
 * Runs the friend-match waiting room screen by polling the RoomManager singleton and mirroring its
 * state onto the UI. Awake builds the cup panel and sets isInitializeComplete. Start initializes a
 * Friend room for the local player and caches the button components. While isRoomUpdate is set,
 * each Update frame advances the room, shows the match code, follows the network dialog, toggles
 * the start and leave buttons and counts down the room expiry. It also reacts once to ApiGiveUp
 * (switch to Home) or Finish (fade, then load Race). Pause disconnects and stores the time, resume
 * offers re-entry or a disconnect dialog, and OnTapDialogProc then either reconnects or fades to
 * Title.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Gallerex.Coffee.UI;
using Gallerex.Commons;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Coupon;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Culture;
using Gallerex.MonsterDash.Menu.Race.TeamSelect;
using Gallerex.MonsterDash.Race;
using Gallerex.MonsterDash.Race.TilemapProducer;
using Gallerex.SNS;
using Gallerex.Sdk.NguiEx;
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Race.RaceFriendMatching
{
    /// <summary>
    /// レースの「フレンドマッチング」シーンにおける画面制御を一元化して行うクラス
    /// </summary>
    public class RaceFriendMatchingUIManager : BaseUIManager
    {
        #region フィールド(SerializeField)

        /// <summary>
        /// Instantiated once in CreateButtonInfo and cast with as GameObject, so it must be a
        /// GameObject prefab that carries a CupInformation component.
        /// </summary>
        [SerializeField]
        UnityEngine.Object cupInformationPref;

        /// <summary>
        /// CupInformationの位置調節
        /// </summary>
        [SerializeField]
        float cupInfomationPositionY = 240;

        /// <summary>
        /// CupInformationの親オブジェクト
        /// </summary>
        [SerializeField]
        GameObject cupInformationParent;

        /// <summary>
        ///  フレンドマッチ情報
        /// </summary>
        [SerializeField]
        UILabel friendMatchCodeLabel;

        /// <summary>
        /// プレイヤー情報のリスト
        /// </summary>
        [SerializeField]
        List<FriendMatchingPlayerInfo> friendMatchingPlayerInfoList;

        /// <summary>
        /// ルーム有効時間のラベル
        /// </summary>
        [SerializeField]
        UILabel roomExpireTime;

            
        /// <summary>
        /// レース開始ボタンのオブジェクト
        /// </summary>
        [SerializeField]
        GameObject startBtnObj;

        /// <summary>
        /// キャンセルボタンのオブジェクト
        /// </summary>
        [SerializeField]
        GameObject cancelBtnObj;
        #endregion

        #region フィールド

        /// <summary>
        /// プレイヤー名前一覧
        /// </summary>
        List<string> playerNameList;

        /// <summary>
        /// シーンのフェードアウトを実行中か
        /// </summary>
        private bool isSceneFadeOut;
        
        /// <summary>
        /// フレンドマッチ情報を更新したか
        /// </summary>
        private bool isUpdateFriendMatchCodeLabel;
        

        /// <summary>
        /// ゲーム画面に遷移しているか
        /// </summary>
        private bool isMovingRace;

        /// <summary>
        /// タイトルに遷移するか
        /// </summary>
        private bool isGoToTitle;
        
        /// <summary>
        /// ルームが更新されているか
        /// </summary>
        private bool isRoomUpdate;

        /// <summary>
        /// Roomマネージャー
        /// </summary>
        private RoomManager roomManager;

        /// <summary>
        /// ネットワークダイアログを表示しているか
        /// </summary>
        private bool isDisplayNetworkDialog;

        /// <summary>
        /// ルームの有効期限が切れているか
        /// </summary>
        private bool isRoomeExpired;

        /// <summary>
        /// 時間切れ切断を行ったか
        /// </summary>
        private bool isTimeOutDisconnect;

        /// <summary>
        /// エントリー中のプレイヤー数
        /// </summary>
        private int entryPlayerNum;
        
        /// <summary>
        /// メニューUI情報
        /// </summary>
        private MenuUIInfo menuUIInfo;

        /// <summary>
        /// スタートボタン
        /// </summary>
        private UIButton startBtn;

        /// <summary>
        /// スタートボタンのラベル
        /// </summary>
        private UILabel startBtnLabel;

        /// <summary>
        /// キャンセルボタン
        /// </summary>
        private UIButton cancelBtn;

        /// <summary>
        /// キャンセルボタンのラベル
        /// </summary>
        private UILabel cancelBtnLabel;
 
        /// <summary>
        /// フェード
        /// </summary>
        private FadeUI fadeUI;

        /// <summary>
        /// 再接続ダイアログの表示コルーチン
        /// </summary>
        private IEnumerator openReEntryDialog;

        /// <summary>
        /// 切断ダイアログの表示コルーチン
        /// </summary>
        private IEnumerator openDisconnectDialog;
        #endregion

        #region イベント

        #region Awake
        /// <summary>
        /// Startメソッド呼び出し前に呼び出される
        /// </summary>
        void Awake()
        {
            // 確認ダイアログの生成処理
            commonDialogUIManager = CommonDialogUIManager.Instance;
            // Points the shared dialog manager at this object, which holds the OnTapDialogProc and
            // OnClosedInformationDialog handlers.
            commonDialogUIManager.NotifyObj = gameObject;
            // Runs in Awake so that isInitializeComplete is already set when Update first checks
            // it for the move-in.
            CreateButtonInfo();
        }
        #endregion

        #region Start
        /// <summary>
        /// 生成時に呼ばれる
        /// </summary>
        void Start()
        {
            roomManager = RoomManager.Instance;
            // The three-argument form opens a fresh Friend room. OnTapDialogProc uses the same
            // call with a trailing true when the player reconnects.
            roomManager.Initialize(this, PlayerObject.getInstance().PlayerId, RoomManager.ROOM_PLAY_TYPE.Friend);
            this.isRoomeExpired = false;
            this.isDisplayNetworkDialog = false;
            this.isUpdateFriendMatchCodeLabel = false;
            this.isTimeOutDisconnect = false;
            this.isMovingRace = false;
            this.isGoToTitle = false;
            // Enables room polling in Update. It is cleared once the room reaches ApiGiveUp or
            // Finish, so those branches act only once.
            this.isRoomUpdate = true;
            this.menuUIInfo = MenuUIInfo.getInstance();
            this.fadeUI = CommonUIManager.Instance.FadeUI;
            fadeUI.NotifyObj = gameObject;
            // Start runs before the first Update, so these cached components are ready before
            // Update reads them every frame.
            this.startBtn = startBtnObj.GetComponent<UIButton>();
            this.startBtnLabel = startBtn.GetComponentInChildren<UILabel>();
            this.cancelBtn = cancelBtnObj.GetComponent<UIButton>();
            this.cancelBtnLabel = cancelBtnObj.GetComponentInChildren<UILabel>();
        }
        #endregion

        #region Update
        /// <summary>
        /// 毎フレーム呼ばれる
        /// </summary>
        void Update()
        {
            // ルームの更新
            if (roomManager != null && isRoomUpdate) {
                // Advances the room first; every check below reads the state this call leaves
                // behind.
                roomManager.Update();

                // フレンドマッチ情報を設定
                if (!this.isUpdateFriendMatchCodeLabel && roomManager.FriendMatchCode != null)
                {
                    // Written only on the first frame the code is non-null; the flag stops later
                    // frames from rewriting the label.
                    friendMatchCodeLabel.text = roomManager.FriendMatchCode;
                    this.isUpdateFriendMatchCodeLabel = true;
                }

                // ネットワークダイアログを表示するかを設定
                if (this.isDisplayNetworkDialog) {
                    // Closes the dialog only if the open one is still the network type. Otherwise
                    // the flag stays set and the check repeats on later frames.
                    if (!roomManager.isNetworkDialig() &&
                        commonDialogUIManager.DialogType
                            == CommonDialogUIManager.DIALOG_TYPE.NETWORK) {
                        commonDialogUIManager.OnCloseDialog();
                        this.isDisplayNetworkDialog = false;
                    }
                } else {
                    // ネットワークダイアログを表示しているかを設定
                    if (roomManager.isNetworkDialig()) {
                        commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2.0f, false);
                        // The flag stops the network dialog from being reopened on every frame
                        // while the room keeps reporting it.
                        this.isDisplayNetworkDialog = true;
                    }
                }

                // スタートボタン押下が可能か設定
                if (roomManager.IsStartBtnAuthority) {
                    // On the first frame the button appears, it is shown disabled and grey. The
                    // count check just below then sets its real state in the same frame.
                    if (!startBtnObj.activeSelf) {
                        startBtnObj.SetActive(true);
                        startBtn.isEnabled = false;
                        startBtnLabel.color = Color.gray;
                    }

                    // entryPlayerNum comes from OnUpdateEntryPlayerInfo. Below
                    // MenuConstants.MIN_RACE_FRIEND_USER_NUM entries the button stays grey and
                    // cannot be pressed.
                    if (entryPlayerNum >= MenuConstants.MIN_RACE_FRIEND_USER_NUM) {
                        startBtn.isEnabled = true;
                        startBtnLabel.color = Color.white;
                    } else {
                        startBtn.isEnabled = false;
                        startBtnLabel.color = Color.gray;
                    }
                }
                else
                {
                    // Players without start authority never see the button.
                    if (startBtnObj.activeSelf) {
                        startBtnObj.SetActive(false);
                    }
                }
                
                // 退室ボタン更新
                UpdateLeaveBtn(roomManager.IsAllowLeaving);

                // Only Waiting, ApiGiveUp and Finish are handled; any other state just keeps
                // polling.
                if (roomManager.RoomState == RoomManager.ROOM_STATE.Waiting) {

                    if (roomManager.RoomExpireTime <= 0) {
                        // On expiry the room is disconnected and dropped. roomManager being null
                        // stops all further polling, and isRoomeExpired lets
                        // OnClosedInformationDialog send the player to Title.
                        roomManager.Disconnect();
                        this.roomManager = null;
                        this.isRoomeExpired = true;
                        this.openDisconnectDialog = OnOpenDisconnectDialog();
                        StartCoroutine(openDisconnectDialog);
                    } else {
                        // RoomExpireTime is treated as milliseconds. For example, 3725500 gives
                        // 3725 s, which is 1 h, (125 / 60) = 2 min and 5 s, shown as "01:02:05".
                        int totalSeconds = Mathf.FloorToInt(roomManager.RoomExpireTime / 1000);
                        int hours = totalSeconds / 3600;
                        int minites = (totalSeconds % 3600) / 60;
                        int seconds = totalSeconds % 60;

                        roomExpireTime.text = string.Format("{0:D2}", hours) + ":" +
                            string.Format("{0:D2}", minites) + ":" + string.Format("{0:D2}", seconds);
                    }

                } else if (roomManager.RoomState == RoomManager.ROOM_STATE.ApiGiveUp) {
                    // Switches to Home through the main FSM and stops polling so the switch is
                    // requested only once.
                    SetMainRootFsmString("NextSceneName", "Home");
                    SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    this.isRoomUpdate = false;
                } else if (roomManager.RoomState == RoomManager.ROOM_STATE.Finish) {
                    // Starts the scene fade. isSceneFadeOut makes the block below wait for it to
                    // end, and isMovingRace makes a resume from pause do nothing.
                    this.isSceneFadeOut = true;
                    CommonUIManager.Instance.FadeUI.FadeOut(MenuConstants.SCENE_FADE_TIME);
                    this.isMovingRace = true;
                    this.isRoomUpdate = false;
                }
            }

            // タイトルへ遷移
            if (isGoToTitle && !fadeUI.IsFade()) {
                // Loads Title only after the fade started by a dialog handler has finished, then
                // clears the flag so it loads once.
                Application.LoadLevel("Title");
                isGoToTitle = false;
            }
            
            // レース画面へ遷移
            if (this.isSceneFadeOut)
            {
                // Waits for the fade to finish. It then stores MaxPlayerMonsterMuId for the race
                // and shows the indicator and tips before loading Race.
                if (!CommonUIManager.Instance.FadeUI.IsFade())
                {
                    Debug.Log("FadeOut");
                    isSceneFadeOut = false;
                    
                    // ゲーム用データ保存
                    MenuUIInfo.getInstance().MaxPlayerMonsterMuId = PlayerObject.getInstance().MaxPlayerMonsterMuId;
                    
                    CommonUIManager.Instance.IndicatorUI.Show();
                    CommonUIManager.Instance.TipsUI.Show();
                    Application.LoadLevel("Race");
                }
            }
            else
            {
                // Android key handling and the move-in run only while no race transition is
                // fading.
                CheckAndroidKeyTap();
                
                // 画面移動イン
                if (isMoveInEnabled && isInitializeComplete)
                {
                    // Clearing isMoveInEnabled makes the move-in fire once, and only after
                    // CreateButtonInfo has set isInitializeComplete.
                    isMoveInEnabled = false;
                    SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
                    SetUIManagerFsmEvent("DO_NEXT");
                }
            }
        }
        #endregion

        #region OnApplicationPause
        // アプリケーションがポーズされたとき
        void OnApplicationPause(bool pauseStatus)
        {
            // On pause the room is disconnected but the reference is kept, so resume can still ask
            // whether a game controller was attached.
            if (pauseStatus) {
                if (roomManager != null) {
                    roomManager.Disconnect();
                    // Stored as DateTime ticks (100 ns units); resume subtracts this to measure
                    // how long the app was away.
                    RaceEntryDataCache.GetInstance().disconnectDatetimeRaceFriendMatchRoom = DateTime.Now.Ticks;
                    this.isTimeOutDisconnect = true;
                }
            } else {
                // A resume during a scene switch or the race transition does nothing.
                if (isMovingScene || this.isMovingRace) {
                    return;
                }

                if (isTimeOutDisconnect) {
                    // ゲームコントローラーがアタッチされている場合は、ゲームに再接続するするかの確認を行う
                    // ゲームコントローラーがアタッチされていない場合は、続行可能画面を表示して終了
                    if (roomManager.IsGameControllerAttached) {
                        // 再接続可能時間内であれば、再接続処理を行うかの確認を行う
                        long beeingTime = System.DateTime.Now.Ticks - RaceEntryDataCache.GetInstance().disconnectDatetimeRaceFriendMatchRoom;
                        // Ticks divided by 10000 give milliseconds, to match RoomExpireTime.
                        // Example: 30 s away is 300,000,000 ticks, or 30,000 ms; with 45,000 ms
                        // left, 15,000 > 0, so re-entry is offered.
                        if ((roomManager.RoomExpireTime - (beeingTime) / 10000f) > 0) {
                            openReEntryDialog = OnOpenReEntryDialog();
                            StartCoroutine(openReEntryDialog);
                        } else {
                            openDisconnectDialog = OnOpenDisconnectDialog();
                            StartCoroutine(openDisconnectDialog);
                        }
                    } else {
                        // Without an attached game controller, reconnecting is not offered.
                        openDisconnectDialog = OnOpenDisconnectDialog();
                        StartCoroutine(openDisconnectDialog);
                    }
                }
            }
        }
        #endregion

        #region OnOpenReEntryDialog
        /// <summary>
        /// 再接続ダイアログを表示
        /// </summary>
        IEnumerator OnOpenReEntryDialog()
        {
            // Any open dialog is closed first, and the loop waits frame by frame until the manager
            // reports it closed, before the confirm dialog is built.
            commonDialogUIManager.OnCloseDialog();

            // 閉じるまで待機
            while (!commonDialogUIManager.IsDialogClose)
            {
                yield return new WaitForEndOfFrame();
            }

            string title = ExLocalization.Get("Race_Multi_ReEntry_Title");
            string detail = ExLocalization.Get("Race_Multi_ReEntry_Detail");
            string leftText = ExLocalization.Get("Common_NO");
            string rightText = ExLocalization.Get("Common_YES");
            // Left button is No and right is Yes. OnTapDialogProc maps right to reconnect and left
            // to Title.
            commonDialogUIManager.ConfirmDialogTypeA.initWithBtn(50, 600, 400, title, detail, leftText, rightText);
            // Reasserted so the confirm dialog's taps reach this object's OnTapDialogProc.
            commonDialogUIManager.NotifyObj = gameObject;
            commonDialogUIManager.OnOpenDialog(
                CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_A, 0.0f, true);
        }
        #endregion

        #region OnApplicationQuit
        // アプリケーション終了時に発生するイベント
        void OnApplicationQuit()
        {
            // Disconnects only if the room has not already been dropped by expiry.
            if (roomManager != null) {
                roomManager.Disconnect();
            }
        }
        #endregion

        #region OnTapDialogProc
        /// <summary>
        /// ダイアログのタップ処理
        /// </summary>
        /// <param name='btnName'>
        /// 押下されたボタン名
        /// </param>
        void OnTapDialogProc(ButtonName btnName)
        {
            // Both branches act only while isTimeOutDisconnect is set. Other dialog taps just
            // close the dialog.
            switch (btnName.button)
            {
                case ButtonNameDefine.BUTTON.DIALOG_RIGHT:
                    // 切断 且つ ゲームコントローラーがアタッチされている状態
                    // 再接続処理を行う
                    if (this.isTimeOutDisconnect) {
                        // roomManager is null after room expiry, so the singleton is fetched again
                        // before reinitializing.
                        if (roomManager == null) {
                            roomManager = RoomManager.Instance;
                        }
                        // The flag is cleared before Initialize is called with true, so a later
                        // Yes tap does not reconnect again.
                        this.isTimeOutDisconnect = false;
                        roomManager.Initialize(this,
                            PlayerObject.getInstance().PlayerId, RoomManager.ROOM_PLAY_TYPE.Friend, true);
                    }
                    break;
                case ButtonNameDefine.BUTTON.DIALOG_LEFT:
                // OK shares the left-button path, so either one fades to Title after a disconnect.
                case ButtonNameDefine.BUTTON.OK:
                    // 切断 且つ ゲームコントローラーがアタッチされていない状態
                    // タイトルに遷移
                    if (this.isTimeOutDisconnect) {
                        fadeUI.FadeOut(MenuConstants.SCENE_FADE_TIME);
                        this.isGoToTitle = true;
                    }
                    break;
            }
            // Runs for every button, including unhandled ones, so the dialog always closes on a
            // tap.
            commonDialogUIManager.OnCloseDialog();
        }
        #endregion

        #region OnClosedInformationDialog
        /// <summary>
        /// 情報ダイアログを閉じた時の処理
        /// </summary>
        void OnClosedInformationDialog()
        {
            // Only the expiry path uses this. Closing the information dialog after expiry fades
            // out, and Update then loads Title.
            if (this.isRoomeExpired) {
                fadeUI.FadeOut(MenuConstants.SCENE_FADE_TIME);
                this.isGoToTitle = true;
            }
        }
        #endregion

        /// <summary>
        /// Marks the disconnect so the dialog buttons lead to Title. The coroutine is stored so
        /// OnUpdateWhenMoveScene can stop it.
        /// </summary>
        public override void OnTimeOutDisconnect() {
            base.OnTimeOutDisconnect();

            this.isTimeOutDisconnect = true;
            this.openDisconnectDialog = OnOpenDisconnectDialog();
            StartCoroutine(openDisconnectDialog);
        }
        #endregion


        /// <summary>
        /// Records this scene in MenuUIInfo and advances the UI manager FSM.
        /// </summary>
        private void OnInitialize()
        {
            MenuUIInfo info = MenuUIInfo.getInstance();
            info.NowScene = SceneNameDefine.SCENE.MAIN_RACE_FRIEND_MATCHING;
            SetUIManagerFsmEvent("DO_NEXT");
        }

        /// <summary>
        /// Turns taps on. UpdateLeaveBtn may overwrite this on the next frame while polling runs.
        /// </summary>
        private void OnShowList()
        {
            MenuUIInfo info = MenuUIInfo.getInstance();
            info.IsButtonTapEnabled = true;
        }

        /// <summary>
        /// ボタンタッチ時の動作メソッド
        /// </summary>
        /// <param name="btnName">ボタンが押された時のボタン名</param>
        public override void OnTapProc(ButtonName btnName)
        {
            string name = btnName.getButtonName();
            Debug.Log("RaceFriendMatching.OnTapProc() : btnName [" + name + "], IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");
            // All taps are ignored while MenuUIInfo blocks them; UpdateLeaveBtn sets that flag
            // every polled frame.
            if (!menuUIInfo.IsButtonTapEnabled) {
                return;
            }

            switch (name)
            {
                case "BackSceneBtn":
                case "CancelBtn":
                    // With no room the empty branch falls through to leaving without a disconnect.
                    // When leaving is not allowed, break skips everything.
                    if (roomManager == null) {
                    } else if (roomManager.IsAllowLeaving) {
                        roomManager.Disconnect();
                    } else {
                        break;
                    }
                    // Blocks further taps, plays the sound and closes any dialog, then sends the
                    // main FSM to RaceTeamSelect.
                    menuUIInfo.IsButtonTapEnabled = false;
                    SoundManager.Instance.PlaySe("se01", false,1.0f);
                
                    if (commonDialogUIManager.IsDialogOpen)
                    {
                        commonDialogUIManager.OnCloseDialog();
                    }
                    mainRootFsm.Fsm.GetFsmString("NextSceneName").Value = "RaceTeamSelect";
                    mainRootFsm.GetComponent<PlayMakerFSM>().Fsm.Event("DO_SCENE_SWITCH");
                    break;
                case "StartBtn":
                    // ゲームスタートしていい状態か
                    if (entryPlayerNum >= MenuConstants.MIN_RACE_FRIEND_USER_NUM) {
                        menuUIInfo.IsButtonTapEnabled = false;
                        SoundManager.Instance.PlaySe("se00", false, 1.0f);

                        roomManager.OnTapRaceStartBtn();
                    }
                    break;
                case "ShareFriendMatchInLineBtn":
                    // Fills the code and official site URL into the localized share text and hands
                    // it to zLine.SendMessage; nothing is sent without a room.
                    if (roomManager != null) {
                        // テキストの置換処理
                        string text = ReplaceTagText.ReplaceKey("Race_Share_FriendMatch_In_Line", "[FriendMatchCode]", roomManager.FriendMatchCode);
                        text = ReplaceTagText.ReplaceText(text, "[OfficialSiteUrl]", menuUIInfo.URL.officialSiteUrl);
                        Debug.Log(text);

                        // LINEへの登録処理
                        zLine.SendMessage(text);
                    }
                    break;
            }
        }

        // プレイヤー情報の更新
        public override void OnUpdateEntryPlayerInfo(int count)
        {
            // Fills the first count slots from the packet list and resets the rest with -1 and an
            // empty name. The slot list must hold at least MAX_RACE_USER_NUM entries, and the
            // packet list at least count.
            List<PlayerInfoPacket> entryPlayerInfoList = roomManager.PlayerInfoPacketList;

            // 表示の更新
            for (int i = 0; i < RaceConstants.MAX_RACE_USER_NUM; i++) {
                FriendMatchingPlayerInfo friendMatchingPlayerInfo = friendMatchingPlayerInfoList[i];
                if (i < count) {
                    PlayerInfoPacket playerInfoPacket = entryPlayerInfoList[i];
                    int playerId = playerInfoPacket.playerProfilePacket.playerId;

                    // Set only for other players, when the room grants first-match rewards and the
                    // id is not in the list; a null list gives false. Example: list {12} marks
                    // player 34 but not player 12.
                    bool isFirstMatchReward = false;
                    if (PlayerObject.getInstance().PlayerId != playerId &&
                        roomManager.IsFirstMatchReward) {
                        isFirstMatchReward = (null != roomManager.FirstMatchRewardPlayerIdList) &&
                            (!roomManager.FirstMatchRewardPlayerIdList.Contains(playerId));
                    }
                    friendMatchingPlayerInfo.UpdatePlayerInfo(playerId,
                        playerInfoPacket.playerProfilePacket.playerName,
                        isFirstMatchReward);
                } else {
                    friendMatchingPlayerInfo.UpdatePlayerInfo(-1, string.Empty, false);
                }
            }
            // Stored last; Update and the StartBtn case compare it against the minimum.
            entryPlayerNum = count;
        }

        #region CreateButtonInfo
        /// <summary>
        /// キャップ別ボタンの生成メソッド
        /// </summary>
        void CreateButtonInfo()
        {
            // CupInformationの生成
            GameObject go = Instantiate(cupInformationPref) as GameObject;
            // Placed under cupInformationParent with scale reset to one and y set from
            // cupInfomationPositionY.
            go.SetActive(true);
            // 親オブジェクトの設定
            go.transform.parent = cupInformationParent.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(0, cupInfomationPositionY, 0);
            // CupInformationの初期化
            CupInformation cupInformation = go.GetComponent<CupInformation>();
            // The panel shows the stage and series cached in RaceEntryDataCache.
            cupInformation.Initialize(RaceEntryDataCache.GetInstance().stageId, RaceEntryDataCache.GetInstance().raceSeriesId);

            // プレイヤー名前一覧の生成
            this.playerNameList = new List<string>();
            // One localized placeholder name per race slot, so the list always has
            // MAX_RACE_USER_NUM entries.
            for (int i = 0; i < RaceConstants.MAX_RACE_USER_NUM; i++)
            {
                this.playerNameList.Add(ExLocalization.Get("Menu_Race_FriendMatching_ParticipationInTheReception"));
            }
            
            isInitializeComplete = true;
        }
        #endregion
        public override void OnUpdateWhenMoveScene() {
            // With no room, nothing happens and the base handler is not called.
            if (null == roomManager) {
                return;
            }

            // Leaving goes ahead only when the room allows it or has given up on the API.
            // Otherwise the method returns and the base handler is skipped.
            if (roomManager.IsAllowLeaving || roomManager.RoomState == RoomManager.ROOM_STATE.ApiGiveUp) {
                roomManager.Disconnect();
                base.OnUpdateWhenMoveScene();
            } else {
                return;
            }

            // Closes any dialog and stops pending re-entry or disconnect coroutines so they do not
            // open after the scene switch.
            if (commonDialogUIManager != null) {
                    commonDialogUIManager.OnCloseDialog();
            }
            if (this.openReEntryDialog != null) {
                StopCoroutine(this.openReEntryDialog);
            }
            if (this.openDisconnectDialog != null) {
                StopCoroutine(this.openDisconnectDialog);
            }
        }

        #region UpdateButtonState
        /// <summary>
        /// 退室ボタンの状態を更新
        /// </summary>
        /// <param name="isAllow"></param>
        void UpdateLeaveBtn(bool isAllow) {
            // Called every polled frame, so it also rewrites IsButtonTapEnabled each frame. While
            // leaving is not allowed, every tap, including start and share, is blocked.
            if (isAllow) {
                cancelBtn.isEnabled = true;
                cancelBtnLabel.color = Color.white;
                menuUIInfo.IsButtonTapEnabled = true;
            } else {
                cancelBtn.isEnabled = false;
                cancelBtnLabel.color = Color.gray;
                menuUIInfo.IsButtonTapEnabled = false;
            }
        }
        #endregion
    }
}
