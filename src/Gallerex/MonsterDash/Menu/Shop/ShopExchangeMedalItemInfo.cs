/*
 * Shows one row of the medal exchange list. init stores the item packet and fills the name and
 * price labels. A tap hands that packet to the parent manager before forwarding the button, so the
 * manager has the chosen row's item when it handles the tap.
 */
using UnityEngine;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.Shop {
	/// <summary>メダル交換アイテム情報</summary>
	public class ShopExchangeMedalItemInfo : MonoBehaviour {

		/// <summary>親マネージャー</summary>
		[SerializeField]
		private ShopExchangeMedalUIManager uiManager;
		/// <summary>交換アイテム名ラベル</summary>
		[SerializeField]
		private UILabel itemTitleLabel;
		/// <summary>必要メダルラベル</summary>
		[SerializeField]
		private UILabel priceLabel;

		/// <summary>交換アイテムマスタパケット</summary>
		private MedalShopItemPacket medalShopItemPacket;

		/// <summary>初期化処理</summary>
		public void init(MedalShopItemPacket medalShopItemPacket){
			// Kept so that a later tap can pass it to the manager.
			this.medalShopItemPacket = medalShopItemPacket;
			this.itemTitleLabel.text = medalShopItemPacket.medalShopItemName;
			// "{0:#,0}" groups thousands, so a cost of 12000 medals shows as "12,000" followed by
			// the localized medal unit.
			this.priceLabel.text = string.Format("{0:#,0}", medalShopItemPacket.medal) + ExLocalization.Get("Common_Unit_Medal");
		}

		/// <summary>タップ処理</summary>
		public void OnTapProc(ButtonName btnName){
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			// While taps are globally disabled, the row neither changes the manager's selection
			// nor forwards the button.
			if(false == menuUIInfo.IsButtonTapEnabled){
				return;
			}
			// This is set before the call, so the packet is already in place when the manager
			// handles the button.
			this.uiManager.medalShopItemPacket = this.medalShopItemPacket;
			this.uiManager.OnTapProc(btnName);
		}

	}
}
