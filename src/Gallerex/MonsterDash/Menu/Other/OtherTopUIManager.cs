/*
 * Runs the Other menu screen as a state machine keyed on currentButtonName. Taps and API results
 * store the next state, either through SetNext or GetButtonNameDefineToButton, and raise the UI
 * manager FSM event "DO_OTHER_MENU_MOVE_OUT". OnActiveNextTableMenu then shows one of five UITable
 * lists, or builds a dialog from GetDialogEntity when the state has no table. Update polls the
 * player-name, invite, serial-code and data-save API clients one at a time, copies results into
 * shared singletons such as PlayerObject and MenuUIInfo, and routes success, error or maintenance
 * to a result state. Every tap is gated by MenuUIInfo.IsButtonTapEnabled: handlers clear it before
 * a transition, and OnShowList or the WebView-close path in Update set it again.
 */
using System.Collections.Generic;
using UnityEngine;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.Other
{
  /// <summary>
  /// その他メニュー画面からのレスポンス
  /// </summary>
  public class OtherTopUIManager : BaseUIManager
  {
    // Webviewのタイプ
    private enum WEB_VIEW_KIND {
        /// <summary>
        /// NONE is the starting value; OnShowWebView falls through to its default for it and opens
        /// nothing.
        /// </summary>
        NONE,
        USERPOLICY,
        LAW1,
        LAW2,
        PRIVACYPOLICY,
        CREDITTITLE,
        COPYRIGHT,
        SUPPORT,
    }
    /// <summary>
    /// Written by the tap handlers just before "DO_SHOW_WEBVIEW" is raised, then read by
    /// OnShowWebView to pick the URL and title. Nothing resets it, so it keeps the last page
    /// chosen.
    /// </summary>
    private WEB_VIEW_KIND webViewKind = WEB_VIEW_KIND.NONE;

    // ==============================================
    // Inspector
    // ==============================================
    [SerializeField] private UIScrollBar uiScrollBar;
    /// <summary>
    /// Reset after every table switch and after every deferred reposition. OnValueChangeScrollBar
    /// turns its disableDragIfFits on and off every frame.
    /// </summary>
    [SerializeField] private UIScrollView uiScrollView;
    /// <summary>
    /// Hidden by OpenDialog while a dialog is up and shown again by CloseDialog, so the list behind
    /// a dialog cannot be dragged.
    /// </summary>
    [SerializeField] private GameObject dragArea;
    /// <summary>
    /// The up and down arrows start disabled in Awake and are then driven only by
    /// OnValueChangeScrollBar from the scroll bar position.
    /// </summary>
    [SerializeField] private UISprite upSprite;
    [SerializeField] private UISprite downSprite;
    /// <summary>
    /// Shown together with a table and hidden when a dialog replaces it. isShowInformationPanel
    /// mirrors this state and gates the per-frame arrow updates.
    /// </summary>
    [SerializeField] private GameObject listInformationPanelObj;

    // 初期表示テーブル
    [SerializeField] private GameObject rootUITableObj;
    // サブのテーブル(Rootのみ自分はアクティブにしない)
    [SerializeField] private GameObject userInfoUITableObj;
    /// <summary>
    /// All four sub tables are deactivated in CreateButtonInfo and again at the start of every
    /// OnActiveNextTableMenu, so at most one table is active after a switch.
    /// </summary>
    [SerializeField] private GameObject optionUITableObj;
    [SerializeField] private GameObject otherUITableObj;
    /// <summary>
    /// Besides being a table, this object carries the OtherTopMenuRoot that
    /// CreateAdditionalMenuItem fills from master data during Awake.
    /// </summary>
    [SerializeField] private GameObject captureSiteUITableObj;
    // 次に表示するテーブル
    private GameObject nextUITableObj;

    // ダイヤログの親オブジェクト
    [SerializeField] private GameObject dialogParent;
    // サブのダイヤログが付いたオブジェクト
    [SerializeField] private OtherMenuDialogManager otherMenuDialogManager;

    // Ngui Dialog
    [SerializeField] private GameObject windowPanel;


    // =================================================================================
    // プレイヤー名変更通信
    // =================================================================================
    private bool isPlayerNameChangeApiClient = false;
    /// <summary>
    /// The flag is true from Request in SendChangePlayerName until Update sees CheckUpdateComplete.
    /// While it is true, GetDialogEntity returns the connecting dialog for the change-name state
    /// instead of the input dialog.
    /// </summary>
    private Assets.Script.ApiClient.PlayerNameChangeApiClient playerNameChangeApiClient;

    // =================================================================================
    // プレイヤー招待通信
    // =================================================================================
    private bool isPlayerInviteApiClient = false;
    /// <summary>
    /// Same lifecycle as the name-change pair: set by SendInviteCode, cleared by Update when the
    /// request completes, and checked by GetDialogEntity to choose the connecting dialog.
    /// </summary>
    private Assets.Script.ApiClient.PlayerInviteApiClient playerInviteApiClient;

    // =================================================================================
    // シリアルコード通信
    // =================================================================================
    private bool isSerialApiClient = false;
    /// <summary>
    /// Set by SendSerialCode and cleared by Update. While it is true, the serial-code state maps to
    /// the connecting dialog.
    /// </summary>
    private Assets.Script.ApiClient.SerialApiClient serialApiClient;

    // =================================================================================
    // データ移行通信
    // =================================================================================
    private bool isDataSaveApiClient = false;
    /// <summary>
    /// The client object is kept after the flag clears, because GetDialogEntity reads its GetResult
    /// to build the migration code dialog for OTHER_DATA_MIGRATION_SHOW_CODE.
    /// </summary>
    private Assets.Script.ApiClient.DataSaveApiClient dataSaveApiClient;

    // ==============================================
    // シングルトン
    // ==============================================
    private static OtherTopUIManager instance;
    /// <summary>
    /// Assigned in Awake, so it stays null until an instance wakes, and a later instance overwrites
    /// it.
    /// </summary>
    public static OtherTopUIManager Instance { get { return instance; } }

    // ==============================================
    // インスタンス変数
    // ==============================================
    private PlayerPrefsUtil playerPrefsUtil;
    /// <summary>
    /// Set by the "CloseBtn" tap. Update waits until the WebView reports it is no longer showing
    /// before it clears this flag and re-enables taps.
    /// </summary>
    private bool isWebViewClosing;
    private MenuUIManager menuUIManager;
    /// <summary>
    /// Table repositioning is deferred to Update through this flag. Update only reaches that code
    /// on frames with no API request pending.
    /// </summary>
    private bool isTableReposition = false;
    /// <summary>
    /// The UITable of the most recently shown table; Update repositions it when isTableReposition
    /// is set.
    /// </summary>
    private UITable uiTable;
    /// <summary>
    /// The current screen or dialog. INVALID means the root list, and every navigation method reads
    /// or writes this value.
    /// </summary>
    private ButtonNameDefine.BUTTON currentButtonName = ButtonNameDefine.BUTTON.INVALID;


    // ==============================================
    // メソッド - MonoBehaviour
    // ==============================================
    private void Awake()
    {
      // シングルトン
      menuUIManager = MenuUIManager.Instance;
      // Other code reaches this screen through Instance, which becomes valid only from this point
      // onward.
      instance = this;
      // Every option read and write in this class, and the migration snapshot, go through this one
      // PlayerPrefsUtil instance.
      playerPrefsUtil = new PlayerPrefsUtil();

      // Bgm再生
      Singleton<SoundManager>.Instance.LoadBgmData("bgm01", false, "bgm01");
      // The clip is loaded under the key "bgm01" on the previous line and then played by that same
      // key.
      Singleton<SoundManager>.Instance.PlayBgm("bgm01", 0f, 1f);

      // WebView
      webViewUIManager = Singleton<WebViewUIManager>.Instance;
      // WebView callbacks are sent to this object, which is how OnCloseWebView is reached.
      webViewUIManager.NotifyObj = gameObject;
      // WebviewUIを元に戻してもゲーム画面の右半分にしか戻らないのでここで大きさを指定する。
      webViewUIManager.UIRootPanel = menuUIManager.MenuUIRootPanel;
      // とりあえずWebView用のカメラを非アクティブにする
      webViewUIManager.CameraObj.SetActive(false);

      // CommonDialog
      commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;

      // ボタン情報作成
      CreateButtonInfo();
      // 付加命令ボタン情報作成
      CreateAdditionalMenuItem();

      // メニューでアロー画像を表示/非表示にする
      upSprite.enabled   = false;
      downSprite.enabled = false;

      // CreateButtonInfo has already shown the root table and set the state to INVALID, so this
      // branch overrides that start with the user info table. The flag is cleared so the next
      // visit opens at the root again. With the state set to OTHER_USERINFO, "BackSceneBtn" then
      // leads to the root list.
      MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
      if (menuUIInfo.DirectOtherUserMenu)
      {
        // ユーザ情報画面に移行する
        rootUITableObj.SetActive(false);
        userInfoUITableObj.SetActive(true);
        menuUIInfo.DirectOtherUserMenu = false;
        currentButtonName = ButtonNameDefine.BUTTON.OTHER_USERINFO;
      }

    }

    private void Start()
    {
    }

    /// <summary>
    /// Each frame does exactly one of three things, in order: it finishes a WebView close, or it
    /// polls one pending API client, or it runs idle UI work. The API polling uses an else-if
    /// chain, so only the first pending client in the order name change, invite, serial, data save
    /// is checked in a given frame. The back key, table repositioning, move-in and scroll arrows
    /// run only on frames with no request pending.
    /// </summary>
    private void Update()
    {
      // WebView表示中に閉じるボタンを押された
      if (isWebViewClosing && !webViewUIManager.IsShowingWebView)
      {
        // WebView用のカメラを非アクティブにする
        isWebViewClosing = false;
        webViewUIManager.CameraObj.SetActive(false);
        MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
        menuUIInfo.IsButtonTapEnabled = true;
        // Returning here keeps API polling and idle UI work out of the frame in which the WebView
        // finished closing.
        return;
      }

      // プレイヤー名変更通信中
      if (isPlayerNameChangeApiClient)
      {
        // The client is polled every frame until it reports completion; until then nothing else in
        // this branch runs.
        if (playerNameChangeApiClient.CheckUpdateComplete())
        {
          // The flag is cleared before the error checks, so the error and maintenance paths also
          // stop polling. After this, GetDialogEntity returns the input dialog again instead of
          // the connecting one.
          isPlayerNameChangeApiClient = false;

          // 通信エラー
          if (playerNameChangeApiClient.CheckError())
          {
            // errPacket and errKind are inherited from BaseUIManager. The ERROR dialog that
            // OpenDialog opens through OnError reads them.
            errPacket = playerNameChangeApiClient.ErrorPacket;
            errKind = ERROR_KIND.API;
            Debug.LogError("PlayerNameChangeApiClient error");

            Debug.Log(Newtonsoft.Json.JsonConvert.SerializeObject(errPacket));

            // API errors and maintenance both lead to the same result state and differ only in
            // errKind and in which packet is stored. The dialog tap for this state returns to the
            // name input.
            SetNext(ButtonNameDefine.BUTTON.OTHER_USERINFO_CHANGEUSERNAME_RESULT_ERROR);
            return;
          }

          // メンテナンス
          if (playerNameChangeApiClient.CheckMaintenance())
          {
            maintenancePacket = playerNameChangeApiClient.MaintenancePacket;
            errKind = ERROR_KIND.MAINTENANCE;
            Debug.LogError("PlayerNameChangeApiClient maintenance");

            Debug.Log(Newtonsoft.Json.JsonConvert.SerializeObject(maintenancePacket));

            SetNext(ButtonNameDefine.BUTTON.OTHER_USERINFO_CHANGEUSERNAME_RESULT_ERROR);
            return;
          }

          // プレイヤープロフィールレスポンス
          PlayerProfilePacket playerProfilePacket = playerNameChangeApiClient.GetResult();
          // A successful rename replaces the cached profile in the PlayerObject singleton, so
          // other screens that read it see the new name.
          PlayerObject.getInstance().PlayerProfile = playerProfilePacket;

          // On success the user info table is shown again, with no result dialog.
          SetNext(ButtonNameDefine.BUTTON.OTHER_USERINFO);
        }
      }
      // プレイヤー招待通信中
      else if (isPlayerInviteApiClient)
      {
        if (playerInviteApiClient.CheckUpdateComplete())
        {
          isPlayerInviteApiClient = false;

          // 通信エラー
          if (playerInviteApiClient.CheckError())
          {
            errPacket = playerInviteApiClient.ErrorPacket;
            errKind = ERROR_KIND.API;
            Debug.LogError("PlayerInviteApiClient error");

            Debug.Log(Newtonsoft.Json.JsonConvert.SerializeObject(errPacket));

            SetNext(ButtonNameDefine.BUTTON.OTHER_INVITECODE_RESULT_ERROR);
            return;
          }

          // メンテナンス
          if (playerInviteApiClient.CheckMaintenance())
          {
            maintenancePacket = playerInviteApiClient.MaintenancePacket;
            errKind = ERROR_KIND.MAINTENANCE;
            Debug.LogError("PlayerInviteApiClient maintenance");

            Debug.Log(Newtonsoft.Json.JsonConvert.SerializeObject(maintenancePacket));

            SetNext(ButtonNameDefine.BUTTON.OTHER_INVITECODE_RESULT_ERROR);
            return;
          }

          // プレイヤー招待レスポンス
          PlayerInviteFriendResultPacket playerInviteFriendResultPacket = playerInviteApiClient.GetResult();
          MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
          // Mail returned by the invite call replaces MenuUIInfo.MailList.
          menuUIInfo.MailList = playerInviteFriendResultPacket.mailPacketList;

          // The success dialog for this state leads back to the root list.
          SetNext(ButtonNameDefine.BUTTON.OTHER_INVITECODE_RESULT_SUCCESS);
        }
      }
      // シリアルコード通信中
      else if (isSerialApiClient)
      {
        if (serialApiClient.CheckUpdateComplete())
        {
          isSerialApiClient = false;

          // 通信エラー
          if (serialApiClient.CheckError())
          {
            errPacket = serialApiClient.ErrorPacket;
            errKind = ERROR_KIND.API;
            Debug.LogError("SerialApiClient error");

            Debug.Log(Newtonsoft.Json.JsonConvert.SerializeObject(errPacket));

            SetNext(ButtonNameDefine.BUTTON.OTHER_SERIALCODE_RESULT_ERROR);
            return;
          }

          // メンテナンス
          if (serialApiClient.CheckMaintenance())
          {
            maintenancePacket = serialApiClient.MaintenancePacket;
            errKind = ERROR_KIND.MAINTENANCE;
            Debug.LogError("SerialApiClient maintenance");

            Debug.Log(Newtonsoft.Json.JsonConvert.SerializeObject(maintenancePacket));

            SetNext(ButtonNameDefine.BUTTON.OTHER_SERIALCODE_RESULT_ERROR);
            return;
          }

          // シリアルコードレスポンス
          SerialResultPacket serialResultPacket = serialApiClient.GetResult();
          MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
          // As with invites, mail returned for a serial code replaces the shared MailList.
          menuUIInfo.MailList = serialResultPacket.mailPacketList;

          // The success dialog here returns to the serial-code input rather than the root, so the
          // player can enter another code.
          SetNext(ButtonNameDefine.BUTTON.OTHER_SERIALCODE_RESULT_SUCCESS);
        }
      }
      // データ移行送信中
      else if (isDataSaveApiClient)
      {
        if (dataSaveApiClient.CheckUpdateComplete())
        {
          isDataSaveApiClient = false;

          // 通信エラー
          if (dataSaveApiClient.CheckError())
          {
            errPacket = dataSaveApiClient.ErrorPacket;
            errKind = ERROR_KIND.API;
            Debug.LogError("DataSaveApiClient error");

            Debug.Log(Newtonsoft.Json.JsonConvert.SerializeObject(errPacket));

            SetNext(ButtonNameDefine.BUTTON.OTHER_DATA_MIGRATION_RESULT_ERROR);
            return;
          }

          // メンテナンス
          if (dataSaveApiClient.CheckMaintenance())
          {
            maintenancePacket = dataSaveApiClient.MaintenancePacket;
            errKind = ERROR_KIND.MAINTENANCE;
            Debug.LogError("DataSaveApiClient maintenance");

            Debug.Log(Newtonsoft.Json.JsonConvert.SerializeObject(maintenancePacket));

            SetNext(ButtonNameDefine.BUTTON.OTHER_DATA_MIGRATION_RESULT_ERROR);
            return;
          }

          // Going to the show-code state makes GetDialogEntity call GetResult on this finished
          // client to read the code and its expiry time.
          SetNext(ButtonNameDefine.BUTTON.OTHER_DATA_MIGRATION_SHOW_CODE);
        }
      }
      else
      {
        // Androidバックキーなどによるイベントを確認
        CheckAndroidKeyTap();

        // テーブルの再配置/再配置処理はここに記載すること（Awakeでやると数が合わなくなる）
        if (isTableReposition)
        {
          // The flag is cleared first, so repositioning happens once per request from
          // CreateButtonInfo or OnActiveNextTableMenu.
          isTableReposition = false;

          // UITableが有るならソート
          if (uiTable != null)
          {
            // Setting repositionNow and also calling Reposition makes the table lay out its rows
            // in this frame.
            uiTable.repositionNow = true;
            uiTable.Reposition();
          }

          // Scrollviewを再描画する
          uiScrollView.ResetPosition();
        }

        // 初期化完了しているなら
        if (isMoveInEnabled && isInitializeComplete)
        {
          // isMoveInEnabled and isInitializeComplete are inherited from BaseUIManager.
          // isInitializeComplete is set by CreateButtonInfo in Awake. Clearing isMoveInEnabled
          // makes the move-in events fire once each time it is raised.
          isMoveInEnabled = false;

          // DO_OBJECT_MOVE_INイベントを発行
          SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
          SetUIManagerFsmEvent("DO_NEXT");

          // Returning here skips the arrow update in the frame that starts the move-in.
          return;
        }

        // This runs on every idle frame, not only when the scroll value changes.
        OnValueChangeScrollBar();
      }
    }

    /// <summary>
    /// Drives the two arrows and drag behaviour from the scroll bar, only while the information
    /// panel is flagged as shown. The value is rounded to two decimals, half away from zero. For
    /// example, 0.047 becomes 0.05 and counts as the top, so only the down arrow shows; 0.953
    /// becomes 0.95 and counts as the bottom, so only the up arrow shows; 0.5 shows both arrows.
    /// </summary>
    private void OnValueChangeScrollBar()
    {
      if (isShowInformationPanel)
      {
        // 情報パネルが隠れているときは何もしない
        if (uiScrollBar.alpha < 1f)
        {
          upSprite.enabled   = false;
          downSprite.enabled = false;
          uiScrollView.disableDragIfFits = true;
        }
        else
        {
          double value = System.Math.Round((double)uiScrollBar.value, 2, System.MidpointRounding.AwayFromZero);

          if (value <= 0.05f)
          {
            // 上下の矢印の画像を表示する
            upSprite.enabled = false;
            downSprite.enabled = true;
          }
          else if (value >= 0.95f)
          {
            // 上下の矢印の画像を表示する
            upSprite.enabled = true;
            downSprite.enabled = false;
          }
          else
          {
            // 上下の矢印の画像を表示する
            upSprite.enabled = true;
            downSprite.enabled = true;
          }

          // The scroll view is enabled again whenever the bar is fully visible.
          uiScrollView.enabled = true;

          // 項目量がスクロールバーのサイズを超えていたら操作可能にする
          // 当たり判定を付けているのはスクロール可能な項目量がスクロールバーのサイズを超えていた時。
          if (uiScrollBar.barSize < 1f)
          {
            // A barSize below 1 means the content is taller than the view, for example 0.6. Only
            // then may the player drag a list that would otherwise fit.
            uiScrollView.disableDragIfFits = false;
          }
          else
          {
            uiScrollView.disableDragIfFits = true;
          }
        }
      }
    }

    /// <summary>
    /// フェードアウト終了イベント
    /// </summary>
    public void OnFinishedFadeOut()
    {
      // The fade is started only by the "OtherGoTitle" tap, which first sets the state to
      // OTHER_GOTITLE. Any other state lets the fade end with no scene change.
      switch (currentButtonName)
      {
        // タイトルに戻る
        case ButtonNameDefine.BUTTON.OTHER_GOTITLE:
          // シーン移行
          Application.LoadLevel("Title");
          break;

        default:
          break;
      }
    }

    /// <summary>
    /// スライダーの値変更イベント
    /// </summary>
    /// <param name="sliderKind">KindEnum.</param>
    public void OnSliderValueChange(Slider.SLIDER_KIND sliderKind)
    {
      // Volumes are applied live while the sound dialog is open. Both slider values are read each
      // time, whichever slider moved, and the settings are saved on every change.
      switch (currentButtonName)
      {
        case ButtonNameDefine.BUTTON.OTHER_OPTION_SOUND:
          SetSettingSound(otherMenuDialogManager.TwoSliderDialog.Slider1.Value, otherMenuDialogManager.TwoSliderDialog.Slider2.Value);
          break;

        default:
          break;
      }
    }


    // ==============================================
    // 初期化
    // ==============================================
    /// <summary>
    /// 初期化
    /// </summary>
    private void OnInitialize()
    {
      // The shared scene marker and the base class scene name are both set to the Other menu.
      // GetUITableObject later changes both of them per target state.
      MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
      menuUIInfo.NowScene = SceneNameDefine.SCENE.MENU_OTHER;
      SetSceneName(SceneNameDefine.SCENE.MENU_OTHER);
    }

    /// <summary>
    /// リスト表示
    /// </summary>
    private void OnShowList()
    {
      // WebView用のカメラを非アクティブにする
      webViewUIManager.CameraObj.SetActive(false);

      // This re-enables the taps that each handler disabled before its transition. It also
      // re-enables the date change check that OpenDialog disabled.
      MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
      menuUIInfo.IsButtonTapEnabled = true;
      menuUIInfo.IsDateChangeCheckEnabled = true;

      // その他画面トップなら情報パネルを表示する
      if (menuUIInfo.NowScene == SceneNameDefine.SCENE.MENU_OTHER)
      {
        // The panel is shown again only at the Other menu scene. On sub tables,
        // OnActiveNextTableMenu already decided whether the panel is shown.
        listInformationPanelObj.SetActive(true);
        isShowInformationPanel = true;
      }
    }

    /// <summary>
    /// WebView表示
    /// </summary>
    private void OnShowWebView()
    {
      MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
      // Every page URL comes from the UrlPacket cached in MenuUIInfo. The webViewKind set by the
      // tap handler picks which field is used, together with its localized title.
      UrlPacket urlPacket = menuUIInfo.URL;

      switch (webViewKind)
      {
        case WEB_VIEW_KIND.USERPOLICY:
          ShowWebView(urlPacket.tosUrl, ExLocalization.Get("Menu_Other_Other_UserPolicy"));
          break;
        case WEB_VIEW_KIND.LAW1:
          ShowWebView(urlPacket.psaUrl, ExLocalization.Get("Menu_Other_Other_Law1"));
          break;
        case WEB_VIEW_KIND.LAW2:
          ShowWebView(urlPacket.sctUrl, ExLocalization.Get("Menu_Other_Other_Law2"));
          break;
        case WEB_VIEW_KIND.PRIVACYPOLICY:
          ShowWebView(urlPacket.privacyPolicyUrl, ExLocalization.Get("Menu_Other_Other_PrivacyPolicy"));
          break;
        case WEB_VIEW_KIND.CREDITTITLE:
          ShowWebView(urlPacket.creditUrl, ExLocalization.Get("Menu_Other_Other_CreditTitle"));
          break;
        case WEB_VIEW_KIND.COPYRIGHT:
          ShowWebView(urlPacket.copyRightUrl, ExLocalization.Get("Menu_Other_Other_Copyright"));
          break;
        case WEB_VIEW_KIND.SUPPORT:
          ShowWebView(urlPacket.supportUrl, ExLocalization.Get("Menu_Other_Other_Support"));
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// 次のテーブルメニューをアクティブにする
    /// </summary>
    private void OnActiveNextTableMenu()
    {
      // 全テーブルを非アクティブにする
      rootUITableObj.SetActive(false);
      // Hiding every table first leaves at most the chosen table active after the switch.
      userInfoUITableObj.SetActive(false);
      optionUITableObj.SetActive(false);
      otherUITableObj.SetActive(false);
      captureSiteUITableObj.SetActive(false);

      // GetUITableObject also updates NowScene and the scene name as a side effect. It returns
      // null for states that are shown as dialogs, such as OTHER_OPTION_SOUND.
      GameObject nextObj = GetUITableObject(currentButtonName);
      if (nextObj != null)
      {
        // テーブルを表示する
        nextObj.SetActive(true);
        uiTable = nextObj.GetComponent<UITable>();
        // The table is repositioned in Update rather than here, after it has become active.
        isTableReposition = true;
        listInformationPanelObj.SetActive(true);
        isShowInformationPanel = true;
      }
      else
      {
        // テーブルが無いならダイアログを開く
        OpenDialog(currentButtonName);
        // While a dialog is up, the information panel is hidden and its flag is cleared, which
        // stops OnValueChangeScrollBar from touching the arrows.
        listInformationPanelObj.SetActive(false);
        isShowInformationPanel = false;
      }

      // The scroll view is reset in both branches, so a new table or dialog starts at the top.
      uiScrollView.ResetPosition();

      // タイトル表示
      Header header = headerObj.GetComponent<Header>();
      TitleArea titleArea = header.TitleArea;
      // The header title follows the same state. States without their own key get the default
      // title from GetTitleLabelLocalizationValue.
      titleArea.Initialize(GetTitleLabelLocalizationValue(currentButtonName), true);

      // "DO_NEXT" is raised on the FSM directly, after the table or dialog has been prepared.
      uiManagerFsm.Fsm.Event("DO_NEXT");
    }


    // ==============================================
    // ボタン押下
    // ==============================================
    /// <summary>
    /// 各メニューボタン押下処理（UI上）
    /// </summary>
    /// <param name="btnName">Button name.</param>
    public override void OnTapProc(ButtonName btnName)
    {
      // Buttons are identified by their name string. OnTapProc handles list and header buttons,
      // while OnTapDialogProc handles dialog buttons.
      string name = btnName.getButtonName();

      MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
      Debug.Log(string.Format(
        "Other.OnTapProc() : btnName [{0}], IsButtonTapEnabled [{1}]",
        name, menuUIInfo.IsButtonTapEnabled));

      // While taps are disabled, every button is ignored, which prevents a second transition from
      // starting before the current one finishes.
      if (!menuUIInfo.IsButtonTapEnabled) { return; }

      switch (name) {
        case "BackSceneBtn":
          // Taps stay disabled until OnShowList or the WebView-close path turns them on again.
          menuUIInfo.IsButtonTapEnabled = false;

          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se01", false);

          // ダイアログクローズ禁止無効
          isDialogCloseEventDisabled = true;
          // 消し忘れても大丈夫なダイアログかも知れないので呼ぶ
          if (commonDialogUIManager.IsDialogOpen)
          {
            commonDialogUIManager.OnCloseDialog();
          }

          Debug.Log(string.Format("currentButtonName [{0}]", currentButtonName));
          // その他TopUI上の戻るボタン
          switch (currentButtonName)
          {
            // その他画面トップに戻る
            case ButtonNameDefine.BUTTON.OTHER_USERINFO:
            case ButtonNameDefine.BUTTON.OTHER_OPTION:
            case ButtonNameDefine.BUTTON.OTHER_INVITECODE:
            case ButtonNameDefine.BUTTON.OTHER_SERIALCODE:
            case ButtonNameDefine.BUTTON.OTHER_SUPPORT:
            case ButtonNameDefine.BUTTON.OTHER_REVIEW:
            case ButtonNameDefine.BUTTON.OTHER_OFFICIALSITE:
            case ButtonNameDefine.BUTTON.OTHER_OFFICIALTWITTER:
            case ButtonNameDefine.BUTTON.OTHER_GOTITLE:
            case ButtonNameDefine.BUTTON.OTHER_DATA_MIGRATION:
            case ButtonNameDefine.BUTTON.OTHER_OTHER:
            case ButtonNameDefine.BUTTON.OTHER_DATA_MIGRATION_RESULT_ERROR:
            case ButtonNameDefine.BUTTON.OTHER_DATA_MIGRATION_SHOW_CODE:
            case ButtonNameDefine.BUTTON.OTHER_CAPTURE_SITE:
              // INVALID makes GetUITableObject choose the root table and restore the MENU_OTHER
              // scene.
              SetNext(ButtonNameDefine.BUTTON.INVALID);
              break;

            // ユーザ情報画面に戻る
            case ButtonNameDefine.BUTTON.OTHER_USERINFO_USERID:
            case ButtonNameDefine.BUTTON.OTHER_USERINFO_BUYHISTORY:
            case ButtonNameDefine.BUTTON.OTHER_USERINFO_CHANGEUSERNAME:
              SetNext(ButtonNameDefine.BUTTON.OTHER_USERINFO);
              break;

            // プレイヤー名変更画面に戻る
            case ButtonNameDefine.BUTTON.OTHER_USERINFO_CHANGEUSERNAME_RESULT_NGWORD:
            case ButtonNameDefine.BUTTON.OTHER_USERINFO_CHANGEUSERNAME_RESULT_NOTENTERED:
            case ButtonNameDefine.BUTTON.OTHER_USERINFO_CHANGEUSERNAME_RESULT_ERROR:
              SetNext(ButtonNameDefine.BUTTON.OTHER_USERINFO_CHANGEUSERNAME);
              break;

            // 招待コード画面に戻る
            case ButtonNameDefine.BUTTON.OTHER_INVITECODE_RESULT_ERROR:
            case ButtonNameDefine.BUTTON.OTHER_INVITECODE_RESULT_SUCCESS:
              SetNext(ButtonNameDefine.BUTTON.OTHER_INVITECODE);
              break;

            // シリアルコード画面に戻る
            case ButtonNameDefine.BUTTON.OTHER_SERIALCODE_RESULT_ERROR:
            case ButtonNameDefine.BUTTON.OTHER_SERIALCODE_RESULT_SUCCESS:
              SetNext(ButtonNameDefine.BUTTON.OTHER_SERIALCODE);
              break;

            // オプション画面に戻る
            case ButtonNameDefine.BUTTON.OTHER_OPTION_SOUND:
            case ButtonNameDefine.BUTTON.OTHER_OPTION_EFFECTSKIP:
            case ButtonNameDefine.BUTTON.OTHER_OPTION_AUTOLOCK:
              SetNext(ButtonNameDefine.BUTTON.OTHER_OPTION);
              break;

            // その他画面に戻る
            case ButtonNameDefine.BUTTON.OTHER_OTHER_USERPOLICY:
            case ButtonNameDefine.BUTTON.OTHER_OTHER_LAW1:
            case ButtonNameDefine.BUTTON.OTHER_OTHER_LAW2:
            case ButtonNameDefine.BUTTON.OTHER_OTHER_PRIVACYPOLICY:
            case ButtonNameDefine.BUTTON.OTHER_OTHER_CREDITTITLE:
            case ButtonNameDefine.BUTTON.OTHER_OTHER_COPYRIGHT:
              SetNext(ButtonNameDefine.BUTTON.OTHER_OTHER);
              break;

            default:
              // Any state not listed above, including INVALID at the root list, leaves this
              // screen: the main FSM receives "Home" as the next scene and a scene switch event.
              SetMainRootFsmString("NextSceneName", "Home");
              SetMainRootFsmEvent("DO_SCENE_SWITCH");
              break;
          }
          break;

        // 閉じるボタン
        case "CloseBtn":
          // 次のFSMイベント発行に依存するため、ここではボタンタップを禁止しない
          isWebViewClosing = true;

          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se05", false);
          break;

        // サポート
        case "OtherSupport":
          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          // Setting the kind before raising "DO_SHOW_WEBVIEW" lets OnShowWebView pick the support
          // URL.
          webViewKind = WEB_VIEW_KIND.SUPPORT;
          SetUIManagerFsmEvent("DO_SHOW_WEBVIEW");
          break;
        
        // レビュー
        case "OtherReview":
          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          // レビュータップ時にURLを叩くようにする
          MenuUIInfo reviewMenuUIInfo = MenuUIInfo.getInstance();
          // Review, official site and the social link open through Application.OpenURL outside the
          // app. currentButtonName is not changed for them and taps stay enabled.
          OpenURL(reviewMenuUIInfo.URL.reviewUrl);
          break;
        
        // 公式サイト
        case "OtherOfficialSite":
          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          MenuUIInfo officialSiteMenuUIInfo = MenuUIInfo.getInstance();
          OpenURL(officialSiteMenuUIInfo.URL.officialSiteUrl);
          break;
        
        // 公式twitter
        case "OtherOfficialTwitter":
          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          MenuUIInfo officialTwitterMenuUIInfo = MenuUIInfo.getInstance();
          OpenURL(officialTwitterMenuUIInfo.URL.officialTwitterUrl);
          break;
        
        // タイトルに戻る
        case "OtherGoTitle":
          // Taps stay disabled through the fade, because the only exit is the scene load in
          // OnFinishedFadeOut.
          menuUIInfo.IsButtonTapEnabled = false;

          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          // 現在のボタン名定義
          currentButtonName = GetButtonNameDefineToButton(name);

          // フェードアウト
          FadeUI fadeUI = Singleton<CommonUIManager>.Instance.FadeUI;
          // Pointing the fade's NotifyObj at this object is how OnFinishedFadeOut gets called when
          // the fade ends.
          fadeUI.NotifyObj = gameObject;
          fadeUI.FadeOut(MenuConstants.SCENE_FADE_TIME);
          break;

        // 規約
        case "OtherUserPolicy":
          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          webViewKind = WEB_VIEW_KIND.USERPOLICY;
          SetUIManagerFsmEvent("DO_SHOW_WEBVIEW");
          break;
        
        // 法令
        case "OtherLaw1":
          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          webViewKind = WEB_VIEW_KIND.LAW1;
          SetUIManagerFsmEvent("DO_SHOW_WEBVIEW");
          break;

        // 外部送信規定
        case "OtherLaw2":
          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          webViewKind = WEB_VIEW_KIND.LAW2;
          SetUIManagerFsmEvent("DO_SHOW_WEBVIEW");
          break;

        // プライバシーポリシー
        case "OtherPrivacyPolicy":
          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          webViewKind = WEB_VIEW_KIND.PRIVACYPOLICY;
          SetUIManagerFsmEvent("DO_SHOW_WEBVIEW");
          break;

        // クレジットタイトル
        case "OtherCreditTitle":
          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          webViewKind = WEB_VIEW_KIND.CREDITTITLE;
          SetUIManagerFsmEvent("DO_SHOW_WEBVIEW");
          break;

        // 著作権表記
        case "OtherCopyright":
          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          webViewKind = WEB_VIEW_KIND.COPYRIGHT;
          SetUIManagerFsmEvent("DO_SHOW_WEBVIEW");
          break;
        case "OtherRecord":
          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          // サブメニューへシーン移行する為、無効化を先行する
          menuUIInfo.IsButtonTapEnabled = false;
          // どのテーブルへ移動？//文言的にはこっちのほうが正であるがDB上および変数名はシーン名の用語を使用する。
          NextSceneName sceneName = btnName.gameObject.GetComponent<NextSceneName>();

          // 移動
          MoveScene(sceneName);
          break;
          
        // その他
        default:
          // Every other button, such as the user info, option, invite, serial, data migration or
          // Other sub list entries, goes through the table/dialog path. A name that
          // GetButtonNameDefineToButton does not know maps to INVALID, which shows the root list.
          menuUIInfo.IsButtonTapEnabled = false;

          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          // 現在のボタン名定義
          currentButtonName = GetButtonNameDefineToButton(name);

          // その他メニュー画面（サブ）UIアウト移動処理
          uiManagerFsm.Fsm.Event("DO_OTHER_MENU_MOVE_OUT");
          break;
      }
    }

    /// <summary>
    /// ダイアログ中の各ボタン押下処理（UI上）
    /// </summary>
    /// <param name="btnName">Button name.</param>
    public override void OnTapDialogProc(ButtonName btnName)
    {
      string buttonNameDefine = btnName.getButtonName();

      MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
      Debug.Log(string.Format(
        "Other.OnTapDialogProc() : btnName [{0}] currentButtonName [{1}], IsButtonTapEnabled [{2}]",
        buttonNameDefine, currentButtonName, menuUIInfo.IsButtonTapEnabled));

      // Dialog buttons use the same tap gate as list buttons.
      if (!menuUIInfo.IsButtonTapEnabled) { return; }

      // The action depends on the current state rather than on which dialog button was tapped, so
      // each dialog behaves as having one confirm action.
      switch (currentButtonName)
      {
        // OtherUserID
        case ButtonNameDefine.BUTTON.OTHER_USERINFO_USERID:
          menuUIInfo.IsButtonTapEnabled = false;

          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          // 戻る
          SetNext(ButtonNameDefine.BUTTON.OTHER_USERINFO);
          break;

        // OtherBuyHistory
        case ButtonNameDefine.BUTTON.OTHER_USERINFO_BUYHISTORY:
          menuUIInfo.IsButtonTapEnabled = false;

          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          // 戻る
          SetNext(ButtonNameDefine.BUTTON.OTHER_USERINFO);
          break;


        // OtherChangeUserName 変更して保存
        case ButtonNameDefine.BUTTON.OTHER_USERINFO_CHANGEUSERNAME:
          // An empty input only plays the warning sound, leaving taps enabled and the dialog open.
          // A whitespace-only name such as three spaces passes this Length check.
          // SendChangePlayerName then trims it to length 0 and shows the not-entered result.
          string updateName = otherMenuDialogManager.InputDialog.GetInputText();
          if (updateName.Length > 0){
            // Taps stay disabled until the request finishes and Update moves to a result state.
            menuUIInfo.IsButtonTapEnabled = false;

            // 効果音を再生する
            Singleton<SoundManager>.Instance.PlaySe("se00", false);

            // 次のボタンタップで飛ぶところを行う。
            SendChangePlayerName(updateName);
          }
          else { // 未入力警告
            Singleton<SoundManager>.Instance.PlaySe("se04", false);
          }
          break;

        // OtherChangeUserName 未入力エラー
        case ButtonNameDefine.BUTTON.OTHER_USERINFO_CHANGEUSERNAME_RESULT_NOTENTERED:
          menuUIInfo.IsButtonTapEnabled = false;

          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          // 戻る
          SetNext(ButtonNameDefine.BUTTON.OTHER_USERINFO_CHANGEUSERNAME);
          break;

        // OtherChangeUserName 通信エラー
        case ButtonNameDefine.BUTTON.OTHER_USERINFO_CHANGEUSERNAME_RESULT_ERROR:
          menuUIInfo.IsButtonTapEnabled = false;

          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          // 戻る
          SetNext(ButtonNameDefine.BUTTON.OTHER_USERINFO_CHANGEUSERNAME);
          break;

        // OtherSound
        case ButtonNameDefine.BUTTON.OTHER_OPTION_SOUND:
          menuUIInfo.IsButtonTapEnabled = false;

          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          // 戻る
          SetNext(ButtonNameDefine.BUTTON.OTHER_OPTION);
          break;

        // OtherEffectSkip
        case ButtonNameDefine.BUTTON.OTHER_OPTION_EFFECTSKIP:
          menuUIInfo.IsButtonTapEnabled = false;

          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          // The effect skip value is saved only when the dialog is confirmed, unlike volume, which
          // is saved on every slider change.
          SetSettingEffectSkip(otherMenuDialogManager.CheckboxDialog.Chackbox.Value);

          // 戻る
          SetNext(ButtonNameDefine.BUTTON.OTHER_OPTION);
          break;

        // OtherAutoLock
        case ButtonNameDefine.BUTTON.OTHER_OPTION_AUTOLOCK:
          menuUIInfo.IsButtonTapEnabled = false;

          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          // The two checkbox values are saved in the same order as the labels and values that
          // GetDialogEntity added for this dialog.
          SetSettingAutoLock(otherMenuDialogManager.TwoCheckboxDialog.Checkbox1.Value, otherMenuDialogManager.TwoCheckboxDialog.Checkbox2.Value);

          // 戻る
          SetNext(ButtonNameDefine.BUTTON.OTHER_OPTION);
          break;

        // OtherInvitationCode
        case ButtonNameDefine.BUTTON.OTHER_INVITECODE:
          string inviteCode = otherMenuDialogManager.InputDialog.GetInputText();
          // Unlike the name change, sending an invite code does not call SetNext. The input dialog
          // stays open with taps disabled until Update routes the result.
          if (inviteCode.Length > 0){
            menuUIInfo.IsButtonTapEnabled = false;

            // 効果音を再生する
            Singleton<SoundManager>.Instance.PlaySe("se00", false);

            // 次のボタンタップで飛ぶところを行う。
            SendInviteCode(inviteCode);
          }
          else {
            // 効果音を再生する
            Singleton<SoundManager>.Instance.PlaySe("se04", false);
          }
          break;

        // OtherInvitationCode 通信エラー
        case ButtonNameDefine.BUTTON.OTHER_INVITECODE_RESULT_ERROR:
          menuUIInfo.IsButtonTapEnabled = false;

          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          // 戻る
          SetNext(ButtonNameDefine.BUTTON.OTHER_INVITECODE);
          break;

        // OtherInvitationCode 成功
        case ButtonNameDefine.BUTTON.OTHER_INVITECODE_RESULT_SUCCESS:
          menuUIInfo.IsButtonTapEnabled = false;

          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          // トップに戻る
          SetNext(ButtonNameDefine.BUTTON.INVALID);
          break;

        // OtherSerialCode
        case ButtonNameDefine.BUTTON.OTHER_SERIALCODE:
          string serialCode = otherMenuDialogManager.InputDialog.GetInputText();
          // Same pattern as the invite code: only a non-empty input is sent, and the dialog
          // remains until the result arrives.
          if (serialCode.Length > 0){
            menuUIInfo.IsButtonTapEnabled = false;

            // 効果音を再生する
            Singleton<SoundManager>.Instance.PlaySe("se00", false);

            // 次のボタンタップで飛ぶところを行う。
            SendSerialCode(serialCode);
          }
          else {
            // 効果音を再生する
            Singleton<SoundManager>.Instance.PlaySe("se04", false);
          }
          break;

        // OtherSerialCode 通信エラー
        case ButtonNameDefine.BUTTON.OTHER_SERIALCODE_RESULT_ERROR:
          menuUIInfo.IsButtonTapEnabled = false;

          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          // 戻る
          SetNext(ButtonNameDefine.BUTTON.OTHER_SERIALCODE);
          break;

        // OtherSerialCode 成功
        case ButtonNameDefine.BUTTON.OTHER_SERIALCODE_RESULT_SUCCESS:
          menuUIInfo.IsButtonTapEnabled = false;

          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          // 戻る
          SetNext(ButtonNameDefine.BUTTON.OTHER_SERIALCODE);
          break;

        // データ移行
        case ButtonNameDefine.BUTTON.OTHER_DATA_MIGRATION:
          menuUIInfo.IsButtonTapEnabled = false;

          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          // 送信
          SendDataMigration();
          break;

        // データ移行 通信エラー
        case ButtonNameDefine.BUTTON.OTHER_DATA_MIGRATION_RESULT_ERROR:
          menuUIInfo.IsButtonTapEnabled = false;

          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          // 戻る
          SetNext(ButtonNameDefine.BUTTON.OTHER_DATA_MIGRATION);
          break;

        // データ移行 コード表示
        case ButtonNameDefine.BUTTON.OTHER_DATA_MIGRATION_SHOW_CODE:
          menuUIInfo.IsButtonTapEnabled = false;

          // 効果音を再生する
          Singleton<SoundManager>.Instance.PlaySe("se00", false);

          // トップに戻る
          SetNext(ButtonNameDefine.BUTTON.INVALID);
          break;

        default:
          break;
      }
    }


    // ==============================================
    // 表示 - ボタン情報作成
    // ==============================================
    /// <summary>
    /// ボタン情報作成
    /// </summary>
    private void CreateButtonInfo()
    {

      // 初期表示するテーブルの初期化
      rootUITableObj.SetActive(true);

      // サブテーブルは初期は非アクティブ
      userInfoUITableObj.SetActive(false);
      optionUITableObj.SetActive(false);
      otherUITableObj.SetActive(false);
      captureSiteUITableObj.SetActive(false);

      // テーブルを取得
      uiTable = rootUITableObj.GetComponent<UITable>();
      // The root table is repositioned on the first idle frame in Update.
      isTableReposition = true;

      currentButtonName = ButtonNameDefine.BUTTON.INVALID;

      // 情報パネルを無効にしておく
      listInformationPanelObj.SetActive(false);

      // 初期化完了
      isInitializeComplete = true;
    }
    /// <summary>
    /// ボタンの追加情報の作成
    /// </summary>
    private void CreateAdditionalMenuItem()
    {
      MasterDataContainer masterDataContainer = MasterDataContainer.GetInstance();
      List<OtherMenuMasterPacket> otherMenuMasterPacketList = masterDataContainer.otherMenuMasterPacketList;

      // サイト紹介画面の初期化
      OtherTopMenuRoot rootManager = captureSiteUITableObj.GetComponent<OtherTopMenuRoot>();
      // The capture-site table builds its entries from the master data list cached in
      // MasterDataContainer. That list must be loaded before this screen wakes.
      rootManager.Initialize(otherMenuMasterPacketList);
    }

    /// <summary>
    /// Maps a state to the table that should display it and updates the scene marker as a side
    /// effect. Every state except INVALID leaves NowScene at MAIN_OTHER_SUB, and INVALID restores
    /// MENU_OTHER. States without a table, such as OTHER_OPTION_SOUND, return null, which tells
    /// OnActiveNextTableMenu to open a dialog instead.
    /// </summary>
    private GameObject GetUITableObject(ButtonNameDefine.BUTTON name)
    {
      // Every branch of the switch below overwrites this initial value.
      GameObject nextObj = rootUITableObj;

      // その他画面のサブ(ユーザ情報表示)から移行するのでサブのシーン名にしておく。
      MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

      // とりあえず、全てメニュー直下のその他サブメニューURLに居るので、GoTitle以外ここに遷移する
      menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_OTHER_SUB;
      // The scene marker is set before the switch, so dialog states also count as being in the sub
      // menu.
      SetSceneName(SceneNameDefine.SCENE.MAIN_OTHER_SUB);

      switch (name)
      {
        case ButtonNameDefine.BUTTON.INVALID:
          nextObj = rootUITableObj;

          // タイトルに戻る処理は初期に戻す
          menuUIInfo.NowScene = SceneNameDefine.SCENE.MENU_OTHER;
          // OnShowList reads this restored scene to decide whether the information panel comes
          // back.
          SetSceneName(SceneNameDefine.SCENE.MENU_OTHER);
          break;
        // ユーザ情報
        case ButtonNameDefine.BUTTON.OTHER_USERINFO:
          nextObj = userInfoUITableObj;
          break;

        // オプション
        case ButtonNameDefine.BUTTON.OTHER_OPTION:
          nextObj = optionUITableObj;
          break;

        // その他
        case ButtonNameDefine.BUTTON.OTHER_OTHER:
          nextObj = otherUITableObj;
          break;
        case ButtonNameDefine.BUTTON.OTHER_CAPTURE_SITE:
          nextObj = captureSiteUITableObj;
          break;
        default:
          // A null return is the signal to open a dialog.
          nextObj = null;
          break;
      }

      return nextObj;
    }

    private string GetTitleLabelLocalizationValue(ButtonNameDefine.BUTTON name)
    {
      // States without a case keep this default key. These include INVALID, every result and error
      // state, and OTHER_USERINFO_RECORD, so those screens show the Other menu title.
      string localizationKey = "Menu_Home_Other";

      switch (name)
      {
        // ユーザ情報
        case ButtonNameDefine.BUTTON.OTHER_USERINFO:
          localizationKey = "Menu_Other_UserInfo";
          break;

        // OtherUserID
        case ButtonNameDefine.BUTTON.OTHER_USERINFO_USERID:
          localizationKey = "Menu_Other_UserInfo_UserId";
          break;

        // OtherBuyHistory
        case ButtonNameDefine.BUTTON.OTHER_USERINFO_BUYHISTORY:
          localizationKey = "Menu_Other_UserInfo_BuyHistory";
          break;

        // OtherChangeUserName
        case ButtonNameDefine.BUTTON.OTHER_USERINFO_CHANGEUSERNAME:
          localizationKey = "Menu_Other_UserInfo_ChangeUserName";
          break;

        // オプション
        case ButtonNameDefine.BUTTON.OTHER_OPTION:
          localizationKey = "Menu_Other_Option";
          break;

        // OtherSound
        case ButtonNameDefine.BUTTON.OTHER_OPTION_SOUND:
          localizationKey = "Menu_Other_Option_Sound";
          break;

        // OtherEffectSkip
        case ButtonNameDefine.BUTTON.OTHER_OPTION_EFFECTSKIP:
          localizationKey = "Menu_Other_Option_EffectSkip";
          break;

        // OtherAutoLock
        case ButtonNameDefine.BUTTON.OTHER_OPTION_AUTOLOCK:
          localizationKey = "Menu_Other_Option_AutoLock";
          break;

        // OtherInvitationCode
        case ButtonNameDefine.BUTTON.OTHER_INVITECODE:
          localizationKey = "Menu_Other_InviteCode";
          break;

        // OtherSerialCode
        case ButtonNameDefine.BUTTON.OTHER_SERIALCODE:
          localizationKey = "Menu_Other_SerialCode";
          break;

        // OtherSupport
        case ButtonNameDefine.BUTTON.OTHER_SUPPORT:
          localizationKey = "Menu_Other_Support";
          break;

        // OtherReview
        case ButtonNameDefine.BUTTON.OTHER_REVIEW:
          localizationKey = "Menu_Other_Review";
          break;

        // OtherCaptureSite
        case ButtonNameDefine.BUTTON.OTHER_CAPTURE_SITE:
          localizationKey = "Menu_Other_CaptureSite";
          break;
        // OtherOfficialSite
        case ButtonNameDefine.BUTTON.OTHER_OFFICIALSITE:
          localizationKey = "Menu_Other_OfficialSite";
          break;
        // OtherOfficialTwitter
        case ButtonNameDefine.BUTTON.OTHER_OFFICIALTWITTER:
          localizationKey = "Menu_Other_OfficialTwitter";
          break;

        // OtherGoTitle
        case ButtonNameDefine.BUTTON.OTHER_GOTITLE:
          localizationKey = "Menu_Other_GoTitle";
          break;

        // OtherBackup
        case ButtonNameDefine.BUTTON.OTHER_DATA_MIGRATION:
          localizationKey = "Menu_Other_DataMigration";
          break;

        // OtherBackup
        case ButtonNameDefine.BUTTON.OTHER_DATA_MIGRATION_SHOW_CODE:
          localizationKey = "Menu_Other_DataMigration_ShowCode";
          break;

        // その他
        case ButtonNameDefine.BUTTON.OTHER_OTHER:
          localizationKey = "Menu_Other_Other";
          break;

        // OtherUserPolicy
        case ButtonNameDefine.BUTTON.OTHER_OTHER_USERPOLICY:
          localizationKey = "Menu_Other_Other_UserPolicy";
          break;

        // OtherLaw1
        case ButtonNameDefine.BUTTON.OTHER_OTHER_LAW1:
          localizationKey = "Menu_Other_Other_Law1";
          break;

        // OtherLaw2
        case ButtonNameDefine.BUTTON.OTHER_OTHER_LAW2:
          localizationKey = "Menu_Other_Other_Law2";
          break;

        // OtherPrivacyPolicy
        case ButtonNameDefine.BUTTON.OTHER_OTHER_PRIVACYPOLICY:
          localizationKey = "Menu_Other_Other_PrivacyPolicy";
          break;

        // OtherCreditTitle
        case ButtonNameDefine.BUTTON.OTHER_OTHER_CREDITTITLE:
          localizationKey = "Menu_Other_Other_CreditTitle";
          break;

        // OtherCopyright
        case ButtonNameDefine.BUTTON.OTHER_OTHER_COPYRIGHT:
          localizationKey = "Menu_Other_Other_Copyright";
          break;
      }

      // Only the chosen key is localized, once, when the method returns.
      return ExLocalization.Get(localizationKey);
    }


    // ==============================================
    // 表示 - ダイアログ
    // ==============================================
    /// <summary>
    /// ダイアログを開く
    /// </summary>
    private void OpenDialog(ButtonNameDefine.BUTTON name)
    {
      // The date change check stays off while a dialog is open; OnShowList turns it back on.
      MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
      menuUIInfo.IsDateChangeCheckEnabled = false;

      // The entity decides which dialog family is used. A set CommonDialogType selects a shared
      // dialog, and NONE falls through to the Other-menu dialog types.
      OtherMenuDialogEntity entity = GetDialogEntity(name);
      dragArea.SetActive(false);

      switch (entity.CommonDialogType)
      {
        case CommonDialogUIManager.DIALOG_TYPE.INFO:
          Gallerex.MonsterDash.Common.Dialog.InformationDialog dialog = Singleton<CommonDialogUIManager>.Instance.InfoDialog;
          // Width and height fall back to 608 by 320 when the entity leaves them at 0 or below.
          dialog.initWithOKBtn(entity.PositionY, (entity.DialogWidth > 0 ? entity.DialogWidth : 608), (entity.DialogHeight > 0 ? entity.DialogHeight : 320), entity.Title, entity.Detail, entity.BtnText);
          dialog.DetailLabel.alignment = entity.Align;
          Singleton<CommonDialogUIManager>.Instance.NotifyObj = gameObject;
          // The shared dialog manager is told to report to this object, so its button taps arrive
          // in OnTapDialogProc.
          Singleton<CommonDialogUIManager>.Instance.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2f, false);
          // カメラを無効にする
          Singleton<CommonDialogUIManager>.Instance.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
          break;
        case CommonDialogUIManager.DIALOG_TYPE.NETWORK:
          // The connecting dialog takes no text from the entity here. It is opened while a request
          // is pending, and Update's SetNext closes it when the result arrives.
          Gallerex.MonsterDash.Common.Dialog.NetworkDialog networkDialog = Singleton<CommonDialogUIManager>.Instance.NetDialog;
          Singleton<CommonDialogUIManager>.Instance.NotifyObj = gameObject;
          Singleton<CommonDialogUIManager>.Instance.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2f, false);
          // カメラを無効にする
          Singleton<CommonDialogUIManager>.Instance.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
          break;
        case CommonDialogUIManager.DIALOG_TYPE.ERROR:
          Singleton<CommonDialogUIManager>.Instance.NotifyObj = gameObject;
          // OnError is inherited from BaseUIManager and builds the error dialog from the errPacket
          // or maintenancePacket and errKind stored by Update.
          OnError();
          break;
        case CommonDialogUIManager.DIALOG_TYPE.NONE:
          Debug.Log(string.Format("entity.OtherMenuDialogType [{0}]", entity.OtherMenuDialogType));
          // Entities for this branch must fill the label and value lists used below; for example,
          // TWO_SLIDER reads index 0 and index 1 of both slider lists.
          switch (entity.OtherMenuDialogType)
          {
            case OtherMenuDialogManager.DIALOG_TYPE.INPUT:
              InputDialog inputDialog = otherMenuDialogManager.InputDialog;
              inputDialog.initInputDialog(entity.PositionY, entity.Title, entity.Detail, entity.Notice, entity.BtnText);
              inputDialog.DetailLabel.alignment = entity.Align;
              // For the rename, the input is pre-filled with the current player name and limited
              // to 12 characters. Other inputs start empty, with the limit set to 0.
              if (currentButtonName == ButtonNameDefine.BUTTON.OTHER_USERINFO_CHANGEUSERNAME)
              {
                inputDialog.UIInput.value = PlayerObject.getInstance().PlayerName;
                inputDialog.UIInput.characterLimit = 12;
              }
              else
              {
                inputDialog.UIInput.value = string.Empty;
                inputDialog.UIInput.characterLimit = 0;
              }
              otherMenuDialogManager.OnOpenDialog(OtherMenuDialogManager.DIALOG_TYPE.INPUT);
              // NotifyObj is set right after OnOpenDialog, and every branch of this switch follows
              // the same order.
              otherMenuDialogManager.NotifyObj = gameObject;
              break;
            case OtherMenuDialogManager.DIALOG_TYPE.SLIDER:
              SliderDialog sliderDialog = otherMenuDialogManager.SliderDialog;
              sliderDialog.initSliderDialog(entity.Title, entity.SliderLabels[0], entity.SliderValues[0]);
              otherMenuDialogManager.OnOpenDialog(OtherMenuDialogManager.DIALOG_TYPE.SLIDER);
              otherMenuDialogManager.NotifyObj = gameObject;
              break;
            case OtherMenuDialogManager.DIALOG_TYPE.TWO_SLIDER:
              TwoSliderDialog twoSliderDialog = otherMenuDialogManager.TwoSliderDialog;
              twoSliderDialog.initSliderDialog(entity.Title, entity.SliderLabels[0], entity.SliderValues[0], entity.SliderLabels[1], entity.SliderValues[1]);
              otherMenuDialogManager.OnOpenDialog(OtherMenuDialogManager.DIALOG_TYPE.TWO_SLIDER);
              otherMenuDialogManager.NotifyObj = gameObject;
              break;
            case OtherMenuDialogManager.DIALOG_TYPE.CHECKBOX:
              CheckboxDialog checkboxDialog = otherMenuDialogManager.CheckboxDialog;
              checkboxDialog.initCheckboxDialog(entity.Title, entity.CheckboxLabels[0], entity.CheckboxValues[0]);
              otherMenuDialogManager.OnOpenDialog(OtherMenuDialogManager.DIALOG_TYPE.CHECKBOX);
              otherMenuDialogManager.NotifyObj = gameObject;
              break;
            case OtherMenuDialogManager.DIALOG_TYPE.TWO_CHECKBOX:
              TwoCheckboxDialog twoCheckboxDialog = otherMenuDialogManager.TwoCheckboxDialog;
              twoCheckboxDialog.initCheckboxDialog(entity.Title, entity.CheckboxLabels[0], entity.CheckboxValues[0], entity.CheckboxLabels[1], entity.CheckboxValues[1]);
              otherMenuDialogManager.OnOpenDialog(OtherMenuDialogManager.DIALOG_TYPE.TWO_CHECKBOX);
              otherMenuDialogManager.NotifyObj = gameObject;
              break;
            case OtherMenuDialogManager.DIALOG_TYPE.DATA_MIGRATION_CONFIRM:
              DataMigrationConfirmDialog dataMigrationConfirmDialog = otherMenuDialogManager.DataMigrationConfirmDialog;
              // Height defaults to 600 here. For the migration confirm entity, GetDialogEntity
              // sets 550 and leaves width at 0, so the dialog opens at 608 by 550.
              dataMigrationConfirmDialog.initDataMigrationConfirmDialog(entity.PositionY, (entity.DialogWidth > 0 ? entity.DialogWidth : 608), (entity.DialogHeight > 0 ? entity.DialogHeight : 600), entity.Title, entity.Detail, entity.BtnText);
              dataMigrationConfirmDialog.DetailLabel.alignment = entity.Align;
              otherMenuDialogManager.OnOpenDialog(OtherMenuDialogManager.DIALOG_TYPE.DATA_MIGRATION_CONFIRM);
              otherMenuDialogManager.NotifyObj = gameObject;
              break;
            case OtherMenuDialogManager.DIALOG_TYPE.DATA_MIGRATION:
              DataMigrationDialog dataMigrationDialog = otherMenuDialogManager.DataMigrationDialog;
              // This dialog uses a fixed Y of -40, whatever PositionY holds.
              dataMigrationDialog.initDataMigration(-40, entity.Title, entity.Detail, entity.DataMigrationLabels[0], entity.DataMigrationValues[0], entity.DataMigrationLabels[1], entity.DataMigrationValues[1]);
              otherMenuDialogManager.OnOpenDialog(OtherMenuDialogManager.DIALOG_TYPE.DATA_MIGRATION);
              otherMenuDialogManager.NotifyObj = gameObject;
              break;
          }
          break;
      }
    }

    /// <summary>
    /// ダイアログを閉じる
    /// </summary>
    private void CloseDialog()
    {
      // Both dialog managers are asked to close whichever dialog is open, so callers do not need
      // to track which family was used.
      otherMenuDialogManager.OnCloseDialog();
      Singleton<CommonDialogUIManager>.Instance.OnCloseDialog();
      dragArea.SetActive(true);
    }

    /// <summary>
    /// NEXT処理、NextSceneをボタン名に設定する
    /// </summary>
    /// <param name="button">Button.</param>
    private void SetNext(ButtonNameDefine.BUTTON button)
    {
      // Every transition goes through here. The state is stored first, then the move-out event is
      // raised, and the open dialog is closed last.
      currentButtonName = button;

      // Passing the same state again, as SendChangePlayerName does, still closes and rebuilds the
      // dialog, which then reflects the current request flags.
      uiManagerFsm.Fsm.Event("DO_OTHER_MENU_MOVE_OUT");

      CloseDialog();
    }

    /// <summary>
    /// Builds the texts, layout and dialog family for one state without opening anything. States
    /// with no case, such as OTHER_USERINFO_CHANGEUSERNAME_RESULT_NGWORD, return a freshly
    /// constructed entity. For the input, code and migration states, a pending request switches the
    /// result to the shared connecting dialog.
    /// </summary>
    private OtherMenuDialogEntity GetDialogEntity(ButtonNameDefine.BUTTON name)
    {
      Debug.Log("GetDialogEntity : " + name);
      OtherMenuDialogEntity entity = new OtherMenuDialogEntity();
      string addTxt = string.Empty;

      switch (name)
      {
        // OtherUserID
        case ButtonNameDefine.BUTTON.OTHER_USERINFO_USERID:
          entity.Title = ExLocalization.Get("Menu_Other_UserInfo_UserId_DialogTitle");
          // The [UserId] tag in the localized text is replaced with the player ID string from
          // PlayerPrefsUtil.
          entity.Detail = ReplaceTagText.ReplaceKey("Menu_Other_UserInfo_UserId_DialogText", "[UserId]", playerPrefsUtil.PlayerIdStrForScreen);
          entity.CommonDialogType = CommonDialogUIManager.DIALOG_TYPE.INFO;
          break;

        // OtherBuyHistory
        case ButtonNameDefine.BUTTON.OTHER_USERINFO_BUYHISTORY:
          // 購入履歴テキスト
          addTxt = ExLocalization.Get("Menu_Other_UserInfo_BuyHistory_DialogText");
          // 無料クリスタル数
          addTxt = ReplaceTagText.ReplaceText(addTxt, "[FreeCrystalNum]", MenuUIInfo.getInstance().CrystalEntity.freeCrystal.ToString());
          // 有料クリスタル数
          addTxt = ReplaceTagText.ReplaceText(addTxt, "[ChargeCrystalNum]", MenuUIInfo.getInstance().CrystalEntity.chargeCrystal.ToString());

          entity.Title = ExLocalization.Get("Menu_Other_UserInfo_BuyHistory_DialogTitle");
          entity.Detail = addTxt;
          entity.Align = NGUIText.Alignment.Left;
          entity.CommonDialogType = CommonDialogUIManager.DIALOG_TYPE.INFO;
          break;

        // OtherChangeUserName
        case ButtonNameDefine.BUTTON.OTHER_USERINFO_CHANGEUSERNAME:
          // Because this flag is already true when SendChangePlayerName calls SetNext, reopening
          // this state at that point shows the connecting dialog.
          if (isPlayerNameChangeApiClient)
          {
            // 通信中ダイアログ
            entity.Title = ExLocalization.Get("Common_Connecting_Title");
            entity.Detail = ExLocalization.Get("Common_Connecting_Detail");
            entity.CommonDialogType = CommonDialogUIManager.DIALOG_TYPE.NETWORK;
          }
          else
          {
            // 名前変更通信前
            entity.Title = ExLocalization.Get("Menu_Other_UserInfo_ChangeUserName_DialogTitle");
            entity.Detail = ExLocalization.Get("Menu_Other_UserInfo_ChangeUserName_DialogText1");
            entity.Notice = ExLocalization.Get("Menu_Other_UserInfo_ChangeUserName_DialogText2");
            entity.OtherMenuDialogType = OtherMenuDialogManager.DIALOG_TYPE.INPUT;
          }
          break;

        // OtherChangeUserName NGワード
        case ButtonNameDefine.BUTTON.OTHER_USERINFO_CHANGEUSERNAME_RESULT_NGWORD:
          break;

        // OtherChangeUserName 未入力
        case ButtonNameDefine.BUTTON.OTHER_USERINFO_CHANGEUSERNAME_RESULT_NOTENTERED:
          entity.Title = ExLocalization.Get("Menu_Other_UserInfo_ChangeUserName_DialogTitle");
          entity.Detail = ExLocalization.Get("Menu_Other_UserInfo_ChangeUserName_DialogConfirm_NotEntered");
          entity.CommonDialogType = CommonDialogUIManager.DIALOG_TYPE.INFO;
          break;

        // OtherChangeUserName 通信エラー
        case ButtonNameDefine.BUTTON.OTHER_USERINFO_CHANGEUSERNAME_RESULT_ERROR:
          entity.CommonDialogType = CommonDialogUIManager.DIALOG_TYPE.ERROR;
          break;

        // OtherSound
        case ButtonNameDefine.BUTTON.OTHER_OPTION_SOUND:
          entity.Title = ExLocalization.Get("Menu_Other_Option_Sound_DialogTitle");
          // スライダーはリストで用意
          entity.SliderLabels.Add(ExLocalization.Get("Menu_Other_Option_Sound_DialogText_BGM"));
          entity.SliderLabels.Add(ExLocalization.Get("Menu_Other_Option_Sound_DialogText_SE"));
          entity.OtherMenuDialogType = OtherMenuDialogManager.DIALOG_TYPE.TWO_SLIDER;
          // Sliders start at the saved BgmVolume and SeVolume values.
          entity.SliderValues.Add(playerPrefsUtil.BgmVolume);
          entity.SliderValues.Add(playerPrefsUtil.SeVolume);
          break;

        // OtherEffectSkip
        case ButtonNameDefine.BUTTON.OTHER_OPTION_EFFECTSKIP:
          entity.Title = ExLocalization.Get("Menu_Other_Option_EffectSkip_DialogTitle");
          // チェックボックスはリストで用意
          entity.CheckboxLabels.Add(ExLocalization.Get("Menu_Other_Option_EffectSkip_DialogText"));
          entity.OtherMenuDialogType = OtherMenuDialogManager.DIALOG_TYPE.CHECKBOX;
          // The checkbox starts from the saved preference, and OnTapDialogProc writes the new
          // value back when the dialog is confirmed.
          entity.CheckboxValues.Add(playerPrefsUtil.IsEffectSkip);
          break;

        // OtherAutoLock
        case ButtonNameDefine.BUTTON.OTHER_OPTION_AUTOLOCK:
          entity.Title = ExLocalization.Get("Menu_Other_Option_AutoLock_DialogTitle");
          // チェックボックスはリストで用意
          entity.CheckboxLabels.Add(ExLocalization.Get("Menu_Other_Option_AutoLock_DialogText_1"));
          entity.CheckboxLabels.Add(ExLocalization.Get("Menu_Other_Option_AutoLock_DialogText_2"));
          entity.OtherMenuDialogType = OtherMenuDialogManager.DIALOG_TYPE.TWO_CHECKBOX;
          // The first checkbox is bound to IsAutoLockRare4 and the second to IsAutoLockRare5,
          // matching the argument order of SetSettingAutoLock.
          entity.CheckboxValues.Add(playerPrefsUtil.IsAutoLockRare4);
          entity.CheckboxValues.Add(playerPrefsUtil.IsAutoLockRare5);
          break;

        // OtherInvitationCode
        case ButtonNameDefine.BUTTON.OTHER_INVITECODE:
          if (isPlayerInviteApiClient)
          {
            // 通信中ダイアログ
            entity.Title = ExLocalization.Get("Common_Connecting_Title");
            entity.Detail = ExLocalization.Get("Common_Connecting_Detail");
            entity.CommonDialogType = CommonDialogUIManager.DIALOG_TYPE.NETWORK;
          }
          else
          {
            // 招待コード通信前
            entity.Title =  ExLocalization.Get("Menu_Other_InviteCode_DialogTitle");
            entity.Detail = ExLocalization.Get("Menu_Other_InviteCode_DialogText");
            entity.OtherMenuDialogType = OtherMenuDialogManager.DIALOG_TYPE.INPUT;
            // Invite and serial inputs label their button with the localized "Common_Send" text.
            // The rename input leaves BtnText unset.
            entity.BtnText = ExLocalization.Get("Common_Send");
          }
          break;

        // OtherInvitationCode 通信エラー
        case ButtonNameDefine.BUTTON.OTHER_INVITECODE_RESULT_ERROR:
          entity.CommonDialogType = CommonDialogUIManager.DIALOG_TYPE.ERROR;
          break;

        // OtherInvitationCode 成功
        case ButtonNameDefine.BUTTON.OTHER_INVITECODE_RESULT_SUCCESS:
          entity.Title = ExLocalization.Get("Menu_Other_InviteCode");
          entity.Detail = ExLocalization.Get("Menu_Other_InviteCode_DialogText_Success");
          entity.CommonDialogType = CommonDialogUIManager.DIALOG_TYPE.INFO;
          break;

        // OtherSerialCode
        case ButtonNameDefine.BUTTON.OTHER_SERIALCODE:
          if (isSerialApiClient)
          {
            // 通信中ダイアログ
            entity.Title = ExLocalization.Get("Common_Connecting_Title");
            entity.Detail = ExLocalization.Get("Common_Connecting_Detail");
            entity.CommonDialogType = CommonDialogUIManager.DIALOG_TYPE.NETWORK;
          }
          else
          {
            // シリアルコード通信前
            entity.Title =  ExLocalization.Get("Menu_Other_SerialCode_DialogTitle");
            entity.Detail = ExLocalization.Get("Menu_Other_SerialCode_DialogText");
            entity.OtherMenuDialogType = OtherMenuDialogManager.DIALOG_TYPE.INPUT;
            entity.BtnText = ExLocalization.Get("Common_Send");
          }
          break;

        // OtherSerialCode 通信エラー
        case ButtonNameDefine.BUTTON.OTHER_SERIALCODE_RESULT_ERROR:
          entity.CommonDialogType = CommonDialogUIManager.DIALOG_TYPE.ERROR;
          break;

        // OtherSerialCode 成功
        case ButtonNameDefine.BUTTON.OTHER_SERIALCODE_RESULT_SUCCESS:
          entity.Title = ExLocalization.Get("Menu_Other_SerialCode");
          entity.Detail = ExLocalization.Get("Menu_Other_SerialCode_DialogText_Success");
          entity.CommonDialogType = CommonDialogUIManager.DIALOG_TYPE.INFO;
          break;

        // OtherBackup
        case ButtonNameDefine.BUTTON.OTHER_DATA_MIGRATION:
          if (isDataSaveApiClient)
          {
            // 通信中ダイアログ
            entity.Title = ExLocalization.Get("Common_Connecting_Title");
            entity.Detail = ExLocalization.Get("Common_Connecting_Detail");
            entity.CommonDialogType = CommonDialogUIManager.DIALOG_TYPE.NETWORK;
          }
          else
          {
            entity.Title =  ExLocalization.Get("Menu_Other_DataMigration_DialogTitle");
            // The five localized parts are joined in order, with no separator added.
            entity.Detail = ExLocalization.Get("Menu_Other_DataMigration_DialogText1")
              + ExLocalization.Get("Menu_Other_DataMigration_DialogText2")
              + ExLocalization.Get("Menu_Other_DataMigration_DialogText3")
              + ExLocalization.Get("Menu_Other_DataMigration_DialogText4")
              + ExLocalization.Get("Menu_Other_DataMigration_DialogText5");
            entity.Align = NGUIText.Alignment.Left;
            // The confirm dialog gets its own Y offset and height, and DialogWidth is left unset
            // so OpenDialog's default width is used.
            entity.PositionY = -50;
            entity.DialogHeight= 550;
            entity.OtherMenuDialogType = OtherMenuDialogManager.DIALOG_TYPE.DATA_MIGRATION_CONFIRM;
            entity.BtnText = ExLocalization.Get("Menu_Other_DataMigration_DialogBtn");
          }
          break;

        // OtherBackup 通信エラー
        case ButtonNameDefine.BUTTON.OTHER_DATA_MIGRATION_RESULT_ERROR:
          entity.CommonDialogType = CommonDialogUIManager.DIALOG_TYPE.ERROR;
          break;

        // OtherBackup コード表示
        case ButtonNameDefine.BUTTON.OTHER_DATA_MIGRATION_SHOW_CODE:
          // This state is entered only after Update has seen the data-save request complete
          // without error or maintenance.
          DataSaveResultPacket dataSaveResultPacket = dataSaveApiClient.GetResult();
          entity.Title = ExLocalization.Get("Menu_Other_DataMigration_ShowCode_DialogTitle");
          entity.Detail = ExLocalization.Get("Menu_Other_DataMigration_ShowCode_DialogText1")
            + ExLocalization.Get("Menu_Other_DataMigration_ShowCode_DialogText2")
            + ReplaceTagText.ReplaceKey("Menu_Other_DataMigration_ShowCode_DialogText3", "[DataMigrationLimit]", dataSaveResultPacket.limitDate.ToString("yyyy年MM月dd日 HH:mm"))
            + ExLocalization.Get("Menu_Other_DataMigration_ShowCode_DialogText4");
          entity.DataMigrationLabels.Add(ExLocalization.Get("Menu_Other_DataMigration_ShowCode_Dialog_UserId"));
          entity.DataMigrationLabels.Add(ExLocalization.Get("Menu_Other_DataMigration_ShowCode_Dialog_Code"));
          // The dialog shows two label and value pairs: the player ID and the returned
          // serialCodeId.
          entity.DataMigrationValues.Add(playerPrefsUtil.PlayerIdStrForScreen);
          entity.DataMigrationValues.Add(dataSaveResultPacket.serialCodeId);
          entity.Align = NGUIText.Alignment.Left;
          entity.OtherMenuDialogType = OtherMenuDialogManager.DIALOG_TYPE.DATA_MIGRATION;
          break;

        default:
          break;
      }

      return entity;
    }

    /// <summary>
    /// Turns a button's name string into a state. Any name not listed returns INVALID, which leads
    /// to the root list.
    /// </summary>
    private ButtonNameDefine.BUTTON GetButtonNameDefineToButton(string buttonNameDefine)
    {
      switch(buttonNameDefine)
      {
        case "OtherUserInfo":
          return ButtonNameDefine.BUTTON.OTHER_USERINFO;
        case "OtherUserID":
          return ButtonNameDefine.BUTTON.OTHER_USERINFO_USERID;
        case "OtherBuyHistory":
          return ButtonNameDefine.BUTTON.OTHER_USERINFO_BUYHISTORY;
        case "OtherChangeUserName":
          return ButtonNameDefine.BUTTON.OTHER_USERINFO_CHANGEUSERNAME;
        case "OtherRecord":
          // The "OtherRecord" tap is handled by its own case in OnTapProc, which moves scenes
          // without reaching this mapping.
          return ButtonNameDefine.BUTTON.OTHER_USERINFO_RECORD;
        case "OtherOption":
          return ButtonNameDefine.BUTTON.OTHER_OPTION;
        case "OtherSound":
          return ButtonNameDefine.BUTTON.OTHER_OPTION_SOUND;
        case "OtherEffectSkip":
          return ButtonNameDefine.BUTTON.OTHER_OPTION_EFFECTSKIP;
        case "OtherAutoLock":
          return ButtonNameDefine.BUTTON.OTHER_OPTION_AUTOLOCK;
        case "OtherInviteCode":
          return ButtonNameDefine.BUTTON.OTHER_INVITECODE;
        case "OtherSerialCode":
          return ButtonNameDefine.BUTTON.OTHER_SERIALCODE;
        case "OtherSupport":
          return ButtonNameDefine.BUTTON.OTHER_SUPPORT;
        case "OtherReview":
          return ButtonNameDefine.BUTTON.OTHER_REVIEW;
        case "OtherCaptureSite":
          return ButtonNameDefine.BUTTON.OTHER_CAPTURE_SITE;
        case "OtherOfficialSite":
          return ButtonNameDefine.BUTTON.OTHER_OFFICIALSITE;
        case "OtherOfficialTwitter":
          return ButtonNameDefine.BUTTON.OTHER_OFFICIALTWITTER;
        case "OtherGoTitle":
          return ButtonNameDefine.BUTTON.OTHER_GOTITLE;
        case "OtherDataMigration":
          return ButtonNameDefine.BUTTON.OTHER_DATA_MIGRATION;
        case "OtherOther":
          return ButtonNameDefine.BUTTON.OTHER_OTHER;
        case "OtherUserPolicy":
          return ButtonNameDefine.BUTTON.OTHER_OTHER_USERPOLICY;
        case "OtherLaw1":
          return ButtonNameDefine.BUTTON.OTHER_OTHER_LAW1;
        case "OtherLaw2":
          return ButtonNameDefine.BUTTON.OTHER_OTHER_LAW2;
        case "OtherPrivacyPolicy":
          return ButtonNameDefine.BUTTON.OTHER_OTHER_PRIVACYPOLICY;
        case "OtherCreditTitle":
          return ButtonNameDefine.BUTTON.OTHER_OTHER_CREDITTITLE;
        case "OtherCopyright":
          return ButtonNameDefine.BUTTON.OTHER_OTHER_COPYRIGHT;
        default:
          return ButtonNameDefine.BUTTON.INVALID;
      }
    }

    // ==============================================
    // 表示：WebView
    // ==============================================

    /// <summary>
    /// WebView表示
    /// </summary>
    /// <param name="url">Url.</param>
    /// <param name="title">Title.</param>
    private void ShowWebView(string url, string title)
    {
      // The WebView object is activated before Initialize and Show are called on it.
      WebViewUIManager webView = Singleton<WebViewUIManager>.Instance;

      // WebViewのオブジェクトをアクティブにする
      webView.gameObject.SetActive(true);

      // webViewの表示設定のために、menuUIManagerから大きさを引っ張ってきて設定する。
      webView.Initialize(url, title, null);
      // The view starts at 0,0 in full-screen mode, sized to the menu root panel, which Awake also
      // assigned as the WebView's UIRootPanel.
      webView.Show(0, 0, (int)menuUIManager.MenuUIRootPanel.width, (int)menuUIManager.MenuUIRootPanel.height, WebViewUIManager.WEBVIEW_MODE.FULL_SCREEN);
    }

    /// <summary>
    /// WebViewを閉じた
    /// </summary>
    public override void OnCloseWebView()
    {
      // When the WebView closes, the FSM advances with "DO_NEXT".
      SetUIManagerFsmEvent("DO_NEXT");
    }


    // ==============================================
    // 外部アプリ起動
    // ==============================================
    /// <summary>
    /// URLを開く
    /// </summary>
    private void OpenURL(string url)
    {
      // The URL comes from MenuUIInfo.URL and is handed to Application.OpenURL, which opens it
      // outside the app.
      Application.OpenURL(url);
    }


    // ==============================================
    // プレイヤー名変更
    // ==============================================
    /// <summary>
    /// プレイヤー名を変更するAPIを送信する
    /// </summary>
    private void SendChangePlayerName(string newPlayerName)
    {
      // 未入力チェック
      if (newPlayerName.Trim().Length == 0)
      {
        SetNext(ButtonNameDefine.BUTTON.OTHER_USERINFO_CHANGEUSERNAME_RESULT_NOTENTERED);
        return;
      }

      PlayerNameChangePacket playerNameChangePacket = new PlayerNameChangePacket();
      // The untrimmed input is sent, so leading or trailing spaces remain in the name.
      playerNameChangePacket.playerName = newPlayerName;

      Debug.Log(string.Format("playerName [{0}]", newPlayerName));

      // プレイヤー名変更通信
      playerNameChangeApiClient = new Assets.Script.ApiClient.PlayerNameChangeApiClient();
      playerNameChangeApiClient.Request(playerNameChangePacket);
      // The flag must be set before SetNext below, so that GetDialogEntity returns the connecting
      // dialog when the state is rebuilt.
      isPlayerNameChangeApiClient = true;

      // Re-entering the same state swaps the input dialog for the connecting dialog while Update
      // polls the request.
      SetNext(ButtonNameDefine.BUTTON.OTHER_USERINFO_CHANGEUSERNAME);
    }


    // ==============================================
    // シリアルコード送信
    // ==============================================
    /// <summary>
    /// シリアルコードを送信するAPIを送信する
    /// </summary>
    private void SendSerialCode(string serialCode)
    {
      // リクエストパケットの作成
      SerialRequestPacket serialRequestPacket = new SerialRequestPacket();
      serialRequestPacket.serialCodeId = serialCode;

      Debug.Log(string.Format("SerialCode [{0}]", serialCode));

      // シリアルコード送信通信
      serialApiClient = new Assets.Script.ApiClient.SerialApiClient();
      serialApiClient.Request(serialRequestPacket);
      // Setting the flag starts polling in Update. No SetNext follows, so the input dialog stays
      // up with taps disabled until the result is routed.
      isSerialApiClient = true;
    }


    // ==============================================
    // 招待コード送信
    // ==============================================
    /// <summary>
    /// 招待コードを送信するAPIを送信する
    /// </summary>
    private void SendInviteCode(string _inviteCode)
    {
      // リクエストパケットの作成
      PlayerInviteFriendPacket playerInviteFriendPacket = new PlayerInviteFriendPacket();
      playerInviteFriendPacket.inviteCode = _inviteCode;

      Debug.Log(string.Format("InviteCode [{0}]", _inviteCode));

      // 招待コード送信通信
      playerInviteApiClient = new Assets.Script.ApiClient.PlayerInviteApiClient();
      playerInviteApiClient.Request(playerInviteFriendPacket);
      // Same as the serial code: polling starts through the flag, and the input dialog stays up
      // until Update routes the result.
      isPlayerInviteApiClient = true;
    }

    // ==============================================
    // データ移行送信
    // ==============================================
    /// <summary>
    /// データ移行を送信するAPIを送信する
    /// </summary>
    private void SendDataMigration()
    {
      // プレイヤープリファレンスから、データ移行用クラスに入れ替える。
      DataMigrationEntity entity = playerPrefsUtil.GetData();
      // The current PlayerPrefsUtil data is captured as a DataMigrationEntity and serialized to
      // JSON with Newtonsoft.Json, and that JSON becomes the saveData of the request.
      string migrationData = Newtonsoft.Json.JsonConvert.SerializeObject(entity);

      string modelData = string.Empty;

      Debug.Log(migrationData);

      // リクエストパケットの作成
      DataSavePacket dataSavePacket = new DataSavePacket();
      // The request is keyed by the player ID from the PlayerObject singleton.
      dataSavePacket.playerId = PlayerObject.getInstance().PlayerId;
      dataSavePacket.saveData = migrationData;
      dataSavePacket.modelData = modelData;

      // データ移行通信
      dataSaveApiClient = new Assets.Script.ApiClient.DataSaveApiClient();
      dataSaveApiClient.Request(dataSavePacket);
      // Polling starts here; on success Update moves to OTHER_DATA_MIGRATION_SHOW_CODE.
      isDataSaveApiClient = true;
    }

    /// <summary>
    /// サウンド設定を保存する
    /// </summary>
    /// <param name="bgm">BGMボリューム</param>
    /// <param name="se">SEボリューム</param>
    private void SetSettingSound(float bgm, float se)
    {
      Debug.Log("save setting @ sound : " + bgm + ", "+ se);
      // Both values are saved to PlayerPrefsUtil and applied to the SoundManager at once.
      // GetDialogEntity reads the saved values the next time the sound dialog opens.
      playerPrefsUtil.BgmVolume = bgm;
      playerPrefsUtil.SeVolume = se;

      Singleton<SoundManager>.Instance.SetBgmVolume(bgm);
      Singleton<SoundManager>.Instance.SetSeVolume(se);
    }

    /// <summary>
    /// エフェクトスキップ設定を保存する
    /// </summary>
    /// <param name="check">エフェクトスキップ</param>
    private void SetSettingEffectSkip(bool check)
    {
      Debug.Log("save setting @ effectSkip : " + check);
      // Only the preference is written here; this class does not read it again except to
      // initialise the checkbox dialog.
      playerPrefsUtil.IsEffectSkip = check;
    }

    /// <summary>
    /// ガチャの自動ロック設定を保存する
    /// </summary>
    /// <param name="check1">自動ロック設定check1</param>
    /// <param name="check2">自動ロック設定check2</param>
    private void SetSettingAutoLock(bool check1, bool check2)
    {
      Debug.Log("save setting @ autoLock : " + check1 + ", " + check2);
      // The first argument maps to Rare4 and the second to Rare5, matching the checkbox order
      // built in GetDialogEntity.
      playerPrefsUtil.IsAutoLockRare4 = check1;
      playerPrefsUtil.IsAutoLockRare5 = check2;
    }
  }
}
