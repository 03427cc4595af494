/*
 * Runs one shared dialog layer that shows one of eight dialog panels at a time. It tracks a single
 * state (CLOSE, WAITING, OPENING, OPEN, CLOSING) and the current dialog type. OnOpenDialog turns
 * on the dialog camera and the chosen panel, except network dialogs, which wait in WAITING until
 * Update has counted down their delay. Panels report back through CompleteOpenHandler and
 * CompleteCloseHandler, or Update notices during CLOSING that the panel has deactivated itself;
 * open, close and tap events are forwarded to NotifyObj by SendMessage. It also chains a scene's
 * unread master-data popups through the image dialog, records each shown id in PlayerPrefsUtil,
 * and runs a callback after the last one.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;

[PrefabAttribute("Prefabs/DialogUIRoot")]
public sealed class CommonDialogUIManager :  Singleton<CommonDialogUIManager> {
    
    //ダイアログ状態
    private enum DIALOG_STATE{
        /// <summary>
        /// WAITING is entered only by network dialogs, which wait for countDown to expire before
        /// opening; every other type goes straight to OPENING.
        /// </summary>
        CLOSE           = 0,    //クローズ
        WAITING         = 1,    //待機中
        OPENING,                //オープン開始
        OPEN,                   //オープン中
        /// <summary>
        /// CLOSING lasts until Update sees that the current panel's GameObject is inactive, or
        /// until CompleteCloseHandler runs.
        /// </summary>
        CLOSING,                //クローズ開始
    }
    
    //ダイアログ種別
    public enum DIALOG_TYPE{
        /// <summary>
        /// NONE means no dialog; passing NONE or any unlisted value to OnOpenDialog resets the
        /// layer to CLOSE.
        /// </summary>
        NONE            = 0,
        NETWORK         = 1,
        ERROR           = 2,
        INFO            = 3,
        /// <summary>
        /// Both confirm types send the same OnOpenedConfirmDialog and OnClosedConfirmDialog
        /// messages, so a receiver cannot tell them apart by message name.
        /// </summary>
        CONFIRM_TYPE_A  = 4,
        CONFIRM_TYPE_B  = 5,
        TUTORIAL        = 6,
        IMAGE           = 7,
        INPUT           = 8,
    }

    /// <summary>
    /// Starts at CLOSE (0) before Start calls Initialize; IsDialogOpen and IsDialogClose both read
    /// it.
    /// </summary>
    private CommonDialogUIManager.DIALOG_STATE dialogState;    //状態
    
    [SerializeField]
    private GameObject notifyObj;            //ダイアログUIから通知を行うGameObject
    /// <summary>
    /// Set only by the NotifyObj setter, which moves the previous receiver here; read through
    /// BKNotifyObj.
    /// </summary>
    private GameObject bkNotifyObj;            //前回の通知先GameObject
    [SerializeField]
    private GameObject dialogCameraObj;     //ダイアログ用カメラ
    [SerializeField]
    private Gallerex.MonsterDash.Common.Dialog.NetworkDialog     netDialog;      //通信中ダイアログ
    [SerializeField]
    private Gallerex.MonsterDash.Common.Dialog.InformationDialog infoDialog;     //情報開示ダイアログ
    [SerializeField]
    private Gallerex.MonsterDash.Common.Dialog.ErrorDialog       errDialog;      //エラーダイアログ
    [SerializeField]
    private Gallerex.MonsterDash.Common.Dialog.ConfirmDialog     confirmDialogTypeA;    //確認ダイアログ Type-A
    [SerializeField]
    private Gallerex.MonsterDash.Common.Dialog.ConfirmDialog     confirmDialogTypeB;    //確認ダイアログ Type-B
    [SerializeField]
    private Gallerex.MonsterDash.Common.Dialog.TutorialDialog    tutDialog;      //チュートリアルダイアログ
    [SerializeField]
    private Gallerex.MonsterDash.Common.Dialog.ImageDialog    imgDialog;      //画像ダイアログ
    [SerializeField]
    private Gallerex.MonsterDash.Common.Dialog.CommonInputDialog     inputDialog;      //入力ダイアログ

    private CommonDialogUIManager.DIALOG_TYPE dialogType;               //展開中ダイアログ種別
    /// <summary>
    /// Seconds left before a waiting network dialog appears; read only while the state is WAITING.
    /// </summary>
    private float countDown;                                 //開始待機時間

    //ポップアップ.
    private int popupId = -1;
    /// <summary>
    /// Unread popups for the target scene, kept in master order and shown one after another by
    /// popupIndex.
    /// </summary>
    private List<PopUpMasterPacket> displayPopupList;
    private int popupIndex;
    private int popupTargetSceneId = -1;
    /// <summary>
    /// Run once after the last popup in displayPopupList closes, then cleared.
    /// </summary>
    private System.Action endPopupAction;

    //ダイアログUIから通知を行うGameObjectへのゲッター/セッター
    public GameObject NotifyObj {
        get { return notifyObj; }
        // Every assignment, even of the same object, overwrites bkNotifyObj with the old receiver.
        set {
            this.bkNotifyObj = notifyObj;
            notifyObj = value;
        }
    }
    public GameObject BKNotifyObj {
        get { return bkNotifyObj; }
    }
    public GameObject DialogCameraObj {
        get { return dialogCameraObj; }
    }
    public Gallerex.MonsterDash.Common.Dialog.NetworkDialog NetDialog {
        get { return netDialog; }
    }
    public Gallerex.MonsterDash.Common.Dialog.InformationDialog InfoDialog {
        get { return infoDialog; }
    }
    public Gallerex.MonsterDash.Common.Dialog.ErrorDialog ErrDialog {
        get { return errDialog; }
    }
    public Gallerex.MonsterDash.Common.Dialog.ConfirmDialog ConfirmDialogTypeA {
        get { return confirmDialogTypeA; }
        set{
            confirmDialogTypeA = value;
        }
    }
    
    public Gallerex.MonsterDash.Common.Dialog.ConfirmDialog ConfirmDialogTypeB {
        get { return confirmDialogTypeB; }
        set{
            confirmDialogTypeB = value;
        }
    }
    public Gallerex.MonsterDash.Common.Dialog.TutorialDialog TutDialog {
        get { return tutDialog; }
    }
    public Gallerex.MonsterDash.Common.Dialog.ImageDialog ImgDialog {
        get { return imgDialog; }
    }
    public Gallerex.MonsterDash.Common.Dialog.CommonInputDialog InputDialog {
        get { return inputDialog; }
    }
    public CommonDialogUIManager.DIALOG_TYPE DialogType {
        get { return dialogType; }
    }
    /// <summary>
    /// True only in OPEN, and IsDialogClose only in CLOSE, so both are false during WAITING,
    /// OPENING and CLOSING.
    /// </summary>
    public bool IsDialogOpen {
        get { return (dialogState == CommonDialogUIManager.DIALOG_STATE.OPEN); }
    }
    public bool IsDialogClose {
        get { return (dialogState == CommonDialogUIManager.DIALOG_STATE.CLOSE); }
    }

    //起動時
    private void Start() {
        Initialize();
    }

    /// <summary>
    /// Drives the two timed transitions: WAITING to OPENING for network dialogs, and CLOSING to
    /// CLOSE once the current panel has deactivated itself.
    /// </summary>
    private void Update(){

        //開始待機中
        if( this.dialogState == CommonDialogUIManager.DIALOG_STATE.WAITING ){
            //ネットワークダイアログ
            if( this.dialogType == CommonDialogUIManager.DIALOG_TYPE.NETWORK ){
                //カウントダウン
                if( this.countDown > 0f ){
                    // With the default 2.0 seconds at 60 frames per second (about 0.0167 s a
                    // frame), the network dialog opens after about 120 frames.
                    this.countDown -= Time.deltaTime;
                }
                //開始
                if( this.countDown <= 0.0f ){
                    this.netDialog.gameObject.SetActive ( true );
                    this.netDialog.OnOpenDialog ();
                    dialogState = CommonDialogUIManager.DIALOG_STATE.OPENING;
                }
            }
        }
        //終了処理中
        else if( this.dialogState == CommonDialogUIManager.DIALOG_STATE.CLOSING ){
            // Only one of the checks below can match, because dialogType holds a single value.
            bool isFinished = false;

            //ネットワークダイアログ
            if( this.dialogType == CommonDialogUIManager.DIALOG_TYPE.NETWORK ){
                if( this.netDialog.gameObject.activeSelf == false ) isFinished = true;
            }
            //エラーダイアログ
            if( this.dialogType == CommonDialogUIManager.DIALOG_TYPE.ERROR ){
                if( this.errDialog.gameObject.activeSelf == false ) isFinished = true;
            }
            //情報開示ダイアログ
            if( this.dialogType == CommonDialogUIManager.DIALOG_TYPE.INFO ){
                if( this.infoDialog.gameObject.activeSelf == false ) isFinished = true;
            }

            //確認ダイアログ
            if( this.dialogType == CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_A ){
                if( this.confirmDialogTypeA.gameObject.activeSelf == false ) isFinished = true;
            }

            //確認ダイアログ
            if( this.dialogType == CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B ){
                if( this.confirmDialogTypeB.gameObject.activeSelf == false ) isFinished = true;
            }

            //チュートリアルダイアログ
            if( this.dialogType == CommonDialogUIManager.DIALOG_TYPE.TUTORIAL ){
                if( this.tutDialog.gameObject.activeSelf == false ) isFinished = true;
            }

            //イメージダイアログ
            if( this.dialogType == CommonDialogUIManager.DIALOG_TYPE.IMAGE ){
                if( this.imgDialog.gameObject.activeSelf == false ) isFinished = true;
            }

            //入力ダイアログ
            if( this.dialogType == CommonDialogUIManager.DIALOG_TYPE.INPUT){
                if( this.inputDialog.gameObject.activeSelf == false ) isFinished = true;
            }

            //ダイアログが片付いたのでクローズ
            if( isFinished ){
                this.dialogState = CommonDialogUIManager.DIALOG_STATE.CLOSE;
                this.dialogType = CommonDialogUIManager.DIALOG_TYPE.NONE;
                //カメラを停止
                BoxCollider2D boxCol2 = dialogCameraObj.GetComponent<BoxCollider2D>();
                boxCol2.enabled = false;
                this.dialogCameraObj.SetActive ( false );
            }
        }
    }

    //初期化
    public void Initialize(){

        //アニメーション初期化
        this.netDialog.gameObject.transform.localScale       = new Vector3(1.0f,0.0f,1.0f);
        this.errDialog.gameObject.transform.localScale       = Vector3.zero;
        this.infoDialog.gameObject.transform.localScale      = Vector3.zero;
        this.confirmDialogTypeA.gameObject.transform.localScale = Vector3.zero;
        this.confirmDialogTypeB.gameObject.transform.localScale = Vector3.zero;
        this.tutDialog.gameObject.transform.localScale       = Vector3.zero;
        this.imgDialog.gameObject.transform.localScale       = Vector3.zero;
        this.inputDialog.gameObject.transform.localScale     = Vector3.zero;

        //ダイアログ非表示
        this.netDialog.gameObject.SetActive ( false );
        this.errDialog.gameObject.SetActive ( false );
        this.infoDialog.gameObject.SetActive ( false );
        this.confirmDialogTypeA.gameObject.SetActive ( false );
        this.confirmDialogTypeB.gameObject.SetActive ( false );
        this.tutDialog.gameObject.SetActive ( false );
        this.imgDialog.gameObject.SetActive ( false );
        this.inputDialog.gameObject.SetActive ( false );
        
        this.dialogState = DIALOG_STATE.CLOSE;
        this.dialogCameraObj.SetActive ( false );
    }

	//ダイアログ開始
    public void OnOpenDialog( CommonDialogUIManager.DIALOG_TYPE type, float networkDialogOpenSecond = 2.0f, bool isModal = false ){

        switch( type ){

        case DIALOG_TYPE.NETWORK:
            this.dialogType = type;
            this.dialogCameraObj.SetActive ( true );
            this.dialogState = DIALOG_STATE.WAITING;
            this.countDown = networkDialogOpenSecond;
            // Network dialogs are always modal, whatever the caller passed.
            isModal = true;
            break;
        case DIALOG_TYPE.ERROR:
            this.dialogType = type;
            this.dialogCameraObj.SetActive ( true );
            this.errDialog.gameObject.SetActive ( true );
            this.errDialog.OnOpenDialog ();
            this.dialogState = DIALOG_STATE.OPENING;
            break;
        case DIALOG_TYPE.INFO:
            this.dialogType = type;
            this.dialogCameraObj.SetActive ( true);
            this.infoDialog.gameObject.SetActive ( true );
            this.infoDialog.OnOpenDialog ();
            this.dialogState = DIALOG_STATE.OPENING;
            break;
        case DIALOG_TYPE.CONFIRM_TYPE_A:
            this.dialogType = type;
            this.dialogCameraObj.SetActive ( true);
            this.confirmDialogTypeA.gameObject.SetActive ( true );
            this.confirmDialogTypeA.OnOpenDialog ();
            this.dialogState = DIALOG_STATE.OPENING;
            break;
        case DIALOG_TYPE.CONFIRM_TYPE_B:
            this.dialogType = type;
            this.dialogCameraObj.SetActive ( true);
            this.confirmDialogTypeB.gameObject.SetActive ( true );
            this.confirmDialogTypeB.OnOpenDialog ();
            this.dialogState = DIALOG_STATE.OPENING;
            break;
        case DIALOG_TYPE.TUTORIAL:
            this.dialogType = type;
            this.dialogCameraObj.SetActive ( true);
            this.tutDialog.gameObject.SetActive ( true );
            this.tutDialog.OnOpenDialog ();
            this.dialogState = DIALOG_STATE.OPENING;
            break;
        case DIALOG_TYPE.IMAGE:
            this.dialogType = type;
            this.dialogCameraObj.gameObject.SetActive ( true);
            this.imgDialog.gameObject.SetActive ( true );
            this.imgDialog.OnOpenDialog ();
            this.dialogState = DIALOG_STATE.OPENING;
            break;
        case DIALOG_TYPE.INPUT:
            this.dialogType = type;
            this.dialogCameraObj.gameObject.SetActive ( true);
            this.inputDialog.gameObject.SetActive ( true );
            this.inputDialog.OnOpenDialog ();
            this.dialogState = DIALOG_STATE.OPENING;
            break;
        // NONE or an unlisted value hides the camera and sets CLOSE without touching any panel.
        default:
            this.dialogType = DIALOG_TYPE.NONE;
            this.dialogCameraObj.SetActive ( false);
            this.dialogState = DIALOG_STATE.CLOSE;
            break;
        }

        // The BoxCollider2D on the camera object stays enabled until Update or
        // CompleteCloseHandler finishes the close.
        if( isModal ){
            BoxCollider2D boxCol2 = dialogCameraObj.GetComponent<BoxCollider2D>();
            boxCol2.enabled = true;
        }
    }

	//ダイアログ終了
    public void OnCloseDialog(){

        //すでに終了処理中の場合
        if( this.dialogState == DIALOG_STATE.CLOSING || this.dialogState == DIALOG_STATE.CLOSE ){
            return;
        }
        //開始待機中だった場合すぐに消して終了
        if( this.dialogState == DIALOG_STATE.WAITING ){
            this.CompleteCloseHandler();
            return;
        }

        switch( this.dialogType ){

        case DIALOG_TYPE.NETWORK:
            this.netDialog.OnCloseDialog ();
            dialogState = DIALOG_STATE.CLOSING;
            break;
        case DIALOG_TYPE.ERROR:
            this.errDialog.OnCloseDialog ();
            dialogState = DIALOG_STATE.CLOSING;
            // Every type except NETWORK plays the "se05" sound when closing.
            SoundManager.Instance.PlaySe( "se05", false, 1.0f);
            break;
        case DIALOG_TYPE.INFO:
            this.infoDialog.OnCloseDialog ();
            dialogState = DIALOG_STATE.CLOSING;
            SoundManager.Instance.PlaySe( "se05", false, 1.0f);
            break;
        case DIALOG_TYPE.CONFIRM_TYPE_A:
            this.confirmDialogTypeA.OnCloseDialog ();
            dialogState = DIALOG_STATE.CLOSING;
            SoundManager.Instance.PlaySe( "se05", false, 1.0f);
            break;
        case DIALOG_TYPE.CONFIRM_TYPE_B:
            this.confirmDialogTypeB.OnCloseDialog ();
            dialogState = DIALOG_STATE.CLOSING;
            SoundManager.Instance.PlaySe( "se05", false, 1.0f);
            break;
        case DIALOG_TYPE.TUTORIAL:
            this.tutDialog.OnCloseDialog ();
            dialogState = DIALOG_STATE.CLOSING;
            SoundManager.Instance.PlaySe( "se05", false, 1.0f);
            break;
        case DIALOG_TYPE.IMAGE:
            this.imgDialog.OnCloseDialog ();
            dialogState = DIALOG_STATE.CLOSING;
            SoundManager.Instance.PlaySe( "se05", false, 1.0f);
            break;
        case DIALOG_TYPE.INPUT:
            this.inputDialog.OnCloseDialog ();
            dialogState = DIALOG_STATE.CLOSING;
            SoundManager.Instance.PlaySe( "se05", false, 1.0f);
            break;
        // With type NONE the state is left unchanged.
        default:
            break;
        }
     }

    //オープン完了通知
    public void CompleteOpenHandler(){
        if(this.dialogState == CommonDialogUIManager.DIALOG_STATE.OPENING){
            this.dialogState = DIALOG_STATE.OPEN;
        }

        // DontRequireReceiver means no error is raised if NotifyObj has no matching method.
        if( this.NotifyObj != null ){
            switch( this.dialogType ){
            case DIALOG_TYPE.NETWORK:
                this.NotifyObj.SendMessage("OnOpenedNetworkDialog",SendMessageOptions.DontRequireReceiver);
                break;
            case DIALOG_TYPE.ERROR:
                this.NotifyObj.SendMessage("OnOpenedErrorDialog",SendMessageOptions.DontRequireReceiver);
                break;
            case DIALOG_TYPE.INFO:
                this.NotifyObj.SendMessage("OnOpenedInformationDialog",SendMessageOptions.DontRequireReceiver);
                break;
            case DIALOG_TYPE.CONFIRM_TYPE_A:
                this.NotifyObj.SendMessage("OnOpenedConfirmDialog",SendMessageOptions.DontRequireReceiver);
                break;
            case DIALOG_TYPE.CONFIRM_TYPE_B:
                this.NotifyObj.SendMessage("OnOpenedConfirmDialog",SendMessageOptions.DontRequireReceiver);
                break;
            case DIALOG_TYPE.TUTORIAL:
                this.NotifyObj.SendMessage("OnOpenedTutorialDialog",SendMessageOptions.DontRequireReceiver);
                break;
            case DIALOG_TYPE.IMAGE:
                this.NotifyObj.SendMessage("OnOpenedImageDialog",SendMessageOptions.DontRequireReceiver);
                break;
            case DIALOG_TYPE.INPUT:
                this.NotifyObj.SendMessage("OnOpenedInputDialog",SendMessageOptions.DontRequireReceiver);
                break;
            default:
                break;
            }
        }
    }

    //クローズ完了通知
    public void CompleteCloseHandler(){

        // The type is saved first because it is reset to NONE before the switch that picks which
        // panel to hide and which message to send.
        CommonDialogUIManager.DIALOG_TYPE bkDialogType = this.dialogType;
        this.dialogState = DIALOG_STATE.CLOSE;
        this.dialogType = DIALOG_TYPE.NONE;

        // State, type, collider and camera are reset, and the panel is hidden, before the
        // synchronous SendMessage. A receiver that opens another dialog from its OnClosed handler
        // therefore starts from CLOSE.
        BoxCollider2D boxCol2 = dialogCameraObj.GetComponent<BoxCollider2D>();
        boxCol2.enabled = false;
        this.dialogCameraObj.SetActive ( false );

        switch( bkDialogType ){

        case DIALOG_TYPE.NETWORK:
            this.netDialog.gameObject.SetActive ( false );
            if( this.NotifyObj != null ){
                this.NotifyObj.SendMessage("OnClosedNetworkDialog",SendMessageOptions.DontRequireReceiver);
            }
            break;
        case DIALOG_TYPE.ERROR:
            this.errDialog.gameObject.SetActive ( false );
            if( this.NotifyObj != null ){
                this.NotifyObj.SendMessage("OnClosedErrorDialog",SendMessageOptions.DontRequireReceiver);
            }
            break;
        case DIALOG_TYPE.INFO:
            this.infoDialog.gameObject.SetActive ( false );
            if( this.NotifyObj != null ){
                this.NotifyObj.SendMessage("OnClosedInformationDialog",SendMessageOptions.DontRequireReceiver);
            }
            break;
        case DIALOG_TYPE.CONFIRM_TYPE_A:
            this.confirmDialogTypeA.gameObject.SetActive ( false );
            if( this.NotifyObj != null ){
                this.NotifyObj.SendMessage("OnClosedConfirmDialog",SendMessageOptions.DontRequireReceiver);
            }
            break;
        case DIALOG_TYPE.CONFIRM_TYPE_B:
            this.confirmDialogTypeB.gameObject.SetActive ( false );
            if( this.NotifyObj != null ){
                this.NotifyObj.SendMessage("OnClosedConfirmDialog",SendMessageOptions.DontRequireReceiver);
            }
            break;
        case DIALOG_TYPE.TUTORIAL:
            this.tutDialog.gameObject.SetActive ( false );
            if( this.NotifyObj != null ){
                this.NotifyObj.SendMessage("OnClosedTutorialDialog",SendMessageOptions.DontRequireReceiver);
            }
            break;
        case DIALOG_TYPE.IMAGE:
            this.imgDialog.gameObject.SetActive ( false );
            if( this.NotifyObj != null ){
                this.NotifyObj.SendMessage("OnClosedImageDialog",SendMessageOptions.DontRequireReceiver);
            }
            break;
        case DIALOG_TYPE.INPUT:
            this.inputDialog.gameObject.SetActive ( false );
            if( this.NotifyObj != null ){
                this.NotifyObj.SendMessage("OnClosedInputDialog",SendMessageOptions.DontRequireReceiver);
            }
            break;
        default:
            break;
        }
    }

    //ダイアログタッチ
    public void OnTapDialogProc( Gallerex.MonsterDash.Menu.Common.ButtonName btnName){

        //ダイアログUIから通知を行うGameObject.メソッド(ButtonName)
        if( this.NotifyObj != null ){
            this.NotifyObj.SendMessage("OnTapDialogProc", btnName, SendMessageOptions.DontRequireReceiver);
        }
    }


    //! マスターから所属シーンのポップアップイベントをチェックして、シーン移動直後にポップアップ表示するか否か.
    public bool StartPopupImageDialog(SceneNameDefine.SCENE targetScene, System.Action action) {
        Debug.Log("StartPopupImageDialog: scene[" + SceneNameDefine.SceneNameDictionary[targetScene] + "], scene_id[" + (int)targetScene + "]");

        int targetSceneId = (int)targetScene;

        MasterDataContainer masterData = MasterDataContainer.GetInstance();
        if (!masterData.PopupDictionary.ContainsKey(targetSceneId)) {
            return true;
        }

        List<PopUpMasterPacket> sceneList = masterData.PopupDictionary[targetSceneId];

        //表示リストクリア.
        this.displayPopupList = new List<PopUpMasterPacket>();

        //Iter:Master対象POPUP数分.
        PlayerPrefsUtil ppu = new PlayerPrefsUtil();
        // The read list is loaded once here and used to filter every popup in the scene.
        List<int> alreadyRead = ppu.ReadPopupList;

        foreach (PopUpMasterPacket popup in sceneList) {
            //既読かどうかを確認
            if (alreadyRead.Contains(popup.popUpId)) {
                continue;
            }

            //表示リストに加える(ポップアップは複数表示可能とする).
            this.displayPopupList.Add(popup);
        }
        //表示ポップアップ０件
        if (this.displayPopupList.Count < 1) {
            return true;
        }

        // These fields drive the chain of ShowPopupImageDialog and OnClosedPopupImageDialog calls
        // until the list is used up.
        this.popupIndex = 0;
        this.popupTargetSceneId = targetSceneId;
        this.endPopupAction = action;

        //表示.
        this.ShowPopupImageDialog();

        return false;
    }

    /// <summary>
    /// Shows displayPopupList[popupIndex] in the image dialog and registers
    /// OnClosedPopupImageDialog as its close callback. It then opens the IMAGE dialog as non-modal;
    /// the 2.0f delay has no effect for IMAGE.
    /// </summary>
    private void ShowPopupImageDialog() {
        PopUpMasterPacket nextPopup = displayPopupList[popupIndex];

        // A null entry is handled as if it had been closed, which moves on to the next entry or
        // finishes the chain.
        if (nextPopup == null) {
            Debug.Log("NextPopup is null.");
            OnClosedPopupImageDialog();
            return;
        }

        // D3 sets a minimum width of three digits: modelId 7 gives "popup_007" and 1234 gives
        // "popup_1234".
        string imgName = "popup_" + string.Format("{0:D3}", nextPopup.modelId);
        popupId = nextPopup.popUpId;

        Debug.Log("ShowPopupImageDialog: Show popup. popupId[" + popupId + "], path["+ imgName + "], title[" + nextPopup.title + "]");
        
        this.ImgDialog.initPopup(nextPopup.title, imgName, OnClosedPopupImageDialog);
        

        this.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.IMAGE, 2.0f);
    }

    /// <summary>
    /// Marks popupId as read (loads the stored list, appends, writes back) before checking whether
    /// more remain. Then it either shows the next popup or runs endPopupAction. With two popups,
    /// closing index 0 checks 2 &lt;= 1, which is false, so index 1 is shown; closing index 1
    /// checks 2 &lt;= 2 and runs the action.
    /// </summary>
    public void OnClosedPopupImageDialog() {
        Debug.Log("OnClosedPopupImageDialog: popupId[" + popupId + "], index[" + popupIndex + "]");
        // 表示済みポップアップを書き込み.
        PlayerPrefsUtil ppu = new PlayerPrefsUtil();
        List<int> readIdList = ppu.ReadPopupList;
        // Add does not check for an existing id, so the stored list can hold repeats.
        readIdList.Add(popupId);
        ppu.ReadPopupList = readIdList;

        MasterDataContainer masterData = MasterDataContainer.GetInstance();

        //表示可能なポップアップの全表示が完了したので、終了.
        if(this.displayPopupList.Count <= popupIndex+1){
            //終了処理アクションのDelegete登録時はアクション実行.
            if (this.endPopupAction != null) {
                this.endPopupAction();
            }
            // Cleared so the callback cannot run a second time for the same chain.
            this.endPopupAction = null;
            return;
        }
        
        popupIndex++;
        this.ShowPopupImageDialog();

    }

}
