/*
 * Runs the party room waiting screen. Start initialises RoomManager for a party room, and Update
 * pumps it each frame. Each pump mirrors its network dialog, the host's start button, the leave
 * button and the expiry countdown, and reacts to room states: on expiry it disconnects and shows a
 * closed dialog, on API give-up it returns to Home, and on Finish it fades out and loads the Race
 * scene. Override callbacks fill the player slots and handle forced disconnects. Pausing the app
 * disconnects, and resuming offers re-entry if time is left. Dialog taps set isGoBackTeamSelect,
 * which the next Update acts on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using Gallerex.MonsterDash;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Race.TeamSelect;
using Gallerex.MonsterDash.Data;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Race;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Common;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.Race.RacePartyMatching
{
    public class RacePartyMatchingUIManager : BaseUIManager
    {
        [SerializeField]
        private CupInformation cupInformation;

        /// <summary>
        /// Slots in display order; slot i shows entry i of RoomManager's player list, and slots
        /// beyond the entry count are cleared.
        /// </summary>
        [SerializeField]
        private List<PartyMatchingPlayerInfo> partyMatchingPlayerInfoList;

        // 有効期限表示
        [SerializeField]
        private UILabel roomExpireTime;

        // スタートボタン
        [SerializeField]
        private GameObject startBtnObj;

        // 退室ボタン
        [SerializeField]
        private GameObject cancelBtnObj;

        // マッチコード
        [SerializeField]
        private GameObject matchCodeObj;

        // マッチコード
        [SerializeField]
        private UILabel matchCodeLabel;

        /// <summary>
        ///  フェードアウトが終わってからシーンを移動するか
        /// </summary>
        bool isSceneFadeOut = false;

        // 部屋管理
        private RoomManager roomManager;

        // ネットワークエラーダイアログ表示判定
        private bool isDisplayNetworkDialog;

        // ルーム有効期限切れ判定
        private bool isRoomeExpired;

        // タイムアウト時のみ、ソースエラー判定
        private bool isTimeOutDisconnect;
        /// <summary>
        /// Stays true until the first entry update arrives. It chooses the "not open" text over the
        /// "closed" text in the closed dialog and keeps the expiry label hidden until then.
        /// </summary>
        private bool isNotEntry = true;

        /// <summary>
        /// Compared against entryLimitPlayerNum to decide whether the start button is enabled.
        /// </summary>
        private int entryPlayerNum;  // プレイヤー人数
        private int entryLimitPlayerNum; // プレイヤー制限人数

        // 画面遷移制御情報
        private MenuUIInfo menuUIInfo;

        // スタートボタン
        private UIButton startBtn;
        private UILabel startBtnLabel;

        // 退室ボタン
        private UIButton cancelBtn;
        private UILabel cancelBtnLabel;

        // シーン移動
        private bool isMovingRace;

        // 強制的にグループ選択画面へ遷移する
        private bool isGoBackTeamSelect;

        // 更新を行うか否かのフラグ
        private bool isRoomUpdate;

        // ルーム終了判定
        private bool isClosedRoom;

        /// <summary>
        /// The shared fade UI, whose notify target is pointed at this object in Start.
        /// </summary>
        private FadeUI fadeUI;

        /// <summary>
        /// Coroutine handles are kept so that OnUpdateWhenMoveScene can stop a dialog that is still
        /// waiting to open.
        /// </summary>
        private IEnumerator openReEntryDialog;
        private IEnumerator openDisconnectDialog;

        /// <summary>
        /// 初期化
        /// </summary>
        void Awake()
        {
            menuUIInfo = MenuUIInfo.getInstance();

            // Dialog taps are routed to this object, so they reach OnTapDialogProc below.
            commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
            commonDialogUIManager.NotifyObj = gameObject;

            // Runs before Start, so the cup panel and the match code are set up before RoomManager
            // connects.
            CreateButtonInfo();
        }

        /// <summary>
        /// Connects to the room as this player with the Party play type. The last argument is false
        /// here and true when re-entering from the dialog.
        /// </summary>
        void Start()
        {
            // 部屋情報
            roomManager = RoomManager.Instance;

            // 通信制御初期化
            roomManager.Initialize(this, PlayerObject.getInstance().PlayerId, RoomManager.ROOM_PLAY_TYPE.Party, false);

            // All flow flags are reset after the connection starts; isRoomUpdate set to true lets
            // Update begin pumping RoomManager.
            isRoomeExpired = false;
            isDisplayNetworkDialog = false;
            isTimeOutDisconnect = false;
            isMovingRace = false;
            isGoBackTeamSelect = false;
            isRoomUpdate = true;

            fadeUI = Singleton<CommonUIManager>.Instance.FadeUI;
            fadeUI.NotifyObj = gameObject;

            // The button components and their labels are looked up once so that Update can
            // recolour them every frame.
            startBtn = this.startBtnObj.GetComponent<UIButton>();
            startBtnLabel = startBtn.GetComponentInChildren<UILabel>();

            cancelBtn = this.cancelBtnObj.GetComponent<UIButton>();
            cancelBtnLabel = cancelBtnObj.GetComponentInChildren<UILabel>();

            // プレイヤー制限人数を取得する
            entryLimitPlayerNum = MenuUtil.GetPartyCapacity(RaceEntryDataCache.GetInstance().partyType);

            // Hidden until the first entry update, when OnUpdateEntryPlayerInfo shows it.
            roomExpireTime.gameObject.SetActive(false);
        }

        void Update()
        {
            // Pumping stops once roomManager is set to null (after expiry) or isRoomUpdate is
            // cleared (on API give-up or Finish).
            if (roomManager != null && isRoomUpdate)
            {
                roomManager.Update();

                // ネットワークダイアログ表示制御
                if (isDisplayNetworkDialog)
                {
                    // The network dialog follows RoomManager's flag. It is closed only if the open
                    // dialog is still the NETWORK type, so a different dialog that replaced it is
                    // left alone.
                    if (!roomManager.isNetworkDialig() && commonDialogUIManager.DialogType == CommonDialogUIManager.DIALOG_TYPE.NETWORK)
                    {
                        commonDialogUIManager.OnCloseDialog();
                        isDisplayNetworkDialog = false;
                    }
                }
                else
                {
                    if (roomManager.isNetworkDialig())
                    {
                        commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2f, false);
                        isDisplayNetworkDialog = true;
                    }
                }

                // スタートボタンの表示制御
                if (roomManager.IsStartBtnAuthority)
                {
                    // The first time the host gets start authority, the button appears disabled.
                    // After that it is enabled only when the room is full: with a limit of 4,
                    // three entries leave it grey and four make it white.
                    if (startBtnObj.activeSelf == false)
                    {
                        startBtnObj.SetActive(true);
                        startBtn.isEnabled = false;
                        startBtnLabel.color = Color.gray;
                    }

                    if (this.entryPlayerNum >= this.entryLimitPlayerNum)
                    {
                        startBtn.isEnabled = true;
                        startBtnLabel.color = Color.white;
                    }
                    else
                    {
                        startBtn.isEnabled = false;
                        startBtnLabel.color = Color.gray;
                    }
                }
                else
                {
                    if (startBtnObj.activeSelf == true)
                    {
                        startBtnObj.SetActive(false);
                    }
                }

                // 退室ボタンの表示制御
                this.UpdateLeaveBtn(roomManager.IsAllowLeaving);

                switch (roomManager.RoomState)
                {
                    case RoomManager.ROOM_STATE.Waiting:
                        // When the remaining time reaches zero, the room is left and roomManager
                        // is set to null, which stops pumping. isRoomeExpired then makes the
                        // closed dialog's OK return to team select.
                        if (roomManager.RoomExpireTime <= 0f)
                        {
                            roomManager.Disconnect();
                            roomManager = null;

                            isRoomeExpired = true;

                            openDisconnectDialog = OnOpenCloseInformationDialog();
                            StartCoroutine(openDisconnectDialog);
                        }
                        else
                        {
                            // RoomExpireTime is treated as milliseconds: 59999 gives 59 s, shown
                            // as 00:00:59.
                            int seconds = Mathf.FloorToInt(roomManager.RoomExpireTime / 1000);
                            int hour = seconds / 3600;
                            int minute = seconds % 3600 / 60;
                            int second = seconds % 60;
                            roomExpireTime.text = string.Format("{0:D2}", hour) + ":" + string.Format("{0:D2}", minute) + ":" + string.Format("{0:D2}", second);
                        }
                        break;
                    // When the API gives up, the screen goes to Home rather than team select and
                    // stops pumping the room.
                    case RoomManager.ROOM_STATE.ApiGiveUp:
                        SetMainRootFsmString("NextSceneName", "Home");
                        SetMainRootFsmEvent("DO_SCENE_SWITCH");
                        isRoomUpdate = false;
                        break;
                    case RoomManager.ROOM_STATE.Finish:
                        {
                            // On Finish, the fade-out starts and isMovingRace keeps the resume
                            // handling from opening dialogs. Pumping stops, and the scene load
                            // waits for the fade below.
                            isSceneFadeOut = true;
                            Singleton<CommonUIManager>.Instance.FadeUI.FadeOut(
                                                               MenuConstants.SCENE_FADE_TIME);
                            isMovingRace = true;
                            isRoomUpdate = false;
                        }
                        break;
                    default:
                        break;
                }
            }

            // The flag is set from dialog taps and handled here on the next frame, then cleared so
            // that the switch happens once.
            if (isGoBackTeamSelect)
            {
                // グループ選択画面へ遷移する
                this.mainRootFsm.Fsm.GetFsmString("NextSceneName").Value = "RaceTeamSelect";
                this.mainRootFsm.GetComponent<PlayMakerFSM>().Fsm.Event("DO_SCENE_SWITCH");
                isGoBackTeamSelect = false;
            }

            if (isSceneFadeOut)
            {
                // While the fade runs, nothing else happens. When it ends, the flag is cleared,
                // the monster id is copied for the race, the loading indicator and tips are shown,
                // and Race is loaded.
                if (!(Singleton<CommonUIManager>.Instance.FadeUI.IsFade()))
                {
                    Debug.Log("FadeOut");
                    isSceneFadeOut = false;
                     
                    // フェードアウトが終わったらシーン移動
                    MenuUIInfo.getInstance().MaxPlayerMonsterMuId
                        = PlayerObject.getInstance().MaxPlayerMonsterMuId;

                    // 処理中表示の開始
                    Singleton<CommonUIManager>.Instance.IndicatorUI.Show();
                    Singleton<CommonUIManager>.Instance.TipsUI.Show();

                    Application.LoadLevel("Race");
                }
            }
            else
            {
                // The back key and the move-in step are skipped while a race fade-out is pending.
                CheckAndroidKeyTap();

                // ロードが終わったら遷移開始を行う
                if (isMoveInEnabled && isInitializeComplete)
                {
                    // Clearing isMoveInEnabled makes the move-in and DO_NEXT fire only once, after
                    // both loading and CreateButtonInfo have finished.
                    isMoveInEnabled = false;
                    SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
                    SetUIManagerFsmEvent("DO_NEXT");
                }
            }
        }

        void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                if (roomManager != null)
                {
                    // On pause, the room is left and the time is stored in ticks, and
                    // isTimeOutDisconnect marks the session for the resume check. roomManager
                    // itself is kept.
                    roomManager.Disconnect();

                    RaceEntryDataCache.GetInstance().disconnectDatetimeRaceFriendMatchRoom = DateTime.Now.Ticks;
                    isTimeOutDisconnect = true;
                }
            }
            else
            {
                // On resume nothing is done if a scene change or race is already under way or the
                // room has been closed.
                if (isMovingScene || isMovingRace || isClosedRoom)
                {
                    return;
                }

                if (isTimeOutDisconnect)
                {
                    // Re-entry is offered only if the game controller is still attached; otherwise
                    // the closed dialog opens.
                    if (roomManager.IsGameControllerAttached)
                    {
                        // Ticks are 100 ns, so dividing by 10000 gives milliseconds. For example,
                        // 30 s away is 300,000,000 ticks, or 30,000 ms; with 45,000 ms left the
                        // result is 15,000 > 0, so the re-entry dialog opens.
                        long diff = DateTime.Now.Ticks - RaceEntryDataCache.GetInstance().disconnectDatetimeRaceFriendMatchRoom;

                        if ((roomManager.RoomExpireTime - (diff / 10000.0f)) > 0)
                        {
                            openReEntryDialog = OnOpenReEntryDialog();
                            StartCoroutine(openReEntryDialog);
                        }
                        else
                        {
                            openDisconnectDialog = OnOpenCloseInformationDialog();
                            StartCoroutine(openDisconnectDialog);
                        }
                    }
                    else
                    {
                        openDisconnectDialog = OnOpenCloseInformationDialog();
                        StartCoroutine(openDisconnectDialog);
                    }
                }
            }
        }

        /// <summary>
        /// ダイアログクローズ処理
        /// </summary>
        private IEnumerator OnOpenCloseInformationDialog()
        {
            // Closes any open dialog and waits until it is gone before opening the info dialog.
            // The title and body depend on whether any entry update has arrived yet.
            commonDialogUIManager.OnCloseDialog();
            while (!commonDialogUIManager.IsDialogClose)
            {
                yield return new WaitForEndOfFrame();
            }

            string title;
            string detail;

            if (isNotEntry)
            {
                title = ExLocalization.Get("Race_Party_NotOpen_Title");
                detail = ExLocalization.Get("Race_Party_NotOpen_Detail");
            }
            else
            {
                title = ExLocalization.Get("Race_Party_Close_Title");
                detail = ExLocalization.Get("Race_Party_Close_Detail");
            }

            commonDialogUIManager.InfoDialog.initWithOKBtn(50, 600, 400, title, detail);

            commonDialogUIManager.NotifyObj = gameObject;
            commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 0, true);

            // Set only after the dialog is open, so a resume that happens before this point can
            // still run the resume checks.
            isClosedRoom = true;
        }

        /// <summary>
        /// ダイアログクローズ処理
        /// </summary>
        private IEnumerator OnOpenReEntryDialog()
        {
            // Two-button confirm dialog with NO on the left and YES on the right; OnTapDialogProc
            // treats DIALOG_RIGHT as the answer that reconnects.
            commonDialogUIManager.OnCloseDialog();
            while (!commonDialogUIManager.IsDialogClose)
            {
                yield return new WaitForEndOfFrame();
            }

            string title = ExLocalization.Get("Race_Party_ReEntry_Title");
            string detail = ExLocalization.Get("Race_Party_ReEntry_Detail");
            string leftText = ExLocalization.Get("Common_NO");
            string rightText = ExLocalization.Get("Common_YES");
            commonDialogUIManager.ConfirmDialogTypeA.initWithBtn(50, 600, 400, title, detail, leftText, rightText);

            commonDialogUIManager.NotifyObj = gameObject;
            commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_A, 0, true);
        }

        /// <summary>
        /// アプリ終了
        /// </summary>
        void OnApplicationQuit()
        {
            if (roomManager != null)
            {
                // The room is left on quit, unless expiry has already disconnected it and set
                // roomManager to null.
                roomManager.Disconnect();
            }
        }

        /// <summary>
        /// ダイアログからタップイベントが来たのでタップ処理を実行する
        /// </summary>
        /// <param name="btnName"></param>
        private void OnTapDialogProc(ButtonName btnName)
        {
            switch (btnName.button)
            {
                case ButtonNameDefine.BUTTON.DIALOG_RIGHT:
                    // Reconnection runs only after a timeout or pause disconnect. It fetches
                    // RoomManager again if expiry set it to null, clears the flag so it runs once,
                    // and re-initialises with the re-entry argument true.
                    if (this.isTimeOutDisconnect)
                    {
                        if (roomManager == null)
                        {
                            roomManager = RoomManager.Instance;
                        }

                        this.isTimeOutDisconnect = false;

                        // 再通信
                        roomManager.Initialize(this, PlayerObject.getInstance().PlayerId, RoomManager.ROOM_PLAY_TYPE.Party, true);
                    }

                    break;
                case ButtonNameDefine.BUTTON.DIALOG_LEFT:
                case ButtonNameDefine.BUTTON.OK:
                    // NO or OK returns to team select only after a disconnect. After room expiry,
                    // OnClosedInformationDialog handles the return through isRoomeExpired instead.
                    if (isTimeOutDisconnect)
                    {
                        isGoBackTeamSelect = true;
                    }

                    break;
            }

            // The dialog is closed whichever button was pressed, including unhandled ones.
            commonDialogUIManager.OnCloseDialog();
        }

        /// <summary>
        /// 閉じたダイアログ情報を取得
        /// </summary>
        private void OnClosedInformationDialog()
        {
            if (this.isRoomeExpired)
            {
                isGoBackTeamSelect = true;
            }
        }

        /// <summary>
        /// 強制ログアウト時の処理（苦肉の策…）
        /// </summary>
        public override void OnTimeOutDisconnect()
        {
            // Marks the session as disconnected so that the dialog's buttons take the reconnect or
            // leave paths, then opens the closed dialog.
            base.OnTimeOutDisconnect();
            this.isTimeOutDisconnect = true;

            //切断中ダイアログを表示する
            openDisconnectDialog = OnOpenCloseInformationDialog();
            StartCoroutine(openDisconnectDialog);
        }

        /// <summary>
        /// 時間分け時の処理
        /// </summary>
        private void OnInitialize()
        {
            // 現在の探索処理を取り出す
            var menuUIInfo = MenuUIInfo.getInstance();
            // Records this screen as the current scene, then fires DO_NEXT on the UI manager FSM.
            menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_RACE_PARTY_MATCHING;

            SetUIManagerFsmEvent("DO_NEXT");
        }

        /// <summary>
        /// 抜還処理保存後の処理
        /// </summary>
        private void OnShowList()
        {
            var menuUIInfo = MenuUIInfo.getInstance();
            // Re-enables taps; while the room is pumped, UpdateLeaveBtn takes over this flag on
            // every frame.
            menuUIInfo.IsButtonTapEnabled = true;
        }

        /// <summary>
        /// ボタン押下時の処理
        /// </summary>
        public override void OnTapProc(ButtonName btnName)
        {
            string name = btnName.getButtonName();
            Debug.Log("RacePartyMatching.OnTapProc() : btnName [" + name + "], IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

            if (menuUIInfo.IsButtonTapEnabled == false)
            {
                return;
            }

            switch (name)
            {
                case "BackSceneBtn":
                case "CancelBtn":
                    {
                        // When the room is still active and leaving is not allowed, the tap is
                        // ignored without any sound. After expiry roomManager is null, so the
                        // player simply leaves.
                        if (roomManager != null)
                        {
                            if (roomManager.IsAllowLeaving == false)
                            {
                                break;
                            }

                            roomManager.Disconnect();
                        }

                        menuUIInfo.IsButtonTapEnabled = false;

                        // 押下時処理を実行
                        SoundManager.Instance.PlaySe("se01", false, 1.0f);

                        // かもしれない
                        if (commonDialogUIManager.IsDialogOpen)
                        {
                            commonDialogUIManager.OnCloseDialog();
                        }

                        this.mainRootFsm.Fsm.GetFsmString("NextSceneName").Value = "RaceTeamSelect";
                        this.mainRootFsm.GetComponent<PlayMakerFSM>().Fsm.Event("DO_SCENE_SWITCH");
                    }
                    break;
                case "StartBtn":
                    {
                        // The player count is checked again because the button's enabled state is
                        // refreshed only in Update.
                        if (this.entryPlayerNum >= this.entryLimitPlayerNum)
                        {
                            this.menuUIInfo.IsButtonTapEnabled = false;

                            // 押下時処理を実行
                            SoundManager.Instance.PlaySe("se00", false, 1.0f);

                            // ルーム開始
                            this.roomManager.OnTapRaceStartBtn();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// エントリー中のプレイヤー情報更新
        /// </summary>
        /// <param name="count"></param>
        public override void OnUpdateEntryPlayerInfo(int count)
        {
            // count must not exceed PlayerInfoPacketList.Count, since entries 0 to count-1 are
            // read by index.
            List<PlayerInfoPacket> playerInfoList = roomManager.PlayerInfoPacketList;
            int playerNum = this.partyMatchingPlayerInfoList.Count;

            for (int i = 0; i < playerNum; i++)
            {
                PartyMatchingPlayerInfo partyMatchingPlayerInfo = this.partyMatchingPlayerInfoList[i];
                if (i < count)
                {
                    // プレイヤー情報
                    PlayerInfoPacket playerInfo = playerInfoList[i];
                    int playerId = playerInfo.playerProfilePacket.playerId;

                    bool isFirstMeeting = false;

                    // 自分以外 && マッチング初回
                    if (PlayerObject.getInstance().PlayerId != playerId &&
                        this.roomManager.IsFirstMatchReward)
                    {
                        // 初対戦判定
                        isFirstMeeting = (this.roomManager.FirstMatchRewardPlayerIdList == null) ? false :
                                            this.roomManager.FirstMatchRewardPlayerIdList.Contains(playerId) == false;
                    }

                    partyMatchingPlayerInfo.UpdatePlayerInfo(
                        playerId,
                        playerInfo.playerProfilePacket.playerName,
                        isFirstMeeting);
                }
                else
                {
                    // Slots past count are cleared with the default arguments.
                    partyMatchingPlayerInfo.UpdatePlayerInfo();
                }
            }

            // Stored after the slots are drawn; Update and the start tap compare this value with
            // the party capacity.
            entryPlayerNum = count;

            if (isNotEntry)
            {
                // The first entry update switches the closed dialog to its "closed" wording and
                // shows the expiry countdown.
                isNotEntry = false;
                this.roomExpireTime.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// ボタン情報有効化
        /// </summary>
        private void CreateButtonInfo()
        {
            RaceEntryDataCache raceEntryDataCache = RaceEntryDataCache.GetInstance();
            cupInformation.Initialize(raceEntryDataCache.stageId,
                                      raceEntryDataCache.raceSeriesId);

            // The match code is shown only for rooms opened by code, using the code that the
            // publish screen cached.
            if (raceEntryDataCache.partyMatchOpenType == PartyMatchOpenTypeCode.MATCH_CODE)
            {
                this.matchCodeObj.SetActive(true);
                // matchCode
                matchCodeLabel.text = raceEntryDataCache.friendMatchCode;
            }
            else
            {
                this.matchCodeObj.SetActive(false);
            }

            // 完了
            isInitializeComplete = true;
        }

        public override void OnUpdateWhenMoveScene()
        {
            // After expiry the scene can always change. Otherwise the change goes ahead only while
            // leaving is allowed or the API has given up, and the room is left first.
            if (isRoomeExpired)
            {
                base.OnUpdateWhenMoveScene();
            }
            else
            {
                if (roomManager == null)
                {
                    return;
                }

                if (roomManager.IsAllowLeaving || roomManager.RoomState == RoomManager.ROOM_STATE.ApiGiveUp)
                {
                    // ルーム退室
                    roomManager.Disconnect();

                    // シーン移動
                    base.OnUpdateWhenMoveScene();
                }
                else
                {
                    // When the move is refused, the method returns before the dialog cleanup
                    // below, so any open dialog stays open.
                    return;
                }
            }

            // ダイアログ待ち
            if (commonDialogUIManager != null)
            {
                commonDialogUIManager.OnCloseDialog();
            }

            // Stopping the stored coroutines keeps a pending dialog from opening after the scene
            // change has started.
            if (openReEntryDialog != null)
            {
                StopCoroutine(openReEntryDialog);
            }

            if (openDisconnectDialog != null)
            {
                StopCoroutine(openDisconnectDialog);
            }
        }

        /// <summary>
        /// 退室ボタン状態更新
        /// </summary>
        /// <param name="isAllow"></param>
        private void UpdateLeaveBtn(bool isAllow)
        {
            if (isAllow)
            {
                // The cancel button's enabled state and label colour are set together with the
                // shared tap flag, so while leaving is blocked every tap on this screen is
                // ignored.
                cancelBtn.isEnabled = true;
                cancelBtnLabel.color = Color.white;
                this.menuUIInfo.IsButtonTapEnabled = true;
            }
            else
            {
                cancelBtn.isEnabled = false;
                cancelBtnLabel.color = Color.gray;
                this.menuUIInfo.IsButtonTapEnabled = false;
            }
        }
    }
}
