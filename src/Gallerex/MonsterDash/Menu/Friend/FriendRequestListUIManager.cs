/*
 * Drives the friend-request list screen. Awake builds one row per pending request from
 * MenuUIInfo.PlayerFriend, and handler methods are stepped by state-machine events (DO_NEXT,
 * DO_CANCEL, DO_ERROR, DO_MAINTENANCE) raised from taps, dialog-close callbacks and Update. The
 * showDialogType field is the shared state: it picks which dialog OnShowDialog opens and how
 * OnTapDialogProc and the close callbacks read a button. An approve or deny choice is stored in
 * the player-id list and approve code before its dialog closes. Then SendFriendApproveAPI fires
 * the request, Update polls it, and OnFriendApproveResult writes the returned friend and mission
 * data back into MenuUIInfo.
 */
using Gallerex.Sdk.NguiEx;

using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Common.Gui;
using Gallerex.MonsterDash.Common.Picker;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Friend;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Util;

using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Script.ApiClient;

namespace Gallerex.MonsterDash.Menu.Friend
{
  /// <summary>
  /// フレンド申請一覧を管理するクラスです。
  /// </summary>
  public class FriendRequestListUIManager : BaseUIManager
  {
    /// <summary>
    /// Screen-local dialog selector. NONE is the idle value, and the deny-all button is accepted
    /// only while it holds. ERROR and MAINTENANCE open nothing in OnShowDialog; they only tell
    /// OnTapDialogProc how to treat the close button.
    /// </summary>
    private enum DIALOG_TYPE 
    {
      NONE,
      YES_NO_CANCEL, // 承認・拒否・キャンセル
      ALL_DENY,
      APPROVE_SUCCESS,
      NO_FRIEND_REQUEST,
      ERROR,
      MAINTENANCE,
    }    

    // 一覧スクロールバー.
    [SerializeField]
    private UIScrollBar uiScrollBar;

    // スクロールビュー.
    [SerializeField]
    private UIScrollView uiScrollView;

    // 表示するダイアログの種類.
    private DIALOG_TYPE showDialogType;

    // 上にスクロール色替え用スプライト.
    [SerializeField]
    private UISprite upSprite;

    // 下にスクロール色替え用スプライト.
    [SerializeField]
    private UISprite downSprite;
    
    // ユーザ情報サマリプレハブ.
    [SerializeField]
    private GameObject userInfoSummaryPrefab;

    // フレンド情報ボタン親.
    [SerializeField]
    private GameObject friendBtnParent;

    // 一覧情報パネル.
    [SerializeField]
    private GameObject listInformationPanelObj;

    // 影表示パネル.
    [SerializeField]
    private GameObject shadowPanelObj;
        
    // フレンド用ダイアログ管理クラス.
    [SerializeField]
    private FriendRequestDialogManager friendRequestDialogManager;
    
    /// <summary>
    /// フレンド用ダイアログ管理クラスのプロパティです。
    /// </summary>
    public FriendRequestDialogManager FriendRequestDialogManager
    {
      get { return friendRequestDialogManager; }
    }

    //=========================================================================
    // 以下、API 用インスタンス
    //=========================================================================

    /// <summary> 自クラスフラグ. </summary>
    private static FriendRequestListUIManager instance;

    /// <summary> API 更新フラグ. </summary>
    private bool isFriendApproveApiClient = false;

    /// <summary> フレンド申請承認クライアントです。 </summary>
    private FriendApproveApiClient friendApproveApiClient;

    /// <summary> フレンド申請承認時の承認ユーザリストです。 </summary>
    private List<int> frendApproveApiClientPlayerId;

    /// <summary> フレンド申請承認時の承認コードです。 </summary>
    private FriendRequestApproveCode frendApproveApiClientApproveCode;

    //=========================================================================
    // 以下、自クラス用インスタンス
    //=========================================================================

    /// <summary> フレンド一覧ボタン情報. </summary>
    private List<GameObject> userInfoSummaryCloneList;

    /// <summary> 選択中のプレイヤースナップショットパケット. </summary>
    private PlayerSnapshotPacket selectPlayerSnapshotPacket;

    /// <summary>
    /// インスタンスプロパティです。
    /// </summary>
    public static FriendRequestListUIManager Instance
    {
      get { return instance; }
    }

    #region FriendRequestListUIManager メソッド

