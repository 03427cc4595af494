/*
 * Base behaviour for menu screens: it sends scene changes through PlayMaker FSMs, shows error and
 * maintenance dialogs, handles the shared button, banner and Android back-key taps, and loads
 * login and player-info packets into PlayerObject, MenuUIInfo and PlayerPrefs. Scene changes write
 * "NextSceneName" on mainRootFsm, then send DO_SCENE_SWITCH, and that event is also mirrored to
 * the header FSM. A banner or mission jump runs SetNextSceneNameByTransViewCode and, for race
 * stages, SetNextSceneForRaceStage, which may open the monster-box overflow dialog instead of
 * switching scenes. MenuUIInfo.IsButtonTapEnabled is the shared gate: taps turn it off and
 * dialog-opened callbacks turn it back on. errKind, with errPacket or maintenancePacket, must be
 * set before OnError or OnMaintenance runs, and delayed actions started by SetReservedAction are
 * stopped in OnDestroy.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Gallerex.GALLANO;
using Assets.Script.ApiClient;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Manager;
using Gallerex.Sdk.NguiEx;
using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Network;
using Gallerex.MonsterDash.Main.Menu.Main;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Dialog;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Main.Race;
using Gallerex.MonsterDash.Menu.Monster.Data;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Menu.Common
{
  /// <summary>
  /// Subclasses override the virtual callbacks. The helpers that send FSM events use mainRootFsm
  /// and uiManagerFsm without null checks (MoveScene aside), so those references must be assigned
  /// before any event is sent.
  /// </summary>
  public class BaseUIManager : MonoBehaviour
  {
    // 待機命令が出来る最大の秒数
    private const float MAX_WAIT_SECONDS = 86400;

	/// <summary>
	/// Only API and MAINTENANCE lead to their own handling here: OnError takes server text for API,
	/// and OnClosedErrorDialog sends DO_NEXT for API or returns to StartUp for MAINTENANCE. Every
	/// other kind gets the generic error text, and closing its dialog does nothing.
	/// </summary>
	protected enum ERROR_KIND { NONE, API, APPLICATION, MAINTENANCE, NICKNAME_BLANK, INVALID_NICKNAME, MONSTER_BOX_FULL, FUSION,
                                EVOLUTION, LEADER_MONSTER_UNSET, SPECIAL_EVENT_STAGE_ANNOUNCE, SHORTAGE_NOW_STAMINA, SHORTAGE_MAX_STAMINA,
                                SHORTAGE_BILLING_ITEM, SHORTAGE_GACHA_POINT, SHORTAGE_MEDAL, FRIEND_SEARCH_ID_NOT_EXISTS, DISAGREE_TERMS_OF_USE,
	                            ZERO, OTHER }

	protected enum YES_NO { INVALID, YES, NO }
	protected YES_NO yesOrNo = YES_NO.INVALID;

	/// <summary>
	/// Read by GetApiErrorTitle, GetApiErrorDetail, OnError and OnClosedErrorDialog, so it must
	/// hold the right kind before the error dialog opens and until it closes.
	/// </summary>
	protected ERROR_KIND errKind = ERROR_KIND.NONE;

	/// <summary>
	/// Consulted only when errKind is API; when it is null, the generic title and detail are used
	/// instead.
	/// </summary>
	protected ErrorPacket errPacket;
	/// <summary>
	/// Its message becomes the maintenance dialog body; if it is null, the body is an empty string.
	/// </summary>
	protected MaintenancePacket maintenancePacket;

	/// <summary>
	/// Set to true by OnMoveInEnabled; nothing here resets it.
	/// </summary>
	protected bool isMoveInEnabled = false;
	/// <summary>
	/// Set to true by OnMoveInFinished, which also flags the menu-wide move-in as finished in
	/// MenuUIInfo.
	/// </summary>
	protected bool isMoveInFinished = false;

    // お知らせアイテムパケット
    public BannerItemPacket currentBannerItemPacket = null;

	/// <summary>
	/// Expected to be the object named "MainRoot"; OnEnable checks that it carries a SceneName, and
	/// GetSceneName and SetSceneName read that component from it.
	/// </summary>
	[SerializeField]
	protected GameObject			mainRoot = null;
	/// <summary>
	/// Receives the NextSceneName string and the DO_SCENE_SWITCH and DO_NEXT events; MoveScene
	/// looks it up by object name if it is not assigned.
	/// </summary>
	[SerializeField]
	protected PlayMakerFSM			mainRootFsm = null;
	[SerializeField]
	protected PlayMakerFSM			uiManagerFsm = null;
	[SerializeField]
	protected GameObject			headerObj = null;
	/// <summary>
	/// Optional: SetHeaderFsmEvent skips the header when this is null.
	/// </summary>
	[SerializeField]
	protected PlayMakerFSM			headerFsm = null;

	protected enum FRIEND_DETAIL_KIND { NONE, FRIEND_DETAIL, MONSTER_DETAIL }
	protected FRIEND_DETAIL_KIND	friendDetailKind = FRIEND_DETAIL_KIND.NONE;
	/// <summary>
	/// FROM_LOADING makes SetDataFromPlayerPacket rebuild the new-monster list from scratch, while
	/// NORMAL extends the stored list.
	/// </summary>
	protected enum PLAYER_MONSTER_UPDATE_MODE { NORMAL, FROM_LOADING }

	/// <summary>
	/// Fetched lazily by OnError and OnMaintenance, which also set this gameObject as NotifyObj on
	/// that first fetch. OnTapProc, OnTapDialogProc and OnOpenDisconnectDialog use it directly, so
	/// they rely on it having been assigned by then.
	/// </summary>
	protected CommonDialogUIManager	commonDialogUIManager = null;
	protected GameObject			commonDialog = null;

	/// <summary>
	/// Fetched lazily in OnTapBanner; CheckAndroidKeyTap reads IsShowingWebView from it only when
	/// the UI FSM is in the ShowWebView state.
	/// </summary>
	protected WebViewUIManager		webViewUIManager = null;
	protected GameObject			webView = null;

	/// <summary>
	/// Stays false until the first OnEndPage, so OnBeginPage plays its sound only from the second
	/// page turn on.
	/// </summary>
	protected bool					isShowInformationPanel = false;

	/// <summary>
	/// Set by OnGoStartUp; while it is true, Update polls the fade each frame.
	/// </summary>
	protected bool isFadeOut = false;

	/// <summary>
	/// Set when leaving through the back button, so that closing an open error dialog on the way
	/// out does not also send DO_NEXT or return to StartUp.
	/// </summary>
	protected bool					isDialogCloseEventDisabled = false;

	protected bool					isInitializeComplete = false;

	/// <summary>
	/// Rebuilt by every SetNextSceneNameByTransViewCode call, adjusted by SetNextSceneForRaceStage,
	/// and read by OnTapBanner.
	/// </summary>
	protected NextSceneName			nextSceneName = null;

	/// <summary>
	/// Fetched once from MenuUIManager when a race-stage jump finds too many monsters;
	/// OnClosedMonsterBoxOverflowDialog reads its dialogAnswer.
	/// </summary>
	protected MonsterBoxOverflowDialog monsterBoxOverflowDialog;

	protected MonsterBoxOverflowDialog currentDialog;

	/// <summary>
	/// Reset at the start of every SetNextSceneNameByTransViewCode and set only when the overflow
	/// dialog opens; OnTapBanner then skips the scene switch.
	/// </summary>
	protected bool isOverMonsterBox = false;

	// Coroutine が終了した際のゴミ掃除がメンドクセーので, 長時間待機系はこの List に保存する.
	private List<Coroutine> reservedCoroutines = new List<Coroutine>();	

	//**********************************/
	//***********コールバック*************/
	//**********************************/

    protected bool isMovingScene { get; private set; }

    /// <summary>
    /// The SceneName check runs only when the assigned root is named exactly "MainRoot".
    /// isMovingScene is cleared on every enable, so a re-enabled screen does not carry over a stale
    /// move flag.
    /// </summary>
    protected virtual void OnEnable() {
		if (mainRoot != null && mainRoot.name.Equals("MainRoot")) {
			SceneName sn = mainRoot.GetComponent<SceneName>();
			if (sn == null) {
				Debug.LogError("This MainRoot don't have a SceneName component. Please check this MainRoot components.");
			}
		}
        isMovingScene = false;
    }

	/// <summary>
	/// After OnGoStartUp starts the fade-out, this waits until FadeUI stops fading before loading
	/// StartUp, so the scene loads on a fully faded screen.
	/// </summary>
	void Update() {
		if (isFadeOut) {
			CommonUIManager cui = CommonUIManager.Instance;
			if (!cui.FadeUI.IsFade()) {
				Application.LoadLevel("StartUp");
			}
		}
	}
	//**********************************/
	//***********共通処理*****************/
	//**********************************/

	/**
	 * シーン移行
	 * @param n:次のシーン名
	 */
	protected void MoveScene (NextSceneName n)
	{
		// Falls back to the scene object named "MainRoot" when the serialized FSM is not set. The
		// scene name is written before the switch event so the value is in place when the event is
		// handled.
		if(mainRootFsm == null)
		{
			mainRootFsm = GameObject.Find("MainRoot").GetComponent<PlayMakerFSM> ();
		}
		SetMainRootFsmString("NextSceneName", n.getNextSceneName());
		SetMainRootFsmEvent("DO_SCENE_SWITCH");
	}


	/// <summary>
	/// Scene-switch and move-out events go to the header FSM first, so the header leaves together
	/// with the main root; every other event reaches the main root only.
	/// </summary>
	protected void SetMainRootFsmEvent(string playMakerEvent) {
		if (playMakerEvent.Equals("DO_SCENE_SWITCH") || playMakerEvent.Equals("DO_OBJECT_MOVE_OUT")) {
			SetHeaderFsmEvent(playMakerEvent);
		}

		mainRootFsm.Fsm.Event (playMakerEvent);
	}

	protected void SetMainRootFsmString(string key, string value) {
		mainRootFsm.Fsm.GetFsmString (key).Value = value;
	}

	protected void SetUIManagerFsmEvent(string playMakerEvent) {
		uiManagerFsm.Fsm.Event (playMakerEvent);
	}

	protected void SetHeaderFsmEvent(string playMakerEvent) {
		if (headerFsm != null) {
			headerFsm.Fsm.Event (playMakerEvent);
		}
	}

	protected void SetUIManagerFsmString(string key, string value) {
		uiManagerFsm.Fsm.GetFsmString (key).Value = value;
	}


	/// <summary>
	/// Example: errKind API with errorCode 5 gives the network-error title, errorCode 3 gives the
	/// generic title, and any non-API kind also gives the generic title.
	/// </summary>
	protected string GetApiErrorTitle() {
		if (errKind != ERROR_KIND.API || errPacket == null) {
			return ExLocalization.Get ("Common_Error_Title");
		}

		if (errPacket.errorCode == 4 || errPacket.errorCode == 5) {
			return ExLocalization.Get("Common_Network_Error_DialogTitle");
		}

		return ExLocalization.Get ("Common_Error_Title");
	}

	/// <summary>
	/// Only an API error with a packet shows the server's own message; every other case shows the
	/// generic localized detail.
	/// </summary>
	protected string GetApiErrorDetail() {
		if (errKind != ERROR_KIND.API || errPacket == null) {
			return ExLocalization.Get ("Common_Error_Detail");
		}

		return errPacket.message;
	}

	//**********************************/
	//*************フレームワーク***********/
	//**********************************/

	public virtual void OnMoveInEnabled() {
		isMoveInEnabled = true;
	}

	public virtual void OnMoveInFinished() {
		isMoveInFinished = true;

        MenuUIInfo.getInstance().IsMenuMoveInFinished = true;
	}


	/// <summary>
	/// Menu buttons are re-enabled and the date-change check is turned off while the error is
	/// shown. The text is chosen from errKind, the dialog manager is bound on first use, and the
	/// error dialog is opened through CommonDialogUIManager.
	/// </summary>
	public virtual void OnError() {
        MenuUIManager menuUIManager = MenuUIManager.Instance;
        if (menuUIManager != null) 
        {
            menuUIManager.IsMenuButtonTapEnabled = true;
        }

        MenuUIInfo menuInfo = MenuUIInfo.getInstance();
        menuInfo.IsDateChangeCheckEnabled = false;

        string title = ExLocalization.Get ("Common_Error_Title");
        string detail = string.Empty;
        switch (errKind) {
            case ERROR_KIND.API:
                title = GetApiErrorTitle ();
                detail = GetApiErrorDetail ();
                break;
            default:
                detail = ExLocalization.Get ("Common_Error_Detail");
                break;
        }

        if (commonDialogUIManager == null) {
            commonDialogUIManager = CommonDialogUIManager.Instance;
            // NotifyObj is assigned only on the first fetch; later calls reuse whatever NotifyObj
            // already holds.
            commonDialogUIManager.NotifyObj = gameObject;
        }
        ErrorDialog err = commonDialogUIManager.ErrDialog;
        err.initWithOKBtn(0, 608, 320, title, detail, null);

        commonDialogUIManager.OnOpenDialog (CommonDialogUIManager.DIALOG_TYPE.ERROR, 2.0f, false);
        commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
	}

    /// <summary>
    /// Unlike OnError, this disables menu buttons, because closing a MAINTENANCE error leads
    /// OnClosedErrorDialog back to StartUp rather than back into the menu.
    /// </summary>
    public virtual void OnMaintenance() {
        if (MenuUIManager.Instance != null) MenuUIManager.Instance.IsMenuButtonTapEnabled = false;

        string title = ExLocalization.Get ("Common_Maintenance_Title");
        string detail = string.Empty;
        if (maintenancePacket != null) {
            detail = maintenancePacket.message;
        }

        if (commonDialogUIManager == null) {
            commonDialogUIManager = CommonDialogUIManager.Instance;
            commonDialogUIManager.NotifyObj = gameObject;
        }
        ErrorDialog err = commonDialogUIManager.ErrDialog;
        err.initWithOKBtn(0, 608, 600, title, detail, null);

        commonDialogUIManager.OnOpenDialog (CommonDialogUIManager.DIALOG_TYPE.ERROR, 2.0f, false);
        commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
    }

    /// <summary>
    /// Only starts the fade and raises isFadeOut; the StartUp load happens in Update once the fade
    /// has finished.
    /// </summary>
    public void OnGoStartUp() {
		CommonUIManager cui = CommonUIManager.Instance;
		cui.FadeUI.FadeOut (MenuConstants.SCENE_FADE_TIME);
		isFadeOut = true;
    }

	public virtual void OnOpenedNetworkDialog() {
	}

    /// <summary>
    /// Taps are turned off when a dialog-opening action starts and turned back on here once the
    /// dialog is up, so its buttons respond.
    /// </summary>
    public virtual void OnOpenedInformationDialog() {
        MenuUIInfo menuInfo = MenuUIInfo.getInstance();
        menuInfo.IsButtonTapEnabled = true;
    }
    
    public virtual void OnOpenedConfirmDialog() {
        MenuUIInfo menuInfo = MenuUIInfo.getInstance();
        menuInfo.IsButtonTapEnabled = true;
    }

	public void OnOpenedErrorDialog() {
		MenuUIInfo menuInfo = MenuUIInfo.getInstance();
		menuInfo.IsButtonTapEnabled = true;
	}

	/// <summary>
	/// When the back button has set isDialogCloseEventDisabled, this returns at once, so a dialog
	/// closed during scene exit does not start a second transition.
	/// </summary>
	public virtual void OnClosedErrorDialog() {
		if (isDialogCloseEventDisabled) {
			return;
		}

		switch (errKind) {
		case ERROR_KIND.API:
			SetUIManagerFsmEvent ("DO_NEXT");
			break;
		case ERROR_KIND.MAINTENANCE:
			OnGoStartUp();
			break;
		}
	}

	/// <summary>
	/// Taps were turned off by OnTapBanner before the web view opened; closing the web view turns
	/// them back on.
	/// </summary>
	public virtual void OnCloseWebView() {
		MenuUIInfo menuInfo = MenuUIInfo.getInstance();
		menuInfo.IsButtonTapEnabled = true;
	}

    /// <summary>
    /// isMovingScene is raised before DO_NEXT so that subclasses can see the screen is on its way
    /// out.
    /// </summary>
    public virtual void OnUpdateWhenMoveScene() {
        isMovingScene = true;
        SetMainRootFsmEvent("DO_NEXT");
    }

	/// <summary>
	/// Each answer sets the destination before the switch. FUSION and SALE also set
	/// MonsterBoxStatus, so the MonsterBox scene opens in that mode; any other answer leaves the
	/// player on the current screen.
	/// </summary>
	public virtual void OnClosedMonsterBoxOverflowDialog() {
		switch (monsterBoxOverflowDialog.dialogAnswer) {
		case MonsterBoxOverflowDialog.DIALOG_ANSWER.EXTENSION:
			SetMainRootFsmString ("NextSceneName", "ShopTop");
			SetMainRootFsmEvent ("DO_SCENE_SWITCH");
			break;
		case MonsterBoxOverflowDialog.DIALOG_ANSWER.FUSION:
			MonsterDataCache.getInstance ().MonsterBoxStatus = MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MAIN_MONSTER;
			SetMainRootFsmString ("NextSceneName", "MonsterBox");
			SetMainRootFsmEvent ("DO_SCENE_SWITCH");
			break;
		case MonsterBoxOverflowDialog.DIALOG_ANSWER.SALE:
			MonsterDataCache.getInstance ().MonsterBoxStatus = MenuConstants.MONSTER_BOX_STATUS.SALE;
			SetMainRootFsmString ("NextSceneName", "MonsterBox");
			SetMainRootFsmEvent ("DO_SCENE_SWITCH");
			break;
		}
	}

	/// <summary>
	/// Taps are ignored while the shared gate is closed. BackSceneBtn closes the gate first, so
	/// repeated taps or a held back key run the switch to Home only once. Any other button name
	/// does nothing in this base version.
	/// </summary>
	public virtual void OnTapProc(ButtonName btnName) {
		string buttonName = btnName.getButtonName();
		MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

		Debug.Log("Base.OnTapProc() : btnName [" + buttonName + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

		if (!menuUIInfo.IsButtonTapEnabled) {
			return;
		}

		switch (buttonName) {
		case "BackSceneBtn":
            menuUIInfo.IsButtonTapEnabled = false;
			isDialogCloseEventDisabled = true;
			SoundManager.Instance.PlaySe("se01", false, 1f);

            if (commonDialogUIManager.IsDialogOpen) {
				commonDialogUIManager.OnCloseDialog();
			}
			SetMainRootFsmString("NextSceneName", "Home");
			SetMainRootFsmEvent("DO_SCENE_SWITCH");
			break;
		}
	}

	/// <summary>
	/// Only OKBtn is handled here, by closing the common dialog; the gate check stops taps that
	/// arrive before a dialog-opened callback has re-enabled them.
	/// </summary>
	public virtual void OnTapDialogProc(ButtonName btnName) {
        string buttonName = btnName.getButtonName();
        MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

        Debug.Log("Base.OnTapDialogProc() : btnName [" + buttonName + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

        if (!menuUIInfo.IsButtonTapEnabled) {
            return;
        }

		switch (buttonName) {
        case "OKBtn":
			SoundManager.Instance.PlaySe("se00", false, 1f);
            commonDialogUIManager.OnCloseDialog();
            break;
        }
	}

	/// <summary>
	/// Does nothing without a current banner packet or while taps are disabled. WEB_VIEW opens an
	/// in-app window and WEB_SITE opens the external browser. Any other valid code resolves a scene
	/// through SetNextSceneNameByTransViewCode and switches to it, unless the monster-box overflow
	/// dialog opened instead.
	/// </summary>
	public virtual void OnTapBanner() {
        MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

        Debug.Log("Base.OnTapBanner() : menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

        if (!menuUIInfo.IsButtonTapEnabled) {
            return;
        }

        if (currentBannerItemPacket == null) {
            return;
        }

		TransViewCode currentTransViewCode = currentBannerItemPacket.transViewCode;
        if (currentTransViewCode == TransViewCode.WEB_VIEW) {

			menuUIInfo.IsButtonTapEnabled = false;
			SoundManager.Instance.PlaySe("se00", false, 1f);

			string reserveUrl = currentBannerItemPacket.transViewUrl;
			string reserveTitle = currentBannerItemPacket.transViewTitle;

			MenuUIManager menuUIManager = MenuUIManager.Instance;

			if (webViewUIManager == null) {
				webViewUIManager = WebViewUIManager.Instance;
			}
			webViewUIManager.NotifyObj = gameObject;
			webViewUIManager.UIRootPanel = menuUIManager.MenuUIRootPanel;
			// The web view is parented to the menu root panel and set to notify this object, so
			// its close comes back through OnCloseWebView.
			webViewUIManager.Initialize(reserveUrl, reserveTitle, null);
			webViewUIManager.Show(0, 0, 610, 800, WebViewUIManager.WEBVIEW_MODE.WINDOW);
        } else if (currentTransViewCode == TransViewCode.WEB_SITE) {
            string reserveUrl = currentBannerItemPacket.transViewUrl;
            Application.OpenURL(reserveUrl);
            //アウトサイド表示後お知らせ画面に戻るので、ボタンの有効無効切り替えは行わない
        } else if (currentTransViewCode != TransViewCode.INVALID) {

			// The gate is closed before the scene lookup, so a second tap during the transition is
			// ignored.
			menuUIInfo.IsButtonTapEnabled = false;
			SoundManager.Instance.PlaySe("se00", false, 1f);
			SetNextSceneNameByTransViewCode(banner: currentBannerItemPacket);
			// The overflow dialog is now open and its close callback decides where to go, so no
			// scene switch is sent here.
			if (isOverMonsterBox) {
				return;
			}
            SetMainRootFsmString("NextSceneName", nextSceneName.getNextSceneName());
            SetMainRootFsmEvent("DO_SCENE_SWITCH");
        }
	}

	public virtual void OnConnected() {
	}

	public virtual void OnUserEntry(int entryUserId, List<PlayerInfoPacket> userInfos) {
	}

	public virtual void OnUserLeave(int leaveUserId) {
	}

	public virtual void OnRaceEntryFix(List<int> orderUserIds) {
	}

	public virtual void OnRaceGetReady() {
	}

	public virtual void OnUpdateEntryPlayerInfo(int count) {
	}

	public virtual void OnTimeOutDisconnect() {
	}

	/// <summary>
	/// Closes whatever dialog is showing and checks once per end of frame until the manager reports
	/// it closed. Only then does it reuse the same manager for the disconnect info dialog, which is
	/// opened without a delay.
	/// </summary>
	public virtual IEnumerator OnOpenDisconnectDialog() {
		commonDialogUIManager.OnCloseDialog();
		while (!commonDialogUIManager.IsDialogClose) {
			yield return new WaitForEndOfFrame();
		}

		string title = ExLocalization.Get ("Race_Multi_Disconnect_Title");
		string detail = ExLocalization.Get ("Race_Multi_Disconnect_Detail");

		commonDialogUIManager.InfoDialog.initWithOKBtn(0, 600, 400, title, detail, ExLocalization.Get("Common_OK"));
		commonDialogUIManager.NotifyObj = gameObject;
		commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 0.0f, true);
	}

    /// <summary>
    /// Stays silent on the first page presentation, because isShowInformationPanel is only raised
    /// by OnEndPage.
    /// </summary>
    public virtual void OnBeginPage() {
		if (isShowInformationPanel) {
			SoundManager.Instance.PlaySe("se02", false, 1f);
        }
	}

    public virtual void OnEndPage() {
		isShowInformationPanel = true;
	}

	//**********************************/
	//*************onTapホーム***********/
	//**********************************/

	public void OnTapBackSceneBtn() {
		Debug.Log("OnTapBackSceneBtn()");
		// Wraps the back button as a ButtonName so it goes through OnTapProc and its tap gate,
		// like any other tap.
		ButtonName btnName = new ButtonName();
		btnName.button = ButtonNameDefine.BUTTON.BACK_SCENE;
		OnTapProc(btnName);
	}

	/// <summary>
	/// Turns the shared switch button into a scene-specific button. Scenes that are not listed
	/// leave the button at its default, and the base OnTapProc ignores every name except
	/// BackSceneBtn, so subclasses must handle the specific names.
	/// </summary>
	public void OnTapSwitchBtn() {
		Debug.Log("OnTapSwitchBtn()");
		ButtonName btnName = new ButtonName();
		MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
		switch(menuUIInfo.NowScene) {
		case SceneNameDefine.SCENE.MAIN_HOME_MISSION_TOP:
			btnName.button = ButtonNameDefine.BUTTON.HOME_MISSION_SWITCH_RECEIVE_KIND;
			break;
		case SceneNameDefine.SCENE.MAIN_RACE_STAGE_SELECT:
			btnName.button = ButtonNameDefine.BUTTON.RACE_SWITCH_QUEST_KIND;
			break;
		case SceneNameDefine.SCENE.MAIN_RACE_HELPER_SELECT:
		case SceneNameDefine.SCENE.MAIN_FRIEND_LIST:
		case SceneNameDefine.SCENE.MAIN_MONSTER_BOX:
			btnName.button = ButtonNameDefine.BUTTON.SORT;
			break;
		case SceneNameDefine.SCENE.MAIN_FRIEND_REQUEST_LIST:
			btnName.button = ButtonNameDefine.BUTTON.FRIEND_REQUEST_LIST_APPROVE_DENY_ALL;
			break;
		case SceneNameDefine.SCENE.MAIN_HOME_TIME_ATTACK_TOP:
			btnName.button = ButtonNameDefine.BUTTON.HOME_TIME_ATTACK_TOP_SWITCH_BTN;
			break;
		case SceneNameDefine.SCENE.MAIN_HOME_TIME_ATTACK_RANKING:
			btnName.button = ButtonNameDefine.BUTTON.HOME_TIME_ATTACK_RANKING_JUMP_BTN;
			break;
		}

		OnTapProc(btnName);
	}

	/// <summary>
	/// 引数のPlayerインスタンスにAttributeTypeCodeをセットするメソッド
	/// </summary>
	protected void SetPlayerExtraMemberAttribute(List<PlayerExtraMemberPacket> extraMemberPlayerSnapshotPacketList) {
		// Fills attributeTypeCode on each extra-member snapshot from master data. Entries with no
		// snapshot or no monster snapshot are skipped and left as they are, monsterId -1 gives
		// INVALID, and an id missing from master data is logged and also gives INVALID.
		Dictionary<int, MonsterMasterPacket> monsterMasterDictionary = MasterDataContainer.GetInstance().MonsterMasterDictionary;
		// Playerインスタンス内にあるPlayerMonsterリストをループ
		foreach(PlayerExtraMemberPacket extraMemberPacket in extraMemberPlayerSnapshotPacketList) {
			PlayerSnapshotPacket playerSnapshotPacket = extraMemberPacket.playerSnapshotPacket;
            if (playerSnapshotPacket == null || playerSnapshotPacket.playerMonsterSnapshot == null)
            {
                // とりあえずエラー対処
                continue;
            }

			// ★ケア:モンスター無し
			if(playerSnapshotPacket.playerMonsterSnapshot.monsterId == -1) {
				playerSnapshotPacket.attributeTypeCode = AttributeTypeCode.INVALID;
				continue;
			}

			// 念のためのエラーキャッチ（解体された場合か、不正なmonsterIdが送られるとこの中に落ちる・・・）
			if(!monsterMasterDictionary.ContainsKey(playerSnapshotPacket.playerMonsterSnapshot.monsterId)) {
				Debug.Log("invalid monsterId [" + playerSnapshotPacket.playerMonsterSnapshot.monsterId + "]");
				playerSnapshotPacket.attributeTypeCode = AttributeTypeCode.INVALID;
				continue;
			}

			MonsterMasterPacket monsterMasterPacket = monsterMasterDictionary[playerSnapshotPacket.playerMonsterSnapshot.monsterId];
			playerSnapshotPacket.attributeTypeCode = monsterMasterPacket.attributeTypeCode;
		}
	}

	/// <summary>
	/// 引数のPlayerインスタンスにAttributeTypeCodeをセットするメソッド
	/// </summary>
	protected void SetPlayerSnapshotAttribute(List<PlayerSnapshotPacket> snapshotPacketList) {
		// Same rules as the extra-member version, applied to a plain snapshot list: null entries
		// are skipped, -1 and unknown ids give INVALID, and every other entry gets its attribute
		// from master data.
		Dictionary<int, MonsterMasterPacket> monsterMasterDictionary = MasterDataContainer.GetInstance().MonsterMasterDictionary;
		// Playerインスタンス内にあるPlayerMonsterリストをループ
		foreach(PlayerSnapshotPacket snapshotPacket in snapshotPacketList) {
            if (snapshotPacket == null || snapshotPacket.playerMonsterSnapshot == null)
            {
                // とりあえずエラー対処
                continue;
            }

            // ★ケア:モンスター無し
            if (snapshotPacket.playerMonsterSnapshot.monsterId == -1) {
				snapshotPacket.attributeTypeCode = AttributeTypeCode.INVALID;
				continue;
			}

			// 念のためのエラーキャッチ（解体された場合か、不正なmonsterIdが送られるとこの中に落ちる・・・）
			if(!monsterMasterDictionary.ContainsKey(snapshotPacket.playerMonsterSnapshot.monsterId)) {
				Debug.Log("invalid monsterId [" + snapshotPacket.playerMonsterSnapshot.monsterId + "]");
				snapshotPacket.attributeTypeCode = AttributeTypeCode.INVALID;
				continue;
			}

			MonsterMasterPacket monsterMasterPacket = monsterMasterDictionary[snapshotPacket.playerMonsterSnapshot.monsterId];
			snapshotPacket.attributeTypeCode = monsterMasterPacket.attributeTypeCode;
		}
	}

	/// <summary>
	/// LoginPacketからPlayerObject・MenuUIInfoにセット(StartUpとLoadingのログイン)
	/// </summary>
	protected PlayerObject SetDataFromLoginPacket(LoginPacket login) {
		// Builds the PlayerObject from the login packet, sets up the payment and logging libraries
		// with the player id, reconciles the stored lock, new and detail-shown monster lists, and
		// fills MenuUIInfo. The finished PlayerObject is returned to the caller.
		PlayerProfilePacket playerProfile = login.playerProfilePacket;
		// Pads the id to nine digits, so playerId 1234 becomes "000001234"; this padded form is
		// the user id passed to Settings.Initialize.
		String playerIdStr = String.Format ("{0:D9}", playerProfile.playerId);
		PlayerPrefsUtil playerPrefsUtil = new PlayerPrefsUtil ();
		GpgsManager gpgsManager = Singleton<GpgsManager>.Instance;
		CommonUIManager commonUIManager = Singleton<CommonUIManager>.Instance;

		PlayerPacket player = login.playerPacket;
		
		PlayerObject playerObject = PlayerObject.initialize (playerProfile, player);

		Debug.Log 
		(
			"playerId [" + playerObject.PlayerId +
			"], playerName [" + playerObject.PlayerName +
			"], entryDate [" + playerObject.EntryDate + "]"
		);
				
		// SmartBeat設定
		SmartBeat.SmartBeat.setUserId(playerObject.PlayerId.ToString());

		// MNTG設定
		Gallerex.GALLANO.Settings.DebugLogColor = "yellow";
		Gallerex.GALLANO.Settings.ShowDebugLog = true;

		// Debug purchases are on only when running in the editor.
		if (Application.isEditor) {
			Gallerex.GALLANO.Settings.DebugPurchase = true;
		}
		else {
			Gallerex.GALLANO.Settings.DebugPurchase = false;
		}

		Gallerex.GALLANO.Settings.Initialize (
			ApiClientConfig.appId,
			/*	userID */							playerIdStr,
			RuntimePlatform.Android,
			ENV_TYPE.PRODUCTION);

		// Bank設定
		GallerexBridge mb = GallerexBridge.Instance;
		// Both callbacks only log the result, so login continues without waiting for bank
		// initialization.
		mb.BankInit("YOUR_BANK_PUBLIC_KEY",
			() => /*回答時処理*/
		{
			Debug.Log("[zero]*** Gallerex.Bank initialization successed ***");
		},
			(long error) => /*エラー時処理*/
		{
			Debug.Log("[zero]*** BankInit initialization failed(errorCode=" + error + ") ***");
		});

		// マスターデータ取得
		Dictionary<int, MonsterMasterPacket> monsterMasterDictionary =
			MasterDataContainer.GetInstance ().MonsterMasterDictionary;

		// プレイヤー卵リスト
		List<PlayerMonsterPacket> playerMonsterList = playerObject.PlayerMonsterList;
		Dictionary<long, PlayerMonsterPacket> playerMonsterDic = playerObject.PlayerMonsterDictionary;

		// PlayerPrefsから保存情報を取得
		List<long> lockMonsterMuIdList = playerPrefsUtil.LockMonsterMuIdList;
		List<long> newMonsterMuIdList = playerPrefsUtil.NewMonsterMuIdList;
		List<long> showDetailMonsterMuIdList = playerPrefsUtil.ShowDetailMonsterMuIdList;

		// Stored muids whose monsters are no longer in the player's dictionary are dropped, so the
		// three lists only name monsters the player owns.
		lockMonsterMuIdList.RemoveAll (muid => !playerMonsterDic.ContainsKey (muid));
		newMonsterMuIdList.RemoveAll (muid => !playerMonsterDic.ContainsKey (muid));
		showDetailMonsterMuIdList.RemoveAll (muid => !playerMonsterDic.ContainsKey (muid));

		//それぞれモンスターの情報を当てはめておく
		foreach (PlayerMonsterPacket playerMonster in playerMonsterList) {
			// A monsterId of -1 marks an empty slot, which gets the INVALID attribute and is kept
			// out of every list.
			if (playerMonster.monsterId == -1) {
				playerMonster.attributeTypeCode = AttributeTypeCode.INVALID;
			} else {
				//ロック情報が最新になるように更新
				if (playerMonster.block && !lockMonsterMuIdList.Contains (playerMonster.muid)) {
					lockMonsterMuIdList.Add (playerMonster.muid);
				}

				// Assumes each owned monsterId exists in master data; the dictionary indexer
				// throws for an id that is missing.
				MonsterMasterPacket monsterMaster = monsterMasterDictionary [playerMonster.monsterId];
				playerMonster.attributeTypeCode = monsterMaster.attributeTypeCode;

				// A monster counts as new unless it is already marked new or has had its detail
				// shown. Example: muid 50 in neither list is added, while muid 51 in the
				// detail-shown list is not.
				if (!(showDetailMonsterMuIdList.Contains (playerMonster.muid) || newMonsterMuIdList.Contains (playerMonster.muid))) {
					newMonsterMuIdList.Add (playerMonster.muid);
				}
			}
		}

		// The pruned and extended lists are written back so the next launch starts from them.
		playerPrefsUtil.LockMonsterMuIdList = lockMonsterMuIdList;
		playerPrefsUtil.NewMonsterMuIdList = newMonsterMuIdList;
		playerPrefsUtil.ShowDetailMonsterMuIdList = showDetailMonsterMuIdList;

		MenuUIInfo menu = MenuUIInfo.getInstance ();

		menu.CrystalEntity = login.crystalEntity;

		PlayerExtraMemberResultPacket playerExtraMemberResult = login.playerExtraMemberResultPacket;
		List<PlayerExtraMemberPacket> extraMemberPlayerSnapshotList = playerExtraMemberResult.playerExtraMemberPacketList;
		// Attributes are filled in before the list is stored, so MenuUIInfo always receives
		// snapshots with attributes set.
		SetPlayerExtraMemberAttribute (extraMemberPlayerSnapshotList);
		menu.ExtraMemberPlayerSnapshotList = extraMemberPlayerSnapshotList;
		menu.ExtraMemberGetDateTime = DateTimeUtil.Instance.NowDateTime;

		PlayerFriendPacket playerFriend = login.playerFriendPacket;
		List<PlayerSnapshotPacket> friendList = playerFriend.friendList;
		SetPlayerSnapshotAttribute (friendList);
		menu.PlayerFriend = playerFriend;

		menu.PlayerStageRecordList = login.playerStageRecordPacketList;

		menu.MailList = login.mailPacketList;

		// シーズン結果
		if (login.seasonResultPacket != null) {
			menu.SeasonResult = login.seasonResultPacket;
		}

		menu.PlayerLoginBonus = login.playerLoginBonusPacket;

		menu.PlayerMedalExtension = login.playerMedalExtensionPacket;

		//通常(誰でも)ミッションデータをセット
		menu.PlayerMissionList = login.playerPacket.playerMissionPacketList;

		//デイリーミッションをセット
		player.dailyPlayerTermMissionPacketList.ForEach(a => menu.PlayerMissionList.Add((PlayerMissionPacket)a));
		//ウィークリーミッションをセット
		player.weeklyPlayerTermMissionPacketList.ForEach(a => menu.PlayerMissionList.Add((PlayerMissionPacket)a));
		//シーズンミッションをセット
		player.seasonPlayerTermMissionPacketList.ForEach(a => menu.PlayerMissionList.Add((PlayerMissionPacket)a));


		// Posted only after the daily, weekly and season missions have been appended, so
		// achievements see the full mission list.
		if (gpgsManager.IsAuthenticate()) {
			gpgsManager.PostAchievement(menu.PlayerMissionList, menu.MissionScheduleList);
		}

		menu.AllPlayerBeastiary = login.allPlayerBeastiaryPacket;

		menu.ParentPlayerId = login.parentPlayerId;

		menu.InviteNum = login.inviteNum; 
				
		Debug.Log 
		(
			"playerId [" + playerObject.PlayerId +
			"], playerObject.IsTutorialComplete [" + playerObject.IsTutorialComplete + "]"
		);

		// The icon cache loads last, after the player's monsters and master attributes are in
		// place.
		commonUIManager.MonsterIconCache.Load ();
		return playerObject;
	}

	/// <summary>
	/// PlayerInfoResultPacketからPlayerセット
	/// </summary>
	protected void SetDataFromPlayerInfoResultPacket(PlayerInfoResultPacket playerInfoResultPacket, PLAYER_MONSTER_UPDATE_MODE playerMonsterUpdateMode = PLAYER_MONSTER_UPDATE_MODE.NORMAL) {		
        // Player and monster data is refreshed first, then stage records, crystals, beastiary,
        // friends and mail are replaced from the same response.
        SetDataFromPlayerPacket(playerInfoResultPacket.playerPacket, playerMonsterUpdateMode);

		MenuUIInfo menuInfo = MenuUIInfo.getInstance();
		menuInfo.PlayerStageRecordList = playerInfoResultPacket.playerStageRecordPacketList;
		CrystalEntity crystalEntity = playerInfoResultPacket.crystalEntity;
		menuInfo.CrystalEntity = crystalEntity;
		AllPlayerBeastiaryPacket allPlayerBeastiaryPacket = playerInfoResultPacket.allPlayerBeastiaryPacket;
		menuInfo.AllPlayerBeastiary = allPlayerBeastiaryPacket;
		PlayerFriendPacket playerFriendPacket = playerInfoResultPacket.playerFriendPacket;
		List<PlayerSnapshotPacket> friendPacketList = playerFriendPacket.friendList;
		SetPlayerSnapshotAttribute(friendPacketList);
		menuInfo.PlayerFriend = playerFriendPacket;
		List<MailPacket> mailPacketList = playerInfoResultPacket.mailPacketList;
		menuInfo.MailList = mailPacketList;

        DateTime responseDate = playerInfoResultPacket.responseDate;
        // The date utility is re-based on the server's response time. The log shows how far that
        // time is from the device clock; for example, a server 10 seconds ahead gives
        // tsNow.TotalSeconds of about 10.
        DateTimeUtil dtu = DateTimeUtil.InitializeForResume(responseDate);
        DateTime nowDateTime = dtu.NowDateTime;
        DateTime now = DateTime.Now;
        TimeSpan tsNow = nowDateTime - now;
        Debug.Log("NowDateTime : DateTimeUtil [" + nowDateTime + "], System [" + now + "], tsNow.TotalSeconds [" + tsNow.TotalSeconds + "]");
	}

	/// <summary>
	/// PlayerObject内のPlayerに最新情報をセット
	/// </summary>
	protected void SetDataFromPlayerPacket(PlayerPacket playerPacket, PLAYER_MONSTER_UPDATE_MODE playerMonsterUpdateMode = PLAYER_MONSTER_UPDATE_MODE.NORMAL, long evolutionMainMuId = -1L) {
		// Replaces the player packet, prunes the stored lock, new and detail-shown lists to
		// monsters the player owns, marks unseen monsters as new, fills attributes from master
		// data, and rebuilds the mission list and the stored team id.
		PlayerObject playerObject = PlayerObject.getInstance();
		playerObject.Player = playerPacket;
		Dictionary<int, MonsterMasterPacket> monsterMasterDictionary = MasterDataContainer.GetInstance().MonsterMasterDictionary;
		List<PlayerMonsterPacket> playerMonsterList = playerObject.PlayerMonsterList;
		Dictionary<long, PlayerMonsterPacket> playerMonsterDic = playerObject.PlayerMonsterDictionary;

		PlayerPrefsUtil playerPrefsUtil = new PlayerPrefsUtil();
		List<long> lockList = playerPrefsUtil.LockMonsterMuIdList;
		List<long> newList = null;
		// Before the menu starts, the stored new flags are updated through
		// UpdateNewMonsterByMuIdList, and the new list then starts empty. The loop below therefore
		// refills it with every owned monster not yet shown in detail.
		if (playerMonsterUpdateMode == PLAYER_MONSTER_UPDATE_MODE.FROM_LOADING) {
			// 起動時だけはNEWを見たいので、すべてのpreferenceのNewをfalseにしてからメニューを始める。（Newリストそのものは維持する。）
			playerPrefsUtil.UpdateNewMonsterByMuIdList(playerPrefsUtil.NewMonsterMuIdList);
			newList = new List<long>();
		} else {
			newList = playerPrefsUtil.NewMonsterMuIdList;
		}
		List<long> detailShowList = playerPrefsUtil.ShowDetailMonsterMuIdList;
		// ★ケア「そもそも存在しないモンスターの情報はリストから削除」
		lockList.RemoveAll(muid => {
			return !playerMonsterDic.ContainsKey(muid);
		});
		// ★ケア「そもそも存在しないモンスターの情報はリストから削除」
		newList.RemoveAll(muid => {
			return !playerMonsterDic.ContainsKey(muid);
		});
		// ★ケア「そもそも存在しないモンスターの情報はリストから削除」
		detailShowList.RemoveAll(muid => {
			return !playerMonsterDic.ContainsKey(muid);
		});

		MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
		// 最大muIdを狙う
		long playerMonsterMaxMuid = menuUIInfo.MaxPlayerMonsterMuId;
		// Playerインスタンス内にあるPlayerMonsterリストをループ
		foreach(PlayerMonsterPacket playerMonsterPacket in playerMonsterList) {
			// ★ケア:モンスター無し
			if(playerMonsterPacket.monsterId == -1) {
				playerMonsterPacket.attributeTypeCode = AttributeTypeCode.INVALID;
				continue;
			}

			// 新しいmuidが見つかったら、Newフラグ（localStorage）をONにする。
			if (!detailShowList.Contains(playerMonsterPacket.muid) && !newList.Contains(playerMonsterPacket.muid)) {
                // Example: with muid 7 absent from both lists, 7 is added and the monster is shown
                // as new until its detail is viewed.
                newList.Add (playerMonsterPacket.muid);
            }

			// Like the login path, this assumes master data holds every owned monsterId; the
			// indexer throws otherwise.
			MonsterMasterPacket monsterMasterPacket = monsterMasterDictionary[playerMonsterPacket.monsterId];
			playerMonsterPacket.attributeTypeCode = monsterMasterPacket.attributeTypeCode;
		}

		playerPrefsUtil.LockMonsterMuIdList = lockList;
		playerPrefsUtil.NewMonsterMuIdList = newList;
		playerPrefsUtil.ShowDetailMonsterMuIdList = detailShowList;

        // ミッション
        List<PlayerMissionPacket> playerMissionPacketList = playerPacket.playerMissionPacketList;
		// The normal missions come first, followed by the daily, weekly and season term missions,
		// in that order.
		menuUIInfo.PlayerMissionList = playerMissionPacketList;
        playerPacket.dailyPlayerTermMissionPacketList.ForEach(a => menuUIInfo.PlayerMissionList.Add(a));
        playerPacket.weeklyPlayerTermMissionPacketList.ForEach(a => menuUIInfo.PlayerMissionList.Add(a));
        playerPacket.seasonPlayerTermMissionPacketList.ForEach(a => menuUIInfo.PlayerMissionList.Add(a));

		playerPrefsUtil.NowTeamId = playerPacket.playerStatusPacket.monsterTeamId;
	}

    /// <summary>
    /// The back key closes an open web view first. With no dialog open it acts as the back button,
    /// and otherwise it is passed to the open dialog as BACK_KEY.
    /// </summary>
    protected void CheckAndroidKeyTap() {
        if (IsTapAndroidEscape ()) {
            ButtonName btnName = new ButtonName();
            if (uiManagerFsm != null && uiManagerFsm.Fsm.ActiveStateName.Equals("ShowWebView") && webViewUIManager.IsShowingWebView) {
                btnName.button = ButtonNameDefine.BUTTON.CLOSE;
                webViewUIManager.OnTapProc (btnName);
            } else if (!CommonDialogUIManager.Instance.IsDialogOpen) {
                btnName.button = ButtonNameDefine.BUTTON.BACK_SCENE;
                OnTapProc (btnName);
            } else {
                btnName.button = ButtonNameDefine.BUTTON.BACK_KEY;
                CommonDialogUIManager.Instance.OnTapDialogProc (btnName);
            }
        }
    }

    /// <summary>
    /// Returns true only on an Android device, and on every frame the Escape key is held, because
    /// GetKey is used rather than GetKeyDown.
    /// </summary>
    protected bool IsTapAndroidEscape() {
		bool backFlag = false;
		bool isAndroid = false;
		if (Application.platform == RuntimePlatform.Android) {
			isAndroid = true;
		}

		if (isAndroid && Input.GetKey (KeyCode.Escape)) {
			backFlag = true;
		}

		return backFlag;
	}

	protected SceneName GetSceneName() {
		return mainRoot.GetComponent<SceneName>();
	}

	/// <summary>
	/// Does nothing when mainRoot has no SceneName component.
	/// </summary>
	protected void SetSceneName(SceneNameDefine.SCENE scene) {
		SceneName sn = GetSceneName();
		if (sn != null) {
			sn.Scene = scene;
		}
	}

    /// <summary>
    /// 引数の時刻以降に実行する処理
    /// </summary>
    public void SetReservedAction(DateTime checkDate, Action action) {
        // 本処理実行時刻を過ぎていたら何もしない。
        DateTime now = DateTimeUtil.Instance.NowDateTime;
        // DateTime.CompareTo returns 1 only when checkDate is later than now, so an equal or past
        // time skips the action.
        int comp = checkDate.CompareTo(now);
        if (comp != 1) {
            return;
        }

        // Example: a checkDate 90 seconds ahead waits 90 seconds, while one 25 hours ahead gives
        // 90000 seconds, which is at least 86400, so it is dropped.
        TimeSpan ts = checkDate.Subtract(now);
        float waitSeconds = (float)ts.TotalSeconds;
        // 最大待てる時間を超えていたら何もしない。
        if (waitSeconds >= MAX_WAIT_SECONDS) {
            return;
        }

        // The handle is kept so that OnDestroy can stop the wait if the screen goes away first.
        reservedCoroutines.Add(StartCoroutine(ReservedAction(waitSeconds, action)));
    }

    /// <summary>
    /// 引数の秒数秒後に引数の処理 :: ここが CoRoutine
    /// </summary>
    private IEnumerator ReservedAction(float waitSeconds, Action action) {
        // The log shows the action's method name; WaitForSeconds counts scaled time, so a
        // timeScale below 1 delays the action.
        Debug.Log("ReservedAction : wait in " + waitSeconds + " seconds for [" + action.Method.Name + "]");
        // 指定の秒数だけ待機
        yield return new WaitForSeconds(waitSeconds);

        Debug.Log("ReservedAction : Do action [" + action.Method.Name + "]");
        action();
    }


    /// <summary>
    /// A mission takes precedence over a banner, so exactly one of them is expected to be non-null.
    /// The base scene comes from TransViewDictionary, and race-stage codes are refined further by
    /// SetNextSceneForRaceStage.
    /// </summary>
    public void SetNextSceneNameByTransViewCode(MissionMasterPacket mission=null, BannerItemPacket banner=null) {
        nextSceneName = new NextSceneName();
        isOverMonsterBox = false;

        TransViewCode transViewCode = TransViewCode.INVALID;
        int transViewStageId = -1;
        if (mission != null) {
            transViewCode = mission.transViewCode;
            transViewStageId = mission.transViewStageId;
        } else {
            transViewCode = banner.transViewCode;
            transViewStageId = banner.transViewStageId;
        }

        Debug.Log("<color=yellow>GetNextSceneNameByTransViewCode: transViewCode = " + transViewCode + ", "
                  + "transViewStageId = " + transViewStageId + "</color>");

        MenuUIInfo menuInfo = MenuUIInfo.getInstance();

        if (TransViewDefine.TransViewDictionary.ContainsKey(transViewCode)) {
            nextSceneName.nextScene = TransViewDefine.TransViewDictionary[transViewCode];
        } else {
            // An unmapped code leaves the next scene INVALID and logs a warning rather than
            // throwing.
            nextSceneName.nextScene = SceneNameDefine.SCENE.INVALID;  
            Debug.LogWarning("SceneName is Undefined!!");
        }
           
        switch (transViewCode) {
            case TransViewCode.RACE_PARTY_MATCH_TOP:
                menuInfo.RaceMode = MenuUIInfo.RACE_MODE.PARTY_PLAY;
                menuInfo.RaceKind = MenuUIInfo.RACE_KIND.EVENT_RACE;
                break;
            case TransViewCode.RACE_FRIEND_MATCH_TOP:
                menuInfo.RaceMode = MenuUIInfo.RACE_MODE.FRIEND_MULTI_PLAY;
                menuInfo.RaceKind = MenuUIInfo.RACE_KIND.EVENT_RACE;
                break;
            case TransViewCode.GACHA:
                // The source is recorded so the target scene can tell whether it was reached from
                // a mission or a banner.
                if (mission != null) {
                    menuInfo.ChallengeMission = mission;
                } else {
                    menuInfo.SelectedBannerItem = banner;
                }
                break;
            case TransViewCode.RACE_STAGE:
                // This can open the overflow dialog and set isOverMonsterBox, or change the next
                // scene to the race top when the player's level is too low.
                SetNextSceneForRaceStage(transViewStageId);
                if (mission != null) {
                    menuInfo.ChallengeMission = mission;
                } else {
                    menuInfo.SelectedBannerItem = banner;
                }
                break;
        }
    }

	/// <summary>
	/// Relies on nextSceneName already having been created by SetNextSceneNameByTransViewCode,
	/// because the level gates overwrite its nextScene.
	/// </summary>
	public void SetNextSceneForRaceStage(int stageId) {
		PlayerObject po = PlayerObject.getInstance();
		List<PlayerMonsterPacket> playerMonsterPacketList = po.PlayerMonsterList;
		int monsterCount = 0;
		foreach (PlayerMonsterPacket playerMonsterPacket in playerMonsterPacketList) {
			if (playerMonsterPacket.monsterStatusCode == MonsterStatusCode.SET) {
				monsterCount += 1;
			}
		}
		
		int monsterBoxSize = po.PlayerStatus.monsterBoxSize;
		
		// Example: 101 monsters in SET state with a box size of 100 opens the dialog; exactly 100
		// is still allowed. On this path RaceMode and RaceKind are left untouched.
		if (monsterCount > monsterBoxSize) {
			// The dialog is fetched and parented to this object only once; later overflows just
			// re-initialize and reopen it.
			if (monsterBoxOverflowDialog == null) {
				monsterBoxOverflowDialog = MenuUIManager.Instance.MonsterBoxOverflowDialog;
				monsterBoxOverflowDialog.DialogParentObj = gameObject;
				monsterBoxOverflowDialog.isDialogOpen = false;
			}
			monsterBoxOverflowDialog.Initialize();
			monsterBoxOverflowDialog.gameObject.SetActive(true);
			monsterBoxOverflowDialog.OnOpenDialog ();
			isOverMonsterBox = true;
			return;
		}

		StageDataContainer stageDataContainer = StageDataContainer.GetInstance();
		
		// ここではPlayTypeCodeをもとにRaceModeを定義します。
		MenuUIInfo.RACE_MODE raceMode = MenuUIInfo.RACE_MODE.INVALID;
		MenuUIInfo.RACE_KIND raceKind = MenuUIInfo.RACE_KIND.INVALID;
		// An unknown stageId leaves both the mode and the kind INVALID, so the level check below
		// logs an error and the next scene is kept.
		if (stageDataContainer.StagePacketDictionary.ContainsKey(stageId)) {
			StagePacket sp = stageDataContainer.StagePacketDictionary[stageId];
			switch (sp.playTypeCode) {
			case PlayTypeCode.SINGLE:
				raceMode = MenuUIInfo.RACE_MODE.SOLO_PLAY;
				break;
			case PlayTypeCode.MULTI:
				if (sp.isFriend) {
					raceMode = MenuUIInfo.RACE_MODE.FRIEND_MULTI_PLAY;
				} else {
					raceMode = MenuUIInfo.RACE_MODE.GLOBAL_MULTI_PLAY;
				}
				break;
			case PlayTypeCode.PARTY:
				raceMode = MenuUIInfo.RACE_MODE.PARTY_PLAY;
				break;
			default:
				Debug.LogError("illegal PlayTypeCode:" + sp.playTypeCode + " stageId: " + stageId);
				break;
			}
			Debug.Log(sp.playTypeCode);
			switch (sp.stageTypeCode) {
			case StageTypeCode.NORMAL:
				raceKind = MenuUIInfo.RACE_KIND.NORMAL_RACE;
				break;
			case StageTypeCode.EVENT:
				raceKind = MenuUIInfo.RACE_KIND.EVENT_RACE;
				break;
			default:
				Debug.LogError("illegal StageTypeCode:" + sp.stageTypeCode + " stageId: " + stageId);
				break;
			}
		}
		

		// レベルチェック
		MasterDataContainer mdc = MasterDataContainer.GetInstance();
		PlayerStatusPacket playerStatusPacket = po.PlayerStatus;
		int playerLevel = playerStatusPacket.level;
		// A locked mode redirects to the race top screen. Example: multiUnlockLevel 10 and player
		// level 7 on a non-friend MULTI stage gives MAIN_RACE_TOP, while solo stages are never
		// locked.
		switch (raceMode) {
		case MenuUIInfo.RACE_MODE.SOLO_PLAY:
			// レベルロックなし
			break;
		case MenuUIInfo.RACE_MODE.GLOBAL_MULTI_PLAY:
			int multiUnlockLevel = mdc.GameDesign.multiUnlockLevel;
			if (playerLevel < multiUnlockLevel) {
				nextSceneName.nextScene = SceneNameDefine.SCENE.MAIN_RACE_TOP;
			}
			break;
		case MenuUIInfo.RACE_MODE.FRIEND_MULTI_PLAY:
			int friendUnlockLevel = mdc.GameDesign.friendUnlockLevel;
			if (playerLevel < friendUnlockLevel) {
				nextSceneName.nextScene = SceneNameDefine.SCENE.MAIN_RACE_TOP;
			}
			break;
		case MenuUIInfo.RACE_MODE.PARTY_PLAY:
			int partyUnlockLevel = mdc.GameDesign.partyUnlockLevel;
			if (playerLevel < partyUnlockLevel) {
				nextSceneName.nextScene = SceneNameDefine.SCENE.MAIN_RACE_TOP;
			}
			break;
		default:
			Debug.LogError("illegal RaceMode:" + raceMode + " stageId:" + stageId);
			break;
		}

		// The mode and kind are stored even when the level gate redirected to the race top.
		MenuUIInfo mi = MenuUIInfo.getInstance();
		mi.RaceMode = raceMode;
		mi.RaceKind = raceKind;			
	}

	/// <summary>
	/// Stops every wait started by SetReservedAction, so no reserved action runs after this screen
	/// is destroyed.
	/// </summary>
	private void OnDestroy() {
		// 待機状態の Coroutine を全て停止する.
		foreach (Coroutine rCoroutine in reservedCoroutines) {
			StopCoroutine(rCoroutine);
		}
	}
  }
}
