/*
 * Shows a dialog, built on CommonDialog, with the gold, silver and bronze trophy target times of a
 * race series. initWithBtn must be called before the dialog is shown. It hands the base init the
 * sprite's current y position and size along with a localized title, and then fills the three time
 * labels and the close label. When opening finishes, button taps are turned back on through the
 * shared MenuUIInfo. When closing finishes, the parent object is notified by a Unity message.
 */
using UnityEngine;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.GallerexSDK;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Menu.Race.StageSelect.Dialog {
/// <summary>
/// 競争_ステージ選択_各種スコア閲覧ボタンダイアログ表示クラス。
/// </summary>
public class StandardTimeDialog : CommonDialog {
    // ダイアログスプライト
    [SerializeField]
    private UISprite dialogSprite;
    // 黄金トロフィーラベル
    [SerializeField]
    private UILabel goldTrophyTimeLabel;
    // 銀トロフィーラベル
    [SerializeField]
    private UILabel silverTrophyTimeLabel;
    // 銅トロフィーラベル
    [SerializeField]
    private UILabel bronzeTrophyTimeLabel;
    // 閉じるラベル
    [SerializeField]
    private UILabel closeLabel;

    public void initWithBtn(RaceSeriesPacket raceSeriesPacket) {
        // The local y position is cast to int, so any fractional part is truncated before it
        // reaches the base init.
        int dialogPos = (int)this.dialogSprite.gameObject.transform.localPosition.y;
        int width = this.dialogSprite.width;
        int height = this.dialogSprite.height;
        string title = ExLocalization.Get("Menu_Race_StandardTimeDialog_Title");
        this.init(dialogPos, width, height, title, null);

        // A null packet clears the labels, so times from an earlier use of the dialog are not left
        // showing.
        if (raceSeriesPacket != null) {
            // タイム表示
            this.goldTrophyTimeLabel.text = LapTime.ConverLapTime(raceSeriesPacket.goldTropyTime);
            this.silverTrophyTimeLabel.text = LapTime.ConverLapTime(raceSeriesPacket.silverTropyTime);
            this.bronzeTrophyTimeLabel.text = LapTime.ConverLapTime(raceSeriesPacket.bronzeTropyTime);
        } else {
            this.goldTrophyTimeLabel.text = string.Empty;
            this.silverTrophyTimeLabel.text = string.Empty;
            this.bronzeTrophyTimeLabel.text = string.Empty;
        }
        // ボタン
        this.closeLabel.text = ExLocalization.Get("Menu_Race_StandardTimeDialog_CloseBtn");
    }

    /// <summary>
    /// ダイアログを開き終わったイベントハンドラ
    /// </summary>
    public void CompleteOpenHandler() {
        // This flag lives on the shared MenuUIInfo, so setting it re-enables taps for every
        // handler that checks it, such as OnTapProc on the entry select screen.
        MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
        // ボタンタップを有効にする
        menuUIInfo.IsButtonTapEnabled = true;
    }

    /// <summary>
    /// ダイアログを閉じ終わったイベントハンドラ
    /// </summary>
    public void CompleteCloseHandler() {
        // With no parent set nothing is sent, and DontRequireReceiver keeps Unity from logging an
        // error when the parent has no OnClosedStandardTimeDialog method.
        if (DialogParentObj != null) {
            DialogParentObj.SendMessage("OnClosedStandardTimeDialog", SendMessageOptions.DontRequireReceiver);
        }
    }
}
}