    /// <summary>
    /// [Unity Lifecycle] 開始処理を行います。
    /// </summary>
    /// <remarks>
    /// MonoBehaviour.Awakeを継承しています。
    /// </remarks>
    private void Awake()
    {
      // Instance returns whichever manager ran Awake most recently; nothing here clears it.
      instance = this;
      commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
      // Points the shared dialog manager's notifications at this object, which exposes the
      // OnClosed... and OnTapDialogProc handlers.
      commonDialogUIManager.NotifyObj         = this.gameObject;
      // Both scroll arrows start hidden; OnValueChangeScrollBar turns them on only once the list
      // panel is shown.
      upSprite.enabled = false;
      downSprite.enabled = false;

      // Rows are built inside Awake, so isInitializeComplete is already true before the first
      // Update checks it.
      this.CreateButtonInfo();
    }

    /// <summary>
    /// [Unity Lifecycle] 開始処理を行います。
    /// </summary>
    /// <remarks>
    /// MonoBehaviour.Startを継承しています。
    /// </remarks>
    private void Start()
    {
    }

    /// <summary>
    /// [Unity Lifecycle] 更新処理を行います。
    /// </summary>
    /// <remarks>
    /// MonoBehaviour.Updateを継承しています。
    /// </remarks>
    private void Update()
    {
      // 承認 API 更新中.
      if (isFriendApproveApiClient)
      {
        //--------------------------------------------------------------------
        if (friendApproveApiClient.CheckUpdateComplete())
        {
          // The flag is cleared first so polling stops after one completion. Closing the network
          // dialog opened in OnFriendApproveInit leads to OnClosedNetworkDialog, which advances
          // the state. While the request is pending, the return below also skips back-key and
          // scroll handling.
          isFriendApproveApiClient = false;
          commonDialogUIManager.OnCloseDialog();
        }
        //--------------------------------------------------------------------
        return;
      }
      //----------------------------------------------------------------------
      
      // ANDROID バックキー有効処理.
      this.CheckAndroidKeyTap();

      // Runs the move-in once: isMoveInEnabled is cleared here, so later frames fall through to
      // the scroll handling.
      if (isMoveInEnabled && isInitializeComplete)
      {
        isMoveInEnabled = false;
        this.SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
        this.SetUIManagerFsmEvent("DO_NEXT");
        return;
      }

      // スクロールバーがUpdate中
      this.OnValueChangeScrollBar();
    }

    /// <summary>
    /// スクロールバーが動いたときに呼ばれます。
    /// </summary>
    private void OnValueChangeScrollBar()
    {
      // Does nothing until OnShowList has set isShowInformationPanel, so no arrows appear on an
      // empty list.
      if (isShowInformationPanel)
      {          
        // An alpha below 1 is treated as the bar being hidden, meaning the list fits. Arrows are
        // removed and dragging is disabled for content that fits.
        if (uiScrollBar.alpha < 1f)
        {
          // 非表示になった場合.
          upSprite.enabled = false;
          downSprite.enabled = false;
          uiScrollView.disableDragIfFits = true;
          return;
        }
      
        // 小数点第三位以下を四捨五入.
        var scrollValue = 
          System.Math.Round(uiScrollBar.value, 2, MidpointRounding.AwayFromZero);

        // スクロールバー上下スプライト制御.
        if (scrollValue <= 0.05f)
        {
          // 一番上までスクロールされた場合、下スプライトしか見えない.
          upSprite.enabled = false;
          // Top of the list. For example, a bar value of 0.046 rounds to 0.05 and lands here, so
          // only the down arrow shows. A value of 0.951 rounds to 0.95 and takes the next branch,
          // which shows only the up arrow.
          downSprite.enabled = true;
        }
        else if(scrollValue >= 0.95f)
        {
          // 一番下までスクロールされた場合、上スプライトしか見えない.
          upSprite.enabled = true;
          downSprite.enabled = false;
        }
        else
        {
          // 上スクロール可能かつ下スクロール可能な場合、上下スプライト表示.
          upSprite.enabled = true;
          downSprite.enabled = true;
        }

        // The scroll view is re-enabled on every frame while the panel is shown.
        uiScrollView.enabled = true;

        // "CenterOn()" を使用したときにひっこかない場合がある.
        // ヘルパー情報のリストサイズはかなり大きくなることが想定され
        // それを毎回リサイズするのは時間がかかるので、"CenterOn()" でひっこいているかを
        // チェックして綺麗に静止してるようにするため.
        if (uiScrollBar.barSize < 1f)
        {
          // A bar size below 1 means the content is longer than the view, so dragging must stay
          // possible even if it would otherwise be disabled as fitting.
          uiScrollView.disableDragIfFits = false;
        }
        else
        {
          uiScrollView.disableDragIfFits = true; // 移動処理を止める.
        } 
      } // if (isShowInformationPanel)
    }

