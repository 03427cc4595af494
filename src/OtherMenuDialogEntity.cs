/*
 * Plain settings holder describing one dialog for the other-menu screen. It holds the texts, the
 * checkbox, slider and data-transfer label and value lists, the layout numbers, the button text,
 * and which dialog kind to show. It has no behavior beyond the constructor's defaults, so keeping
 * fields consistent, such as matching list lengths, is up to whoever fills it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// その他メニュー画面ダイアログ表示情報
/// </summary>
public class OtherMenuDialogEntity
{
    public string Title{
        get{return title;}
        set{title=value;}
    }
    private string title;

    public string Detail{
        get{return detail;}
        set{detail=value;}
    }
    private string detail;

    public string Notice{
        get{return notice;}
        set{notice=value;}
    }
    private string notice;

    /// <summary>
    /// Labels and values live in separate lists, and nothing here keeps their lengths equal. A
    /// reader pairing them by index has to check the counts.
    /// </summary>
    public List<string> CheckboxLabels{
        get{return checkboxLabels;}
        set{checkboxLabels=value;}
    }
    private List<string> checkboxLabels;

    public List<bool> CheckboxValues{
        get{return checkboxValues;}
        set{checkboxValues=value;}
    }
    private List<bool> checkboxValues;

    public List<string> SliderLabels{
        get{return sliderLabels;}
        set{sliderLabels=value;}
    }
    private List<string> sliderLabels;

    public List<float> SliderValues{
        get{return sliderValues;}
        set{sliderValues=value;}
    }
    private List<float> sliderValues;

    public List<string> DataMigrationLabels{
        get{return dataMigrationLabels;}
        set{dataMigrationLabels=value;}
    }
    private List<string> dataMigrationLabels;

    public List<string> DataMigrationValues{
        get{return dataMigrationValues;}
        set{dataMigrationValues=value;}
    }
    private List<string> dataMigrationValues;

    public NGUIText.Alignment Align{
        get{return align;}
        set{align=value;}
    }
    private NGUIText.Alignment align;

    public int DetailFontSize{
        get{return detailFontSize;}
        set{detailFontSize=value;}
    }
    private int detailFontSize;

    public int PositionY{
        get{return positionY;}
        set{positionY = value;}
    }
    private int positionY;

    public int DialogWidth{
        get{return dialogWidth;}
        set{dialogWidth=value;}
    }
    private int dialogWidth;

    public int DialogHeight{
        get{return dialogHeight;}
        set{dialogHeight=value;}
    }
    private int dialogHeight;

    public string BtnText{
        get{return btnText;}
        set{btnText=value;}
    }
    private string btnText;

    /// <summary>
    /// Two separate kinds are held, one from CommonDialogUIManager and one from
    /// OtherMenuDialogManager; each starts at NONE.
    /// </summary>
    public CommonDialogUIManager.DIALOG_TYPE CommonDialogType{
        get{return commonDialogType;}
        set{commonDialogType=value;}
    }
    private CommonDialogUIManager.DIALOG_TYPE commonDialogType;

    public OtherMenuDialogManager.DIALOG_TYPE OtherMenuDialogType{
        get{return otherMenuDialogType;}
        set{otherMenuDialogType=value;}
    }
    private OtherMenuDialogManager.DIALOG_TYPE otherMenuDialogType;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public OtherMenuDialogEntity ()
    {
        this.title = String.Empty;
        this.detail = String.Empty;
        this.notice = String.Empty;
        this.align = NGUIText.Alignment.Automatic;
        // The body font size defaults to 24, and Align defaults to NGUI's Automatic alignment.
        this.detailFontSize = 24;
        this.commonDialogType = CommonDialogUIManager.DIALOG_TYPE.NONE;
        this.otherMenuDialogType = OtherMenuDialogManager.DIALOG_TYPE.NONE;
        this.positionY = 0;
        // Width and height start at 0. Of the dialogs shown, only DataMigrationConfirmDialog takes
        // a size from its caller; the rest use their own constants.
        this.dialogWidth = 0;
        this.dialogHeight = 0;
        // btnText alone starts null. If it is passed on as okTxt, InputDialog treats null like
        // empty and shows the localized OK text.
        this.btnText = null;

        // All six lists start empty, never null, so callers can Add without creating them first.
        checkboxLabels = new List<string>();
        checkboxValues = new List<bool>();
        sliderLabels = new List<string>();
        sliderValues = new List<float>();
        dataMigrationLabels = new List<string>();
        dataMigrationValues = new List<string>();
    }
}
