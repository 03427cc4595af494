/*
 * Sells paid items. Awake subscribes to the purchase and product-list events, then requests the
 * product list. The list callback builds one row per product and marks initialization complete,
 * which lets Update start the move-in; when the move-in finishes, taps are enabled. A product tap
 * checks the monthly remaining amount, opens a network dialog and starts the purchase; success,
 * cancel and error callbacks close that dialog, and a stored error code is shown afterwards by
 * OnClosedNetworkDialog. OnDestroy removes every handler, because the events are static and would
 * otherwise keep calling this object.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.GALLANO;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.ShopSalesItem
{
	/// <summary>
	/// 課金アイテム販売画面: GALLANO の商品を並べ、タップされた行の商品を購入する
	/// </summary>
	public class ShopSalesItemUIManager : BaseUIManager
	{
		/// <summary>
		/// タップされた行の商品(ShopSalesItemInfo が設定する)
		/// </summary>
		public Product selectedProduct;

		/// <summary>
		/// 商品の行(ShopSalesItemInfo)のプレハブと、その親(UIGrid)
		/// </summary>
		[SerializeField] private Object salesItemPref;
		/// <summary>
		/// Each created row is parented under this object, and its UIGrid component lays the rows
		/// out.
		/// </summary>
		[SerializeField] private GameObject salesItemParent;

		/// <summary>
		/// GALLANO のエラーコード(0: なし)
		/// </summary>
		private long gallanoError = 0;

		private void Awake()
		{
			// The dialog manager is a singleton shared with other screens, so this screen
			// registers its own object as the notify target on startup.
			commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
			commonDialogUIManager.NotifyObj = gameObject;
			MenuUIInfo.getInstance().NowScene = SceneNameDefine.SCENE.MAIN_SHOP_SALES_ITEM;

			GallerexEventManager.purchaseSuccessEvent += OnPurchaseSuccess;
			GallerexEventManager.purchaseErrorEvent += OnGallanoError;
			GallerexEventManager.purchaseCancelEvent += OnPurchaseEnd;
			GallerexEventManager.getPurchaseProductSuccessEvent += CreateButtonInfo;
			GallerexEventManager.getPurchaseProductErrorEvent += OnGallanoError;
			// The handlers are attached before this request, so a reply that comes back at once
			// still reaches CreateButtonInfo or OnGallanoError.
			GallerexBridge.Instance.requestPurchaseProduct();
		}

		private void OnDestroy()
		{
			GallerexEventManager.purchaseSuccessEvent -= OnPurchaseSuccess;
			GallerexEventManager.purchaseErrorEvent -= OnGallanoError;
			GallerexEventManager.purchaseCancelEvent -= OnPurchaseEnd;
			GallerexEventManager.getPurchaseProductSuccessEvent -= CreateButtonInfo;
			GallerexEventManager.getPurchaseProductErrorEvent -= OnGallanoError;
		}

		private void Update()
		{
			// isInitializeComplete is set by the product-list callback, or by an error, so the
			// screen still slides in if the list request fails. isMoveInEnabled is cleared first,
			// so the move-in event is sent only once.
			if (isMoveInEnabled && isInitializeComplete) {
				isMoveInEnabled = false;
				SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
			}
		}

		public override void OnMoveInFinished()
		{
			base.OnMoveInFinished();
			// Taps stay disabled until the move-in animation has finished.
			MenuUIInfo.getInstance().IsButtonTapEnabled = true;
			MenuUIManager.Instance.IsMenuButtonTapEnabled = true;
		}

		/// <summary>
		/// 商品の行を作る(割引の基準価格: 1個あたりが一番高い商品の単価で数えた価格)
		/// </summary>
		private void CreateButtonInfo(List<Product> productList)
		{
			// Uses the highest price per unit as the reference. For (Price 120, 1+0) and (Price
			// 960, 10+2), the per-unit prices are 120 and 80, so unitPrice is 120 and the second
			// row's reference is 120*12 = 1440. Products whose Amount+Free is 0 are skipped to
			// avoid dividing by zero; if every product is skipped, unitPrice stays 0 and every
			// reference is 0.
			double unitPrice = 0;
			foreach (Product product in productList) {
				long amount = product.Amount + product.Free;
				if (amount > 0 && (double)product.Price / amount > unitPrice) {
					unitPrice = (double)product.Price / amount;
				}
			}
			foreach (Product product in productList) {
				GameObject obj = Instantiate(salesItemPref) as GameObject;
				obj.transform.parent = salesItemParent.transform;
				// Setting transform.parent keeps the world scale, so the local scale is reset to
				// one to match the grid.
				obj.transform.localScale = Vector3.one;
				// Math.Round uses banker's rounding by default, so a midpoint such as 1439.5
				// becomes 1440 (the even neighbour).
				obj.GetComponent<ShopSalesItemInfo>().Initialize(product, (long)System.Math.Round(unitPrice * (product.Amount + product.Free)));
			}
			// Reposition is called only after all rows exist, so the grid lays them out in one
			// pass.
			salesItemParent.GetComponent<UIGrid>().Reposition();
			// This lets Update start the move-in.
			isInitializeComplete = true;
		}

		public override void OnTapProc(ButtonName btnName)
		{
			string btnNameStr = btnName.getButtonName();
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			Debug.Log("ShopSalesItem.OnTapProc() : btnName [" + btnNameStr + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");
			// While taps are disabled, every button is ignored; a completed or cancelled purchase
			// re-enables taps through OnPurchaseEnd.
			if (!menuUIInfo.IsButtonTapEnabled) {
				return;
			}

			// ボタン連打禁止
			menuUIInfo.IsButtonTapEnabled = false;

			switch (btnNameStr) {
			case "BackSceneBtn":
				Singleton<SoundManager>.Instance.PlaySe("se01", false, 1.0f);
				this.SetMainRootFsmString("NextSceneName", "ShopTop");
				this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
				break;
			default:
				Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
				// selectedProduct is set by the tapped row before this call. For example, a
				// product priced 1000 with 800 remaining opens the limit dialog and starts no
				// purchase.
				if (selectedProduct.Price > menuUIInfo.RemainAmount) {
					// 今月の購入上限の残りを超える商品は買えない
					commonDialogUIManager.InfoDialog.TitleLabel.text = ExLocalization.Get("Menu_Shop_BuyBillingItem_Error_LimitAmountTitle");
					commonDialogUIManager.InfoDialog.DetailLabel.text = ExLocalization.Get("Menu_Shop_BuyBillingItem_Error_LimitAmount");
					commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2f, false);
					break;
				}
				// 商品の購入
				commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2f, false);
				GallerexBridge.Instance.purchase(selectedProduct);
				break;
			}
		}

		private void OnPurchaseSuccess(string transactionId)
		{
			Debug.Log("ShopSalesItem purchased : transactionId [" + transactionId + "]");
			// A successful purchase is handled the same way as a cancel, with error code 0.
			OnPurchaseEnd(0);
		}

		private void OnPurchaseEnd(long errorCode)
		{
			// Closes the network dialog opened for the purchase and allows taps again.
			commonDialogUIManager.OnCloseDialog();
			MenuUIInfo.getInstance().IsButtonTapEnabled = true;
		}

		/// <summary>
		/// GALLANO のエラー: ネットワークダイアログを閉じてからエラーダイアログで伝える
		/// </summary>
		private void OnGallanoError(long errorCode)
		{
			Debug.Log("ShopSalesItem GALLANO error : errorCode [" + errorCode + "]");
			// The code is kept so it can be shown once no other dialog is open.
			gallanoError = errorCode;
			isInitializeComplete = true;
			// When no dialog is open, the error is shown at once. Otherwise the open dialog is
			// closed, and the stored code waits for OnClosedNetworkDialog.
			if (commonDialogUIManager.IsDialogClose) {
				OnClosedNetworkDialog();
			} else {
				commonDialogUIManager.OnCloseDialog();
			}
		}

		public void OnClosedNetworkDialog()
		{
			// With no pending error, this returns without opening anything, so closing the dialog
			// after a success or cancel shows no error.
			if (gallanoError == 0) {
				return;
			}
			commonDialogUIManager.ErrDialog.initWithOKBtn(0, 608, 320, ExLocalization.Get("Common_Error_Title"), ErrorCode.GetErrorMessage(gallanoError), null);
			// The notify target is set again to this object before the error dialog opens.
			commonDialogUIManager.NotifyObj = gameObject;
			commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.ERROR, 2f, false);
			// The code is cleared after the dialog opens, so the same error is shown only once.
			gallanoError = 0;
		}
	}
}