    /// <summary>
    /// Records this screen as the current scene in the shared MenuUIInfo.
    /// </summary>
    private void OnInitialize()
    {
      MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
      menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_FRIEND_REQUEST_LIST;
    }

    private void OnShowList()
    {
      shadowPanelObj.SetActive(false);

      // With no rows, the list panel stays hidden. NO_FRIEND_REQUEST is chosen so the next state
      // opens the info dialog, and closing it goes to FriendTop.
      if (userInfoSummaryCloneList.Count == 0)
      {
        showDialogType = DIALOG_TYPE.NO_FRIEND_REQUEST;
        this.SetUIManagerFsmEvent("DO_NEXT");
        return;
      }

      // Resetting to NONE is what lets the deny-all button and later dialog choices start from a
      // clean state.
      showDialogType = DIALOG_TYPE.NONE; // 未設定に戻す.

      listInformationPanelObj.SetActive(true);
      MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
      // Taps and the date-change check are enabled only here, after the list is visible. Many
      // handlers below switch taps off and rely on a later step to re-enable them.
      menuUIInfo.IsButtonTapEnabled      = true;
      menuUIInfo.IsDateChangeCheckEnabled = true;
      isShowInformationPanel             = true;
    }

    private void OnShowDialog()
    {
      MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
      // The date-change check is off while any dialog from this screen is open; OnShowList turns
      // it back on.
      menuUIInfo.IsDateChangeCheckEnabled = false;

      switch (showDialogType)
      {
        case DIALOG_TYPE.NO_FRIEND_REQUEST:
          {
            // The shadow panel dims the list behind every dialog opened here. The close handlers
            // hide it again on the cancel, deny and info-close paths.
            shadowPanelObj.SetActive(true);

            InformationDialog infoDialog = 
              commonDialogUIManager.InfoDialog;

            infoDialog.initWithOKBtn( 0
                                     , 608
                                     , 320
                                     , ExLocalization.Get("Menu_Friend_RequestList_DialogTitle")
                                     , ExLocalization.Get("Menu_Friend_RequestList_NoFriendRequest_DialogDetail")
                                     , string.Empty );
            
            commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
            commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2f, false);
          }
        break;

        case DIALOG_TYPE.ALL_DENY:
          {
            shadowPanelObj.SetActive(true);

            ConfirmDialog confirmDialog = 
              commonDialogUIManager.ConfirmDialogTypeB;
                      
            confirmDialog.initWithBtn(
                        0
                      , 608
                      , 320
                      , ExLocalization.Get("Menu_Friend_RequestList_DialogTitle")
                      , ExLocalization.Get("Menu_Friend_RequestList_AllDeny_DialogDetail")
                      , ExLocalization.Get("Common_NO")
                      , ExLocalization.Get("Common_YES")
                      );
            
            // The confirm dialog uses Left for NO and Right for YES; OnTapDialogProc maps those
            // names back under ALL_DENY.
            showDialogType = DIALOG_TYPE.ALL_DENY;
            commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2f, false);
          }
        break;

        case DIALOG_TYPE.YES_NO_CANCEL:
          {
            shadowPanelObj.SetActive(true);

            YesNoCancelDialog yesNoCancelDialog =
              friendRequestDialogManager.YesNoCancelDialog;

            yesNoCancelDialog.Initialize(
                        ExLocalization.Get("Menu_Friend_RequestList_DialogTitle")
                      , ExLocalization.Get("Menu_Friend_RequestList_Approve_DialogDetail")
                      );

            // The friend dialog manager's notify target is set on each opening, so its close
            // callback reaches OnClosedYesNoCancelDialog on this object.
            friendRequestDialogManager.NotifyObj = this.gameObject;
            friendRequestDialogManager.OnOpenDialog(FriendRequestDialogManager.DIALOG_TYPE.YESNOCANCEL);
            friendRequestDialogManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
          }
        break;

