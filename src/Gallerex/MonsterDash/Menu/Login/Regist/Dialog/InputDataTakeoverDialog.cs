/*
 * Collects a player id and a data takeover code and hands them to the registration UI manager.
 * Update re-tints the takeover button every frame by the same rule the tap handler enforces: a
 * 9-character player id and a non-empty code. The Back button clears both values on the manager
 * before delegating. The open handler turns the shared tap flag back on, and the close handler
 * notifies the parent object by method name.
 */
using UnityEngine;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;

namespace Gallerex.MonsterDash.Menu.Login.Regist.Dialog
{
	/// <summary>
	/// Input data takeover dialog.
	/// </summary>
	public class InputDataTakeoverDialog:CommonDialog
	{
		[SerializeField]
		private RegistUIManager uiManager = null;
		[SerializeField]
		private UIInput inputPlayerId = null;
		[SerializeField]
		private UIInput inputDataTakeoverCode = null;
		[SerializeField]
		private UIButton dataTakeoverBtn = null;
		
		/*
		 * プロパティ　
		*/
		/// <summary>
		/// 引継ぎ情報入力　プレイヤーID
		/// </summary>
		/// <value>The input player identifier.</value>
		public UIInput InputPlayerId {
			get {
				return this.inputPlayerId;
			}
		}

		/// <summary>
		/// 引き継ぎコード入力
		/// </summary>
		/// <value>The input data takeover code.</value>
		public UIInput InputDataTakeoverCode {
			get {
				return this.inputDataTakeoverCode;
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
			// For example, "123456789" with code "a" gives white, while an 8-character id gives
			// gray. The tint is only visual, because the tap handler repeats the check.
			if(inputPlayerId.value.Length == 9 && inputDataTakeoverCode.value.Length > 0) {
				dataTakeoverBtn.defaultColor = Color.white;
				dataTakeoverBtn.hover = Color.white;
				dataTakeoverBtn.pressed = Color.white;
				dataTakeoverBtn.gameObject.GetComponentInChildren<UILabel>().color = Color.white;
			}else {
				dataTakeoverBtn.defaultColor = Color.gray;
				dataTakeoverBtn.hover = Color.gray;
				dataTakeoverBtn.pressed = Color.gray;
				dataTakeoverBtn.gameObject.GetComponentInChildren<UILabel>().color = Color.gray;
			}
		}
		
		public void CompleteOpenHandler ()
		{
			MenuUIInfo menuInfo = MenuUIInfo.getInstance();
			// OnTapDialogProc returns early while this shared flag is false, so taps do nothing
			// until this runs.
			menuInfo.IsButtonTapEnabled = true;
		}
		
		public void CompleteCloseHandler ()
		{
			// Nothing is sent when no parent object is set.
			if (this.DialogParentObj != null) {
				this.DialogParentObj.SendMessage ("OnClosedInputDataTakeoverDialog");
			}
		}
		
		//=====================================================
		// ダイアログ中のボタン名
		//=====================================================
		public void OnTapDialogProc (ButtonName btnName) {
			// Button names other than the two cases fall through the switch and do nothing.
			string name = btnName.getButtonName();
			MenuUIInfo menuInfo = MenuUIInfo.getInstance();
			if (!menuInfo.IsButtonTapEnabled) {
				return;
			}
			switch(name)
			{
			case "TakeOverBtn":
				// The same rule Update uses for the tint, so a gray button ignores the tap.
				if(inputPlayerId.value.Length != 9 || inputDataTakeoverCode.value.Length == 0) {
					return;
				}
				// Both values are stored before delegating, so the manager's handler can read
				// them.
				this.uiManager.dataTakeoverPlayerId = inputPlayerId.value;
				this.uiManager.dataTakeoverCode = inputDataTakeoverCode.value;
				this.uiManager.OnTapDialogProc (btnName);
				break;
			case "BackBtn":
				// Clears the values so a later takeover does not reuse ones entered earlier.
				this.uiManager.dataTakeoverPlayerId = string.Empty;
				this.uiManager.dataTakeoverCode = string.Empty;
				this.uiManager.OnTapDialogProc (btnName);
				break;
			}
		}
	}
}
