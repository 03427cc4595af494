/*
 * Owns the seven dialogs of the other-menu screen and opens and closes one at a time on request.
 * Initialize hides them all by scaling them to zero and turns off the dialog camera. OnOpenDialog
 * records the requested type, turns the camera on, starts that dialog's opening and sets
 * IsDialogOpen; OnCloseDialog uses the recorded type to close the same dialog with a sound. The
 * completion handlers switch slider change forwarding on after opening and off after closing,
 * re-enable button taps, and turn the camera off once nothing is open. Slider volume changes
 * arriving here are forwarded to NotifyObj.
 */
using UnityEngine;

using Gallerex.MonsterDash.Menu.Monster.Data;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Friend.Data;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Definition;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Entity;

/// <summary>
/// その他メニュー画面ダイアログマネージャ
/// </summary>
public class OtherMenuDialogManager : BaseDialogManager 
{
    /// <summary>
    /// Each field must be assigned in the scene, since Initialize touches all seven without null
    /// checks.
    /// </summary>
    [SerializeField] private InputDialog inputDialog;					//入力ダイアログ
    [SerializeField] private SliderDialog sliderDialog;					//スライダーダイアログ
    [SerializeField] private TwoSliderDialog twoSliderDialog;			//スライダー２件ダイアログ
    [SerializeField] private CheckboxDialog checkboxDialog;				//チェックボックスダイアログ
    [SerializeField] private TwoCheckboxDialog twoCheckboxDialog;		//チェックボックス２件ダイアログ
    [SerializeField] private DataMigrationConfirmDialog dataMigrationConfirmDialog;	//データ引き継ぎ確認ダイアログ
    [SerializeField] private DataMigrationDialog dataMigrationDialog;	//データ引き継ぎダイアログ

    /// <summary>
    /// Callers reach each dialog through these getters to fill its contents; OnOpenDialog only
    /// opens it.
    /// </summary>
    public InputDialog InputDialog{
        get{return inputDialog;}
    }

    public SliderDialog SliderDialog{
        get{return sliderDialog;}
    }

    public TwoSliderDialog TwoSliderDialog{
        get{return twoSliderDialog;}
    }

    public CheckboxDialog CheckboxDialog{
        get{return checkboxDialog;}
    }

    public TwoCheckboxDialog TwoCheckboxDialog{
        get{return twoCheckboxDialog;}
    }

	public DataMigrationConfirmDialog DataMigrationConfirmDialog{
		get{return dataMigrationConfirmDialog;}
	}

	public DataMigrationDialog DataMigrationDialog{
		get{return dataMigrationDialog;}
	}

    /// <summary>
    /// NONE is 0. GetOpenDialogType reports it when nothing is open, and OnOpenDialog ignores it.
    /// </summary>
    public enum DIALOG_TYPE
    {
        NONE = 0,
        INPUT,
        SLIDER,
        TWO_SLIDER,
        CHECKBOX,
        TWO_CHECKBOX,
		DATA_MIGRATION_CONFIRM,
		DATA_MIGRATION,
    }
    /// <summary>
    /// Holds the last type opened. It is not reset on close, so later reads rely on IsDialogOpen to
    /// tell whether that dialog is still showing.
    /// </summary>
    private DIALOG_TYPE dialogType;

    //Use this for initialization
    void Start ()
    {
        Initialize();
    }
	
