/*
 * One row of the age-selection dialog. Initialize sets the button and detail text and records
 * whether the row is the high-age entry. A tap, when taps are enabled, reports SHOP_HIGH_AGE or
 * SHOP_LOW_AGE to the manager's dialog handler; only low-age rows first store their PurchaseLimit
 * in selectedPurchaseLimit.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.ShopBuyBillingItem
{
	public class SelectAgeInfo : UnityEngine.MonoBehaviour
	{
		[SerializeField] private ShopBuyBillingItemUIManager uiManager;
		[SerializeField] private UIButton selectAgeBtn;
		[SerializeField] private UILabel detailLabel;

		public bool isHighAge = false;
		private Gallerex.GALLANO.PurchaseLimit purchaseLimit;

		void Start ()
		{
		}

		void Update ()
		{
		}

		public void Initialize(Gallerex.GALLANO.PurchaseLimit limit, string btnText, string detailText, bool isHighAge)
		{
			// The button text goes to the first UILabel found under the button.
			selectAgeBtn.GetComponentInChildren<UILabel>().text = btnText;
			detailLabel.text = detailText;
			this.isHighAge = isHighAge;
			this.purchaseLimit = limit;
		}

		public void OnTapProc()
		{
			Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo menuUIInfo = Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo.getInstance();
			if (!menuUIInfo.IsButtonTapEnabled) {
				return;
			}

			Gallerex.MonsterDash.Menu.Common.ButtonName buttonName = new Gallerex.MonsterDash.Menu.Common.ButtonName();

			if (isHighAge) {
				buttonName.button = Gallerex.MonsterDash.Menu.Common.ButtonNameDefine.BUTTON.SHOP_HIGH_AGE;
			} else {
				uiManager.selectedPurchaseLimit = purchaseLimit;
				buttonName.button = Gallerex.MonsterDash.Menu.Common.ButtonNameDefine.BUTTON.SHOP_LOW_AGE;
			}

			uiManager.OnTapDialogProc(buttonName);
		}
	}
}
