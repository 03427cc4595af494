/*
 * Requests a party-match room that others join by code, shows the returned code and counts down
 * the room's lifetime. From there the player can share the code over LINE, go on to the matching
 * screen, or return to team select. Awake collects the shared singletons and, through
 * CreateButtonInfo, sets the API state to Start. Update then advances the state one step per frame
 * from Start through Waiting and Result to Finish. The Result step copies the packet into
 * RaceEntryDataCache, which later screens read, enables Next and LINE, and starts the countdown.
 * When the countdown runs out, an information dialog opens, and its OK returns to team select.
 */
using UnityEngine;
using System.Collections;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Race.TeamSelect;
using Gallerex.MonsterDash.Data;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Race;
using Gallerex.SNS;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.Race.PartyPublishCode
{
    public class PartyPublishCodeUIManager : BaseUIManager

    {
        /// <summary>
        /// Filled in CreateButtonInfo with the stage and series ids taken from RaceEntryDataCache.
        /// </summary>
        [SerializeField]
        private CupInformation cupInformation;

        // 閲変ｻ倥″Code繝ｩ繝吶Ν
        [SerializeField]
        private UILabel partyMatchCodeLabel;

        // 谺｡縺ｸ繝懊ち繝ｳ
        [SerializeField]
        private UIButton nextBtn;

        // 谺｡縺ｸ繝懊ち繝ｳ繝ｩ繝吶Ν
        [SerializeField]
        private UILabel nextBtnLabel;

        // 謌ｻ繧九・繧ｿ繝ｳ
        [SerializeField]
        private UIButton backBtn;

        // lineでコードを共有ボタン
        [SerializeField]
        private UIButton lineBtn;

        // ルーム有効期限表示
        [SerializeField]
        private UILabel roomExpireTimeLabel;

        // 部屋有効期限タイマ
        private float roomExpireTimer = 0f;

        // MenuUIInfo
        private MenuUIInfo menuUIInfo;

        /// <summary>
        /// Assigned from the singleton in the Start state, so it is null until the API state first
        /// reaches Start.
        /// </summary>
        private RacePartyMatchOpenApiManager racePartyMatchOpenApiManager;
        /// <summary>
        /// Kept after the Result step so the LINE share handler can read partyMatchCode; it stays
        /// null until then, which is why the LINE button starts disabled.
        /// </summary>
        private RacePartyMatchOpenResultPacket racePartyMatchOpenResultPacket;
        /// <summary>
        /// Shared cache that carries the room details from this screen to the matching screen.
        /// </summary>
        private RaceEntryDataCache raceEntryDataCache;

        /// <summary>
        /// Starts as Invalid, and Update ignores Invalid, so no request is sent until
        /// CreateButtonInfo switches the state to Start.
        /// </summary>
        private MenuConstants.API_STATE racePartyMatchOpenApiState = MenuConstants.API_STATE.Invalid;

        // 有効期限更新開始フラグ
        private bool isStartExpireTimer = false;

        /// <summary>
        /// 蛻晄悄蛹・
        /// </summary>
        void Awake()
        {
            // Points the shared dialog manager's notify target at this object; it is set again
            // just before the expiry dialog opens, because another screen may have taken it in the
            // meantime.
            commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
            commonDialogUIManager.NotifyObj = gameObject;

            menuUIInfo = MenuUIInfo.getInstance();
            raceEntryDataCache = RaceEntryDataCache.GetInstance();

            // This also sets the API state to Start, so the room request goes out on the first
            // Update.
            CreateButtonInfo();

            // Next and LINE stay disabled until a room code has arrived, because both depend on
            // the result packet.
            UpdateBtnStatus(false);
        }

        /// <summary>
        /// 譖ｴ譁ｰ
        /// </summary>
        void Update()
        {
            // Each frame runs only the step for the current state: Start sends the request,
            // Waiting polls it, Result applies it once, and Finish does nothing.
            switch (racePartyMatchOpenApiState)
            {
                case MenuConstants.API_STATE.Start:
                    {
                        racePartyMatchOpenApiManager = RacePartyMatchOpenApiManager.Instance;
                        // The request names the race series from the cache and asks for a room
                        // opened by match code; the state moves to Waiting right away, so the
                        // request is sent only once.
                        racePartyMatchOpenApiManager.StartApi(gameObject, raceEntryDataCache.raceSeriesId, PartyMatchOpenTypeCode.MATCH_CODE);
                        racePartyMatchOpenApiState = MenuConstants.API_STATE.Waiting;
                    }
                    break;
                case MenuConstants.API_STATE.Waiting:
                    // The state moves to Result only when the call has completed without error or
                    // maintenance and a result packet is present.
                    if (racePartyMatchOpenApiManager.IsApiComplete())
                    {
                        if (racePartyMatchOpenApiManager.IsApiError() || racePartyMatchOpenApiManager.IsApiMaintenance())
                        {
                        }
                        else if (racePartyMatchOpenApiManager.GetRacePartyMatchOpenResultPacket() != null)
                        {
                            racePartyMatchOpenApiState = MenuConstants.API_STATE.Result;
                        }
                    }
                    else
                    {
                        // While the call is still running, the API manager's GiveUp flag sends the
                        // player back to team select and Retry resends the request. GiveUp is
                        // cleared first so it cannot fire again on a later frame.
                        if (racePartyMatchOpenApiManager.GiveUp)
                        {
                            racePartyMatchOpenApiManager.GiveUp = false;
                            racePartyMatchOpenApiState = MenuConstants.API_STATE.Invalid;

                            // 移動
                            SetMainRootFsmString("NextSceneName", "RaceTeamSelect");
                            SetMainRootFsmEvent("DO_SCENE_SWITCH");
                        }
                        else if (racePartyMatchOpenApiManager.Retry)
                        {
                            racePartyMatchOpenApiState = MenuConstants.API_STATE.Start;
                        }
                    }
                    break;
                case MenuConstants.API_STATE.Result:
                    {
                        // 取得
                        this.racePartyMatchOpenResultPacket = racePartyMatchOpenApiManager.GetRacePartyMatchOpenResultPacket();

                        // Every room detail is copied into the cache here; the matching screen,
                        // for example, shows friendMatchCode from it.
                        raceEntryDataCache.matchingServerUrl    = this.racePartyMatchOpenResultPacket.hostname;
                        raceEntryDataCache.friendMatchCode      = this.racePartyMatchOpenResultPacket.partyMatchCode;
                        raceEntryDataCache.expire               = this.racePartyMatchOpenResultPacket.expire;
                        raceEntryDataCache.rsuid                = this.racePartyMatchOpenResultPacket.rsuid;
                        raceEntryDataCache.stageId              = this.racePartyMatchOpenResultPacket.stageId;
                        raceEntryDataCache.keepaliveInterval    = this.racePartyMatchOpenResultPacket.keepaliveInterval;
                        raceEntryDataCache.keepaliveTimeoutPeriod   = this.racePartyMatchOpenResultPacket.keepaliveTimeoutPeriod;

                        Debug.Log("racePartyMatchOpenResultPacket: matchcode/" + this.racePartyMatchOpenResultPacket.partyMatchCode + ", rsuid/" + this.racePartyMatchOpenResultPacket.rsuid);

                        // 表示更新
                        partyMatchCodeLabel.text = this.racePartyMatchOpenResultPacket.partyMatchCode;

                        // ボタン操作許可
                        UpdateBtnStatus(true);

                        // ルーム有効期限の更新
                        roomExpireTimeLabel.gameObject.SetActive(true);
                        // The countdown starts from the packet's expire value, which this code
                        // treats as milliseconds: it divides by 1000 for seconds and subtracts
                        // frame time multiplied by 1000.
                        isStartExpireTimer = true;
                        roomExpireTimer = this.racePartyMatchOpenResultPacket.expire;

                        // ルーム作成API完了
                        racePartyMatchOpenApiState = MenuConstants.API_STATE.Finish;
                    }
                    break;
                case MenuConstants.API_STATE.Finish:
                    break;
            }

            // ルーム有効期限更新
            if (isStartExpireTimer == true)
            {
                // Formats whole seconds as HH:MM:SS. For example, 3723000 ms gives 3723 s, which
                // shows as hour 1, minute 2, second 3, or 01:02:03.
                int seconds = Mathf.FloorToInt(roomExpireTimer / 1000);
                int hour = seconds / 3600;
                int minute = seconds % 3600 / 60;
                int second = seconds % 60;
                roomExpireTimeLabel.text = string.Format("{0:D2}", hour) + ":" + string.Format("{0:D2}", minute) + ":" + string.Format("{0:D2}", second);
                // The label is drawn before the decrement, so each frame shows the time left at
                // the start of that frame.
                roomExpireTimer -= Time.deltaTime * 1000;
                if (roomExpireTimer <= 0)
                {
                    // Clearing the flag stops the countdown, so the close dialog coroutine starts
                    // only once.
                    isStartExpireTimer = false;
                    StartCoroutine(OnOpenCloseInformationDialog());
                }
            }

            // Runs the base class's back-key check on every frame, whatever the API state is.
            CheckAndroidKeyTap();
        }

        /// <summary>
        /// 譎る俣蛻・ｌ譎ゅ・蜃ｦ逅・
        /// </summary>
        private void OnInitialize()
        {
            // 迴ｾ蝨ｨ縺ｮ謗｢邏｢蜃ｦ逅・ｒ蜿悶ｊ蜃ｺ縺・
            menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_RACE_PARTY_PUBLISH_CODE;

            // Records this screen as the current scene before firing DO_NEXT on the UI manager
            // FSM.
            SetUIManagerFsmEvent("DO_NEXT");
        }

        /// <summary>
        /// 謚朱亟蜃ｦ逅ゆｿ晏ｭ伜ｾ後・蜃ｦ逅・
        /// </summary>
        private void OnShowList()
        {
            // Allows taps again and starts the move-in animation on the main root FSM.
            menuUIInfo.IsButtonTapEnabled = true;
            SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
        }

        /// <summary>
        /// ダイアログクローズ処理
        /// </summary>
        private IEnumerator OnOpenCloseInformationDialog()
        {
            // Any open dialog is closed first, and the coroutine waits frame by frame until the
            // manager reports it closed. Only then does it build and open the room-closed dialog.
            commonDialogUIManager.OnCloseDialog();
            while (!commonDialogUIManager.IsDialogClose)
            {
                yield return new WaitForEndOfFrame();
            }

            string title = ExLocalization.Get("Race_Party_Close_Title");
            string detail = ExLocalization.Get("Race_Party_Close_Detail");
            commonDialogUIManager.InfoDialog.initWithOKBtn(50, 600, 400, title, detail);

            // The notify target is set again so that the dialog's OK reaches OnTapDialogProc here,
            // which leaves for team select.
            commonDialogUIManager.NotifyObj = gameObject;
            commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 0, true);
        }

        /// <summary>
        /// 繝懊ち繝ｳ謚ｼ荳区凾縺ｮ蜃ｦ逅・
        /// </summary>
        public override void OnTapProc(ButtonName btnName)
        {
            string name = btnName.getButtonName();
            Debug.Log("PartyPublishCode.OnTapProc() : btnName [" + name + "], IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

            // Taps are ignored while the shared flag is off; the Back and Next branches turn it
            // off themselves so that a second tap cannot start a second scene switch.
            if (menuUIInfo.IsButtonTapEnabled == false)
            {
                return;
            }

            switch (name)
            {
                // Back and Cancel close any open dialog and switch to RaceTeamSelect, leaving the
                // room code unused.
                case "BackSceneBtn":
                case "CancelBtn":
                    {
                        menuUIInfo.IsButtonTapEnabled = false;

                        // 謚ｼ荳区凾隨ｦ逅・ｒ螳溯｡・
                        SoundManager.Instance.PlaySe("se01", false, 1.0f);

                        // 縺九ｂ縺励ｌ縺ｪ縺・
                        if (commonDialogUIManager.IsDialogOpen)
                        {
                            commonDialogUIManager.OnCloseDialog();
                        }

                        SetMainRootFsmString("NextSceneName", "RaceTeamSelect");
                        SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    }
                    break;
                // Next hands over to the matching screen, writing the room's remaining time into
                // the cache first.
                case "NextBtn":
                    {
                        menuUIInfo.IsButtonTapEnabled = false;

                        // 謚ｼ荳区凾隨ｦ逅・ｒ螳溯｡・
                        SoundManager.Instance.PlaySe("se00", false, 1.0f);

                        // 縺九ｂ縺励ｌ縺ｪ縺・
                        if (commonDialogUIManager.IsDialogOpen)
                        {
                            commonDialogUIManager.OnCloseDialog();
                        }

                        // ルーム有効期限をデータキャッシュへ格納
                        raceEntryDataCache.expire = roomExpireTimer;

                        SetMainRootFsmString("NextSceneName", "RacePartyMatching");
                        SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    }
                    break;
                case "ShareFriendMatchInLineBtn":
                    {
                        // 文字列作成
                        string race_Share_FriendMatch_In_Line = ReplaceTagText.ReplaceKey("Race_Share_FriendMatch_In_Line",
                            "[FriendMatchCode]", racePartyMatchOpenResultPacket.partyMatchCode);
                        // The share text comes from the localized template: the code goes into the
                        // [FriendMatchCode] tag and the official site URL into the
                        // [OfficialSiteUrl] tag.
                        race_Share_FriendMatch_In_Line = ReplaceTagText.ReplaceText(race_Share_FriendMatch_In_Line,
                            "[OfficialSiteUrl]", menuUIInfo.URL.officialSiteUrl);

                        Debug.Log(race_Share_FriendMatch_In_Line);

                        // LINE共有
                        zLine.SendMessage(race_Share_FriendMatch_In_Line);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// ダイアログからタップイベントが来たのでタップ処理を実行する
        /// </summary>
        public virtual void OnTapDialogProc(ButtonName btnName)
        {
            string name = btnName.getButtonName();
            Debug.Log("PartyPublishCode.OnTapDialogProc() : btnName [" + name + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

            switch (name)
            {
                // OK and the back key both close the dialog and return to team select. The only
                // dialog this screen opens itself is the room-closed dialog.
                case "OKBtn":
                case "BackKeyBtn":
                    {
                        SoundManager.Instance.PlaySe("se00", false, 1.0f);

                        commonDialogUIManager.OnCloseDialog();

                        SetMainRootFsmString("NextSceneName", "RaceTeamSelect");
                        SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 繝繧､繧｢繝ｭ繧ｰ縺碁幕縺・◆蠕後・蜃ｦ逅・
        /// </summary>
        public void OnOpenedErrorDialog()
        {
        }

        /// <summary>
        /// 繝懊ち繝ｳ諠・ｱ譛牙柑蛹・
        /// </summary>
        private void CreateButtonInfo()
        {
            // Reads the cache singleton directly, because it can run before the cache field has
            // been used. It arms the API and then marks initialisation complete for the base
            // class.
            cupInformation.Initialize(RaceEntryDataCache.GetInstance().stageId,
                                      RaceEntryDataCache.GetInstance().raceSeriesId);

            // API起動
            racePartyMatchOpenApiState = MenuConstants.API_STATE.Start;

            // 螳御ｺ・
            isInitializeComplete = true;
        }

        /// <summary>
        /// 閲崎､・｣螳壽､懷・蜷域・邨先棡謇区尠縺・∈譖ｴ譁ｰ
        /// </summary>
        /// <param name="isAllow"></param>
        private void UpdateBtnStatus(bool isAllow)
        {
            // Next and LINE are always switched together; the Next label turns white when enabled
            // and grey when disabled. Back is never changed here.
            if (isAllow)
            {
                nextBtn.isEnabled = true;
                lineBtn.isEnabled = true;
                nextBtnLabel.color = Color.white;
            }
            else
            {
                nextBtn.isEnabled = false;
                lineBtn.isEnabled = false;
                nextBtnLabel.color = Color.gray;
            }
        }
    }
}
