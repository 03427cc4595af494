/*
 * Fills one row of the item exchange list from a shop goods packet. init looks up the item name in
 * the master item dictionary, picks a price icon and amount from the payment type, and shows how
 * many of that item the player already holds. A tap on the row is passed to the parent manager
 * only while menu taps are enabled. Before passing it on, the row hands the manager its stored
 * goods packet, so init must run before any tap.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.Shop {
	/// <summary>アイテム交換アイテム情報</summary>
	public class ShopExchangeItemItemInfo : MonoBehaviour {

		/// <summary>価格アイコン名クリスタル</summary>
		private const string PRICE_ICON_CRYSTAL = "Crystal";
		/// <summary>価格アイコン名ゴールド</summary>
		private const string PRICE_ICON_GOLD = "Gold";
		/// <summary>価格アイコン名メダル</summary>
		private const string PRICE_ICON_MEDAL = "Medal";

		/// <summary>親マネージャー</summary>
		[SerializeField]
		private ShopExchangeItemUIManager uiManager;
		/// <summary>購入アイテム名ラベル</summary>
		[SerializeField]
		private UILabel itemTitleLabel;
		/// <summary>価格アイコン</summary>
		[SerializeField]
		private UISprite priceIcon;
		/// <summary>価格ラベル</summary>
		[SerializeField]
		private UILabel priceLabel;
		/// <summary>所持数ラベル</summary>
		[SerializeField]
		private UILabel numLabel;

		/// <summary>購入アイテムマスタパケット</summary>
		private ItemShopGoodsPacket itemShopGoodsPacket;

		/// <summary>起動処理</summary>
		private void Start () {

		}

		/// <summary>更新処理</summary>
		private void Update () {
		
		}

		/// <summary>初期化処理</summary>
		public void init(ItemShopGoodsPacket itemShopGoodsPacket){
			Dictionary<int,ItemMasterPacket> itemDictionary = MasterDataContainer.GetInstance().ItemDictionary;
			this.itemShopGoodsPacket = itemShopGoodsPacket;
			// When the item id is missing from the master, the title, icon and price are blanked.
			// The payment-type branches below still run and set the icon and price again, so the
			// blanking only lasts if the payment type matches none of them.
			if (itemDictionary.ContainsKey(itemShopGoodsPacket.itemId)) {
				this.itemTitleLabel.text = itemDictionary[itemShopGoodsPacket.itemId].itemName + " x" + itemShopGoodsPacket.numItem;
			}else{
				this.itemTitleLabel.text = string.Empty;
				this.priceIcon.spriteName = string.Empty;
				this.priceLabel.text = string.Empty;
			}
			if( PaymentTypeCode.CRYSTAL == itemShopGoodsPacket.paymentTypeCode){		// 支払い種類がクリスタルの場合
				this.priceIcon.spriteName = PRICE_ICON_CRYSTAL;
				// The "{0:#,0}" format groups thousands with the culture's separator, so a price
				// of 12345 crystals shows as "12,345" followed by the localized unit.
				this.priceLabel.text = string.Format("{0:#,0}", itemShopGoodsPacket.crystal) + ExLocalization.Get("Common_Unit_Crystal");
			}else if( PaymentTypeCode.GOLD == itemShopGoodsPacket.paymentTypeCode){		// 支払い種類がゴールドの場合
				this.priceIcon.spriteName = PRICE_ICON_GOLD;
				this.priceLabel.text = string.Format("{0:#,0}", itemShopGoodsPacket.gold) + ExLocalization.Get("Common_Unit_Gold");
			}else if( PaymentTypeCode.MEDAL == itemShopGoodsPacket.paymentTypeCode){		// 支払い種類がメダルの場合
				this.priceIcon.spriteName = PRICE_ICON_MEDAL;
				this.priceLabel.text = string.Format("{0:#,0}", itemShopGoodsPacket.medal) + ExLocalization.Get("Common_Unit_Medal");
			}

			Dictionary<int,PlayerItemPacket> playerItemDictionary = PlayerObject.getInstance().PlayerItemDictionary;
			// The count stays 0 when the player holds none of the item, so the label still shows a
			// number.
			int num = 0;
			if (playerItemDictionary.ContainsKey(itemShopGoodsPacket.itemId)) {
				num = playerItemDictionary[itemShopGoodsPacket.itemId].numItem;
			}
			this.numLabel.text = ExLocalization.Get("Menu_Shop_ExchangeItem_ItemNumTitle") + string.Format(" {0}", num) + ExLocalization.Get("Common_Unit_Item");

		}

		/// <summary>タップ処理</summary>
		public void OnTapProc(ButtonName btnName){
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			if(false == menuUIInfo.IsButtonTapEnabled){
				return;
			}
			// The manager works from this packet when it handles the tap, so it must be assigned
			// before OnTapProc is forwarded.
			this.uiManager.itemShopGoodsPacket = this.itemShopGoodsPacket;
			this.uiManager.OnTapProc(btnName);
		}

	}
}
