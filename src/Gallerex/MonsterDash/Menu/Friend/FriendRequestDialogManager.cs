/*
 * Runs one yes/no/cancel dialog for friend requests and tracks whether it is open. Initialize
 * hides the dialog at zero scale and turns the dialog camera object off. OnOpenDialog turns the
 * camera on and opens the dialog, and OnCloseDialog closes it. Both update the inherited
 * IsDialogOpen flag and dialogType, which are shared state. When the close animation ends,
 * CompleteCloseHandler tidies up the camera and sends OnClosedYesNoCancelDialog to NotifyObj.
 */
using UnityEngine;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Menu.Common;

namespace Gallerex.MonsterDash.Menu.Friend
{
	public class FriendRequestDialogManager : BaseDialogManager {
		/// <summary>
		/// Set by OnOpenDialog and never reset, so after a close it still holds the last type.
		/// GetOpenDialogType hides that by checking IsDialogOpen.
		/// </summary>
		private DIALOG_TYPE dialogType;
		
		[SerializeField]
		private YesNoCancelDialog yesNoCancelDialog;
		
		public enum DIALOG_TYPE {
			NONE,    // 通常
			YESNOCANCEL,    // はい・いいえ・キャンセル
		}
		
		public YesNoCancelDialog YesNoCancelDialog {
			get {return yesNoCancelDialog;}
		}
		
		void Start () {
			Initialize();
		}
		
		void Update () {
			
		}
		
		/// <summary>
		/// フレンド申請用ダイアログ管理クラスの初期化
		/// </summary>
		public void Initialize() {
			// Zero scale keeps the dialog invisible until its own OnOpenDialog shows it.
			yesNoCancelDialog.transform.localScale = Vector3.zero;
			DialogCameraObj.SetActive(false);
		}
		
		/// <summary>
		/// ダイアログを開く
		/// </summary>
		/// <param name="type">ダイアログの種類</param>
        public void OnOpenDialog(DIALOG_TYPE type) {
			// Only YESNOCANCEL is handled. NONE leaves dialogType, the camera and IsDialogOpen
			// unchanged.
			switch (type)
			{
				case DIALOG_TYPE.YESNOCANCEL:
					dialogType = type;
					DialogCameraObj.SetActive(true);
					yesNoCancelDialog.OnOpenDialog();
					IsDialogOpen = true;
					break;
			}
		}
		
		/// <summary>
		/// ダイアログを閉じる
		/// </summary>
		public void OnCloseDialog() {
			// Prevents a second close from calling the dialog's close again and replaying the
			// sound.
			if (!IsDialogOpen)
			{
				return;
			}

            switch (dialogType)
            {
                case DIALOG_TYPE.YESNOCANCEL:
                    yesNoCancelDialog.OnCloseDialog();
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
			// Turns the camera collider back on, since other code disables it while a dialog is
			// shown.
			DialogCameraObj.GetComponent<BoxCollider2D>().enabled = true;
			// If a dialog was reopened before this close animation finished, IsDialogOpen is true
			// again and the camera must stay active.
			if (!IsDialogOpen)
			{
				DialogCameraObj.SetActive(false);
			}
			
			// 後始末したら、呼び出し元にダイアログを完全に閉じたことを通知する
			if (NotifyObj != null) {
				switch (dialogType)
				{
					case DIALOG_TYPE.YESNOCANCEL:
						// SendMessage calls the method with this name on NotifyObj's components,
						// so the caller learns that the close is complete.
						NotifyObj.SendMessage("OnClosedYesNoCancelDialog");
						break;
				}
				
			}
		}
		
		/// <summary>
		/// Returns NONE whenever the flag is clear, not the stale dialogType.
		/// </summary>
		public FriendRequestDialogManager.DIALOG_TYPE GetOpenDialogType() {
			if (IsDialogOpen) {
				return dialogType;
			} else {
				return DIALOG_TYPE.NONE;
			}
		}
	}
}
