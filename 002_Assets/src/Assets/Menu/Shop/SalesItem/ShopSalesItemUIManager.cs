using UnityEngine;
using Gallerex.GALLANO;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;

namespace Gallerex.MonsterDash.Menu.ShopSalesItem
{
	/// <summary>
	/// 課金アイテム販売画面: タップされた行の商品を GALLANO で購入する
	/// </summary>
	public class ShopSalesItemUIManager : BaseUIManager
	{
		/// <summary>
		/// タップされた行の商品(ShopSalesItemInfo が設定する)
		/// </summary>
		public Product selectedProduct;

		private void Awake()
		{
			commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
			commonDialogUIManager.NotifyObj = gameObject;

			GallerexEventManager.purchaseSuccessEvent += OnPurchaseSuccess;
			GallerexEventManager.purchaseErrorEvent += OnPurchaseEnd;
			GallerexEventManager.purchaseCancelEvent += OnPurchaseEnd;
		}

		private void OnDestroy()
		{
			GallerexEventManager.purchaseSuccessEvent -= OnPurchaseSuccess;
			GallerexEventManager.purchaseErrorEvent -= OnPurchaseEnd;
			GallerexEventManager.purchaseCancelEvent -= OnPurchaseEnd;
		}

		public override void OnTapProc(ButtonName btnName)
		{
			string btnNameStr = btnName.getButtonName();
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			Debug.Log("ShopSalesItem.OnTapProc() : btnName [" + btnNameStr + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");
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
				// 商品の購入
				Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
				commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2f, false);
				GallerexBridge.Instance.purchase(selectedProduct);
				break;
			}
		}

		private void OnPurchaseSuccess(string transactionId)
		{
			Debug.Log("ShopSalesItem purchased : transactionId [" + transactionId + "]");
			OnPurchaseEnd(0);
		}

		private void OnPurchaseEnd(long errorCode)
		{
			commonDialogUIManager.OnCloseDialog();
			MenuUIInfo.getInstance().IsButtonTapEnabled = true;
		}
	}
}
