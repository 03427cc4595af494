/*
 * Runs the numeric input dialog used for friend search and tracks whether it is open. Initialize
 * hides the dialog and the dialog camera object. OnOpenDialog sets the on-screen keyboard and
 * opens the dialog, and OnCloseDialog closes it. Both update the inherited IsDialogOpen flag and
 * dialogType. When the close animation ends, CompleteCloseHandler re-enables the camera collider,
 * hides the camera unless a dialog is open again, and sends OnClosedInputDialog to NotifyObj.
 */
using UnityEngine;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Menu.Common;

namespace Gallerex.MonsterDash.Menu.Friend
{
	public class FriendSearchDialogManager : BaseDialogManager {
		/// <summary>
		/// Kept after close and only reported through GetOpenDialogType while IsDialogOpen is true.
		/// </summary>
		private DIALOG_TYPE dialogType;
		
		[SerializeField]
		private InputDialog inputDialog;
		
		public enum DIALOG_TYPE {
			NONE,    // 通常
			INPUT,    // 入力
		}
		
		public InputDialog InputDialog {
			get {return inputDialog;}
		}
		
		void Start () {
			Initialize();
		}
		
		void Update () {
			
		}
		
		/// <summary>
		/// フレンド検索用ダイアログ管理クラスの初期化
		/// </summary>
		public void Initialize() {
			// Zero scale hides the dialog until its OnOpenDialog scales it in.
			inputDialog.transform.localScale = Vector3.zero;
			DialogCameraObj.SetActive(false);
		}
		
		/// <summary>
		/// ダイアログを開く
		/// </summary>
		/// <param name="type">ダイアログの種類</param>
        public void OnOpenDialog(DIALOG_TYPE type) {
            // Resets the keyboard before the switch, so a type other than INPUT does not keep the
            // number pad from an earlier open.
            InputDialog.UIInput.keyboardType = UIInput.KeyboardType.Default;
			switch (type)
			{
				case DIALOG_TYPE.INPUT:
					dialogType = type;
					DialogCameraObj.SetActive(true);
                    // The search takes a numeric player ID, so the on-screen keyboard becomes a
                    // number pad.
                    InputDialog.UIInput.keyboardType = UIInput.KeyboardType.NumberPad;
                    inputDialog.OnOpenDialog();
					IsDialogOpen = true;
					break;
			}
		}
		
		/// <summary>
		/// ダイアログを閉じる
		/// </summary>
		public void OnCloseDialog() {
			// An early return means a repeated close neither closes the dialog twice nor replays
			// the sound.
			if (!IsDialogOpen)
			{
				return;
			}

            switch (dialogType)
            {
                case DIALOG_TYPE.INPUT:
                    inputDialog.OnCloseDialog();
                    Singleton<SoundManager>.Instance.PlaySe("se05", false, 1.0f);
                    IsDialogOpen = false;
                    break;
            }
		}
		
		/// <summary>
		/// ダイアログを開くアニメーション完了時の処理
		/// </summary>
		public void CompleteOpenHandler() {
			if (NotifyObj != null) {
				switch (dialogType)
				{
				}
			}
		}
		
		/// <summary>
		/// ダイアログを閉じるアニメーション完了時の処理
		/// </summary>
		public void CompleteCloseHandler() {
			DialogCameraObj.GetComponent<BoxCollider2D>().enabled = true;
			// IsDialogOpen may already be true again if the dialog was reopened during the close
			// animation. In that case the camera stays active.
			if (!IsDialogOpen)
			{
				DialogCameraObj.SetActive(false);
			}
			
			// 後始末したら、呼び出し元にダイアログを完全に閉じたことを通知する
			if (NotifyObj != null) {
				switch (dialogType)
				{
					case DIALOG_TYPE.INPUT:
						// The receiver, such as FriendSearchUIManager.OnClosedInputDialog, decides
						// what happens after the full close.
						NotifyObj.SendMessage("OnClosedInputDialog");
						break;
				}
				
			}
		}
		
		/// <summary>
		/// Returns NONE while closed, even though dialogType still holds INPUT.
		/// </summary>
		public FriendSearchDialogManager.DIALOG_TYPE GetOpenDialogType() {
			if (IsDialogOpen) {
				return dialogType;
			} else {
				return DIALOG_TYPE.NONE;
			}
		}
	}
}
