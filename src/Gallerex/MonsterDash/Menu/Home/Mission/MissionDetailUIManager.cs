/*
 * Shows the detail screen for the mission selected in MenuUIInfo and runs the claim of its reward.
 * Awake points the shared dialog and web-view managers at this object, then fills the labels,
 * buttons and reward texture from the master and player mission packets. The FSM calls the On*
 * methods, and they move the flow on with events such as DO_NEXT. A reward request sets a flag
 * that Update polls until the API client finishes; Update then closes the network dialog, and
 * OnClosedNetworkDialog advances only while the FSM is in ReceiveRewardWait. Taps count only while
 * MenuUIInfo.IsButtonTapEnabled is true, and each accepted action clears that flag so a second tap
 * is ignored.
 */
using System;
using System.Collections;
using Assets.Script.ApiClient;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.NguiEx;
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Home.Mission
{
    public class MissionDetailUIManager : BaseUIManager
    {
        [SerializeField]
        private UILabel missionTitleLabel;
        [SerializeField]
        private UILabel missionDetailLabel;
        [SerializeField]
        private UILabel rewardLabel;
        [SerializeField]
        private UITexture rewardTexture;
        [SerializeField]
        private UISlider statusSlider;
        [SerializeField]
        private UILabel statusLabel;
        [SerializeField]
        private GameObject challengeBtnObj;
        [SerializeField]
        private GameObject ReceiveRewardBtnObj;
        private MissionRewardApiClient missionRewardApiClient;
        /// <summary>
        /// AsyncMissionReward sets this flag, and Update clears it once the reward API finishes.
        /// While it is true, Update does nothing else: no Android key check, no texture polling and
        /// no move-in check.
        /// </summary>
        private bool isMissionRewardApiConnect;
        /// <summary>
        /// True while the reward texture is still loading. Update checks it each frame and applies
        /// the texture when the resource manager reports END.
        /// </summary>
        private bool isLoad;
        /// <summary>
        /// Stays empty when the mission has no reward model (rewardModelId -1). An empty name also
        /// stops Update from polling for a texture.
        /// </summary>
        private string rewardTextureName = string.Empty;
        private ResourceManager resMng;
        private MenuUIManager menuUIManager;
        /// <summary>
        /// Master and player records for the selected mission, set once by CreateDetailInfo.
        /// playerMissionPacket may be null, and the screen then treats the mission as not cleared.
        /// </summary>
        private MissionMasterPacket missionMasterPacket;
        private PlayerMissionPacket playerMissionPacket;

        public MissionDetailUIManager()
        {
        }

        private void Awake()
        {
            // The managers must be fetched and their NotifyObj set before CreateDetailInfo runs,
            // because that method reads resMng.
            menuUIManager = MenuUIManager.Instance;
            resMng = Singleton<ResourceManager>.Instance;
            commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
            commonDialogUIManager.NotifyObj = gameObject;
            webViewUIManager = Singleton<WebViewUIManager>.Instance;
            webViewUIManager.NotifyObj = gameObject;
            webViewUIManager.UIRootPanel = menuUIManager.MenuUIRootPanel;
            this.CreateDetailInfo();
        }

        // Use this for initialization
        private void Start()
        {
        }

        // Update is called once per frame
        private void Update()
        {
            if (this.isMissionRewardApiConnect)
            {
                // When the request completes, the flag is cleared before the network dialog
                // closes, so the wait coroutine ends on its next resume. The FSM itself advances
                // from OnClosedNetworkDialog, not from here.
                if (this.missionRewardApiClient.CheckUpdateComplete())
                {
                    this.isMissionRewardApiConnect = false;
                    this.commonDialogUIManager.OnCloseDialog();
                    return;
                }
                return;
            }
            else
            {
                this.CheckAndroidKeyTap();
                if (this.isLoad && !string.IsNullOrEmpty(this.rewardTextureName))
                {
                    // For example, rewardModelId 12 gives "mr00012". Once its load state is END,
                    // the texture is assigned and tinted white, and isLoad is cleared so this
                    // branch runs only once.
                    if (this.resMng.GetLoadState(this.rewardTextureName) == ResourceManager.LoadState.END)
                    {
                        this.resMng.ReleaseAssetBundle(this.rewardTextureName);
                        this.rewardTexture.mainTexture = this.resMng.GetTexture(this.rewardTextureName);
                        this.rewardTexture.color = Color.white;
                        this.isLoad = false;
                    }
                }
                else
                {
                    // With no texture name, or no load in progress, the flag is just kept false.
                    this.isLoad = false;
                }

                // Both flags come from the base class, and CreateDetailInfo sets
                // isInitializeComplete at its end. Clearing isMoveInEnabled makes the move-in
                // animation and DO_NEXT fire only once.
                if (this.isMoveInEnabled && this.isInitializeComplete)
                {
                    this.isMoveInEnabled = false;
                    this.SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
                    this.SetUIManagerFsmEvent("DO_NEXT");
                    return;
                }
                return;
            }
        }

        // FSM呼出し処理
        private void OnInitialize()
        {
            // Records the current scene so shared menu code knows the mission detail screen is
            // active.
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_HOME_MISSION_DETAIL;
        }

        private void OnShowDetail()
        {
            // Turns taps and the date-change check back on, since the tap handlers switch both
            // off.
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            menuUIInfo.IsButtonTapEnabled = true;
            menuUIInfo.IsDateChangeCheckEnabled = true;
        }

        // レスポンス通信開始
        private void OnReceiveRerwardInit()
        {
            // 共通ネットワークダイアログ表示
            this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2f, false);

            // A new client is made for each request. The 2-second network dialog opened above
            // stays up until Update sees the request finish.
            this.missionRewardApiClient = new MissionRewardApiClient();
            var menuUIInfo = MenuUIInfo.getInstance();
            // Only term missions carry a dateId. Other mission types, and a null player packet,
            // send -1.
            int dateId = this.playerMissionPacket is PlayerTermMissionPacket ? ((PlayerTermMissionPacket)this.playerMissionPacket).dateId : -1;
            var requestPacket = new MissionRequestPacket
                                    {
                                        missionId = this.missionMasterPacket.missionId, dateId = dateId
                                    };
            this.missionRewardApiClient.Request(requestPacket);

            // DO_NEXT is sent as soon as the request is issued, without waiting for the response.
            // The wait is done in OnReceiveRewardWait through AsyncMissionReward.
            this.SetUIManagerFsmEvent("DO_NEXT");
        }

        private void OnReceiveRewardWait()
        {
            this.StartCoroutine(this.AsyncMissionReward());
        }

        private IEnumerator AsyncMissionReward()
        {
            // Setting the flag hands the polling to Update. This coroutine only yields once per
            // frame until Update clears the flag.
            this.isMissionRewardApiConnect = true;
            while (this.isMissionRewardApiConnect)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Checks for an error first, then maintenance, and only then reads the result. Each
        /// failure path stores its packet and error kind for the base class and sends its own event
        /// in place of DO_NEXT.
        /// </summary>
        private void OnReceiveRewardResult()
        {
            // 通信失敗時
            if (this.missionRewardApiClient.CheckError())
            {
                // エラー情報取得
                this.errPacket = this.missionRewardApiClient.ErrorPacket;

                // エラー表示
                this.errKind = ERROR_KIND.API;
                this.SetUIManagerFsmEvent("DO_ERROR");
                return;
            }

            // メンテナンス中
            if (this.missionRewardApiClient.CheckMaintenance())
            {
                // メンテ情報取得
                this.maintenancePacket = this.missionRewardApiClient.MaintenancePacket;

                // メンテナンス時は強制的に戻る
                this.errKind = ERROR_KIND.MAINTENANCE;
                this.SetUIManagerFsmEvent("DO_MAINTENANCE");
                return;
            }

            var result = this.missionRewardApiClient.GetResult();

            // プレイヤー情報を更新
            this.SetDataFromPlayerPacket(result.playerPacket, PLAYER_MONSTER_UPDATE_MODE.NORMAL, -1);

            var menuUIInfo = MenuUIInfo.getInstance();
            menuUIInfo.CrystalEntity = result.crystalEntity;
            this.SetUIManagerFsmEvent("DO_NEXT");
        }

        private void OnGoMissionTop()
        {
            // とりあえず一律キャンセルさせる
            if (this.commonDialogUIManager.IsDialogOpen)
            {
                this.commonDialogUIManager.OnCloseDialog();
            }

            // The next scene name has to be set on the main FSM before DO_SCENE_SWITCH is sent.
            this.SetMainRootFsmString("NextSceneName", "MissionTop");
            this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
        }

        // WEBVIEW表示
        private void OnShowWebView()
        {
            // The URL comes from the mission master. The view fills the whole menu root panel,
            // whose size is read through a local variable that hides the menuUIManager field.
            var url = this.missionMasterPacket.transViewUrl;

            // MENU_ROOTのサイズを取得
            var menuUIManager = MenuUIManager.Instance;

            // オプションを「FULL_SCREEN」に設定して表示
            this.webViewUIManager.Initialize(url, string.Empty, null);
            this.webViewUIManager.Show(
                0,
                0,
                (int)menuUIManager.MenuUIRootPanel.width,
                (int)menuUIManager.MenuUIRootPanel.height,
                WebViewUIManager.WEBVIEW_MODE.FULL_SCREEN);
        }

        public override void OnTapProc(ButtonName btnName)
        {
            var sid = btnName.getButtonName();

            // 画面サイズ制限時のタッチ操作制限
            var menuUIInfo = MenuUIInfo.getInstance();
            Debug.Log("MissionDetail.OnTapProc() : btnName [" + sid + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");
            // Taps are ignored while another action is running. Each case below that handles a tap
            // clears this flag, and OnShowDetail sets it again.
            if (!menuUIInfo.IsButtonTapEnabled)
            {
                return;
            }

            switch (sid)
            {
                // The back and left buttons share this path: play the cancel sound, close any open
                // dialog and go back to the mission top scene.
                case "BackSceneBtn":
                case "LeftBtn":

                    // ボタンタップを無効にする
                    menuUIInfo.IsButtonTapEnabled = false;

                    // SE再生
                    Singleton<SoundManager>.Instance.PlaySe("se01", false, 1f);

                    if (this.commonDialogUIManager && this.commonDialogUIManager.IsDialogOpen)
                    {
                        this.commonDialogUIManager.OnCloseDialog();
                    }

                    this.OnGoMissionTop();
                    break;
                case "ChallengeBtn":
                    // If TransViewDictionary has no entry for the mission's transition code, the
                    // tap does nothing and taps stay enabled. CreateDetailInfo hides the challenge
                    // button in that same case.
                    if (TransViewDefine.TransViewDictionary.ContainsKey(this.missionMasterPacket.transViewCode))
                    {
                        // ボタンタップを無効にする
                        menuUIInfo.IsButtonTapEnabled = false;

                        // 画面遷移中は日付バブルチェック禁止
                        menuUIInfo.IsDateChangeCheckEnabled = false;

                        // SE再生
                        Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);

                        // Web-view missions go through the FSM to OnShowWebView. Other codes
                        // choose a scene from the code, and the scene switch is skipped when
                        // isOverMonsterBox is set.
                        if (this.missionMasterPacket.transViewCode == TransViewCode.WEB_VIEW)
                        {
                            this.SetUIManagerFsmEvent("DO_SHOW_WEBVIEW");
                        }
                        else
                        {
                            this.SetNextSceneNameByTransViewCode(this.missionMasterPacket, null);

                            if (!this.isOverMonsterBox)
                            {
                                this.SetMainRootFsmString("NextSceneName", this.nextSceneName.getNextSceneName());
                                this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
                            }
                        }
                    }
                    break;
                case "ReceiveRewardBtn":

                    // ボタンタップを無効にする
                    menuUIInfo.IsButtonTapEnabled = false;

                    // 画面遷移中は日付バブルチェック禁止
                    menuUIInfo.IsDateChangeCheckEnabled = false;

                    // SE再生
                    Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);

                    // DO_NEXT starts the reward claim, and taps and the date check stay off while
                    // the claim runs.
                    this.SetUIManagerFsmEvent("DO_NEXT");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A tap anywhere on the screen returns to the mission top. It is gated by the same tap
        /// flag as the buttons.
        /// </summary>
        public void OnTapScreen()
        {
            var menuUIInfo = MenuUIInfo.getInstance();

            Debug.Log("MissionDetail.OnTapScreen() : menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");
            if (!menuUIInfo.IsButtonTapEnabled)
            {
                return;
            }

            // ボタンタップを無効にする
            menuUIInfo.IsButtonTapEnabled = false;

            // SE再生
            Singleton<SoundManager>.Instance.PlaySe("se01", false, 1f);

            this.OnGoMissionTop();
        }

        public override void OnTapDialogProc(ButtonName btnName)
        {
            var sid = btnName.getButtonName();

            // 画面サイズ制限時のタッチ操作制限
            var menuUIInfo = MenuUIInfo.getInstance();
            Debug.Log("MissionDetail.OnTapDialogProc() : btnName [" + sid + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");
            if (!menuUIInfo.IsButtonTapEnabled)
            {
                return;
            }

            // Only OKBtn is handled here; it closes the common dialog. Other dialog buttons are
            // ignored.
            switch (sid)
            {
                case "OKBtn":

                    // ボタンタップを無効にする
                    menuUIInfo.IsButtonTapEnabled = false;

                    // SE再生
                    Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);

                    this.commonDialogUIManager.OnCloseDialog();
                    break;
                default:
                    break;
            }
        }

        public void OnClosedConfirmDialog()
        {
            // YES sends DO_NEXT and NO sends DO_CANCEL; any other value sends nothing.
            if (this.yesOrNo == YES_NO.YES)
            {
                this.SetUIManagerFsmEvent("DO_NEXT");
                return;
            }

            if (this.yesOrNo == YES_NO.NO)
            {
                this.SetUIManagerFsmEvent("DO_CANCEL");
            }
        }

        public void OnClosedNetworkDialog()
        {
            // The network dialog can close at other times too. Only while the FSM is in
            // ReceiveRewardWait does its closing move the reward flow on.
            if (this.uiManagerFsm.Fsm.ActiveStateName.Equals("ReceiveRewardWait"))
            {
                this.SetUIManagerFsmEvent("DO_NEXT");
            }
        }

        public void OnClosedInformationDialog()
        {
            // Information and error dialogs both just advance the FSM when they close.
            this.SetUIManagerFsmEvent("DO_NEXT");
        }

        public void OnClosedErrorDialog()
        {
            this.SetUIManagerFsmEvent("DO_NEXT");
        }

        public override void OnCloseWebView()
        {
            this.SetUIManagerFsmEvent("DO_NEXT");
        }

        private void CreateDetailInfo()
        {
            var menuUIInfo = MenuUIInfo.getInstance();
            // This runs from Awake, so MenuUIInfo must already hold the selected mission id, and
            // that id must be in the master MissionDictionary.
            this.missionMasterPacket = MasterDataContainer.GetInstance().MissionDictionary[menuUIInfo.SelectedMissionId];
            this.playerMissionPacket = menuUIInfo.SelectedMission;

            int rewardModelId = this.missionMasterPacket.rewardModelId;
            // -1 means the mission has no reward model, so rewardTextureName stays empty.
            if (rewardModelId != -1)
            {
                this.rewardTextureName = "mr" + string.Format("{0:D5}", rewardModelId);
            }

            // A texture that is already loaded is shown at once. Otherwise the asset bundle and
            // texture loads start, the texture is cleared, and Update applies it later.
            if (this.resMng.GetLoadState(this.rewardTextureName) == ResourceManager.LoadState.END)
            {
                this.rewardTexture.mainTexture = this.resMng.GetTexture(this.rewardTextureName);
                this.rewardTexture.color = Color.white;
                this.isLoad = false;
            }
            else
            {
                this.resMng.LoadAssetBundleData("data/", this.rewardTextureName, 0);
                this.resMng.LoadTexture(string.Empty, this.rewardTextureName, this.rewardTextureName, 0);
                this.rewardTexture.mainTexture = null;
                this.isLoad = true;
            }

            this.missionTitleLabel.text = this.missionMasterPacket.missionName;
            this.missionDetailLabel.text = this.missionMasterPacket.missionText;
            this.rewardLabel.text = this.missionMasterPacket.rewardText;
            
            // The status sets the buttons. NONE shows Challenge only when the transition code is
            // known; CLEAR shows only Receive Reward; RECIEVED shows neither. An unknown code
            // hides both buttons and leaves the status text empty.
            if (this.playerMissionPacket != null)
            {
                switch (this.playerMissionPacket.missionStatusCode)
                {
                    case MissionStatusCode.NONE:
                        if (TransViewDefine.TransViewDictionary.ContainsKey(this.missionMasterPacket.transViewCode))
                        {
                            this.challengeBtnObj.SetActive(true);
                        }
                        else
                        {
                            this.challengeBtnObj.SetActive(false);
                        }
                        this.ReceiveRewardBtnObj.SetActive(false);

                        this.statusLabel.text = ExLocalization.Get("Menu_Home_MissionDetail_NotClear");
                        break;
                    case MissionStatusCode.CLEAR:
                        this.challengeBtnObj.SetActive(false);
                        this.ReceiveRewardBtnObj.SetActive(true);
                        this.statusLabel.text = ExLocalization.Get("Menu_Home_MissionDetail_Cleared");
                        break;
                    case MissionStatusCode.RECIEVED:
                        this.challengeBtnObj.SetActive(false);
                        this.ReceiveRewardBtnObj.SetActive(false);
                        this.statusLabel.text = ExLocalization.Get("Menu_Home_MissionDetail_Cleared");
                        break;
                    default:
                        this.challengeBtnObj.SetActive(false);
                        this.ReceiveRewardBtnObj.SetActive(false);
                        this.statusLabel.text = string.Empty;
                        Debug.Log("missionStatusCode [" + this.playerMissionPacket.missionStatusCode + "]");
                        break;
                }
            }
            else
            {
                // With no player record, the mission is shown as not cleared, the same way as
                // NONE.
                if (TransViewDefine.TransViewDictionary.ContainsKey(this.missionMasterPacket.transViewCode))
                {
                    this.challengeBtnObj.SetActive(true);
                }
                else
                {
                    this.challengeBtnObj.SetActive(false);
                }
                this.ReceiveRewardBtnObj.SetActive(false);

                this.statusLabel.text = ExLocalization.Get("Menu_Home_MissionDetail_NotClear");
            }

            // Lets Update start the move-in animation.
            this.isInitializeComplete = true;
        }
    }
}
