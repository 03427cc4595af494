/*
 * Fills one sales-item row from a product: the title shows the total item amount, and a discount
 * badge appears when the price is below the given base price. The price label uses thousands
 * separators. A tap stores the product on the UI manager before forwarding the button name to it.
 */
using UnityEngine;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.ShopSalesItem
{
	public class ShopSalesItemInfo : UnityEngine.MonoBehaviour
	{
		[SerializeField] private ShopSalesItemUIManager uiManager;
		[SerializeField] private UILabel ItemTitleLabel;
		[SerializeField] private GameObject DiscountObj;
		private int itemPrice;
		[SerializeField] private UILabel priceLabel;

		private Gallerex.GALLANO.Product product;

		void Start ()
		{
		}

		void Update ()
		{
		}

		public void Initialize(Gallerex.GALLANO.Product product, long basePrice)
		{
			this.product = product;

			long amount = product.Amount;
			long free = product.Free;
			// Paid and free items are counted together, e.g. amount 100 plus free 20 shows 120.
			long addAmount = amount + free;

			string name = product.Name;
			long price = product.Price;
			string productID = product.ProductID;
			long serial = product.Serial;
			Debug.Log("productID [" + productID + "], serial [" + serial + "], name [" + name + "], price [" + price + "], amount [" + amount + "], free [" + free + "]");

			this.ItemTitleLabel.text = ReplaceTagText.ReplaceKey(
				"Menu_Shop_SalesItem_Title", "[BillingItemAmount]", string.Format("{0, 0:D}", addAmount));

			bool isDiscount = false;
			int discountRatio = 0;
			// The percentage comes from integer division and is then floored: base 1000 and price
			// 800 give (200 * 100) / 1000 = 20. At or above the base price the badge is hidden.
			if (price < basePrice) {
				isDiscount = true;
				discountRatio = Mathf.FloorToInt((basePrice - price) * 100 / basePrice);
			}
			Debug.Log("Serial [" + serial + "], basePrice [" + basePrice + "], price [" + price + "], isDiscount [" + isDiscount + "]");

			if (isDiscount) {
				this.DiscountObj.SetActive(true);
				UILabel discountLabelInfo = this.DiscountObj.GetComponentInChildren<UILabel>();
				discountLabelInfo.text = ReplaceTagText.ReplaceKey(
					"Menu_Shop_SalesItem_Discount", "[BillingItemDiscount]", string.Format("{0, 0:D}", discountRatio));
			} else {
				this.DiscountObj.SetActive(false);
				discountRatio = 0;
			}

			priceLabel.text = ReplaceTagText.ReplaceKey(
				"Menu_Shop_SalesItem_Price", "[BillingItemPrice]", string.Format("{0,0:#,0}", price));
		}

		public void OnTapProc(Gallerex.MonsterDash.Menu.Common.ButtonName btnName)
		{
			Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo menuUIInfo = Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo.getInstance();
			if (!menuUIInfo.IsButtonTapEnabled) {
				return;
			}

			// Stored before forwarding so the manager's tap handler knows which product was
			// tapped.
			uiManager.selectedProduct = product;
			uiManager.OnTapProc(btnName);
		}
	}
}
