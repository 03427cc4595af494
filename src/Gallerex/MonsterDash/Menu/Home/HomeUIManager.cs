/*
 * Runs the Home menu screen. Awake registers the static instance, starts the home BGM, points the
 * shared dialog and web-view managers at this GameObject, and builds the screen: textures for the
 * current team, the game-services button, the banner carousel, and the mail and mission badges.
 * Update polls every frame: it finishes a web-view close, assigns monster textures once their
 * bundles load, fires the move-in FSM events once, refreshes the arrows and monster details on a
 * page change, mirrors game-services sign-in, and auto-advances the banners. Taps clear
 * MenuUIInfo.IsButtonTapEnabled and either switch scenes through main-root FSM events or set
 * homeWebViewKind before raising DO_SHOW_WEBVIEW.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Utility;
using Gallerex.MonsterDash.Extension;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Menu.Home.Mission;
using Gallerex.MonsterDash.Menu.Common.Data;

namespace Gallerex.MonsterDash.Menu.Home
{
	/// <summary>
	/// Several handlers here are entry points that none of this class's own code calls:
	/// OnInitialize, OnShowWebView, OnShowDialog and OnCloseDialog. They pair with the FSM events
	/// this class raises, such as DO_NEXT and DO_SHOW_WEBVIEW.
	/// </summary>
	public class HomeUIManager : BaseUIManager
	{

		/// <summary>
		/// Seconds between automatic banner advances. homeBannerTimer is also reset to this value
		/// after each advance and whenever the banner is pressed.
		/// </summary>
		private const float AUTO_SCROLL_INTERVEL_SECONDS = 3.0f;

		[SerializeField]
		private UnityEngine.Object webViewUIPref;

		// ウィンドウ表示のWebView
		[SerializeField]
		private int webViewForWindowWidth = 610;

		// ウィンドウ表示のWebView
		[SerializeField]
		private int webViewForWindowHeight = 800;

		[SerializeField]
		private GameObject windowPanel;

		/// <summary>
		/// Scaled back to Vector3.one, along with subMenuAreaMove, in Update once a web view closed
		/// by CloseBtn is no longer showing.
		/// </summary>
		[SerializeField]
		private GameObject monsterArea;

		[SerializeField]
		private GameObject subMenuAreaMove;

        /// <summary>
        /// One texture slot per team position. Its length sizes monsterTextureNameList and isLoads,
        /// so index i means the same team slot in all three arrays.
        /// </summary>
        [SerializeField]
        private UITexture[] monsterTextureList;

        [SerializeField]
        private UISprite pageLeft;

        [SerializeField]
        private UISprite pageRight;

        [SerializeField]
        private UIPagedView pagedView;

        [SerializeField]
        private UISprite monsterMainAttribute;

        [SerializeField]
        private UILabel monsterNameLabel;

        /// <summary>
        /// UpdateMonsterInfo shows element i only when i is at most the numeric rareCode. For
        /// example, rareCode 2 shows elements 0 to 2 and hides the rest.
        /// </summary>
        [SerializeField]
        private GameObject[] raritySpriteObjList;

        [SerializeField]
        private UILabel monsterLevelValueLabel;

        [SerializeField]
        private SpeedInfo monsterSpeedInfo;

        [SerializeField]
        private StaminaInfo monsterStaminaInfo;

        [SerializeField]
        private DashLevelValue dashLevelValue;

        [SerializeField]
        private UIGrid mailBoxGrid;

        [SerializeField]
        private GameObject mailBoxNoticeObj;

        [SerializeField]
        private GameObject mailBoxUnreadObj;

        [SerializeField]
        private UIGrid missionGrid;

        [SerializeField]
        private GameObject missionNoticeObj;

        [SerializeField]
        private GameObject missionUnreadObj;

        [SerializeField]
        private GameObject eventBtnObj;

        /// <summary>
        /// Chooses the web-view layout in OnShowWebView: true gives a window of the serialized
        /// width and height, false gives full screen.
        /// </summary>
        [SerializeField]
        private bool isShowWebViewForWindow;

        /// <summary>
        /// Optional. Every use checks it for null before toggling it.
        /// </summary>
        [SerializeField]
        private GameObject pagedViewSwipeAnimationObj;

        [SerializeField]
        private UISprite gpgsButtonSprite;

        /// <summary>
        /// GPGS_BTN_NAME and GPGS_GRAY_BTN_NAME mark signed-in and signed-out states. Comparing the
        /// current sprite name against them means IsGpgsLogin in PlayerPrefs is written only when
        /// the state actually changes.
        /// </summary>
        private readonly string GPGS_BTN_NAME = "games_controller";

        private readonly string GPGS_GRAY_BTN_NAME = "games_controller_grey";

        // ここから、バナー関係
        [SerializeField]
        private UIPagedView homeBannerPagedView;

        [SerializeField]
        private GameObject homeBannerContainer;

        [SerializeField]
        private GameObject homeBannerPrefab;

        /// <summary>
        /// True while a game-services Authenticate call is pending. OnGPGSButton ignores presses
        /// until the callback clears it.
        /// </summary>
        private bool isGpgsLogin = false;

        private enum DIALOG_KIND
        {
            NONE,

            // もどるボタン押下時の確認ダイアログ
            GO_TITLE_CONFIRM,
        }

        /// <summary>
        /// Set to GO_TITLE_CONFIRM by BackSceneBtn, read by OnShowDialog to build the confirm
        /// dialog, and reset to NONE by OnCloseDialog.
        /// </summary>
        private DIALOG_KIND dialogKind = DIALOG_KIND.NONE;

        /// <summary>
        /// Set by CloseBtn. Update waits until the web view is no longer showing, then hides its
        /// camera, restores the area scales and re-enables taps.
        /// </summary>
        private bool isDialogClosing = false;

        /// <summary>
        /// Starts at -1 so that any real page index of 0 or more differs from it. The first Update
        /// that reaches the page check therefore calls UpdateMonsterInfo.
        /// </summary>
        private int nowPage = -1;

        /// <summary>
        /// True while a slot's texture is still loading. Update polls only the slots whose flag is
        /// true.
        /// </summary>
        private bool[] isLoads;

        /// <summary>
        /// Asset name per slot, built in CreateButtonList as "md" plus the five-digit model id. It
        /// stays empty for empty team slots.
        /// </summary>
        private string[] monsterTextureNameList;

        private ResourceManager resMng;

        // !Awake() 時にキャッシュする
        private MenuUIManager menuUIManager;

        /// <summary>
        /// Overwritten by each Awake, so Instance returns the most recently awakened Home manager.
        /// </summary>
        private static HomeUIManager instance;

        public static HomeUIManager Instance {
            get {
                return instance;
            }
        }

        private PlayerPrefsUtil playerPrefsUtil;

        /// <summary>
        /// Chosen before DO_SHOW_WEBVIEW is raised and read by OnShowWebView to pick the URL and
        /// title. OnCloseWebView resets it to NONE.
        /// </summary>
        private HOME_WEB_VIEW_KIND homeWebViewKind = HOME_WEB_VIEW_KIND.NONE;

        private GpgsManager gpgsManager;

        /// <summary>
        /// One entry per banner page, in the same order the pages are created after shuffling.
        /// OnTapBanner indexes it by homeBannerPagedView.CurrentPage.
        /// </summary>
        private List<BannerItemPacket> homeBannerItemPacketList;

        /// <summary>
        /// Set in OnInitialize when the home screen is reached from the login bonus with notices
        /// enabled. OnCloseDialog consumes it once.
        /// </summary>
        private bool isShowNoticeWebView;

        /// <summary>
        /// Set only when CreateBannerList builds more than one page. With zero or one page the
        /// carousel never auto-scrolls.
        /// </summary>
        private bool isAutoScrollBanner;

        /// <summary>
        /// Set when the countdown reaches zero. The next Update performs the page change and
        /// restarts the timer.
        /// </summary>
        private bool isBannerScroll = false;

        /// <summary>
        /// Between OnPressBanner and OnReleaseBanner the countdown is frozen.
        /// </summary>
        private bool isBannerPressed = false;

        /// <summary>
        /// The page auto-scroll last saw or moved to. A difference from CurrentPage means the user
        /// swiped.
        /// </summary>
        private int nowBannerPage = 0;

        private float homeBannerTimer = AUTO_SCROLL_INTERVEL_SECONDS;

        private enum HOME_WEB_VIEW_KIND
        {
            NONE,

            NOTICE,

            RANK,

            BANNER,
        }

	    /// <summary>
	    /// Order matters here. menuUIManager must be cached before its root panel is handed to the
	    /// web-view manager, and playerPrefsUtil and resMng must exist before CreateButtonList,
	    /// which reads the current team id and starts texture loads.
	    /// </summary>
	    void Awake()
	    {
            instance = this;

            playerPrefsUtil = new PlayerPrefsUtil();

            // Home表示時にBGMを変更する
            Singleton<SoundManager>.Instance.LoadBgmData("bgm01", false, "bgm01");
            Singleton<SoundManager>.Instance.PlayBgm("bgm01", 0.0f, 1.0f);

            menuUIManager = MenuUIManager.Instance;

            resMng = Singleton<ResourceManager>.Instance;

            commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
            commonDialogUIManager.NotifyObj = gameObject;

            webViewUIManager = Singleton<Gallerex.MonsterDash.Common.WebViewUIManager>.Instance;
            webViewUIManager.NotifyObj = gameObject;
            webViewUIManager.UIRootPanel = menuUIManager.MenuUIRootPanel;
            // The web-view camera starts inactive. Update deactivates it again after a CloseBtn
            // close.
            webViewUIManager.CameraObj.SetActive(false);

            // 各種ボタンのセットアップを行う
            CreateButtonList();

	    }

	    // Use this for initialization
	    void Start()
	    {
	    }

        public override void OnMoveInFinished()
        {
            base.OnMoveInFinished();

            // The dash level display becomes fully opaque only after the base move-in completes.
            dashLevelValue.SetAlpha(1f);
        }

        /// <summary>
        /// Records MENU_HOME as the current scene and decides whether the notice web view should
        /// open automatically. That only happens on arrival from the login bonus scene.
        /// </summary>
        void OnInitialize()
        {
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

            // 遷移後のシーン名を記録しておく
            menuUIInfo.NowScene = SceneNameDefine.SCENE.MENU_HOME;

            // 起動時のみ、お知らせ取得ステータスに応じてWebView表示を行う
            var menuPacketDictionary = menuUIInfo.MenuDictionary;
            // -1 stands for "no HOME_NOTICE entry". With no entry, the status keeps this sentinel
            // value instead of any value read from the dictionary.
            MenuStatusCode menuStatusCode = (MenuStatusCode)(-1);
            if (menuPacketDictionary.ContainsKey(ButtonNameDefine.BUTTON.HOME_NOTICE))
            {
                MenuPacket menuPacket = menuPacketDictionary[ButtonNameDefine.BUTTON.HOME_NOTICE];
                menuStatusCode = menuPacket.menuStatusCode;
            }

            // Both conditions are required. For example, an enabled notice status on arrival from
            // any other scene leaves isShowNoticeWebView false.
            if (menuUIInfo.BeforeScene == SceneNameDefine.SCENE.LOGIN_BONUS &&
                menuStatusCode == MenuStatusCode.ENABLE)
            {
                isShowNoticeWebView = true;
            }
        }

	    /// <summary>
	    /// When a notice is pending, the flag is cleared first so the notice opens only once, and
	    /// the method returns without re-enabling taps or the date-change check. Otherwise both are
	    /// turned back on.
	    /// </summary>
	    void OnCloseDialog()
        {
            dialogKind = DIALOG_KIND.NONE;

            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

            // 起動時のみ、お知らせ取得ステータスに応じてWebView表示を行う
	        if (isShowNoticeWebView)
	        {
	            isShowNoticeWebView = false;
	            OnOpenNoticeWebView();
	            return;
	        }

            menuUIInfo.IsButtonTapEnabled = true;
            menuUIInfo.IsDateChangeCheckEnabled = true;
        }

        /// <summary>
        /// WebViewを提示する
        /// </summary>
    	void OnShowWebView()
    	{
            var menuUIInfo = MenuUIInfo.getInstance();

            String homeWebViewUrl = null;
            String title = null;

            switch (homeWebViewKind)
            {
                case HOME_WEB_VIEW_KIND.NOTICE:
                    homeWebViewUrl = menuUIInfo.URL.noticeUrl;
                    title = ExLocalization.Get("Common_WebView_TitleNotice");

                    // お知らせを見たタイミングを記録しておく
                    playerPrefsUtil.LastReadNoticeWebViewDate = DateTimeUtil.Instance.NowDateTime;

                    break;

                case HOME_WEB_VIEW_KIND.RANK:
                    homeWebViewUrl = menuUIInfo.URL.rankUrl;
                    title = ExLocalization.Get("Menu_Home_RankDetail_Dialog_Title");
                    break;

                case HOME_WEB_VIEW_KIND.BANNER:
                    homeWebViewUrl = currentBannerItemPacket.transViewUrl;
                    title = currentBannerItemPacket.transViewTitle;
                    break;

                default:
                    break;

            }


            webViewUIManager.Initialize(homeWebViewUrl, title);

            if (isShowWebViewForWindow)
            {
                // The window mode uses the serialized size, 610 by 800 by default. The full-screen
                // branch truncates the root panel's float width and height to int.
                webViewUIManager.Show(0, 0, webViewForWindowWidth, webViewForWindowHeight,
                    Gallerex.MonsterDash.Common.WebViewUIManager.WEBVIEW_MODE.WINDOW);
            }
            else
            {
                webViewUIManager.Show(0, 0, (int) menuUIManager.MenuUIRootPanel.width,
                    (int) menuUIManager.MenuUIRootPanel.height,
                    Gallerex.MonsterDash.Common.WebViewUIManager.WEBVIEW_MODE.FULL_SCREEN);
            }
    	}

        /// <summary>
        /// ダイアログの初期化及び、提示を行う
        /// </summary>
        void OnShowDialog()
        {
            // Only GO_TITLE_CONFIRM builds a dialog. Any other kind leaves the screen unchanged.
            if (dialogKind == DIALOG_KIND.GO_TITLE_CONFIRM)
            {
                String title = ExLocalization.Get("Menu_Home_GoTitleConfirmDialogTitle");
                String detail = ExLocalization.Get("Menu_Home_GoTitleConfirmDialogDetail");
                String leftButtonText = ExLocalization.Get("Menu_Home_GoTitleConfirmDialogLeftTxt");
                String rightButtonText = ExLocalization.Get("Menu_Home_GoTitleConfirmDialogRightTxt");

                ConfirmDialog confirmDialogTypeB = commonDialogUIManager.ConfirmDialogTypeB;

                confirmDialogTypeB.initWithBtn(0, 608, 320, title, detail, leftButtonText, rightButtonText);

                commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2f, false);

                // The dialog camera's BoxCollider2D is enabled while the confirm dialog is up.
                // OnClosedConfirmDialog disables it again.
                commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = true;
            }
        }

        /// <summary>
        /// Acts on yesOrNo, which OnTapDialogProc sets before closing the dialog. YES starts a fade
        /// reported to this GameObject, and OnFinishedFadeOut then loads Title. NO raises DO_NEXT
        /// instead.
        /// </summary>
        public void OnClosedConfirmDialog()
        {
            commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
            if (yesOrNo == YES_NO.YES)
            {
                var fadeUI = Singleton<Gallerex.MonsterDash.Common.CommonUIManager>.Instance.FadeUI;
                fadeUI.NotifyObj = gameObject;
                fadeUI.FadeOut(MenuConstants.SCENE_FADE_TIME);
            }
            else
            {
                SetUIManagerFsmEvent("DO_NEXT");
            }
        }

        /// <summary>
        /// WebViewを閉じた時の処理
        /// </summary>
        public override void OnCloseWebView()
        {
            homeWebViewKind = HOME_WEB_VIEW_KIND.NONE;

            SetUIManagerFsmEvent("DO_NEXT");

        }

	    public void OnFinishedFadeOut()
	    {
	        // Uses Unity's older Application.LoadLevel to load the scene named Title.
	        Application.LoadLevel("Title");
	    }

	    /// <summary>
	    /// The checks run in a fixed order. A finished web-view close and the one-shot move-in each
	    /// return early, so on those frames the page, game-services and banner handling below is
	    /// skipped.
	    /// </summary>
	    void Update()
	    {
	        if (isDialogClosing && !webViewUIManager.IsShowingWebView)
	        {
	            isDialogClosing = false;

	            webViewUIManager.CameraObj.SetActive(false);

                monsterArea.transform.localScale = Vector3.one;
                subMenuAreaMove.transform.localScale = Vector3.one;
	            var menuUIInfo = MenuUIInfo.getInstance();
	            menuUIInfo.IsButtonTapEnabled = true;
	            return;
	        }

            // 各モンスターのテクスチャ確定を待つ
            for (int i = 0; i < isLoads.Length; i++)
            {
                if (!isLoads[i])
                {
                    continue;
                }

                if (monsterTextureNameList[i] != null && monsterTextureNameList[i].Length > 0)
                {
                    if (resMng.GetLoadState(monsterTextureNameList[i]) == ResourceManager.LoadState.END) {
                        monsterTextureList[i].mainTexture = resMng.GetTexture(monsterTextureNameList[i]);
                        // The asset bundle is released only after GetTexture has taken the texture
                        // from it.
                        resMng.ReleaseAssetBundle(monsterTextureNameList[i]);
                        isLoads[i] = false;
                    }
                }
                else
                {
                    isLoads[i] = false;
                }

            }

            CheckAndroidKeyTap();

            // isMoveInEnabled is cleared first so the move-in and DO_NEXT events fire once, and
            // only after CreateButtonList has set isInitializeComplete.
            if (isMoveInEnabled && isInitializeComplete)
            {
                isMoveInEnabled = false;

                SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
                SetUIManagerFsmEvent("DO_NEXT");
                return;
            }

	    
            // 左右それぞれのボタン表示制御
            if (isShowInformationPanel)
            {
                if (pagedView.CurrentPage == 0)
                {
                    pageLeft.enabled = false;
                    pageRight.enabled = true;
                }
                else if(pagedView.CurrentPage + 1 == pagedView.totalPages)
                {
                    pageLeft.enabled = true;
                    pageRight.enabled = false;
                }
                else
                {
                    pageLeft.enabled = true;
                    pageRight.enabled = true;
                }
            }

            // ページめくり時の処理
            if (pagedView.CurrentPage != nowPage)
            {
                nowPage = pagedView.CurrentPage;

                if (pagedViewSwipeAnimationObj != null)
                {
                    pagedViewSwipeAnimationObj.SetActive(false);
                }

                var alpha = pagedView.gameObject.GetComponent<TweenAlpha>();
                alpha.PlayReverse();

                var tween = pagedView.gameObject.GetComponent<TweenScale>();
                tween.ResetToBeginning();
                tween.Play();

                UpdateMonsterInfo();
            }

            // ゲームサービスボタン
            if (gpgsManager.IsAuthenticate())
            {
                if (gpgsButtonSprite.spriteName != GPGS_BTN_NAME)
                {
                    gpgsButtonSprite.spriteName = GPGS_BTN_NAME;
                    playerPrefsUtil.IsGpgsLogin = true;
                }
            }
            else
            {
                if (gpgsButtonSprite.spriteName != GPGS_GRAY_BTN_NAME)
                {
                    gpgsButtonSprite.spriteName = GPGS_GRAY_BTN_NAME;
                    playerPrefsUtil.IsGpgsLogin = false;
                }
            }

            // バナー処理
            if (isAutoScrollBanner && !webViewUIManager.IsShowingWebView)
            {
                if (isBannerScroll)
                {
                    isBannerScroll = false;

                    homeBannerTimer = AUTO_SCROLL_INTERVEL_SECONDS;

                    // After a manual swipe, the tick only records the new page. The next automatic
                    // move then waits a full interval.
                    if (nowBannerPage != homeBannerPagedView.CurrentPage)
                    {
                        nowBannerPage = homeBannerPagedView.CurrentPage;
                        return;
                    }

                    nowBannerPage = nowBannerPage + 1;

                    if (nowBannerPage >= homeBannerPagedView.totalPages)
                    {
                        nowBannerPage = 0;
                    }

                    homeBannerPagedView.gotoPage(nowBannerPage);
                }
                else
                {
                    if (!isBannerPressed)
                    {
                        homeBannerTimer = homeBannerTimer - Time.deltaTime;
                    }

                    if (homeBannerTimer <= 0f)
                    {
                        isBannerScroll = true;
                    }
                }
            }
        }

	    #region タップ系のコールバック

        #region 画面下部のメニューボタン

        /// <summary>
        /// ボタンの押下処理
        /// </summary>
        public override void OnTapProc(ButtonName btnName)
        {
            var buttonName = btnName.getButtonName();
            var menuUIInfo = MenuUIInfo.getInstance();
            Debug.Log("Home.OnTapProc() : btnName [" + buttonName +
                "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");
            if (!menuUIInfo.IsButtonTapEnabled)
            {
                return;
            }

            switch (buttonName)
            {
                // レースボタンの押下処理
                case "RaceBtn":

                    // 二重タップ抑制
                    menuUIInfo.IsButtonTapEnabled = false;

                    Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);

                    SetMainRootFsmString("NextSceneName", "RaceTop");
                    SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    break;

                // お知らせボタンの押下処理
                case "NoticeBtn":

                    // NoticeBtn and EventBtn also suspend the date-change check. OnCloseDialog
                    // restores it on the non-notice path.
                    menuUIInfo.IsDateChangeCheckEnabled = false;

                    // 二重タップ抑制
                    menuUIInfo.IsButtonTapEnabled = false;

                    Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);

                    homeWebViewKind = HOME_WEB_VIEW_KIND.NOTICE;

                    SetUIManagerFsmEvent("DO_SHOW_WEBVIEW");
                    break;

                // メールボックスボタンの押下処理
                case "MailBoxBtn":

                    // 二重タップ抑制
                    menuUIInfo.IsButtonTapEnabled = false;

                    Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);

                    SetMainRootFsmString("NextSceneName", "MailBoxTop");
                    SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    break;

                // ミッションボタンの押下処理
                case "MissionBtn":

                    // 二重タップ抑制
                    menuUIInfo.IsButtonTapEnabled = false;

                    Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);

                    // ミッション受け取り可能フラグを、最初に戻す
                    menuUIInfo.MissionReceiveKind = MenuUIInfo.MISSION_RECEIVE_KIND.NOT_RECEIVING;

                    SetMainRootFsmString("NextSceneName", "MissionTop");
                    SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    break;

                // イベントボタンの押下処理
                case "EventBtn":

                    menuUIInfo.IsDateChangeCheckEnabled = false;

                    // 二重タップ抑制
                    menuUIInfo.IsButtonTapEnabled = false;

                    Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);

                    SetMainRootFsmString("NextSceneName", "TimeAttackTop");
                    SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    break;

                // その他ボタンの押下処理
                case "OtherBtn":

                    // 二重タップ抑制
                    menuUIInfo.IsButtonTapEnabled = false;

                    Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);

                    SetMainRootFsmString("NextSceneName", "OtherTop");
                    SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    break;

                // とじるボタンの押下処理
                case "CloseBtn":

                    // CloseBtn leaves IsButtonTapEnabled alone. Update finishes the close once the
                    // web view reports it is no longer showing.
                    isDialogClosing = true;
                    Singleton<SoundManager>.Instance.PlaySe("se05", false, 1f);
                    break;

                // もどるボタンの押下処理
                case "BackSceneBtn":

                    // もし、ダイアログが開いているなら、ダイアログを閉じる処理を呼びます
                    if (currentDialog && currentDialog.isDialogOpen)
                    {
                        currentDialog.OnCloseDialog();
                        return;
                    }

                    // 二重タップ抑制
                    menuUIInfo.IsButtonTapEnabled = false;

                    Singleton<SoundManager>.Instance.PlaySe("se01", false, 1f);

                    // OnShowDialog reads this value to build the return-to-title confirmation.
                    dialogKind = DIALOG_KIND.GO_TITLE_CONFIRM;

                    SetUIManagerFsmEvent("DO_NEXT");
                    break;

                default:
                    break;
            }
        }

        #endregion

        public void OnTapMonster()
        {
        }

        /// <summary>
        /// 画面中央のモンスターを長押しした時の処理
        /// </summary>
	    public void OnHoldMonster()
	    {
            var menuUIInfo = MenuUIInfo.getInstance();

	        if (!menuUIInfo.IsButtonTapEnabled)
	        {
	            return;
	        }

            // -- メンテナンスがないか確認

            var menuPacketDictionary = menuUIInfo.MenuDictionary;
	        if (menuPacketDictionary.ContainsKey(ButtonNameDefine.BUTTON.MONSTER_TEAM_EDIT))
	        {
	            MenuPacket menuPacket = menuPacketDictionary[ButtonNameDefine.BUTTON.MONSTER_TEAM_EDIT];
	            if (menuPacket.menuStatusCode != MenuStatusCode.ENABLE)
	            {
	                return;
	            }
	        }

            menuUIInfo.IsButtonTapEnabled = false;

            Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);

            SetMainRootFsmString("NextSceneName", "MonsterTeamEdit");
            SetMainRootFsmEvent("DO_SCENE_SWITCH");
        }

        /// <summary>
        /// Three guards apply: taps must be enabled, a current banner packet must exist, and it
        /// must be the same object as the list entry for the visible page. The reference comparison
        /// ignores a tap whose packet does not belong to the page now shown. WEB_VIEW codes open
        /// the banner web view here; any other code goes to the base handler.
        /// </summary>
        public override void OnTapBanner()
        {
            var menuUIInfo = MenuUIInfo.getInstance();

            Debug.Log("HomeUIManager.OnTapBanner() : menuUIInfo.IsButtonTapEnabled [" +
                menuUIInfo.IsButtonTapEnabled + "]");

            if (!menuUIInfo.IsButtonTapEnabled)
            {
                return;
            }

            if (currentBannerItemPacket == null)
            {
                return;
            }

            if (currentBannerItemPacket != homeBannerItemPacketList[homeBannerPagedView.CurrentPage])
            {
                return;
            }

            var code = currentBannerItemPacket.transViewCode;

            switch (code)
            {
                case TransViewCode.WEB_VIEW:
                    Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);

                    menuUIInfo.IsButtonTapEnabled = false;

                    homeWebViewKind = HOME_WEB_VIEW_KIND.BANNER;

                    SetUIManagerFsmEvent("DO_SHOW_WEBVIEW");
                    break;

                default:
                    base.OnTapBanner();
                    break;
            }
        }

        public void OnPressBanner()
        {
            isBannerPressed = true;
            // Resetting the timer on press means that, after release, the next automatic advance
            // is a full 3 seconds away.
            homeBannerTimer = AUTO_SCROLL_INTERVEL_SECONDS;
        }

        public void OnReleaseBanner()
        {
            isBannerPressed = false;
        }

        /// <summary>
        /// LeftBtn stores NO and RightBtn stores YES. Both disable taps and close the common dialog
        /// so OnClosedConfirmDialog can act on the choice. Other buttons go to the base handler.
        /// </summary>
        public override void OnTapDialogProc(ButtonName btnName)
	    {
            var buttonName = btnName.getButtonName();
            var menuUIInfo = MenuUIInfo.getInstance();
            Debug.Log("Home.OnTapDialogProc() : btnName [" + buttonName +
                "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");
            if (!menuUIInfo.IsButtonTapEnabled)
            {
                return;
            }

            switch (buttonName)
            {
                case "LeftBtn":

                    menuUIInfo.IsButtonTapEnabled = false;
                    Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
                    yesOrNo = YES_NO.NO;
                    commonDialogUIManager.OnCloseDialog();

                    break;

                case "RightBtn":

                    menuUIInfo.IsButtonTapEnabled = false;
                    Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);

                    yesOrNo = YES_NO.YES;

                    commonDialogUIManager.OnCloseDialog();

                    break;

                default:
                    base.OnTapDialogProc(btnName);
                    break;

            }
        }

        #endregion

        #region UIPagedView 関係

        public override void OnBeginPage()
        {
            base.OnBeginPage();

            // ページめくり中の演出開始
            var alpha = pagedView.gameObject.GetComponent<TweenAlpha>();
            alpha.ResetToBeginning();
            alpha.PlayForward();

            if (pagedViewSwipeAnimationObj != null)
            {
                pagedViewSwipeAnimationObj.SetActive(true);
            }
        }

        public override void OnEndPage()
        {
            base.OnEndPage();

            if (pagedViewSwipeAnimationObj != null)
            {
                pagedViewSwipeAnimationObj.SetActive(false);
            }

            // ページめくり完了
            var alpha = pagedView.gameObject.GetComponent<TweenAlpha>();
            alpha.PlayReverse();

            var tween = pagedView.gameObject.GetComponent<TweenScale>();
            tween.ResetToBeginning();
            tween.Play();
        }

        #endregion

        /// <summary>
        /// 左部分のモンスター情報を更新する
        /// </summary>
        private void UpdateMonsterInfo()
        {
            PlayerObject playerObject = PlayerObject.getInstance();
            var playerMonsterPacketDictionary = playerObject.PlayerMonsterDictionary;
            MasterDataContainer masterDataContainer = MasterDataContainer.GetInstance();

            var monsterMasterDictionary = masterDataContainer.MonsterMasterDictionary;

            int nowTeamId = playerPrefsUtil.NowTeamId;
            TeamPacket teamPacket = playerObject.TeamList[nowTeamId];
            long muid = teamPacket.playerMonsterMuidList[nowPage];

            if (playerMonsterPacketDictionary.ContainsKey(muid))
            {
                PlayerMonsterPacket playerMonsterPacket = playerMonsterPacketDictionary[muid];
                MonsterMasterPacket monsterMasterPacket = monsterMasterDictionary[playerMonsterPacket.monsterId];

                // メイン属性
                SetMainAttribute(monsterMasterPacket.attributeTypeCode);

                //モンスター名
                monsterNameLabel.text = monsterMasterPacket.monsterName;

                // レア度
                RareCode rareCode = monsterMasterPacket.rareCode;
                int index = 0;
                foreach (GameObject raritySpriteObj in raritySpriteObjList)
                {
                    if (index <= (int) rareCode)
                    {
                        raritySpriteObj.gameObject.SetActive(true);
                    }
                    else
                    {
                        raritySpriteObj.gameObject.SetActive(false);
                    }
                    index++;
                }

                // レベル
                int staminaEachLevelListCount = monsterMasterPacket.staminaEachLevelList.Count;
                // Level is 1-based and shows MAX when it equals the number of per-level stamina
                // entries. For example, with 10 entries, level 10 shows MAX and level 5 reads
                // element 4 below.
                monsterLevelValueLabel.text = (playerMonsterPacket.level == staminaEachLevelListCount)
                    ? "[ffff00]MAX[-]"
                    : string.Format("{0}", playerMonsterPacket.level);

                // すばやさ
                var maxSpeed = monsterMasterPacket.speedEachLevelList[playerMonsterPacket.level - 1];
                var currentSpeedUpPoint = playerMonsterPacket.speedPowerUp;
                monsterSpeedInfo.Initialize(playerMonsterPacket.monsterId, maxSpeed, currentSpeedUpPoint, true);

                // スタミナ
                var maxStamina = monsterMasterPacket.staminaEachLevelList[playerMonsterPacket.level - 1];
                var currentStaminaUpPoint = playerMonsterPacket.staminaPowerUp;
                monsterStaminaInfo.Initialize(playerMonsterPacket.monsterId, maxStamina, currentStaminaUpPoint, true);

                // ダッシュレベル
                if (dashLevelValue != null)
                {
                    dashLevelValue.SetValue(playerMonsterPacket.dashLevel, playerMonsterPacket.dash);
                }

            }
            else
            {
                //メイン属性
                SetMainAttribute(AttributeTypeCode.INVALID);

                // モンスター名
                monsterNameLabel.text = string.Empty;

                // レア度 
                foreach (GameObject raritySpriteObj in raritySpriteObjList)
                {
                    raritySpriteObj.gameObject.SetActive(false);
                }

                // レベル
                monsterLevelValueLabel.text = string.Empty;

                // すばやさ
                monsterSpeedInfo.Initialize(-1, 0f, 0);

                // スタミナ
                monsterStaminaInfo.Initialize(-1, 0f, 0);

                // ダッシュレベル
                if (dashLevelValue != null)
                {
                    dashLevelValue.SetValue(-1, -1);
                }
            }
        }

        /// <summary>
        /// ボタンリストの作成
        /// </summary>
        private void CreateButtonList () 
        {
            monsterTextureNameList = new String[monsterTextureList.Length];
            isLoads = new bool[monsterTextureList.Length];
            for (int i=0; i < monsterTextureNameList.Length; i++)
            {
                monsterTextureNameList[i] = string.Empty;
                isLoads[i] = false;
            }

            isShowInformationPanel = false;
            pageLeft.enabled = false;
            pageRight.enabled = false;

            PlayerObject playerObject = PlayerObject.getInstance();

            // 選択中のチームを取得する
            int nowTeamId = playerPrefsUtil.NowTeamId;
            isShowInformationPanel = true;

            string teamName = ExLocalization.Get("Menu_Home_Team") + (nowTeamId + 1);
            Debug.Log("teamList.Count [" + playerObject.TeamList.Count + "], selectTeamId [" + nowTeamId + "]");
            TeamPacket teamPacket = playerObject.TeamList[nowTeamId];

            List<PlayerMonsterPacket> playerMonsterList = playerObject.PlayerMonsterList;
            List<long> playerMonsterMuidList = teamPacket.playerMonsterMuidList;

            var monsterMasterDictionary =
                MasterDataContainer.GetInstance().MonsterMasterDictionary;

            int[] hmMids = new int[playerMonsterMuidList.Count];

            for (int index = 0; index < playerMonsterMuidList.Count; index++)
            {
                
                hmMids[index] = -1;
                long muid = playerMonsterMuidList[index];

                string textureName = string.Empty;
                // -1 marks an empty team slot. Its name stays empty, and Update clears its load
                // flag.
                if (muid != -1)
                {
                    foreach (PlayerMonsterPacket playerMonsterPacket in playerMonsterList)
                    {
                        if(playerMonsterPacket.muid == muid)
                        {
                            // 現在の状態ではDLデータが端末上に存在していない可能性がある
                            textureName = "md" + monsterMasterDictionary[playerMonsterPacket.monsterId].modelId.ToString("00000");
                            monsterTextureNameList[index] = textureName;

                            // A texture already loaded is assigned at once. Otherwise the bundle
                            // and texture loads are started, the slot is blanked, and isLoads
                            // hands it to Update's polling loop.
                            if (resMng.GetLoadState(monsterTextureNameList[index]) == ResourceManager.LoadState.END)
                            {
                                monsterTextureList[index].mainTexture = resMng.GetTexture(monsterTextureNameList[index]);
                                isLoads[index] = false;
                            }
                            else
                            {
                                resMng.LoadAssetBundleData("data/", monsterTextureNameList[index], 0);
                                resMng.LoadTexture(string.Empty, monsterTextureNameList[index], monsterTextureNameList[index], 0);
                                monsterTextureList[index].mainTexture = null;
                                isLoads[index] = true;
                            }

                            break;
                        }
                    }
                }
            }

            gpgsManager = Singleton<GpgsManager>.Instance;
            if (gpgsManager.IsAuthenticate())
            {
                if (gpgsButtonSprite.spriteName != GPGS_BTN_NAME)
                {
                    gpgsButtonSprite.spriteName = GPGS_BTN_NAME;
                    playerPrefsUtil.IsGpgsLogin = true;
                }
            }
            else
            {
                if (gpgsButtonSprite.spriteName != GPGS_GRAY_BTN_NAME)
                {
                    gpgsButtonSprite.spriteName = GPGS_GRAY_BTN_NAME;
                    playerPrefsUtil.IsGpgsLogin = false;
                }
            }

            gpgsButtonSprite.gameObject.SetActive(true);

            CreateBannerList();

            // All four badges are hidden first. UpdateNotice and UpdateNoticeMission then show
            // only those that apply.
            mailBoxNoticeObj.SetActive(false);
            mailBoxUnreadObj.SetActive(false);
            missionNoticeObj.SetActive(false);
            missionUnreadObj.SetActive(false);

            UpdateNotice();
            UpdateNoticeMission();

            isInitializeComplete = true;
        }

        /// <summary>
		/// メイン属性の設定
		/// </summary>
		/// <param name="attributeTypeCode">属性種別コード.</param>
		private void SetMainAttribute (AttributeTypeCode attributeTypeCode)
		{
            int attributeTypeCodeNumber = (int) attributeTypeCode;
            if (attributeTypeCodeNumber >= 0 && attributeTypeCodeNumber <= 6)
            {
                monsterMainAttribute.gameObject.SetActive(true);
                monsterMainAttribute.spriteName = string.Format("icon{0:00}", attributeTypeCodeNumber);
            }
            else
            {
                monsterMainAttribute.gameObject.SetActive(false);
            }
		}

        /// <summary>
		/// ホーム画面TOPのメールボックスの管理情報の初期化
		/// </summary>   
        private void UpdateNotice()
		{
            var menuUIInfo = MenuUIInfo.getInstance();

            List<MailPacket> mailList = menuUIInfo.MailList;

            //添付ファイルが存在しているかどうかを判定
			bool isNotice = false;
            int unreadMailNum = 0;
            foreach (MailPacket mailPacket in mailList)
            {
                if (mailPacket.mailStatusCode == MailStatusCode.UNREAD)
                {
                    unreadMailNum++;

                    if (mailPacket.mailAttachmentStatusCode == MailPresentCode.ATTACHED)
                    {
                        isNotice = true;
                    }
                }
            }

            mailBoxNoticeObj.SetActive(isNotice);

            if (unreadMailNum > 0)
            {
                mailBoxUnreadObj.SetActive(true);
                mailBoxUnreadObj.GetComponentInChildren<UILabel>().text = string.Format("{0}", unreadMailNum);
            }
            else
            {
                mailBoxUnreadObj.SetActive(false);
            }



			//UIGridをリフレッシュ
			mailBoxGrid.repositionNow = true;
		}

        /// <summary>
		/// ホーム画面TOPのミッションの管理情報の初期化
		/// </summary>   
        private void UpdateNoticeMission()
        {
            DateTimeUtil dateTimeUtil = DateTimeUtil.Instance;
            DateTime dateTime = dateTimeUtil.NowDateTime;

            var menuUIInfo = MenuUIInfo.getInstance();

            // プレイヤーミッションのデータを取得
            var playerMissionPacketDictionary = menuUIInfo.PlayerMissionPacketDictionary;

            // ミッション開催スケジュール情報リストを取得
            var missionScheduleList = menuUIInfo.MissionScheduleList;

            // 受取完了しているミッションが存在するかどうかを判定
            bool isNotice = false;
            int unavailableMissionNum = 0;

            var readMissionList = playerPrefsUtil.ReadMissionList;

            DateTime nextDateTime = dateTime.AddDays(1d);

            // 受取可能な状態のミッションがあるか
            IEnumerable<PlayerMissionPacket> availableMissionList = MissionTopUIManager.GetAvailableMissionList();
            isNotice = (availableMissionList.Any(a => { return a.missionStatusCode == MissionStatusCode.CLEAR; }));

            // 未読のミッションがあるか
            unavailableMissionNum = availableMissionList.Count(a => { return !readMissionList.Contains(a.missionId); });

            missionNoticeObj.SetActive(isNotice);

            if (unavailableMissionNum > 0)
            {
                missionUnreadObj.SetActive(true);
                missionUnreadObj.GetComponentInChildren<UILabel>().text = string.Format("{0}", unavailableMissionNum);
            }
            else
            {
                missionUnreadObj.SetActive(false);
            }

            //UIGridをリフレッシュ
            missionGrid.repositionNow = true;

            SetReservedAction(nextDateTime, UpdateNoticeMission);
        }

        /// <summary>
        /// While a sign-in is pending, presses do nothing and play no sound. On success the
        /// callback marks the button active, stores the flag and opens achievements; on failure it
        /// greys the button. Either way it clears the pending flag. An already signed-in user goes
        /// straight to achievements.
        /// </summary>
        public void OnGPGSButton()
        {
            if (!isGpgsLogin)
            {
                if (!gpgsManager.IsAuthenticate())
                {
                    isGpgsLogin = true;
                    Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
                    gpgsManager.Authenticate((success) =>
                    {
                        Debug.Log("login : " + success);
                        if (success)
                        {
                            gpgsButtonSprite.spriteName = GPGS_BTN_NAME;
                            playerPrefsUtil.IsGpgsLogin = true;
                            gpgsManager.ShowAchievements();
                        }
                        else
                        {
                            gpgsButtonSprite.spriteName = GPGS_GRAY_BTN_NAME;
                            playerPrefsUtil.IsGpgsLogin = false;
                        }

                        isGpgsLogin = false;
                    });
                }
                else
                {
                    gpgsManager.ShowAchievements();
                }
            }
        }

        /// <summary>
        /// Unlike the tap handlers, OnOpenRankWebView and OnOpenNoticeWebView neither check nor
        /// clear IsButtonTapEnabled.
        /// </summary>
        public void OnOpenRankWebView () {
            homeWebViewKind = HOME_WEB_VIEW_KIND.RANK;

            SetUIManagerFsmEvent("DO_SHOW_WEBVIEW");
        }

        public void OnOpenNoticeWebView () {
            homeWebViewKind = HOME_WEB_VIEW_KIND.NOTICE;

            SetUIManagerFsmEvent("DO_SHOW_WEBVIEW");
        }

        ///<summary>
        /// バナーリストの作成
        ///</summary>
        private void CreateBannerList()
        {
            var menuUIInfo = MenuUIInfo.getInstance();

            var menuDictionary = menuUIInfo.MenuDictionary;

            // A HOME_BANNER entry that is not ENABLE hides the carousel and returns early. The
            // item list is then left unset and auto-scroll stays off. A missing entry lets banners
            // build.
            if (menuDictionary.ContainsKey(ButtonNameDefine.BUTTON.HOME_BANNER))
            {
                var menuPacket = menuDictionary[ButtonNameDefine.BUTTON.HOME_BANNER];
                if (menuPacket.menuStatusCode != MenuStatusCode.ENABLE)
                {
                    homeBannerPagedView.gameObject.SetActive(false);
                    return;
                }
            }


            DateTimeUtil dateTimeUtil = DateTimeUtil.Instance;
            DateTime dateTime = dateTimeUtil.NowDateTime;

            List<BannerSchedulePacket> bannerScheduleList = menuUIInfo.BannerScheduleList;
            homeBannerItemPacketList = new List<BannerItemPacket>();

            foreach (BannerSchedulePacket bannerSchedulePacket in bannerScheduleList)
            {
                SchedulePacket schedulePacket = bannerSchedulePacket.schedulePacket;

                // The date window is inclusive at both ends: a time equal to startDate or endDate
                // passes. A WEEKLY schedule must also match today's day-of-week code.
                if (dateTime.CompareTo(schedulePacket.startDate) < 0 || dateTime.CompareTo(schedulePacket.endDate) > 0)
                {
                    continue;
                }

                if (schedulePacket.scheduleTypeCode == ScheduleTypeCode.WEEKLY)
                {
                    if (DayOfWeekUtil.GetDayOfWeekCode(dateTime.DayOfWeek) != schedulePacket.dayOfWeekCode)
                    {
                        continue;
                    }
                }

                BannerPacket bannerPacket = bannerSchedulePacket.bannerPacket;

                if (bannerPacket.displayLocationCode != DisplayLocationCode.HOME)
                {
                    continue;
                }

                List<BannerItemPacket> bannerItemPacketList = bannerPacket.bannerItemPacketList;

                foreach (BannerItemPacket bannerItemPacket in bannerItemPacketList)
                {
                    homeBannerItemPacketList.Add(bannerItemPacket);
                }
            }

            Debug.Log("bannerItemPacketList.Count [" + homeBannerItemPacketList.Count + "]");

            // Shuffled before any page is built, so page order and list order stay aligned for
            // OnTapBanner.
            ShuffleBannerItemList();

            int totalPages = 0;
            foreach (BannerItemPacket bannerItemPacket in homeBannerItemPacketList)
            {
                // Each item gets its own single-item BannerPacket and prefab instance, so every
                // page shows exactly one banner item.
                BannerPacket bannerPacket = new BannerPacket();

                bannerPacket.bannerItemPacketList = new List<BannerItemPacket>();
                bannerPacket.bannerItemPacketList.Add(bannerItemPacket);

                GameObject homeBannerObj = NGUITools.AddChild(homeBannerContainer, homeBannerPrefab);
                Banner homeBanner = homeBannerObj.GetComponent<Banner>();

                homeBanner.Initialize(new List<BannerPacket>() { bannerPacket });

                totalPages = totalPages + 1;
            }

           homeBannerPagedView.totalPages = totalPages;

            if(totalPages > 1)
            {
                isAutoScrollBanner = true;
            }
        }

        /// <summary>
        /// Draws without replacement. UnityEngine.Random.Range with int arguments excludes the
        /// upper bound, so rnd always indexes one of the remaining items. With 3 items the draws
        /// come from 0 to 2, then 0 to 1, then 0, which makes each order equally likely.
        /// </summary>
        private void ShuffleBannerItemList()
        {
            if (homeBannerItemPacketList.Count <= 1)
            {
                return;
            }

            var shuffleBannerItemPacketList = new List<BannerItemPacket>();

            var count = homeBannerItemPacketList.Count;

            for (int i = 0; i < count; i++)
            {
                //取得する要素番号の乱数選出
                var rnd = UnityEngine.Random.Range(0, count - i);
                //shuffleBannerItemPacketListの末尾に取得した要素を追加
                shuffleBannerItemPacketList.Add(homeBannerItemPacketList[rnd]);
                //homeBannerItemPacketListの重複防止のため、取得済の要素を削除
                homeBannerItemPacketList.RemoveAt(rnd);
            }

            homeBannerItemPacketList =shuffleBannerItemPacketList;
        }

	}
}