        // NONE, APPROVE_SUCCESS, ERROR and MAINTENANCE open nothing here.
        default:
        break;
      }
    }

    /// <summary>
    /// Precondition: the player-id list and approve code were already set by a Yes, No or deny-all
    /// tap; the foreach needs the list to be non-null. The network dialog opened here stays up
    /// until Update sees the request complete.
    /// </summary>
    private void OnFriendApproveInit()
    {
      commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2f, false);

      Debug.Log("--- approve player id ---");
      foreach (var plyerId in frendApproveApiClientPlayerId)
      { 
        Debug.Log(plyerId);
      }
      Debug.Log(frendApproveApiClientApproveCode.ToString());

      // The request is sent before DO_NEXT, so the wait state's OnFriendApproveWait always finds
      // friendApproveApiClient already assigned for Update to poll.
      this.SendFriendApproveAPI(frendApproveApiClientPlayerId, frendApproveApiClientApproveCode);
      this.SetUIManagerFsmEvent("DO_NEXT");
    }

    private void OnFriendApproveWait()
    {
      // Only arms polling. The actual completion check and the next DO_NEXT come from Update and
      // OnClosedNetworkDialog.
      isFriendApproveApiClient = true;
    }

    private void OnFriendApproveResult()
    {
      // エラーパケット取得.
      if (friendApproveApiClient.CheckError())
      {
        // Error is checked before maintenance, so a response with both goes down the error path.
        // showDialogType is set so OnTapDialogProc closes the resulting dialog on its button.
        errPacket = friendApproveApiClient.ErrorPacket;
        this.errKind = BaseUIManager.ERROR_KIND.API;
        this.SetUIManagerFsmEvent("DO_ERROR");
        showDialogType = DIALOG_TYPE.ERROR;
        return;
      }

      // メンテナンスパケット取得.
      if (friendApproveApiClient.CheckMaintenance())
      {
        // Maintenance is handled like an error, with its own event and dialog type.
        maintenancePacket = friendApproveApiClient.MaintenancePacket;
        this.errKind = BaseUIManager.ERROR_KIND.MAINTENANCE;
        this.SetUIManagerFsmEvent("DO_MAINTENANCE");
        showDialogType = DIALOG_TYPE.MAINTENANCE;
        return;
      }
      
      // 取得したパケットをパース.
      PlayerFriendResultPacket playerFriendResultPacket = friendApproveApiClient.GetResult();
      // The returned friend data replaces MenuUIInfo.PlayerFriend below. A reload of this screen
      // then builds rows from the server's updated request list.
      PlayerFriendPacket playerFriendPacket = playerFriendResultPacket.playerFriendPacket;
      List<PlayerSnapshotPacket> friendList = playerFriendPacket.friendList;

      //------------------------------------------
      //  キャッチした項目のアトリビュートを置き換えます.
      //------------------------------------------
      SetPlayerSnapshotAttribute(friendList);

      //------------------------------------------
      // MenuUIInfoから情報を取得.
      //------------------------------------------
      MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
      
      //------------------------------------------
      // Playerフレンド情報を更新
      //------------------------------------------
      menuUIInfo.PlayerFriend = playerFriendPacket;

      //-----------------
      // Mission情報を更新
      //---------------
      List<PlayerMissionPacket> playerMissionList = playerFriendResultPacket.playerMissionPacketList;
      // The mission list is replaced by the server's base missions, then daily, weekly and season
      // term missions are appended in that order. For example, 3 base, 2 daily, 1 weekly and 0
      // season missions give a list of 6.
      menuUIInfo.PlayerMissionList = playerMissionList;
      playerFriendResultPacket.dailyPlayerTermMissionPacketList.ForEach(delegate(PlayerTermMissionPacket p) { menuUIInfo.PlayerMissionList.Add(p); });
      playerFriendResultPacket.weeklyPlayerTermMissionPacketList.ForEach(delegate(PlayerTermMissionPacket p) { menuUIInfo.PlayerMissionList.Add(p); });
      playerFriendResultPacket.seasonPlayerTermMissionPacketList.ForEach(delegate(PlayerTermMissionPacket p) { menuUIInfo.PlayerMissionList.Add(p); });
      
      //------------------------------------------
      // 承認時 - 次へ.
      //------------------------------------------
      if (frendApproveApiClientApproveCode == FriendRequestApproveCode.APPROVE)
      {
        //------------------------------------------
        // ダイアログを表示
        //------------------------------------------
        showDialogType = DIALOG_TYPE.APPROVE_SUCCESS;

        // Approval does not advance the state here. The info dialog's OK closes it, and
        // OnClosedInformationDialog raises DO_NEXT for APPROVE_SUCCESS.
        InformationDialog infoDialog = 
          commonDialogUIManager.InfoDialog;

        infoDialog.initWithOKBtn( 0
                                   , 608
                                   , 320
                                   , ExLocalization.Get("Menu_Friend_RequestList_DialogTitle")
                                   , ExLocalization.Get("Menu_Friend_RequestList_ApproveSuccess_DialogDetail")
                                   , string.Empty );

        commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2f, false);
        return;
      }

      // 拒否時 - 次へ.
      if (frendApproveApiClientApproveCode == FriendRequestApproveCode.DENY)
      {
        // Deny, whether single or all, shows no result dialog and advances at once. A CANCEL code
        // matches neither branch, so nothing is raised.
        shadowPanelObj.SetActive(false);
        this.SetUIManagerFsmEvent("DO_NEXT");
        return;
      }
    }
    
    /// <summary>
    /// Re-enters this same scene, so the list is rebuilt from the MenuUIInfo.PlayerFriend just
    /// stored by OnFriendApproveResult.
    /// </summary>
    private void OnReload()
    {
      this.SetMainRootFsmString("NextSceneName", "FriendRequestList");
      this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
    }
    
    /// <summary>
    /// Shows the helper monster of the row stored in selectPlayerSnapshotPacket by
    /// OnHoldUserInfoSummaryMonster.
    /// </summary>
    private void OnShowMonsterDetail()
    {
      CommonUIManager commonUIManager = Singleton<CommonUIManager>.Instance;
      MonsterDetailUI monsterDetailUI = commonUIManager.MonsterDetailUI;
      monsterDetailUI.NotifyObj = this.gameObject;
      monsterDetailUI.InitializeFromHelperMonsterPacket(selectPlayerSnapshotPacket);
      commonUIManager.ShowMonsterDetailUI();
    }

    private void OnGoFriendTop()
    {
      this.SetMainRootFsmString("NextSceneName", "FriendTop");
      this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
    }

    /// <summary>
    /// ボタンが押された時に呼ばれます。
    /// </summary>
    public override void OnTapProc(ButtonName btnName)
    {
      string buttonName = btnName.getButtonName();
      
      MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

      Debug.Log("FriendRequestList.OnTapProc() : btnName [" + buttonName + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

      // Every tap is ignored while taps are disabled, which stops repeated presses during dialogs,
      // requests and scene switches.
      if (!menuUIInfo.IsButtonTapEnabled) return;

      switch(buttonName)
      {
        case "BackSceneBtn" :
        {
          // The close-event flag makes the close callbacks triggered by the closes below return
          // early, so they raise no events while the scene switches away.
          menuUIInfo.IsButtonTapEnabled = false;
          Singleton<SoundManager>.Instance.PlaySe("se01", false, 1.0f);
          isDialogCloseEventDisabled = true; // Close.
                   
          // ダイアログ閉じる.
          if (commonDialogUIManager.IsDialogOpen)
          {
            commonDialogUIManager.OnCloseDialog();
          }
          if (friendRequestDialogManager.IsDialogOpen)
          {
            friendRequestDialogManager.OnCloseDialog();
          }

          this.SetMainRootFsmString("NextSceneName", "FriendTop");
          this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
        }
        break;
        
        // 一括拒否.
        case "FriendRequestListApproveDenyAll":
        {
          // Deny-all is accepted only when no dialog type is pending; OnShowList resets the type
          // to NONE.
          if (showDialogType == DIALOG_TYPE.NONE)
          {
            showDialogType = DIALOG_TYPE.ALL_DENY;
            this.SetUIManagerFsmEvent("DO_NEXT");
          }
        }
        break;

        default :
        break;
      }
    }

    /// <summary>
    /// ユーザーフレンド情報がタップされました。
    /// </summary>
    /// <param name="userInfoSummary">UserInfoSummary</param>
    public void OnTapUserInfoSummary(UserInfoSummary userInfoSummary)
    {
      // A tap on the row and a tap on its monster both lead to the same approve, deny or cancel
      // dialog.
      this.GotoShowYesNoDialog(userInfoSummary);
    }

    /// <summary>
    /// ユーザーフレンドモンスター情報がタップされました。
    /// </summary>
    /// <param name="userInfoSummary">UserInfoSummary</param>
    public void OnTapUserInfoSummaryMonster(UserInfoSummary userInfoSummary)
    {
      this.GotoShowYesNoDialog(userInfoSummary);
    }

    private void GotoShowYesNoDialog(UserInfoSummary userInfoSummary)
    {
      MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
      
      Debug.Log("FriendRequestList.GotoShowYesNoDialog() : menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");
      
      // Same tap guard as OnTapProc, so rows can't open the dialog while another step runs.
      if (!menuUIInfo.IsButtonTapEnabled) return;
            
      // Stores the tapped row; the Yes and No branches of OnTapDialogProc read its playerId.
      selectPlayerSnapshotPacket = userInfoSummary.FriendPlayerSnapshot;
      
      showDialogType = DIALOG_TYPE.YES_NO_CANCEL;
      this.SetUIManagerFsmEvent("DO_NEXT");
    }

    /// <summary>
    /// ユーザーフレンドモンスターヘルパー情報が長押しタップされました。
    /// </summary>
    /// <param name="userInfoSummary">UserInfoSummary</param>
    public void OnHoldUserInfoSummaryMonster(UserInfoSummary userInfoSummary)
    {
      // The helper check comes before the tap guard, so a row without a helper plays no sound and
      // changes no state.
      PlayerSnapshotPacket playerSnapshotPacket = userInfoSummary.FriendPlayerSnapshot;

      // ヘルパーが設定されていない場合は、メッセージを表示しない.
      if (playerSnapshotPacket.playerMonsterSnapshot.muid == -1) return;

      MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

      if (!menuUIInfo.IsButtonTapEnabled) return;

      Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);

      selectPlayerSnapshotPacket = playerSnapshotPacket;

      menuUIInfo.IsButtonTapEnabled = false; // 仮でボタンタップ禁止する.
      // Taps stay off until OnFinishedFadeIn turns them back on.
      this.SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
    }

    /// <summary>
    /// Dispatches first on the pending dialog type, then on the button name, so the same name can
    /// mean different things per dialog. Each accepted button disables taps before closing its
    /// dialog.
    /// </summary>
    public override void OnTapDialogProc(ButtonName btnName)
    {
      string buttonName = btnName.getButtonName();

      MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

      Debug.Log("FriendRequestList.OnTapDialogProc() : btnName [" + buttonName + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

      if (!menuUIInfo.IsButtonTapEnabled) return;

      switch(showDialogType)
      {
        // Yes or No or Cancel.
        case DIALOG_TYPE.YES_NO_CANCEL:
          switch (buttonName)
          {
            // はい.
            case "YesBtn" :
              {
                menuUIInfo.IsButtonTapEnabled = false; // 仮でボタンタップ禁止する.

                // A fresh one-element list holds only the selected row's player id, replacing any
                // earlier request's ids.
                frendApproveApiClientPlayerId = new List<int>();
                frendApproveApiClientPlayerId.Add(selectPlayerSnapshotPacket.playerId);

                frendApproveApiClientApproveCode = FriendRequestApproveCode.APPROVE;
                
                // SE再生.
                Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
                // The code must be stored before closing, because the close callback,
                // OnClosedYesNoCancelDialog, reads it to choose DO_NEXT or DO_CANCEL.
                friendRequestDialogManager.OnCloseDialog();
              }
              break;

            // いいえ.
            case "NoBtn" :
              {
                menuUIInfo.IsButtonTapEnabled = false; // 仮でボタンタップ禁止する.

                frendApproveApiClientPlayerId = new List<int>();
                frendApproveApiClientPlayerId.Add(selectPlayerSnapshotPacket.playerId);

                frendApproveApiClientApproveCode = FriendRequestApproveCode.DENY;
                
                // SE再生.
                Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
                friendRequestDialogManager.OnCloseDialog();
              }
              break;

            // キャンセル.
            case "CancelBtn" :
              {
                menuUIInfo.IsButtonTapEnabled = false; // 仮でボタンタップ禁止する.

                // Cancel leaves the id list as it was. The CANCEL code alone makes the close
                // callback raise DO_CANCEL, so no request is sent.
                frendApproveApiClientApproveCode = FriendRequestApproveCode.CANCEL;
                
                // SE再生.
                Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
                friendRequestDialogManager.OnCloseDialog();
              }
              break;

            default:
            break;
          } // switch (buttonName).
          break;

        // 承認成功.
        case DIALOG_TYPE.APPROVE_SUCCESS:
          switch (buttonName)
          {
            // OK.
            case "OKBtn" :
              {
                menuUIInfo.IsButtonTapEnabled = false; // 仮でボタンタップ禁止する.

                // SE再生.
                Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);

                // Closing leads to OnClosedInformationDialog, which raises DO_NEXT for
                // APPROVE_SUCCESS.
                commonDialogUIManager.OnCloseDialog();
              }
              break;

            default:
            break;

          } // switch (buttonName)
          break;
                    
        // 一括拒否.
        case DIALOG_TYPE.ALL_DENY:
          switch (buttonName)
          {
            // NO.
            case "LeftBtn" :
              {
                menuUIInfo.IsButtonTapEnabled = false; // 仮でボタンタップ禁止する.

                // NO on the deny-all dialog is stored as CANCEL, so the confirm close callback
                // takes the cancel path.
                frendApproveApiClientApproveCode = FriendRequestApproveCode.CANCEL;
                
                // SE再生.
                Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
                commonDialogUIManager.OnCloseDialog();
              }
            break;

            // YES.
            case "RightBtn" :
              {
                menuUIInfo.IsButtonTapEnabled = false; // 仮でボタンタップ禁止する.
                
                // The ids come from the current MenuUIInfo request list, not from the row objects.
                // For example, 3 pending requests give 3 ids, all sent with DENY.
                frendApproveApiClientPlayerId = new List<int>();
                var friendRequestList = CreateFriendRequestList();
                foreach (var friendRequest in friendRequestList)
                {
                  frendApproveApiClientPlayerId.Add(friendRequest.playerId);
                }
                
                frendApproveApiClientApproveCode = FriendRequestApproveCode.DENY;
                
                // SE再生.
                Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
                commonDialogUIManager.OnCloseDialog();
              }
            break;

            default:
            break;
          } // switch (buttonName)
        break;

        // These three share one close. For NO_FRIEND_REQUEST, OnClosedInformationDialog then moves
        // to FriendTop; for ERROR and MAINTENANCE that callback only hides the shadow.
        case DIALOG_TYPE.NO_FRIEND_REQUEST:
        case DIALOG_TYPE.ERROR:
        case DIALOG_TYPE.MAINTENANCE:
          {
            menuUIInfo.IsButtonTapEnabled = false; // 仮でボタンタップ禁止する.

            // SE再生.
            Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
            commonDialogUIManager.OnCloseDialog();
          }
        break;

        default:
        break;
      } // switch(showDialogType)
    }

    public void OnClosedNetworkDialog()
    {
      // Acts only in the wait state, so a network dialog closed at any other time raises no event.
      if (uiManagerFsm.Fsm.ActiveStateName.Equals("FriendApproveWait"))
      {
        this.SetUIManagerFsmEvent("DO_NEXT");
      }
    }

    public void OnClosedInformationDialog()
    {
      // Skipped while the back button is leaving the screen.
      if (isDialogCloseEventDisabled) return;

      shadowPanelObj.SetActive(false);
      
      // Any other dialog type only hides the shadow panel.
      if (showDialogType == DIALOG_TYPE.NO_FRIEND_REQUEST)
      {
        this.OnGoFriendTop();
      }
      else if (showDialogType == DIALOG_TYPE.APPROVE_SUCCESS)
      {
        this.SetUIManagerFsmEvent("DO_NEXT");
      }
    }

    public void OnClosedConfirmDialog()
    {
      // Skipped while the back button is leaving the screen. The state check below also ignores
      // closes that happen outside ShowDialog.
      if (isDialogCloseEventDisabled) return;

      // 何も処理していない、かつダイアログを閉じるタイミングの場合.
      if (uiManagerFsm.Fsm.ActiveStateName.Equals("ShowDialog"))
      {
        switch (frendApproveApiClientApproveCode)
        {
          // 承認・拒否 時.
          case FriendRequestApproveCode.APPROVE:
          // APPROVE and DENY both go on to send the request; anything else is treated as a cancel
          // and returns via DO_CANCEL with the shadow hidden.
          case FriendRequestApproveCode.DENY: // 全拒否時も通る.
            this.SetUIManagerFsmEvent("DO_NEXT");
            break;

          // キャンセル時.
          default:
            shadowPanelObj.SetActive(false);
            this.SetUIManagerFsmEvent("DO_CANCEL");
            break;
        }        
      }
    }

    /// <summary>
    /// Same rule as OnClosedConfirmDialog, applied to the approve, deny or cancel dialog from a
    /// single row.
    /// </summary>
    public void OnClosedYesNoCancelDialog()
    {
      if (isDialogCloseEventDisabled) return;

      // 何も処理していない、かつダイアログを閉じるタイミングの場合.
      if (uiManagerFsm.Fsm.ActiveStateName.Equals("ShowDialog"))
      {
        switch (frendApproveApiClientApproveCode)
        {
          // 承認・拒否 時.
          case FriendRequestApproveCode.APPROVE:
          case FriendRequestApproveCode.DENY:
            this.SetUIManagerFsmEvent("DO_NEXT");
            break;

          // キャンセル時.
          default:
            shadowPanelObj.SetActive(false);
            this.SetUIManagerFsmEvent("DO_CANCEL");
            break;
        }        
      }
    }

    /// <summary>
    /// Chains the fade-in directly after the fade-out, keeping this object as the notify target so
    /// OnFinishedFadeIn is called.
    /// </summary>
    public void OnFinishedFadeOut()
    {
      CommonUIManager commonUIManager = Singleton<CommonUIManager>.Instance;
      FadeUI fadeUI = commonUIManager.FadeUI;
      fadeUI.NotifyObj = this.gameObject;
      fadeUI.FadeIn(MenuConstants.SCENE_FADE_TIME);
    }

    public void OnFinishedFadeIn()
    {
      CommonUIManager commonUIManager = Singleton<CommonUIManager>.Instance;
      FadeUI fadeUI = commonUIManager.FadeUI;
      // The fade's notify target is cleared so later fades no longer call back into this screen.
      // Taps then re-open and the main root and header move back in.
      fadeUI.NotifyObj = null;
      MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
      menuUIInfo.IsButtonTapEnabled = true;
      this.SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
      headerFsm.Fsm.Event("DO_OBJECT_MOVE_IN");
    }

    #endregion

    #region private メソッド

    /// <summary>
    /// One row per request, in request-list order. An empty request list leaves
    /// userInfoSummaryCloneList empty, which OnShowList turns into the no-request dialog.
    /// </summary>
    private void CreateButtonInfo()
    {
      // フレンド申請プレイヤー一覧(リスト) 作成.
      var friendRequestList       = this.CreateFriendRequestList();
      userInfoSummaryCloneList    = new List<GameObject>();

      foreach (var kv in friendRequestList)
      {
        // インスタンス生成.
        var clone = (GameObject) Instantiate(userInfoSummaryPrefab, 
                                             Vector3.zero, 
                                             Quaternion.identity);
        // 顕現.
        clone.transform.parent          = friendBtnParent.transform;
        // Setting transform.parent keeps the world transform, so local scale and position are
        // reset to place the clone cleanly under the table.
        clone.transform.localScale      = Vector3.one;
        clone.transform.localPosition   = Vector3.zero;

        var userInfoSummary = clone.GetComponent<UserInfoSummary>();

        // The row gets the player packet, and its notify target lets taps and holds call
        // OnTapUserInfoSummary and the related handlers here.
        userInfoSummary.Initialize(kv, false);

        userInfoSummary.NotifyObj = this.gameObject;

        // リストに格納.
        userInfoSummaryCloneList.Add(clone);
      }

      // The table is laid out after all rows exist, then the scroll view resets to the top of the
      // new content.
      friendBtnParent.GetComponent<UITable>().repositionNow = true;
      friendBtnParent.GetComponent<UITable>().Reposition();      
      uiScrollView.ResetPosition(); // ままリストを再配置しないと情報ダイアログ表示データが落ちる.
      
      // The panel stays hidden until OnShowList decides there is something to show.
      listInformationPanelObj.SetActive(false);
      
      isInitializeComplete = true;
    }

    /// <summary>
    /// フレンド申請一覧を生成します。
    /// </summary>
    private List<PlayerSnapshotPacket> CreateFriendRequestList()
    {
      // Returns a new list holding the same packet references as
      // MenuUIInfo.PlayerFriend.friendRequestList, in the same order. CreateButtonInfo and the
      // deny-all branch each read it from the current MenuUIInfo state.
      var menuUIInfo    = MenuUIInfo.getInstance();   
      var friendList    = new List<PlayerSnapshotPacket>();
      var masterContain = MasterDataContainer.GetInstance();
      var monsterDic    = masterContain.MonsterMasterDictionary;
      var requestList   = menuUIInfo.PlayerFriend.friendRequestList;
      
      // 申請リストを全て追加.
      foreach (var kv in requestList)
      {
        friendList.Add(kv);
      }

      Debug.Log("friend count : " + friendList.Count);

      return friendList;
    }


    //=========================================================================
    // 以下、API 命令.
    //=========================================================================
    
    /// <summary>
    /// フレンド情報をサーバに送信して更新する
    /// </summary>
    /// <param name="list"></param>
    /// <param name="code"></param>
    private void SendFriendApproveAPI(List<int> list, FriendRequestApproveCode code)
    {
      // フレンド情報を取得.
      var playerFriendApprovePacket = new PlayerFriendApprovePacket();
      // The id list is used as passed in; one call sends either one id (single approve or deny) or
      // every pending id (deny-all).
      playerFriendApprovePacket.playerIdList         = list;
      playerFriendApprovePacket.friendRequestApproveCode = code;

      // A new client per call replaces the previous one; Update and OnFriendApproveResult always
      // read this latest instance.
      friendApproveApiClient = new FriendApproveApiClient();
      friendApproveApiClient.Request(playerFriendApprovePacket);
    }

    #endregion
  }
}
