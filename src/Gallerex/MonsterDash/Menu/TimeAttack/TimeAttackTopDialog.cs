/*
 * Sets up the time attack top dialog: the attack name as its title, localized reward, entry,
 * ranking and cancel labels, and a fixed 608 by 454 size. Button taps are forwarded to the parent
 * object's OnTapDialogProc.
 */
using UnityEngine;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Ad;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Data;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Common.Dialog;
using Gallerex.MonsterDash.Packet;
using Sdk = Gallerex.Global.Sdk;

using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Common.Network;

namespace Gallerex.MonsterDash.Menu.TimeAttack
{
	public class TimeAttackTopDialog : CommonDialog
	{
		public const int DEFAULT_WIDTH = 608;
		public const int DEFAULT_HEIGHT = 454;
		
		[SerializeField]
		UILabel rewardBtnLabel;
		[SerializeField]
		GameObject entryBtnObj;
		[SerializeField]
		UILabel entryBtnLabel;
		[SerializeField]
		UILabel rankingBtnLabel;
		[SerializeField]
		UILabel cancelBtnLabel;
		[SerializeField]
		UIGrid btnGrid;


		public void initDialog(string timeAttackName, bool validEntryBtn)
		{
			cancelBtnLabel.text = ExLocalization.Get ("Common_Cancel");
			string t_attackName = timeAttackName;
			base.init(0, DEFAULT_WIDTH, DEFAULT_HEIGHT, t_attackName, null);

			rewardBtnLabel.text = ExLocalization.Get ("Menu_Home_Time_Attack_Top_Dialog_Btn_Reward");
			entryBtnLabel.text = ExLocalization.Get ("Menu_Home_Time_Attack_Top_Dialog_Btn_Entry");
			rankingBtnLabel.text = ExLocalization.Get ("Menu_Home_Time_Attack_Top_Dialog_Btn_Ranking");

			// The entry button is hidden before repositioning, so the grid closes the gap it
			// leaves.
			if (false == validEntryBtn) {
				entryBtnObj.SetActive (false);
			}

			btnGrid.repositionNow = true;
			btnGrid.Reposition ();
		}

		//ボタンタップ時(Unityイベントにて指定)
		public void OnTapProc (ButtonName btnName)
		{
			// With no parent set, the tap does nothing and taps are not re-enabled.
			if (DialogParentObj != null) {
				var uiInfo = MenuUIInfo.getInstance ();
				// Menu taps are re-enabled before the parent handles the dialog button.
				// DontRequireReceiver avoids an error if the parent has no OnTapDialogProc.
				uiInfo.IsButtonTapEnabled = true;
				DialogParentObj.SendMessage ("OnTapDialogProc", btnName, SendMessageOptions.DontRequireReceiver);
			}
		}


	}
}
