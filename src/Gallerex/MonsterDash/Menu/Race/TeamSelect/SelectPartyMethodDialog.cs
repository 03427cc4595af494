/*
 * Sets up the dialog for choosing how to apply for party play. It localizes the labels of the
 * match-code, anybody-OK and cancel buttons, initializes the base dialog at a fixed size with a
 * localized title and message, and centres the message. Button taps are forwarded to the parent's
 * OnTapDialogProc after menu taps are re-enabled.
 */
using UnityEngine;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.Race.TeamSelect
{
	/// <summary>
	/// パーティー申請ダイアログ.
	/// </summary>
	public class SelectPartyMethodDialog : CommonDialog
	{
		/// <summary>
		/// 初期表示用の幅.
		/// </summary>
		public const int DEFAULT_WIDTH = 608;	

		/// <summary>
		/// 初期表示用の高さ.
		/// </summary>
		public const int DEFAULT_HEIGHT = 538;
		
		/// <summary>
		/// マッチングコード入力ボタンのラベル.
		/// </summary>
		[SerializeField]
		private UILabel matchCodeBtnLabel;
		
		/// <summary>
		/// 誰でもOKボタンのラベル.
		/// </summary>
		[SerializeField]
		private UILabel anybodyBtnLabel;
		
		/// <summary>
		/// キャンセルボタンのラベル.
		/// </summary>
		[SerializeField]
		private UILabel cancelBtnLabel;
		
        /// <summary>
        /// パーティー申請方法選択ダイアログ初期化.
        /// </summary>
        public void initSelectPartyMethod()
        {
			this.matchCodeBtnLabel.text = ExLocalization.Get("Menu_Race_Publish_MatchCode");
			this.anybodyBtnLabel.text = ExLocalization.Get("Menu_Race_Anybody_OK");
			this.cancelBtnLabel.text = ExLocalization.Get("Common_Cancel");
        	
			string title = ExLocalization.Get("Menu_Race_PartyPlay_Method_Title");
			string message = ExLocalization.Get("Menu_Race_PartyPlay_Method_Detail");
			// The button labels are set before base.init; the title and message are applied by the
			// base dialog.
			base.init (0, DEFAULT_WIDTH, DEFAULT_HEIGHT, title, message);

			// DetailLabel is the base dialog's message label, set by the init call just above.
			DetailLabel.alignment = NGUIText.Alignment.Center;
        }

		/// <summary>
		/// ハンドル1閉じる通知.
		/// </summary>
		/// <param name="btnName">ボタン名称</param>
		public void OnTapProc(ButtonName btnName)
		{
			if (this.DialogParentObj != null)
			{
				MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
				menuUIInfo.IsButtonTapEnabled = true;
				// Menu taps are turned back on first, so the parent handler runs with taps
				// enabled. DontRequireReceiver avoids an error if the parent has no
				// OnTapDialogProc.
				this.DialogParentObj.SendMessage("OnTapDialogProc", btnName, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
