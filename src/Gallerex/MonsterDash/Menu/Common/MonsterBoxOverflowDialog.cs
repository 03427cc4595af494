/*
 * Shows the monster box overflow dialog and records which of three ways out the player tapped.
 * Initialize clears the answer. CompleteOpenHandler marks the dialog open and re-enables button
 * taps. OnTapProc accepts a tap only while the dialog is open, stores the answer and closes the
 * dialog. CompleteCloseHandler hides the object and sends a message to the parent object, which
 * can then read dialogAnswer.
 */
using UnityEngine;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Menu.Common.Data;

namespace Gallerex.MonsterDash.Menu.Common
{
	/// <summary>
	/// モンスターボックスの所持数超過ダイアログ(拡張・合成・売却を選ぶ)
	/// </summary>
	public class MonsterBoxOverflowDialog : CommonDialog
	{
		#region field

		/// <summary>
		/// 選んだ答え
		/// </summary>
		public enum DIALOG_ANSWER
		{
			NONE,
			EXTENSION,
			FUSION,
			SALE,
		}

		/// <summary>
		/// 開いているか
		/// </summary>
		public bool isDialogOpen;

		#endregion

		#region property

		/// <summary>
		/// 選んだ答え(閉じるだけならNONE)
		/// </summary>
		public DIALOG_ANSWER dialogAnswer { get; private set; }

		#endregion

		#region method

		/// <summary>
		/// 初期化
		/// </summary>
		public void Initialize()
		{
			this.dialogAnswer = DIALOG_ANSWER.NONE;
		}

		/// <summary>
		/// 開始完了ハンドラ
		/// </summary>
		public new void CompleteOpenHandler()
		{
			MenuUIInfo.getInstance().IsButtonTapEnabled = true;
			this.isDialogOpen = true;
			if (this.DialogParentObj != null)
			{
				// With DontRequireReceiver, a parent that has no OnOpenedMonsterBoxOverflowDialog
				// method gets no error.
				this.DialogParentObj.SendMessage("OnOpenedMonsterBoxOverflowDialog", SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>
		/// 終了完了ハンドラ
		/// </summary>
		public new void CompleteCloseHandler()
		{
			this.isDialogOpen = false;
			this.gameObject.SetActive(false);
			if (this.DialogParentObj != null)
			{
				this.DialogParentObj.SendMessage("OnClosedMonsterBoxOverflowDialog", SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>
		/// ダイアログボタンタップ処理
		/// </summary>
		public new void OnTapProc(ButtonName btnName)
		{
			// Taps that arrive before the open handler has run, or after an answer was taken, are
			// ignored, so a double tap sets dialogAnswer only once.
			if (!this.isDialogOpen)
			{
				return;
			}

			switch (btnName.getButtonName())
			{
				case ButtonNameDefine.SHOP_EXTENSION_MONSTER_BOX:
					this.dialogAnswer = DIALOG_ANSWER.EXTENSION;
					OnPlaySe_Ok();
					break;
				case ButtonNameDefine.MONSTER_FUSION:
					this.dialogAnswer = DIALOG_ANSWER.FUSION;
					OnPlaySe_Ok();
					break;
				case ButtonNameDefine.MONSTER_SALE:
					this.dialogAnswer = DIALOG_ANSWER.SALE;
					OnPlaySe_Ok();
					break;
				// Any button not listed counts as cancel and leaves the answer NONE.
				default:
					this.dialogAnswer = DIALOG_ANSWER.NONE;
					OnPlaySe_Cancel();
					break;
			}
			// Cleared before closing so that further taps return at the guard above until the
			// dialog opens again.
			this.isDialogOpen = false;
			OnCloseDialog();
		}

		#endregion
	}
}
