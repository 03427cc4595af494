/*
 * Builds the age-selection dialog as a grid of rows: one per purchase limit in the list, plus a
 * final row for ages above the highest listed age. It writes the highest listed age into the
 * manager's limitMaxAge. When opening and closing complete, it notifies the parent object by
 * SendMessage.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Common.Dialog;

namespace Gallerex.MonsterDash.Menu.ShopBuyBillingItem.Dialog
{
	public class SelectAgeDialog : CommonDialog
	{
		[SerializeField] private UnityEngine.Object selectAgeInfoPref;
		[SerializeField] private UIGrid selectAgeGrid;
		[SerializeField] private ShopBuyBillingItemUIManager uiManager;

		void Start ()
		{
		}

		void Update ()
		{
		}

		public void Initialize(List<Gallerex.GALLANO.PurchaseLimit> purchaseLimitList)
		{
			Debug.Log("purchaseLimitList.Count [" + purchaseLimitList.Count + "]");

			// -1 marks that no limit rows were added; any age from the list replaces it.
			long highAge = -1;
			if (purchaseLimitList != null) {
				foreach (Gallerex.GALLANO.PurchaseLimit purchaseLimit in purchaseLimitList) {
					GameObject obj = Instantiate(selectAgeInfoPref, Vector3.zero, Quaternion.identity) as GameObject;
					SelectAgeInfo ageInfo = obj.GetComponent<SelectAgeInfo>();
					string btnText = ReplaceTagText.ReplaceKey("Menu_Shop_BuyBillingItem_LowAgeBtn", "[Age]", string.Format("{0}", purchaseLimit.Age));
					string detailText = ReplaceTagText.ReplaceKey("Menu_Shop_BuyBillingItem_LowAgeDetail", "[LimitAmount]", string.Format("{0}", purchaseLimit.Limit));
					ageInfo.Initialize(purchaseLimit, btnText, detailText, false);
					ageInfo.transform.parent = selectAgeGrid.gameObject.transform;
					ageInfo.transform.localScale = Vector3.one;
					if (highAge < purchaseLimit.Age) {
						highAge = purchaseLimit.Age;
					}
				}
			}

			// The high-age row sits one year above the highest listed age, or at 19 with no
			// entries. For ages 12 and 15, highAge goes from 15 to 16 and limitMaxAge is 15. With
			// an empty list, highAge is 19 and limitMaxAge is 18.
			if (highAge == -1) {
				highAge = 19;
			} else {
				highAge++;
			}
			uiManager.limitMaxAge = highAge - 1;

			Gallerex.GALLANO.PurchaseLimit purchaseLimit2 = new Gallerex.GALLANO.PurchaseLimit();
			purchaseLimit2.Age = highAge;
			// The high-age row gets a limit of -1 and the isHighAge flag, so tapping it never sets
			// selectedPurchaseLimit.
			purchaseLimit2.Limit = -1;

			GameObject obj2 = Instantiate(selectAgeInfoPref, Vector3.zero, Quaternion.identity) as GameObject;
			SelectAgeInfo ageInfo2 = obj2.GetComponent<SelectAgeInfo>();
			string btnText2 = ReplaceTagText.ReplaceKey("Menu_Shop_BuyBillingItem_HighAgeBtn", "[Age]", string.Format("{0}", highAge));
			string detailText2 = ExLocalization.Get("Menu_Shop_BuyBillingItem_HighAgeDetail");
			ageInfo2.Initialize(purchaseLimit2, btnText2, detailText2, true);
			ageInfo2.transform.parent = selectAgeGrid.gameObject.transform;
			ageInfo2.transform.localScale = Vector3.one;

			// Forces the grid to lay out the rows just parented to it.
			selectAgeGrid.repositionNow = true;
			selectAgeGrid.Reposition();
		}

		public void CompleteOpenHandler()
		{
			if (DialogParentObj != null) {
				DialogParentObj.SendMessage("OnOpenedSelectAgeDialog");
			}
		}

		public void CompleteCloseHandler()
		{
			if (DialogParentObj != null) {
				DialogParentObj.SendMessage("OnClosedSelectAgeDialog");
			}
		}
	}
}
