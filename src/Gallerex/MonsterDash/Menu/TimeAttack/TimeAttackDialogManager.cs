/*
 * Controls three time-attack dialogs (top, ranking record detail and ranking jump) that share one
 * dialog camera. Initialize shrinks each dialog to 0.01 scale and hides it, and also hides the
 * camera. OnOpenDialog records the chosen type, shows the camera and that dialog, and sets
 * IsDialogOpen. OnCloseDialog asks the recorded dialog to close and clears the flag, but the
 * objects stay active until CompleteCloseHandler hides them. OnTapJumpButton passes a rank on to
 * NotifyObj.
 */
using Gallerex.MonsterDash.Manager;
using Gallerex.Sdk.NguiEx;
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.TimeAttack {
	public class TimeAttackDialogManager : BaseDialogManager {
		
		// ダイアログタイプ
		public enum DIALOG_TYPE {
			NONE,
			
			// タイムアタックTOP
			TIMEATTACK_TOP,
			
			// タイムアタックランキング/記録詳細
			TIMEATTACK_RANKING_RECORD,
			
			// タイムアタックランキング/ジャンプ
			TIMEATTACK_RANKING_JUMP
		}
		
		/// <summary>
		/// Type of the dialog opened most recently. Closing does not reset it, so
		/// CompleteCloseHandler can still tell which dialog to hide after IsDialogOpen turns false.
		/// </summary>
		DIALOG_TYPE dialogType;
		
		//--------------------------------------------------
		// Dialog reference
		//--------------------------------------------------
		// タイムアタックTOP
		[SerializeField]
		TimeAttackTopDialog timeAttackTopDialog;
		public TimeAttackTopDialog TimeAttackTopDialog {
			get {return timeAttackTopDialog;}
		}
		
		// タイムアタックランキング/記録詳細
		[SerializeField]
		TimeAttackRankingRecordDialog timeAttackRankingRecordDialog;
		public TimeAttackRankingRecordDialog TimeAttackRankingRecordDialog {
			get {return timeAttackRankingRecordDialog;}
		}
		
		// タイムアタックランキング/ジャンプ
		[SerializeField]
		TimeAttackRankingJumpDialog timeAttackRankingJumpDialog;
		public TimeAttackRankingJumpDialog TimeAttackRankingJumpDialog {
			get {return timeAttackRankingJumpDialog;}
		}
		
		/// <summary>
		/// Unity calls Start once before the first frame, so every dialog starts hidden even if no
		/// other code calls Initialize.
		/// </summary>
		void Start () {
			Initialize();
		}
		
		// 初期化
		public void Initialize() {
			// タイムアタックTOPダイアログ
			TimeAttackTopDialog.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			// This class never changes the 0.01 scale again. OnOpenDialog only reactivates the
			// object and calls the dialog's own OnOpenDialog.
			TimeAttackTopDialog.gameObject.SetActive(false);
			
			// タイムアタックランキング/記録詳細ダイアログ
			TimeAttackRankingRecordDialog.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			TimeAttackRankingRecordDialog.gameObject.SetActive(false);
			
			// タイムアタックランキング/ジャンプダイアログ
			TimeAttackRankingJumpDialog.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			TimeAttackRankingJumpDialog.gameObject.SetActive(false);
			
			// ダイアログカメラを無効にしておく
			DialogCameraObj.SetActive(false);
		}
		
		// ダイアログ表示
		public void OnOpenDialog(DIALOG_TYPE type) {
			// NONE and any other value fall to default and change nothing, so dialogType and
			// IsDialogOpen keep their old values.
			switch (type) {
			case DIALOG_TYPE.TIMEATTACK_TOP:
				dialogType = type;
				DialogCameraObj.SetActive(true);
				timeAttackTopDialog.gameObject.SetActive(true);
				timeAttackTopDialog.OnOpenDialog();
				IsDialogOpen = true;
				break;
			case DIALOG_TYPE.TIMEATTACK_RANKING_RECORD:
				dialogType = type;
				DialogCameraObj.SetActive(true);
				timeAttackRankingRecordDialog.gameObject.SetActive(true);
				timeAttackRankingRecordDialog.OnOpenDialog();
				IsDialogOpen = true;
				break;
			case DIALOG_TYPE.TIMEATTACK_RANKING_JUMP:
				dialogType = type;
				DialogCameraObj.SetActive(true);
				timeAttackRankingJumpDialog.gameObject.SetActive(true);
				timeAttackRankingJumpDialog.OnOpenDialog();
				IsDialogOpen = true;
				break;
			default:
				break;
			}
		}
		
		// 閉じる
		public void OnCloseDialog() {
			// Stops a second close: without this check, a repeated tap would call the dialog's
			// OnCloseDialog again and replay the sound.
			if(!IsDialogOpen) {
				return;
			}
			
			// Only the flag is cleared here. The camera and the dialog object stay active until
			// CompleteCloseHandler runs.
			switch (dialogType) {
			case DIALOG_TYPE.TIMEATTACK_TOP:
				timeAttackTopDialog.OnCloseDialog();
				Singleton<SoundManager>.Instance.PlaySe("se05");
				IsDialogOpen = false;
				break;
			case DIALOG_TYPE.TIMEATTACK_RANKING_RECORD:
				timeAttackRankingRecordDialog.OnCloseDialog();
				Singleton<SoundManager>.Instance.PlaySe("se05");
				IsDialogOpen = false;
				break;
			case DIALOG_TYPE.TIMEATTACK_RANKING_JUMP:
				timeAttackRankingJumpDialog.OnCloseDialog();
				Singleton<SoundManager>.Instance.PlaySe("se05");
				IsDialogOpen = false;
				break;
			default:
				break;
			}
		}
		
		/// <summary>
		/// Completes the open handler.
		/// </summary>
		public void CompleteOpenHandler() {
			// Every case is empty, so this handler has no effect for any dialog type, whether or
			// not NotifyObj is set.
			if (NotifyObj != null) {
				switch (dialogType) {
					//--------------------------------------------------
					// タイムアタック
					//--------------------------------------------------
					case DIALOG_TYPE.TIMEATTACK_TOP:
						break;
					
					case DIALOG_TYPE.TIMEATTACK_RANKING_RECORD:
						break;
					//--------------------------------------------------
					// others
					//--------------------------------------------------
					
					default:
						break;
				}
			}
		}
		
		/// <summary>
		/// Completes the close handler.
		/// </summary>
		public void CompleteCloseHandler() {
			// The camera's BoxCollider2D is re-enabled on every completed close, even when a
			// dialog has been reopened in the meantime.
			DialogCameraObj.GetComponent<BoxCollider2D>().enabled = true;
			// If OnOpenDialog ran again before this callback, IsDialogOpen is true again, so the
			// camera and dialog are left showing.
			if (!IsDialogOpen) {
				DialogCameraObj.SetActive(false);
				
				switch (dialogType) {
				case DIALOG_TYPE.TIMEATTACK_TOP:
					timeAttackTopDialog.gameObject.SetActive(false);
					break;
				case DIALOG_TYPE.TIMEATTACK_RANKING_RECORD:
					timeAttackRankingRecordDialog.gameObject.SetActive(false);
					break;
				case DIALOG_TYPE.TIMEATTACK_RANKING_JUMP:
					timeAttackRankingJumpDialog.gameObject.SetActive(false);
					break;
				default:
					break;
				}
			}
		}
		
		/// <summary>
		/// ダイアログを開いた時のダイアログタイプを返す
		/// </summary>
		/// <returns>ダイアログタイプ</returns>
		public DIALOG_TYPE GetOpenDialogType() {
			// Returns NONE while nothing is open, even though dialogType still holds the last
			// opened type.
			if (!IsDialogOpen) {
				return DIALOG_TYPE.NONE;
			}
			
			return dialogType;
		}
		
		public void OnTapJumpButton(int targetRank) {
			// With no NotifyObj the rank is dropped. DontRequireReceiver keeps SendMessage from
			// logging an error when the target has no such method.
			if (NotifyObj != null) {
				NotifyObj.SendMessage("OnTapJumpButton", targetRank, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
