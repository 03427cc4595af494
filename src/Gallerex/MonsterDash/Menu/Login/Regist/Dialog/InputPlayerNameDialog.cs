/*
 * Collects a player nickname and passes it to the registration UI manager. Update tints the OK
 * button white when the input has text and gray when it is empty. The tap handler requires both a
 * non-empty name and the shared tap flag, then copies the name onto the manager before delegating.
 * The open handler re-enables taps, and the close handler notifies the parent object by method
 * name.
 */
using UnityEngine;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;

namespace Gallerex.MonsterDash.Menu.Login.Regist.Dialog
{
	/// <summary>
	/// Input player name dialog.
	/// </summary>
	public class InputPlayerNameDialog:CommonDialog
	{
		[SerializeField]
		private RegistUIManager uiManager = null;
		[SerializeField]
		private UIInput inputPlayerName = null;
		[SerializeField]
		private UIButton okBtn = null;
		
		/*
		 * プロパティ　
		*/
		/// <summary>
		/// プレイヤー名入力（ニックネーム）
		/// </summary>
		/// <value>The input player name.</value>
		public UIInput InputPlayerName {
			get {
				return this.inputPlayerName;
			}
		}

		//--------------------------------
		// このクラスが使用する Unity イベント
		//--------------------------------
		void Start()
		{
		}
		
		void Update()
		{
			// Only the length is checked, so a name made only of spaces still counts as entered.
			if(inputPlayerName.value.Length > 0) {
				okBtn.defaultColor = Color.white;
				okBtn.hover = Color.white;
				okBtn.pressed = Color.white;
				okBtn.gameObject.GetComponentInChildren<UILabel>().color = Color.white;
			}else {
				okBtn.defaultColor = Color.gray;
				okBtn.hover = Color.gray;
				okBtn.pressed = Color.gray;
				okBtn.gameObject.GetComponentInChildren<UILabel>().color = Color.gray;
			}
		}
		
		/// <summary>
		/// Re-enables taps in the shared MenuUIInfo, which OnTapDialogProc checks first.
		/// </summary>
		public void CompleteOpenHandler ()
		{
			MenuUIInfo menuInfo = MenuUIInfo.getInstance();
			menuInfo.IsButtonTapEnabled = true;
		}
		
		public void CompleteCloseHandler ()
		{
			// Nothing is sent when no parent object is set.
			if (this.DialogParentObj != null) {
				this.DialogParentObj.SendMessage ("OnClosedInputPlayerNameDialog");
			}
		}
		
		//=====================================================
		// ダイアログ中のボタン名
		//=====================================================
		/// <summary>
		/// ダイアログ内のボタンクリック時の処理
		/// </summary>
		/// <param name="btnName">Button name.</param>
		public void OnTapDialogProc (ButtonName btnName) {
			MenuUIInfo menuInfo = MenuUIInfo.getInstance();
			// The button name is never checked, so any dialog button passing these two checks
			// sends the name on.
			if (!menuInfo.IsButtonTapEnabled || inputPlayerName.value.Length == 0) {
				return;
			}
			// Stored before delegating, so the manager's handler can read the name.
			this.uiManager.playerName = inputPlayerName.value;
			// The brackets make leading or trailing spaces in the name visible in the log.
			Debug.Log("uiManager.playerName ["+this.uiManager.playerName+"]");
			this.uiManager.OnTapDialogProc (btnName);
		}
	}
}
