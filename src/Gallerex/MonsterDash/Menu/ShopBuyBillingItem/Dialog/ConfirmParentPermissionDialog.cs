/*
 * Dialog that adds a remaining-amount label to the common dialog. When opening completes it
 * re-enables taps in the shared menu state. When closing completes it sends
 * OnClosedConfirmParentPermissionDialog to the parent object.
 */
using UnityEngine;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Common.Dialog;

namespace Gallerex.MonsterDash.Menu.ShopBuyBillingItem.Dialog
{
	public class ConfirmParentPermissionDialog : CommonDialog
	{
		[SerializeField] private UILabel remainAmountLabel;
		public UILabel RemainAmountLabel {
			get {
				return remainAmountLabel;
			}
		}

		void Start ()
		{
		}

		void Update ()
		{
		}

		public void CompleteOpenHandler()
		{
			Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo menuUIInfo = Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo.getInstance();
			menuUIInfo.IsButtonTapEnabled = true;
		}

		public void CompleteCloseHandler()
		{
			if (DialogParentObj != null) {
				DialogParentObj.SendMessage("OnClosedConfirmParentPermissionDialog");
			}
		}
	}
}
