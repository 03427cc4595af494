/*
 * Drives the mailbox list screen. On Awake it builds one row per read or unread mail from the
 * shared MenuUIInfo mail list and sets the two bulk buttons' states. An FSM, driven through
 * SetUIManagerFsmEvent and the On* state handlers, then moves between showing the list, showing a
 * dialog, and running delete or open requests. Taps arrive through OnTapProc and OnTapDialogProc,
 * which record the choice in dialogKind or yesOrNo and raise events; the dialog-closed callbacks
 * turn those choices into further events. Each request runs as Init, Wait and Result: Init opens
 * the network dialog and sends, Wait sets a flag that Update polls until the client completes, and
 * Result checks errors and maintenance before storing the server's data. Within this class
 * MenuUIInfo.IsButtonTapEnabled is cleared on each accepted tap and set again only in OnShowList,
 * so taps are dropped while a dialog or request is in flight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Manager;
using Gallerex.Coffee.Global;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Menu.Common;
using Assets.Script.ApiClient;

namespace Gallerex.MonsterDash.Menu.Home.MailBox
{
    /// <summary>
    /// errPacket, errKind, maintenancePacket, yesOrNo, isShowInformationPanel,
    /// isDialogCloseEventDisabled and the FSM helpers used below are not declared here and come
    /// from BaseUIManager.
    /// </summary>
    public class MailBoxTopUIManager : BaseUIManager
    {
        #region 変数
        [SerializeField]
        private GameObject shadowPanel;
        [SerializeField]
        private UIScrollBar uiScrollBar;
        [SerializeField]
        private UIScrollView uiScrollView;
        [SerializeField]
        private UnityEngine.Object mailBtnPref;
        [SerializeField]
        private GameObject mailBtnParent;
        [SerializeField]
        private UISprite upSprite;
        [SerializeField]
        private UISprite downSprite;
        [SerializeField]
        private GameObject listInformationPanelObj;
        [SerializeField]
        private UILabel mailCountValueLabel;
        [SerializeField]
        private GameObject bulkDeleteBtnObj;
        [SerializeField]
        private GameObject bulkReceiptBtnObj;

        /// <summary>
        /// Mail of the row last tapped; MailInfo.OnTapProc writes it just before forwarding the
        /// tap, and both the MailItemBtn case and OnMailReceiptInit read it.
        /// </summary>
        public MailPacket mailPacket;

        /// <summary>
        /// Chooses which dialog OnShowDialog opens and which request OnClosedConfirmDialog starts
        /// after YES; it is always set before the DO_NEXT that leads to the dialog.
        /// </summary>
        private DIALOG_KIND dialogKind;

        /// <summary>
        /// Created anew in OnBulkDeleteInit and then shared by the Update poll and
        /// OnBulkDeleteResult.
        /// </summary>
        private MailDeleteApiClient mailDeleteApiClient;

        /// <summary>
        /// Created anew in each receipt Init step; the bulk and single receipt flows both use this
        /// one field, so only one of them can be in flight.
        /// </summary>
        private MailOpenApiClient mailOpenApiClient;

        /// <summary>
        /// Set the first time the full-box dialog is shown, so later passes through OnShowList on
        /// this instance go straight to the list.
        /// </summary>
        private bool isShowMailOverflowDialog;

        /// <summary>
        /// Set by AsyncBulkDelete and cleared by Update once the delete client completes; while it
        /// or the receipt flag is set, Update skips key, move-in and scroll handling.
        /// </summary>
        private bool isBulkDeleteApiConnect;

        /// <summary>
        /// Shared by AsyncBulkReceipt and AsyncMailReceipt, since both flows poll
        /// mailOpenApiClient.
        /// </summary>
        private bool isReceiptApiConnect;

        private enum DIALOG_KIND
        {
            NONE,
            MAIL_BOX_OVERFLOW,
            BULK_DELETE,
            BULK_RECEIPT
        
        }
        #endregion

        #region Unity関数
        public MailBoxTopUIManager() { }
        void Awake()
        {
            // Registers this object as the common dialog's notify target so that the
            // OnClosed*Dialog callbacks below can be reached.
            commonDialogUIManager = CommonDialogUIManager.Instance;
            commonDialogUIManager.NotifyObj = this.gameObject;

            // Builds the rows and ends by setting isInitializeComplete, which Update waits for
            // before starting the move-in.
            CreateButtonList();
            // Both scroll arrows start hidden; OnValueChangeScrollBar shows them once the list
            // panel is up.
            upSprite.enabled = false;
            downSprite.enabled = false;
        }
        void Start()
        {

        }
        void Update()
        {
            // Request polling takes priority: while a request is pending, back-key handling, the
            // move-in and scroll-arrow updates are all skipped.
            if (isBulkDeleteApiConnect)
            {
                if (mailDeleteApiClient.CheckUpdateComplete())
                {
                    isBulkDeleteApiConnect = false;
                    // Closes the network dialog opened in the Init step; OnClosedNetworkDialog
                    // then advances the FSM out of the Wait state.
                    commonDialogUIManager.OnCloseDialog();
                }
            }
            else if (isReceiptApiConnect)
            {
                if (mailOpenApiClient.CheckUpdateComplete())
                {
                    isReceiptApiConnect = false;
                    commonDialogUIManager.OnCloseDialog();
                }
            }
            else
            {
                CheckAndroidKeyTap();

                // 初期化完了
                if (isMoveInEnabled && isInitializeComplete)
                {
                    // Cleared first so the move-in events fire only once; the return skips the
                    // scroll update for this frame.
                    isMoveInEnabled = false;
                    SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
                    SetUIManagerFsmEvent("DO_NEXT");
                    return;
                }

                OnValueChangeScrollBar();
            }
        }
        #endregion

        #region Fsm
        #region MailBoxTop
        void OnInitialize()
        {
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

            menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_HOME_MAILBOX_TOP;
        }
        private void OnShowList()
        {
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            List<MailPacket> mailList = menuUIInfo.MailList;

            // Exactly 50 mails counts as a full box, the same 50 shown as the limit in the count
            // label, and the flag limits the warning to once per instance. For example 49 mails
            // shows the list at once, while 50 sets MAIL_BOX_OVERFLOW and raises DO_NEXT toward
            // OnShowDialog.
            if (!isShowMailOverflowDialog 
                && mailList.Count == 50)
            {
                isShowMailOverflowDialog = true;

                dialogKind = DIALOG_KIND.MAIL_BOX_OVERFLOW;
                SetUIManagerFsmEvent("DO_NEXT");
            }
            else
            {
                dialogKind = DIALOG_KIND.NONE;

                // Shows the list, hides the shade and re-enables the taps that every tap handler
                // cleared before leaving the list.
                this.listInformationPanelObj.SetActive(true);
                this.shadowPanel.SetActive(false);

                menuUIInfo.IsButtonTapEnabled = true;
                menuUIInfo.IsDateChangeCheckEnabled = true;

                MenuUIManager.Instance.IsMenuButtonTapEnabled = true;

                // Lets OnValueChangeScrollBar start updating the arrows and dragging from now on.
                isShowInformationPanel = true;
            }
        }

        private void OnShowDialog()
        {
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            // Pauses date-change checks while a dialog is up; OnShowList turns them back on.
            menuUIInfo.IsDateChangeCheckEnabled = false;

            this.listInformationPanelObj.SetActive(false);
            this.shadowPanel.SetActive(true);

            InformationDialog infoDialog = commonDialogUIManager.InfoDialog;
            ConfirmDialog confirmDialog = commonDialogUIManager.ConfirmDialogTypeB;
            // Each case opens one dialog with the same position and size values and the same 2f
            // argument, then disables the dialog camera's 2D collider.
            switch (dialogKind)
            {
                case DIALOG_KIND.MAIL_BOX_OVERFLOW:
                    {
                        string textTitle = ExLocalization.Get("Menu_Home_Mail_OverflowDialogTitle");
                        string textDetail = ExLocalization.Get("Menu_Home_Mail_OverflowDialogDetail");
                        // The overflow dialog has only an OK button, which just closes it;
                        // OnClosedInformationDialog then raises DO_CANCEL.
                        infoDialog.init(0, 608, 320,
                            textTitle, textDetail);
                        commonDialogUIManager.OnOpenDialog(
                            CommonDialogUIManager.DIALOG_TYPE.INFO,
                            2f, false);
                        commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
                    }
                    break;
                case DIALOG_KIND.BULK_DELETE:
                    {
                        string textTitle = ExLocalization.Get("Menu_Home_Mail_BulkDeleteDialogTitle");
                        string textDetail = ExLocalization.Get("Menu_Home_Mail_BulkDeleteDialogDetail");
                        string leftText = ExLocalization.Get("Menu_Home_Mail_BulkDeleteDialogLeftTxt");
                        string rightText = ExLocalization.Get("Menu_Home_Mail_BulkDeleteDialogRightTxt");
                        // In OnTapDialogProc the left button answers NO and the right button
                        // answers YES.
                        confirmDialog.initWithBtn(0, 608, 320,
                            textTitle, textDetail, leftText, rightText);
                        commonDialogUIManager.OnOpenDialog(
                            CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B,
                            2f, false);
                        commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
                    }
                    break;
                case DIALOG_KIND.BULK_RECEIPT:
                    {
                        string textTitle = ExLocalization.Get("Menu_Home_Mail_BulkReceiptDialogTitle");
                        string textDetail = ExLocalization.Get("Menu_Home_Mail_BulkReceiptDialogDetail");

                        string leftText = ExLocalization.Get("Menu_Home_Mail_BulkReceiptDialogLeftTxt");
                        string rightText = ExLocalization.Get("Menu_Home_Mail_BulkReceiptDialogRightTxt");

                        confirmDialog.initWithBtn(0, 608, 320,
                            textTitle, textDetail, leftText, rightText);
                        commonDialogUIManager.OnOpenDialog(
                            CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B,
                            2f, false);
                        commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
                    }
                    break;
                // NONE lands here, so no dialog is opened even though the list was hidden above.
                default:
                    break;
            }
        }

        private void OnBulkDeleteInit()
        {
            // Opens the network dialog before sending; Update closes it once the request
            // completes.
            commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK,
                2f,
                false);

            mailDeleteApiClient = new MailDeleteApiClient();

            MailDeletePacket mailDeletePacket = new MailDeletePacket();

            List<long> mluidList = new List<long>();

            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            List<MailPacket> mailList = menuUIInfo.MailList;
            // Only READ mails are deleted; for example two READ and three UNREAD mails send two
            // ids, and a list with no READ mail sends an empty id list.
            foreach (MailPacket packet in mailList)
            {
                if (packet.mailStatusCode == MailStatusCode.READ)
                {
                    mluidList.Add(packet.mluid);
                }
            }

            mailDeletePacket.mluidList = mluidList;

            mailDeleteApiClient.Request(mailDeletePacket);

            // Advances the FSM toward the wait step that starts the polling coroutine.
            SetUIManagerFsmEvent("DO_NEXT");
        }

        private void OnBulkDeleteWait()
        {
            StartCoroutine(AsyncBulkDelete());
        }

        /// <summary>
        /// Only raises the flag and yields each frame; Update clears it when the client completes,
        /// which ends the loop.
        /// </summary>
        private IEnumerator AsyncBulkDelete()
        {
            isBulkDeleteApiConnect = true;

            while (isBulkDeleteApiConnect)
            {
                yield return null;
            }
        }

        private void OnBulkDeleteResult()
        {
            // Errors are checked before maintenance, and either one leaves the shared mail list
            // untouched.
            if (mailDeleteApiClient.CheckError())
            {
                errPacket = mailDeleteApiClient.ErrorPacket;
                errKind = ERROR_KIND.API;
                SetUIManagerFsmEvent("DO_ERROR");
                return;
            }
            if (mailDeleteApiClient.CheckMaintenance())
            {
                maintenancePacket = mailDeleteApiClient.MaintenancePacket;
                errKind = ERROR_KIND.MAINTENANCE;
                SetUIManagerFsmEvent("DO_MAINTENANCE");
                return;
            }

            MailDeleteResultPacket packet = mailDeleteApiClient.GetResult();

            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            // Replaces the shared list with the server's, then switches to MailBoxTop again so the
            // rows are rebuilt from the new list.
            menuUIInfo.MailList = packet.mailPacketList;

            SetMainRootFsmString("NextSceneName", "MailBoxTop");
            SetMainRootFsmEvent("DO_SCENE_SWITCH");
        }

        private void OnBulkReceiptInit()
        {
            commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK,
                2f,
                false);

            mailOpenApiClient = new MailOpenApiClient();

            MailOpenPacket mailOpenPacket = new MailOpenPacket();

            List<long> mluidList = new List<long>();

            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            List<MailPacket> mailList = menuUIInfo.MailList;
            // Collects only UNREAD mails, the mirror of the bulk delete filter that collects READ
            // ones.
            foreach (MailPacket packet in mailList)
            {
                if (packet.mailStatusCode == MailStatusCode.UNREAD)
                {
                    mluidList.Add(packet.mluid);
                }
            }

            mailOpenPacket.mluidList = mluidList;

            mailOpenApiClient.Request(mailOpenPacket);

            SetUIManagerFsmEvent("DO_NEXT");
        }

        private void OnBulkReceiptWait()
        {
            StartCoroutine(AsyncBulkReceipt());
        }

        private IEnumerator AsyncBulkReceipt()
        {
            isReceiptApiConnect = true;

            while (isReceiptApiConnect)
            {
                yield return null;
            }
        }

        private void OnBulkReceiptResult()
        {
            if (mailOpenApiClient.CheckError())
            {
                errPacket = mailOpenApiClient.ErrorPacket;
                errKind = ERROR_KIND.API;
                SetUIManagerFsmEvent("DO_ERROR");
                return;
            }
            if (mailOpenApiClient.CheckMaintenance())
            {
                maintenancePacket = mailOpenApiClient.MaintenancePacket;
                errKind = ERROR_KIND.MAINTENANCE;
                SetUIManagerFsmEvent("DO_MAINTENANCE");
                return;
            }

            MailOpenResultPacket packet = mailOpenApiClient.GetResult();

            // Applies the player data sent back with the opened mails, then replaces the mail list
            // and the crystal entity with the server's.
            SetDataFromPlayerPacket(packet.playerPacket, PLAYER_MONSTER_UPDATE_MODE.NORMAL);

            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            menuUIInfo.MailList = packet.mailPacketList;
            menuUIInfo.CrystalEntity = packet.crystalEntity;

            GlobalParameter.Instance.isUpdateRecord = true;

            SetMainRootFsmString("NextSceneName", "MailBoxTop");
            SetMainRootFsmEvent("DO_SCENE_SWITCH");
        }

        private void OnGoDetail()
        {
            // Re-enables the menu buttons that the MailItemBtn tap disabled, before leaving for
            // the detail scene.
            MenuUIManager.Instance.IsMenuButtonTapEnabled = true;

            SetMainRootFsmString("NextSceneName", "MailBoxDetail");
            SetMainRootFsmEvent("DO_SCENE_SWITCH");
        }
        #endregion

        #region MailReceiptDialog
        private void OnMailReceiptInit()
        {
            commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK,
                2f,
                false);

            mailOpenApiClient = new MailOpenApiClient();

            MailOpenPacket mailOpenPacket = new MailOpenPacket();

            // Opens only the tapped mail; mailPacket was set by MailInfo just before the tap
            // reached OnTapProc.
            mailOpenPacket.mluidList = new List<long>() { mailPacket.mluid };

            mailOpenApiClient.Request(mailOpenPacket);

            SetUIManagerFsmEvent("DO_NEXT");
        }

        private void OnMailReceiptWait()
        {
            StartCoroutine(AsyncMailReceipt());
        }

        private IEnumerator AsyncMailReceipt()
        {
            // Uses the same flag as bulk receipt, so Update's receipt branch serves both flows.
            isReceiptApiConnect = true;

            while (isReceiptApiConnect)
            {
                yield return null;
            }
        }

        private void OnMailReceiptResult()
        {
            if (mailOpenApiClient.CheckError())
            {
                errPacket = mailOpenApiClient.ErrorPacket;
                errKind = ERROR_KIND.API;
                SetUIManagerFsmEvent("DO_ERROR");
                return;
            }
            if (mailOpenApiClient.CheckMaintenance())
            {
                maintenancePacket = mailOpenApiClient.MaintenancePacket;
                errKind = ERROR_KIND.MAINTENANCE;
                SetUIManagerFsmEvent("DO_MAINTENANCE");
                return;
            }

            MailOpenResultPacket packet = mailOpenApiClient.GetResult();

            SetDataFromPlayerPacket(packet.playerPacket, PLAYER_MONSTER_UPDATE_MODE.NORMAL);

            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            menuUIInfo.MailList = packet.mailPacketList;
            menuUIInfo.CrystalEntity = packet.crystalEntity;

            GlobalParameter.Instance.isUpdateRecord = true;

            // Unlike the bulk flows this does not switch scenes here; it only raises DO_NEXT.
            SetUIManagerFsmEvent("DO_NEXT");
        }
        #endregion
        #endregion

        #region メソッド
        /// <summary>
        /// タップイベント
        /// </summary>
        /// <param name="btnName"></param>
        public override void OnTapProc(ButtonName btnName)
        {
            string name = btnName.getButtonName();

            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            Debug.Log("MailBox.OnTapProc() : btnName [" + name +
            "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

            // Drops taps while an earlier tap's flow is still running.
            if (!menuUIInfo.IsButtonTapEnabled)
            {
                return;
            }

            switch (name)
            {
                // 戻るボタン
                case "BackSceneBtn":
                    {
                        menuUIInfo.IsButtonTapEnabled = false;

                        SoundManager.Instance.PlaySe("se01", false, 1);

                        // Suppresses the dialog-closed callbacks so that forcing a dialog shut
                        // below raises no FSM events during the switch to Home.
                        this.isDialogCloseEventDisabled = true;

                        // ダイアログを強制的に閉じます
                        if (commonDialogUIManager.IsDialogOpen)
                        {
                            commonDialogUIManager.OnCloseDialog();
                        }

                        SetMainRootFsmString("NextSceneName", "Home");
                        SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    }
                    break;
                case "MailItemBtn":
                    // mailPacket stays null until a row forwards a tap. An UNREAD mail goes to the
                    // receipt flow first and a READ mail straight to the detail scene; any other
                    // status raises no event and leaves IsButtonTapEnabled set.
                    if (mailPacket != null)
                    {
                        MenuUIManager.Instance.IsMenuButtonTapEnabled = false;

                        SoundManager.Instance.PlaySe("se00", false, 1);

                        if (mailPacket.mailStatusCode == MailStatusCode.UNREAD)
                        {
                            menuUIInfo.SelectedMail = mailPacket;

                            menuUIInfo.IsButtonTapEnabled = false;
                            SetUIManagerFsmEvent("DO_RECEIPT");
                        }
                        else if (mailPacket.mailStatusCode == MailStatusCode.READ)
                        {
                            menuUIInfo.SelectedMail = mailPacket;

                            menuUIInfo.IsButtonTapEnabled = false;
                            SetUIManagerFsmEvent("DO_DETAIL");
                        }
                    }
                    break;
                case "BulkDeleteBtn":
                    {
                        menuUIInfo.IsButtonTapEnabled = false;

                        SoundManager.Instance.PlaySe("se00", false, 1);

                        // Bulk buttons only record which dialog to show and raise DO_NEXT;
                        // OnShowDialog opens it.
                        dialogKind = DIALOG_KIND.BULK_DELETE;
                        SetUIManagerFsmEvent("DO_NEXT");
                    }
                    break;
                case "BulkReceiptBtn":
                    {
                        menuUIInfo.IsButtonTapEnabled = false;
                        
                        SoundManager.Instance.PlaySe("se00", false, 1);
                        
                        dialogKind = DIALOG_KIND.BULK_RECEIPT;
                        SetUIManagerFsmEvent("DO_NEXT");
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// ダイアログのタップイベント
        /// </summary>
        /// <param name="btnName"></param>
        public override void OnTapDialogProc(ButtonName btnName)
        {
            string name = btnName.getButtonName();

            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            Debug.Log("MailBox.OnTapDialogProc() : btnName [" + name +
            "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

            // Same gate as OnTapProc, so a second tap on a dialog while it closes is ignored.
            if (!menuUIInfo.IsButtonTapEnabled)
            {
                return;
            }

            switch (name)
            {
                case "OKBtn":
                    menuUIInfo.IsButtonTapEnabled = false;

                    SoundManager.Instance.PlaySe("se00", false, 1);

                    commonDialogUIManager.OnCloseDialog();
                    break;
                case "LeftBtn":
                    menuUIInfo.IsButtonTapEnabled = false;

                    SoundManager.Instance.PlaySe("se00", false, 1);

                    // The answer is stored before closing so that OnClosedConfirmDialog can read
                    // it.
                    yesOrNo = YES_NO.NO;
                    commonDialogUIManager.OnCloseDialog();
                    break;
                case "RightBtn":
                    // Only YES also disables the menu buttons; it is the answer that starts a
                    // request.
                    MenuUIManager.Instance.IsMenuButtonTapEnabled = false;

                    menuUIInfo.IsButtonTapEnabled = false;

                    SoundManager.Instance.PlaySe("se00", false, 1);

                    yesOrNo = YES_NO.YES;
                    commonDialogUIManager.OnCloseDialog();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 情報ダイアログがクローズしたら
        /// </summary>
        public void OnClosedInformationDialog()
        {
            // Skipped after the back button forced the dialog closed.
            if (isDialogCloseEventDisabled)
            {
                return;
            }

            SetUIManagerFsmEvent("DO_CANCEL");
        }

        /// <summary>
        /// 確認ダイアログがクローズしたら
        /// </summary>
        public void OnClosedConfirmDialog()
        {
            if (isDialogCloseEventDisabled)
            {
                return;
            }

            // YES starts the request that matches dialogKind, and with any other kind no event is
            // raised; NO cancels back to the list.
            if (yesOrNo == YES_NO.YES)
            {
                if (dialogKind == DIALOG_KIND.BULK_DELETE)
                {
                    SetUIManagerFsmEvent("DO_BULK_DELETE");
                }
                else if (dialogKind == DIALOG_KIND.BULK_RECEIPT)
                {
                    SetUIManagerFsmEvent("DO_BULK_RECEIPT");
                }
            }
            else if (yesOrNo == YES_NO.NO)
            {
                SetUIManagerFsmEvent("DO_CANCEL");
            }
        }

        /// <summary>
        /// 通信ダイアログがクローズしたら
        /// </summary>
        public void OnClosedNetworkDialog()
        {
            // Only the three Wait states advance when the network dialog closes; a close in any
            // other state is ignored.
            string state = uiManagerFsm.Fsm.ActiveStateName;
            if (state.Equals("BulkDeleteWait") || state.Equals("BulkReceiptWait") || state.Equals("MailReceiptWait"))
            {
                SetUIManagerFsmEvent("DO_NEXT");
            }
        }

        /// <summary>
        /// Runs every frame from Update but does nothing until OnShowList has shown the list.
        /// </summary>
        private void OnValueChangeScrollBar()
        {
            if (isShowInformationPanel)
            {
                // A scroll bar alpha below 1 hides both arrows and turns the scroll view off.
                if (uiScrollBar.alpha < 1.0f)
                {
                    upSprite.enabled = false;
                    downSprite.enabled = false;

                    uiScrollView.enabled = false;
                    uiScrollView.disableDragIfFits = true;
                }
                else
                {
                    // Rounds the position to two places before comparing: 0.046 becomes 0.05 and
                    // counts as the top, showing only the down arrow, while 0.953 becomes 0.95 and
                    // counts as the bottom, showing only the up arrow.
                    double scrollRate = System.Math.Round(uiScrollBar.value, 2, MidpointRounding.AwayFromZero);
                    if (scrollRate <= 0.05f)      // 上限
                    {
                        upSprite.enabled = false;
                        downSprite.enabled = true;
                    }
                    else if (scrollRate >= 0.95f) // 下限
                    {
                        upSprite.enabled = true;
                        downSprite.enabled = false;
                    }
                    else
                    {
                        upSprite.enabled = true;
                        downSprite.enabled = true;
                    }

                     uiScrollView.enabled = true;
                    // A bar size below 1 keeps dragging allowed; a full-size bar sets
                    // disableDragIfFits.
                    if (uiScrollBar.barSize < 1.0f)
                    {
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
        /// ボタンのリストを作成
        /// </summary>
        private void CreateButtonList()
        {
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            List<MailPacket> mailList = menuUIInfo.MailList;

            bool isExistNotReceiptedMail = false;
            bool isExistReceiptedMail = false;
            foreach (MailPacket packet in mailList)
            {
                // Mails with a status other than READ or UNREAD get no row, but still count toward
                // the total in the label.
                if (packet.mailStatusCode != MailStatusCode.READ &&
                    packet.mailStatusCode != MailStatusCode.UNREAD)
                {
                    continue;
                }

                GameObject mailGo = Instantiate(mailBtnPref, Vector3.zero, Quaternion.identity) as GameObject;
                // Parents the row under the grid and resets its scale and position; the grid lays
                // all rows out after the loop.
                mailGo.transform.parent = mailBtnParent.transform;
                mailGo.transform.localScale = Vector3.one;
                mailGo.transform.localPosition = Vector3.zero;

                MailInfo info = mailGo.GetComponent<MailInfo>();
                info.Initialize(packet);

                // Any UNREAD row enables bulk receipt and any READ row enables bulk delete,
                // matching the statuses each bulk request collects.
                if (packet.mailStatusCode == MailStatusCode.UNREAD)
                {
                    isExistReceiptedMail = true;
                }
                else if (packet.mailStatusCode == MailStatusCode.READ)
                {
                    isExistNotReceiptedMail = true;
                }
            }

            ButtonName bulkDeleteBtnName = bulkDeleteBtnObj.GetComponent<ButtonName>();
            ButtonName bulkReceiptBtnName = bulkReceiptBtnObj.GetComponent<ButtonName>();

            // A button whose flag stayed false is disabled; for example a box holding only read
            // mails enables delete and disables receipt.
            if (isExistNotReceiptedMail)
            {
                bulkDeleteBtnName.SetState(ButtonName.BUTTON_STATE.ENABLE);
            }
            else
            {
                bulkDeleteBtnName.SetState(ButtonName.BUTTON_STATE.DISABLE);
            }
            if (isExistReceiptedMail)
            {
                bulkReceiptBtnName.SetState(ButtonName.BUTTON_STATE.ENABLE);
            }
            else
            {
                bulkReceiptBtnName.SetState(ButtonName.BUTTON_STATE.DISABLE);
            }

            // Lays out the grid at once, then resets the scroll view and bar to the top so the
            // arrows start from the top state.
            mailBtnParent.GetComponent<UIGrid>().repositionNow = true;
            mailBtnParent.GetComponent<UIGrid>().Reposition();

            uiScrollView.ResetPosition();

            uiScrollBar.value = 0.0f;

            // Shows the count against 50, for example 12/50.
            mailCountValueLabel.text = string.Format("{0}/{1}", mailList.Count, 50);

            // Lets Update fire the move-in events on its next pass.
            isInitializeComplete = true;
        }
        #endregion
    }
}
