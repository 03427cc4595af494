/*
 * Controls the two dialogs of the team select screen, the reject entry dialog and the select party
 * method dialog, together with a shared dialog camera object. OnOpenDialog records the open dialog
 * in dialogType, shows the camera and that dialog, and sets IsDialogOpen. OnCloseDialog asks that
 * dialog to close, plays a sound effect and clears the flag. CompleteCloseHandler then hides the
 * camera and the dialog object, but only if IsDialogOpen is still false. GetOpenDialogType reports
 * NONE whenever no dialog is open.
 */
using UnityEngine;
using Gallerex.MonsterDash.Common.Exceptions;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Menu.Race.TeamSelect
{
    /// <summary>
    /// 対戦準備画面のダイアログ管理クラス
    /// </summary>
    public class RaceTeamSelectDialogManager : BaseDialogManager
    {

        public enum DIALOG_TYPE
        {
            /// <summary> なし </summary>
            NONE = 0,
            /// <summary> 出場不可 </summary>
            REJECT_ENTRY = 1,
            /// <summary> Party選択方法 </summary>
            SELECT_PARTY_METHOD = 2,
        }
    
        /// <summary>
        /// Last dialog opened; it keeps its value after closing, so IsDialogOpen decides whether it
        /// is still current.
        /// </summary>
        DIALOG_TYPE dialogType;

        [SerializeField]
        private RejectEntryDialog rejectEntryDialog;
        public RejectEntryDialog RejectEntryDialog { get { return rejectEntryDialog; } }
        [SerializeField]
        private SelectPartyMethodDialog selectPartyMethodDialog;
        public SelectPartyMethodDialog SelectPartyMethodDialog { get { return selectPartyMethodDialog; } }

        void Start()
        {
            Initialize();
        }

        public void Initialize()
        {
            // Both dialogs start shrunk to 0.01 scale and inactive, with the dialog camera hidden,
            // until OnOpenDialog is called.
            rejectEntryDialog.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            selectPartyMethodDialog.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

            rejectEntryDialog.gameObject.SetActive(false);
            selectPartyMethodDialog.gameObject.SetActive(false);

            DialogCameraObj.SetActive(false);
        }

        /// <summary>
        /// ダイアログを開く処理の分岐
        /// </summary>
        /// <param name="type"></param>
        public void OnOpenDialog(DIALOG_TYPE type)
        {
            // NONE and any other value fall to default and change nothing, so dialogType and
            // IsDialogOpen stay as they were.
            switch (type)
            {
                case DIALOG_TYPE.REJECT_ENTRY: // 出場不可
                    dialogType = type;
                    DialogCameraObj.SetActive(true);
                    rejectEntryDialog.gameObject.SetActive(true);
                    rejectEntryDialog.OnOpenDialog();
                    IsDialogOpen = true;
                    break;
                case DIALOG_TYPE.SELECT_PARTY_METHOD: // パーティ選択方法
                    dialogType = type;
                    DialogCameraObj.SetActive(true);
                    selectPartyMethodDialog.gameObject.SetActive(true);
                    selectPartyMethodDialog.OnOpenDialog();
                    IsDialogOpen = true;
                    break;
                default:
                    break;
            }
        }

        public void OnCloseDialog()
        {
            // Returns early when no dialog is open, so a repeated close neither replays the sound
            // nor calls the dialog's OnCloseDialog twice.
            if (!IsDialogOpen) { return; }

            switch (dialogType)
            {
                case DIALOG_TYPE.REJECT_ENTRY: // 出場不可
                    // メッセージ終了
                    rejectEntryDialog.OnCloseDialog();
                    // SEを再生
                    SoundManager.Instance.PlaySe("se05");
                    // The dialog object stays active here; it is deactivated in
                    // CompleteCloseHandler.
                    IsDialogOpen = false;
                    break;
                case DIALOG_TYPE.SELECT_PARTY_METHOD: // パーティ選択方法
                    selectPartyMethodDialog.OnCloseDialog();
                    // SEを再生
                    SoundManager.Instance.PlaySe("se05");
                    IsDialogOpen = false;
                    break;
                default:
                    break;
            }
        }

        public void CompleteOpenHandler()
        {
            if (NotifyObj != null)
            {
                switch (dialogType)
                {
                    case DIALOG_TYPE.REJECT_ENTRY: // 出場不可
                        break;
                    case DIALOG_TYPE.SELECT_PARTY_METHOD: // パーティ選択方法
                        break;
                    default:
                        break;
                }
            }
        }

        public void CompleteCloseHandler()
        {
            // The collider on the dialog camera object is enabled on every call, whether or not a
            // dialog is still open.
            DialogCameraObj.GetComponent<BoxCollider2D>().enabled = true;

            // If a dialog was opened again before this handler ran, IsDialogOpen is true and the
            // camera and dialog stay visible.
            if (!IsDialogOpen)
            {
                DialogCameraObj.SetActive(false);

                switch (dialogType)
                {
                    case DIALOG_TYPE.REJECT_ENTRY: // 出場不可
                        rejectEntryDialog.gameObject.SetActive(false);
                        break;
                    case DIALOG_TYPE.SELECT_PARTY_METHOD: // Party選択方法
                        selectPartyMethodDialog.gameObject.SetActive(false);
                        // 不具合防止 ダイアログ閉じて下層ボタン反応しませんをケアする為、フラグ戻す
                        MenuUIInfo.getInstance().IsButtonTapEnabled = true;
                        break;
                    default:
                        break;
                }
            }

            if (NotifyObj != null)
            {
                switch (dialogType)
                {
                    case DIALOG_TYPE.REJECT_ENTRY: // 出場不可
                        break;
                    case DIALOG_TYPE.SELECT_PARTY_METHOD: // Party選択方法
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 現在開いているダイアログのタイプを取得
        /// </summary>
        /// <returns></returns>
        public DIALOG_TYPE GetOpenDialogType()
        {
            if (!IsDialogOpen)
            {
                return DIALOG_TYPE.NONE;
            }

            return dialogType;
        }
    }
}