    //Update is called once per frame
    void Update ()
    {
        
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Initialize()
    {
        //ダイアログは表示しない。
        inputDialog.transform.localScale = Vector3.zero;
        // Zero scale hides a dialog without deactivating it. On opening, Slider.Update waits for
        // an x scale of 0.5 before applying its value.
        sliderDialog.transform.localScale = Vector3.zero;
        twoSliderDialog.transform.localScale = Vector3.zero;
        checkboxDialog.transform.localScale = Vector3.zero;
        twoCheckboxDialog.transform.localScale = Vector3.zero;
        dataMigrationConfirmDialog.transform.localScale = Vector3.zero;
        dataMigrationDialog.transform.localScale = Vector3.zero;
        
        DialogCameraObj.SetActive(false);
    }

    /// <summary>
    /// ダイアログのオープン
    /// </summary>
    public void OnOpenDialog(DIALOG_TYPE type)
    {
        // NONE, or any value without a case, leaves all state unchanged, so neither the camera nor
        // IsDialogOpen is touched.
        switch (type) {
        case OtherMenuDialogManager.DIALOG_TYPE.INPUT:
            // The type is stored before opening so the close and completion handlers act on this
            // dialog. Opening another dialog while one is open replaces the stored type, and only
            // the newer one will be closed by OnCloseDialog.
            dialogType = type;
            DialogCameraObj.SetActive(true);
            inputDialog.OnOpenDialog();
            IsDialogOpen = true;
            break;
        case OtherMenuDialogManager.DIALOG_TYPE.SLIDER:
            dialogType = type;
            DialogCameraObj.SetActive(true);
            sliderDialog.OnOpenDialog();
            IsDialogOpen = true;
            break;
        case OtherMenuDialogManager.DIALOG_TYPE.TWO_SLIDER:
            dialogType = type;
            DialogCameraObj.SetActive(true);
            twoSliderDialog.OnOpenDialog();
            IsDialogOpen = true;
            break;
        case OtherMenuDialogManager.DIALOG_TYPE.CHECKBOX:
            dialogType = type;
            DialogCameraObj.SetActive(true);
            checkboxDialog.OnOpenDialog();
            IsDialogOpen = true;
            break;
        case OtherMenuDialogManager.DIALOG_TYPE.TWO_CHECKBOX:
            dialogType = type;
            DialogCameraObj.SetActive(true);
            twoCheckboxDialog.OnOpenDialog();
            IsDialogOpen = true;
            break;
        case OtherMenuDialogManager.DIALOG_TYPE.DATA_MIGRATION_CONFIRM:
            dialogType = type;
            DialogCameraObj.SetActive(true);
            dataMigrationConfirmDialog.OnOpenDialog();
            IsDialogOpen = true;
            break;
		case OtherMenuDialogManager.DIALOG_TYPE.DATA_MIGRATION:
			dialogType = type;
			DialogCameraObj.SetActive(true);
			dataMigrationDialog.OnOpenDialog();
			IsDialogOpen = true;
			break;
        }
    }

    /// <summary>
    /// ダイアログのクローズ
    /// </summary>
    public void OnCloseDialog()
    {
        // A close request while nothing is open does nothing, so the close sound never plays
        // twice.
        if(!IsDialogOpen)
        {
            return;
        }

        switch(dialogType)
        {
        case OtherMenuDialogManager.DIALOG_TYPE.INPUT:
            inputDialog.OnCloseDialog();
            // se05 is the close sound for every dialog type here.
            SoundManager.Instance.PlaySe("se05", false, 1.0f);
            // The flag is cleared at once, before the closing finishes. CompleteCloseHandler
            // checks it later, so a dialog opened in the meantime keeps the camera on.
            IsDialogOpen = false;
            break;
        case OtherMenuDialogManager.DIALOG_TYPE.SLIDER:
            sliderDialog.OnCloseDialog();
            SoundManager.Instance.PlaySe("se05", false, 1.0f);
            IsDialogOpen = false;
            break;
        case OtherMenuDialogManager.DIALOG_TYPE.TWO_SLIDER:
            twoSliderDialog.OnCloseDialog();
            SoundManager.Instance.PlaySe("se05", false, 1.0f);
            IsDialogOpen = false;
            break;
        case OtherMenuDialogManager.DIALOG_TYPE.CHECKBOX:
            checkboxDialog.OnCloseDialog();
            SoundManager.Instance.PlaySe("se05", false, 1.0f);
            IsDialogOpen = false;
            break;
        case OtherMenuDialogManager.DIALOG_TYPE.TWO_CHECKBOX:
            twoCheckboxDialog.OnCloseDialog();
            SoundManager.Instance.PlaySe("se05", false, 1.0f);
            IsDialogOpen = false;
            break;
        case OtherMenuDialogManager.DIALOG_TYPE.DATA_MIGRATION_CONFIRM:
            dataMigrationConfirmDialog.OnCloseDialog();
            SoundManager.Instance.PlaySe("se05", false, 1.0f);
            IsDialogOpen = false;
            break;
		case OtherMenuDialogManager.DIALOG_TYPE.DATA_MIGRATION:
			dataMigrationDialog.OnCloseDialog();
			SoundManager.Instance.PlaySe("se05", false, 1.0f);
			IsDialogOpen = false;
			break;
        }
    }

    /// <summary>
    /// ダイアログのオープン完了通知ハンドラ
    /// </summary>
    public void CompleteOpenHandler()
    {
        // Slider flags are switched only while NotifyObj is set; button taps are re-enabled either
        // way.
        if (NotifyObj != null)
        {
            switch(dialogType)
            {
            case OtherMenuDialogManager.DIALOG_TYPE.INPUT:
                break;
            case OtherMenuDialogManager.DIALOG_TYPE.SLIDER:
                // From here on, Slider.OnValueChange updates its sprite and sends volume changes.
                // Before this, value changes during opening were ignored.
                sliderDialog.Slider.SetInitializeFlag(true);
                break;
            case OtherMenuDialogManager.DIALOG_TYPE.TWO_SLIDER:
                twoSliderDialog.Slider1.SetInitializeFlag(true);
                twoSliderDialog.Slider2.SetInitializeFlag(true);
                break;
            case OtherMenuDialogManager.DIALOG_TYPE.CHECKBOX:
                break;
            case OtherMenuDialogManager.DIALOG_TYPE.TWO_CHECKBOX:
                break;
            case OtherMenuDialogManager.DIALOG_TYPE.DATA_MIGRATION_CONFIRM:
                break;
            case OtherMenuDialogManager.DIALOG_TYPE.DATA_MIGRATION:
                break;
            }
        }

        MenuUIInfo info = MenuUIInfo.getInstance();
        // Taps are re-enabled through the shared menu state once opening has finished.
        info.IsButtonTapEnabled = true;
    }

    /// <summary>
    /// ダイアログのクローズ完了通知ハンドラ
    /// </summary>
    public void CompleteCloseHandler()
    {
        // The camera's BoxCollider2D is switched back on every time a close completes, whether or
        // not the camera then stays active.
        DialogCameraObj.GetComponent<BoxCollider2D>().enabled = true;
        // The camera is turned off only if no dialog was opened again since OnCloseDialog.
        if (!IsDialogOpen)
        {
            DialogCameraObj.SetActive(false);
        }

        if (NotifyObj != null)
        {
            switch(dialogType)
            {
            case OtherMenuDialogManager.DIALOG_TYPE.INPUT:
                break;
            case OtherMenuDialogManager.DIALOG_TYPE.SLIDER:
                // Forwarding is switched off again, so the deferred value set during the next
                // opening sends no volume message.
                sliderDialog.Slider.SetInitializeFlag(false);
                break;
            case OtherMenuDialogManager.DIALOG_TYPE.TWO_SLIDER:
                twoSliderDialog.Slider1.SetInitializeFlag(false);
                twoSliderDialog.Slider2.SetInitializeFlag(false);
                break;
            case OtherMenuDialogManager.DIALOG_TYPE.CHECKBOX:
                break;
            case OtherMenuDialogManager.DIALOG_TYPE.TWO_CHECKBOX:
                break;
            case OtherMenuDialogManager.DIALOG_TYPE.DATA_MIGRATION_CONFIRM:
                break;
            case OtherMenuDialogManager.DIALOG_TYPE.DATA_MIGRATION:
                break;
            }
        }
    }

    /// <summary>
    /// ダイアログの開閉を判定するためのハンドラ
    /// </summary>
    public DIALOG_TYPE GetOpenDialogType()
    {
        // Reports NONE after a close, even though dialogType still holds the last type.
        if (!IsDialogOpen)
        {
            return DIALOG_TYPE.NONE;
        }

        return dialogType;
    }

    /// <summary>
    /// スライダーのVolume調整通知ハンドラ
    /// </summary>
    public void OnSliderValueChange(Gallerex.MonsterDash.Menu.Common.Slider.SLIDER_KIND sliderKind)
    {
        if (NotifyObj != null)
        {
            // The message carries only the slider kind, not its value. DontRequireReceiver
            // tolerates a NotifyObj without that handler.
            NotifyObj.SendMessage("OnSliderValueChange", sliderKind, SendMessageOptions.DontRequireReceiver);
        }
    }

}
