/*
 * Runs the medal exchange screen as handlers that a UI state machine calls, each moving it on with
 * DO_NEXT, DO_CANCEL, DO_ERROR or DO_MAINTENANCE. Awake builds one button for each item type whose
 * next level can still be bought. A tap then leads to either a shortage dialog or a confirm
 * dialog, followed by the exchange request and a player-info refresh. For extra-member extensions
 * it also refreshes friend details before the screen is switched to again. Three connect flags,
 * polled in Update, stand for the pending API calls. shopDialogKind and the dialog-closed
 * callbacks decide where each dialog leads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Player;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common.Data;
using Assets.Script.ApiClient;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.Shop {
	/// <summary>メダル交換画面UIマネージャ</summary>
	public class ShopExchangeMedalUIManager : BaseUIManager {

		/// <summary>メダル交換ダイアログ種別</summary>
		private enum MEDAL_SHOP_DIALOG_KIND {
			/// <summary>無効</summary>
			INVALID = 0,
			/// <summary>ネットワークエラー</summary>
			NETWORK,
			/// <summary>全商品交換済みダイアログ</summary>
			ALL_EXCHANGED,
			/// <summary>メダル不足ダイアログ</summary>
			SHORTAGE,
			/// <summary>交換確認ダイアログ</summary>
			CONFIRM,
			/// <summary>交換完了ダイアログ</summary>
			COMPLETE,
			/// <summary>エラー</summary>
			ERROR
		};

		/// <summary>背景黒パネル</summary>
		[SerializeField]
		private GameObject shadowPanel;
		/// <summary>交換メダルアイテムプレハブ</summary>
		[SerializeField]
		private Object exchangeMedalItemPref;
		/// <summary>交換メダルアイテムコンテナ</summary>
		[SerializeField]
		private GameObject exchangeMedalItemParent;

		/// <summary>メダル商品スクロールバー</summary>
		[SerializeField]
		private UIScrollBar uiScrollBar;
		/// <summary>メダル商品スクロールビュー</summary>
		[SerializeField]
		private UIScrollView uiScrollView;
		/// <summary>スクロール可能な表示アイコン(上)</summary>
		[SerializeField]
		private UISprite upSprite;
		/// <summary>スクロール可能な表示アイコン(下)</summary>
		[SerializeField]
		private UISprite downSprite;

		/// <summary>交換ダイアログ情報</summary>
		[SerializeField]
		private GameObject listInformationPanelObj;

		/// <summary>メダル数ラベル</summary>
		[SerializeField]
		private UILabel medalLabel;

		/// <summary>メダル交換商品情報</summary>
		public MedalShopItemPacket medalShopItemPacket;

		/// <summary>プレイヤ情報APIマネージャ</summary>
		private PlayerInfoApiManager playerInfoApiManager = null;
		/// <summary>プレイヤ友達詳細API情報マネージャ</summary>
		private PlayerExtraMemberApiManager playerExtraMemberApiManager = null;

		/// <summary>メダル交換ダイアログ種別</summary>
		private MEDAL_SHOP_DIALOG_KIND shopDialogKind = MEDAL_SHOP_DIALOG_KIND.INVALID;
		/// <summary>交換リストを表示するかどうか</summary>
		private bool isShowList = false;

		/// <summary>メダル交換APIの接続状態</summary>
		private bool isMedalShopApiConnect = false;
		/// <summary>プレイヤ情報APIの接続状態</summary>
		private bool isPlayerInfoApiConnect = false;
		/// <summary>プレイヤ友達詳細情報APIの接続状態</summary>
		private bool isPlayerExtraMemberApiConnect = false;

		/// <summary>メダル交換商品APIクライアント</summary>
		private MedalShopApiClient medalShopApiClient = null;

		/// <summary>起動処理</summary>
		private void Awake() {
			// The shared dialog manager is pointed at this screen's object and initialized before
			// the buttons are built and before any dialog can open.
			this.commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
			this.commonDialogUIManager.NotifyObj = this.gameObject;
			this.commonDialogUIManager.Initialize();

			// Button creation runs in Awake because it sets isInitializeComplete, which Update
			// waits on before starting the move-in.
			this.CreateButtonInfo();

			// The scroll hint arrows start hidden; OnValueChangeScrollBar only turns them on once
			// the information panel is marked as showing.
			this.upSprite.enabled = false;
			this.downSprite.enabled = false;
		}

		/// <summary>開始処理</summary>
		private void Start() {
		}

		/// <summary>更新処理</summary>
		private void Update() {
			// At most one connect flag is handled per frame, in this order. Key handling, the
			// move-in and the arrow updates run only when no flag is set.
			if (this.isMedalShopApiConnect) {			// メダル交換商品API の場合
				bool isComplete = this.medalShopApiClient.CheckUpdateComplete();
				if (isComplete) {
					this.isMedalShopApiConnect = false;
					// メダル交換商品APIの接続が完了した場合、「ネットワークダイアログ」を閉じる
					this.commonDialogUIManager.OnCloseDialog();
					return;
				}
			} else if (this.isPlayerInfoApiConnect) {	// PlayerInfoApi接続中
				bool isComplete = this.playerInfoApiManager.IsApiComplete();
				if (isComplete) {
					this.isPlayerInfoApiConnect = false;
					this.SetUIManagerFsmEvent("DO_NEXT");
					return;
				}
			} else if (this.isPlayerExtraMemberApiConnect) {	// PlayerExtraMemberApi接続中
				bool isComplete = this.playerExtraMemberApiManager.IsApiComplete();
				if (isComplete) {
					this.isPlayerExtraMemberApiConnect = false;
					this.SetUIManagerFsmEvent("DO_NEXT");
					return;
				}

			} else {
				this.CheckAndroidKeyTap(); //Android用キー検知
				// The move-in fires once, because clearing isMoveInEnabled sends every later idle
				// frame to the scrollbar update.
				if (this.isMoveInEnabled && this.isInitializeComplete) {	// 準備が整った場合
					this.isMoveInEnabled = false;
					this.SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
					this.SetUIManagerFsmEvent("DO_NEXT");
				} else {
					this.OnValueChangeScrollBar();
				}
			}
		}

		/// <summary>初期化</summary>
		private void OnInitialize() {
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_SHOP_EXCHANGE_MEDAL;
		}

		/// <summary>リスト表示処理</summary>
		private void OnShowList() {
			// Taps are enabled again here. If CreateButtonInfo produced no buttons, the
			// all-exchanged dialog is raised through DO_ERROR, and closing it leads back to
			// ShopTop.
			this.shadowPanel.SetActive(false);
			this.listInformationPanelObj.SetActive(true);
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			menuUIInfo.IsButtonTapEnabled = true;
			MenuUIManager.Instance.IsMenuButtonTapEnabled = true;

			if (false == this.isShowList) {
				this.shopDialogKind = MEDAL_SHOP_DIALOG_KIND.ALL_EXCHANGED;
				this.SetUIManagerFsmEvent("DO_ERROR");
			} else {
				// The date-change check is on only while the list is showing; OnShowDialog and
				// OnError switch it off again.
				menuUIInfo.IsDateChangeCheckEnabled = true;
				this.isShowInformationPanel = true;
			}
		}

		/// <summary>確認ダイアログ表示処理</summary>
		private void OnShowDialog() {
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			menuUIInfo.IsDateChangeCheckEnabled = false;
			this.shadowPanel.SetActive(true);
			this.listInformationPanelObj.SetActive(false);

			// 確認ダイアログ表示
			ConfirmDialog confirmDialog = this.commonDialogUIManager.ConfirmDialogTypeB;
			// Despite its name, messageKey holds the localized text with [ItemName] and [MedalNum]
			// replaced. A cost of 1500 is inserted as "1500", without thousands grouping.
			string messageKey = ExLocalization.Get("Menu_Shop_ExchangeMedal_ConfirmDialogDetail");
			messageKey = ReplaceTagText.ReplaceText(messageKey, "[ItemName]", this.medalShopItemPacket.medalShopItemName);
			messageKey = ReplaceTagText.ReplaceText(messageKey, "[MedalNum]", string.Format("{0}", this.medalShopItemPacket.medal));
			confirmDialog.initWithBtn(0, 608, 320,
				ExLocalization.Get("Menu_Shop_ExchangeMedal_ConfirmDialogTitle"),
				messageKey,
				ExLocalization.Get("Menu_Shop_ExchangeMedal_ConfirmDialogLeftBtn"),
				ExLocalization.Get("Menu_Shop_ExchangeMedal_ConfirmDialogRightBtn"));
			this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2.0f, false);
			(this.commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>()).enabled = false;
		}

		/// <summary>交換初期化処理</summary>
		private void OnExchangeInit() {
			// NETWORK is recorded as the dialog kind, and the network dialog stays open until
			// Update sees the client report completion.
			this.shopDialogKind = MEDAL_SHOP_DIALOG_KIND.NETWORK;
			this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2.0f, false);

			// A new client is created for each exchange, and the request carries only the item
			// type code, not the level being bought.
			this.medalShopApiClient = new MedalShopApiClient();
			MedalShopRequestPacket packet = new MedalShopRequestPacket();
			packet.medalShopItemTypeCode = this.medalShopItemPacket.medalShopItemTypeCode;
			Debug.Log("medalShopRequestPacket.medalShopItemTypeCode [" + packet.medalShopItemTypeCode + "]");

			this.medalShopApiClient.Request(packet);

			// DO_NEXT moves on to OnExchangeWait, which starts the polling.
			this.SetUIManagerFsmEvent("DO_NEXT");
		}

		/// <summary>交換待ち処理</summary>
		private void OnExchangeWait() {		// ローカライズで黒テープになる表示対策として、Waitステートにしている
			// The coroutine raises isMedalShopApiConnect and loops until Update clears it on
			// completion.
			StartCoroutine(AsyncExchange());
		}

		/// <summary>交換待ち処理</summary>
		private IEnumerator AsyncExchange() {
			this.isMedalShopApiConnect = true;
			while (this.isMedalShopApiConnect) {
				yield return null;
			}
		}

		/// <summary>交換結果処理</summary>
		private void OnExchangeResult() {
			// Errors are checked before maintenance. Only the error path sets shopDialogKind to
			// ERROR; the maintenance path leaves it at NETWORK.
			if (this.medalShopApiClient.CheckError()) {
				// エラー処理へ遷移
				this.errPacket = this.medalShopApiClient.ErrorPacket;
				this.errKind = ERROR_KIND.API;
				this.shopDialogKind = MEDAL_SHOP_DIALOG_KIND.ERROR;
				this.SetUIManagerFsmEvent("DO_ERROR");
			} else if (this.medalShopApiClient.CheckMaintenance()) {
				// メンテナンス処理へ遷移
				this.maintenancePacket = this.medalShopApiClient.MaintenancePacket;
				this.errKind = ERROR_KIND.MAINTENANCE;
				this.SetUIManagerFsmEvent("DO_MAINTENANCE");
			} else {
				//プレイヤ情報を更新する
				PlayerMedalExtensionPacket medalShopResultPacket = this.medalShopApiClient.GetResult();
				MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
				// The returned levels replace PlayerMedalExtension, which CreateButtonInfo reads
				// when the screen is built again, so the exchanged item then offers its next
				// level.
				menuUIInfo.PlayerMedalExtension = medalShopResultPacket;
				this.SetUIManagerFsmEvent("DO_NEXT");
			}
		}

		/// <summary>プレイヤ情報初期化処理</summary>
		private void OnPlayerInfoInit() {
			// The error kind is cleared before the player info request starts.
			this.errKind = ERROR_KIND.NONE;
			this.playerInfoApiManager = PlayerInfoApiManager.Instance;
			Debug.Log("playerInfoApiManager [" + this.playerInfoApiManager + "]");
			this.playerInfoApiManager.StartApi(this.gameObject);
			this.SetUIManagerFsmEvent("DO_NEXT");
		}

		/// <summary>プレイヤ情報待機処理</summary>
		private void OnPlayerInfoWait() {
			// The wait state only raises the flag; Update sends DO_NEXT once the manager reports
			// completion.
			this.isPlayerInfoApiConnect = true;
		}

		/// <summary>プレイヤ情報結果処理</summary>
		private void OnPlayerInfoResult() {
			PlayerInfoResultPacket playerInfoResultPacket = this.playerInfoApiManager.GetResult();
			this.SetDataFromPlayerInfoResultPacket(playerInfoResultPacket, PLAYER_MONSTER_UPDATE_MODE.NORMAL);

			// Only EXTRA_MEMBER_EXTENSION goes on to refresh friend details. Every other item type
			// switches to the ShopExchangeMedal scene right away.
			if (MedalShopItemTypeCode.EXTRA_MEMBER_EXTENSION == this.medalShopItemPacket.medalShopItemTypeCode) {		// クリスタル交換の場合
				this.SetUIManagerFsmEvent("DO_NEXT");
			} else {																	// 他アイテム交換の場合
				this.SetMainRootFsmString("NextSceneName", "ShopExchangeMedal");
				this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
			}
		}

		/// <summary>フレンド詳細情報初期化処理(ゲスト以外はログイン時に取得している)</summary>
		private void OnExtraMemberInit() {
			this.errKind = ERROR_KIND.NONE;
			this.playerExtraMemberApiManager = PlayerExtraMemberApiManager.Instance;
			Debug.Log("playerExtraMemberApiManager [" + this.playerExtraMemberApiManager + "]");
			this.playerExtraMemberApiManager.StartApi(this.gameObject);
			this.SetUIManagerFsmEvent("DO_NEXT");
		}

		/// <summary>フレンド詳細情報待機処理</summary>
		private void OnExtraMemberWait() {
			this.isPlayerExtraMemberApiConnect = true;
		}

		/// <summary>フレンド詳細情報結果処理</summary>
		private void OnExtraMemberResult() {
			PlayerExtraMemberResultPacket playerExtraMemberResultPacket = this.playerExtraMemberApiManager.GetResult();
			List<PlayerExtraMemberPacket> playerExtraMemberPacketList = playerExtraMemberResultPacket.playerExtraMemberPacketList;
			// The friend list and the time it was fetched are both stored in MenuUIInfo before the
			// scene switch.
			this.SetPlayerExtraMemberAttribute(playerExtraMemberPacketList);
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			menuUIInfo.ExtraMemberPlayerSnapshotList = playerExtraMemberPacketList;
			menuUIInfo.ExtraMemberGetDateTime = DateTimeUtil.Instance.NowDateTime;

			this.SetMainRootFsmString("NextSceneName", "ShopExchangeMedal");
			this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
		}

		/// <summary>エラー処理</summary>
		public override void OnError() {
			// For every error kind, menu buttons are enabled again and the date-change check is
			// switched off.
			MenuUIManager.Instance.IsMenuButtonTapEnabled = true;
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			menuUIInfo.IsDateChangeCheckEnabled = false;
			InformationDialog informationDialog = this.commonDialogUIManager.InfoDialog;
			switch (this.shopDialogKind)
			{
			// ALL_EXCHANGED and SHORTAGE show this screen's own information dialog; every other
			// kind, such as ERROR or NETWORK, falls to the base error handling.
			case MEDAL_SHOP_DIALOG_KIND.ALL_EXCHANGED:
				this.shadowPanel.SetActive(true);
				informationDialog.init(0, 608, 320,
					ExLocalization.Get("Menu_Shop_ExchangeMedal_AllExchangedDialogTitle"),
					ExLocalization.Get("Menu_Shop_ExchangeMedal_AllExchangedDialogDetail"));
				this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2.0f, false);
				(this.commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>()).enabled = false;
				break;
			case MEDAL_SHOP_DIALOG_KIND.SHORTAGE:
				this.shadowPanel.SetActive(true);
				// The shortage text is built like the confirm text, naming the item and its medal
				// cost.
				string messageKey = ExLocalization.Get("Menu_Shop_ExchangeMedal_ShortageDialogDetail");
				messageKey = ReplaceTagText.ReplaceText(messageKey, "[ItemName]", this.medalShopItemPacket.medalShopItemName);
				messageKey = ReplaceTagText.ReplaceText(messageKey, "[MedalNum]", string.Format("{0}", this.medalShopItemPacket.medal));
				informationDialog.init(0, 608, 320,
					ExLocalization.Get("Menu_Shop_ExchangeMedal_ShortageDialogTitle"),
					messageKey);
				this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2.0f, false);
				(this.commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>()).enabled = false;
				break;
			default:
				this.shadowPanel.SetActive(true);
				base.OnError();
				break;
			}
		}

		/// <summary>ネットワーク接続ダイアログを閉じ終えた時に呼ばれる</summary>
		public void OnClosedNetworkDialog() {
			this.SetUIManagerFsmEvent("DO_NEXT");
		}

		/// <summary>情報ダイアログを閉じ終えた時に呼ばれる</summary>
		public void OnClosedInformationDialog() { //「メダル不足」or「全商品交換済み」用
			// After the information dialog closes, ALL_EXCHANGED leaves for ShopTop, while
			// SHORTAGE advances the state machine with DO_NEXT.
			this.shadowPanel.SetActive(false);
			if(this.shopDialogKind == MEDAL_SHOP_DIALOG_KIND.ALL_EXCHANGED){
				this.SetMainRootFsmString("NextSceneName", "ShopTop");
				this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
			}else{
				this.SetUIManagerFsmEvent("DO_NEXT");
			}
		}

		/// <summary>確認ダイアログを閉じ終えた時に呼ばれる</summary>
		public void OnClosedConfirmDialog() {
			// yesOrNo is set by OnTapDialogProc: RightBtn gives YES and LeftBtn gives NO. Any
			// other value leaves the state machine where it is.
			if (YES_NO.YES == this.yesOrNo) {
				this.SetUIManagerFsmEvent("DO_NEXT");
			} else if (YES_NO.NO == this.yesOrNo) {
				this.shadowPanel.SetActive(false);
				this.SetUIManagerFsmEvent("DO_CANCEL");
			} else {
				//状態不明
			}
		}

		/// <summary>エラーダイアログを閉じ終えた時に呼ばれる</summary>
		public void OnClosedErrorDialog() {
			// An error dialog closing in any state other than "Error" is ignored here.
			if(this.uiManagerFsm.Fsm.ActiveStateName.Equals("Error")){
				this.shadowPanel.SetActive(false);
				this.SetUIManagerFsmEvent("DO_NEXT");
			}
		}

		/// <summary>タップ処理</summary>
		public override void OnTapProc(ButtonName btnName) {
			string btnNameStr = btnName.getButtonName();
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			Debug.Log("ShopExchangeMedal.OnTapProc() : btnName [" + btnNameStr + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");


			// Each handled button clears IsButtonTapEnabled at once, so a second tap is dropped
			// until OnShowList turns taps back on.
			if (false == menuUIInfo.IsButtonTapEnabled) {
				// ボタンタップ不可なら処理を行わない
				return;
			}

			switch (btnNameStr) {
				case "BackSceneBtn":
					menuUIInfo.IsButtonTapEnabled = false;
					Singleton<SoundManager>.Instance.PlaySe("se01", false, 1f);
					// Any open dialog is closed before the switch to ShopTop.
					if (this.commonDialogUIManager.IsDialogOpen) {
						// ダイアログ表示中なら今開いているダイアログを閉じる
						this.commonDialogUIManager.OnCloseDialog();
					}

					this.SetMainRootFsmString("NextSceneName", "ShopTop");
					this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
					break;

				case "ExchangeMedalItemBtn":	// 商品ボタン
					menuUIInfo.IsButtonTapEnabled = false;
					// This uses medalShopItemPacket as it was set before this call. For example,
					// 250 medals against a cost of 300 raises the shortage dialog, while exactly
					// 300 passes to the confirm dialog.
					if (PlayerObject.getInstance().PlayerStatus.medal < this.medalShopItemPacket.medal) {
						// メダルが足りない時
						this.shopDialogKind = MEDAL_SHOP_DIALOG_KIND.SHORTAGE;
						this.SetUIManagerFsmEvent("DO_ERROR");
						return;
					}
					// 確認ダイアログ表示
					this.shopDialogKind = MEDAL_SHOP_DIALOG_KIND.CONFIRM;
					this.SetUIManagerFsmEvent("DO_NEXT");
					break;

				default:
					break;
			}
		}

		/// <summary>ダイアログタップ通知処理</summary>
		public override void OnTapDialogProc(ButtonName btnName) {
			string btnNameStr = btnName.getButtonName();
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			Debug.Log("ShopExchangeMedal.OnTapDialogProc() : btnName [" + btnNameStr + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

			if (false == menuUIInfo.IsButtonTapEnabled) {
				// ボタンタップ不可なら処理を行わない
				return;
			}

			switch (btnNameStr) {
			case "LeftBtn":
				// Cancel only closes the dialog, whereas RightBtn also locks the menu buttons
				// because the exchange starts after the dialog closes.
				menuUIInfo.IsButtonTapEnabled = false;
				this.yesOrNo = YES_NO.NO;
				Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
				this.commonDialogUIManager.OnCloseDialog();
				break;

			case "RightBtn":
				menuUIInfo.IsButtonTapEnabled = false;
				MenuUIManager.Instance.IsMenuButtonTapEnabled = false;
				this.yesOrNo = YES_NO.YES;
				Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
				this.commonDialogUIManager.OnCloseDialog();
				break;

			case "OKBtn":
				// OKBtn closes the information and error dialogs, whose close callbacks then
				// decide the next step.
				menuUIInfo.IsButtonTapEnabled = false;
				Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
				this.commonDialogUIManager.OnCloseDialog();
				break;

			default:
				break;
			}
		}

		/// <summary>スクロールバーバーサイズ更新処理</summary>
		private void OnValueChangeScrollBar(){

			if (true == this.isShowInformationPanel) {
				// While the scrollbar's alpha is below 1, both arrows are hidden and dragging is
				// turned off when the content fits.
				if (this.uiScrollBar.alpha < 1) {
					this.upSprite.enabled = false;
					this.downSprite.enabled = false;
					this.uiScrollView.disableDragIfFits = true;
				} else {
					// The value is rounded to two places before the edge tests. For example, 0.046
					// becomes 0.05 and counts as the top, so only the down arrow shows; 0.951
					// becomes 0.95 and shows only the up arrow.
					double value = System.Math.Round(this.uiScrollBar.value, 2, System.MidpointRounding.AwayFromZero);
					if (value <= 0.05f) {
						this.upSprite.enabled = false;
						this.downSprite.enabled = true;
					} else if (value >= 0.95f) {
						this.upSprite.enabled = true;
						this.downSprite.enabled = false;
					} else {
						this.upSprite.enabled = true;
						this.downSprite.enabled = true;
					}
					this.uiScrollView.enabled = true;
					// A bar size under 1 keeps dragging on; a full-size bar lets the view disable
					// dragging when the content fits.
					if (this.uiScrollBar.barSize < 1) {
						this.uiScrollView.disableDragIfFits = false;
					} else {
						this.uiScrollView.disableDragIfFits = true;
					}
				}
			}
		}

		/// <summary>メダルショップボタン情報作成処理</summary>
		private void CreateButtonInfo(){
			// For each item type in the player's level map, the offered item is the master entry
			// whose extensionLevel is the owned level plus one. An owned level of 2 with 5 entries
			// looks for level 3, and level 0 looks for level 1.
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			PlayerMedalExtensionPacket playerMedalExtensionPacket = menuUIInfo.PlayerMedalExtension;
			Dictionary<MedalShopItemTypeCode, int> shopExtensionLevelDictionary = playerMedalExtensionPacket.playerMedalExtensionLevelMap;
			Dictionary<MedalShopItemTypeCode, List<MedalShopItemPacket>> medalShopPacketDictionary = MasterDataContainer.GetInstance().MedalShopPacketDictionary;
			foreach(var pairShopItem in shopExtensionLevelDictionary){
				MedalShopItemTypeCode tempMedalShopItemTypeCode = pairShopItem.Key;
				int tempExtensionLevel = pairShopItem.Value;
				if (false == medalShopPacketDictionary.ContainsKey(tempMedalShopItemTypeCode) || tempExtensionLevel < 0){
					// 商品マスタに商品種別レベルから探した商品種別が見つからない時と、商品レベルが0未満の場合は、当該商品の処理はスキップ
					continue;
				}
				List<MedalShopItemPacket> tempMedalShopItemPacketList = medalShopPacketDictionary[tempMedalShopItemTypeCode];
				Debug.Log("medalShopItemTypeCode [" + tempMedalShopItemTypeCode + "], extensionLevel [" + tempExtensionLevel + "], medalShopItemPacketList.Count [" + tempMedalShopItemPacketList.Count + "]");
				// A type is skipped once its owned level reaches the entry count; for example,
				// level 5 with 5 entries offers nothing.
				if(tempExtensionLevel >= tempMedalShopItemPacketList.Count){
					// 商品の購入済み商品レベルから次の商品レベルを求める際に、商品の個数を超える場合はスキップ
					continue;
				}
				MedalShopItemPacket tempShopMedalShopItemPacket = null;
				foreach(var tempMedalShopItemPacket in tempMedalShopItemPacketList){
					if(tempExtensionLevel + 1 == tempMedalShopItemPacket.extensionLevel){
						tempShopMedalShopItemPacket = tempMedalShopItemPacket;
						break;
					}
				}
				if(null == tempShopMedalShopItemPacket){
					// 対象の商品が見つからない時に、該当商品の処理をスキップ
					continue;
				}
				// isShowList is set as soon as any button is created; if none is created,
				// OnShowList shows the all-exchanged dialog.
				this.isShowList = true;
				// 交換メダルアイテムボタンの生成
				GameObject exchangeMedalItemObj = Instantiate(this.exchangeMedalItemPref, Vector3.zero, Quaternion.identity) as GameObject;
				ShopExchangeMedalItemInfo shopExchangeMedalItemInfo = exchangeMedalItemObj.GetComponent<ShopExchangeMedalItemInfo>();
				shopExchangeMedalItemInfo.init(tempShopMedalShopItemPacket);
				exchangeMedalItemObj.SetActive(true);
				// Setting transform.parent keeps the world scale, so the local scale is reset to
				// one after reparenting.
				exchangeMedalItemObj.transform.parent = this.exchangeMedalItemParent.transform;
				exchangeMedalItemObj.transform.localScale = Vector3.one;
				// Item id 12 at level 3 is named "12_3_ExchangeMedalItem".
				exchangeMedalItemObj.name = string.Format("{0}_{1}_ExchangeMedalItem", tempShopMedalShopItemPacket.medalShopItemId, tempShopMedalShopItemPacket.extensionLevel);
			}
			// The grid is repositioned only after all buttons are added. Then the view is reset
			// and the bar set to 0, so the arrow logic starts from the top.
			this.exchangeMedalItemParent.GetComponent<UIGrid>().repositionNow = true;
			this.exchangeMedalItemParent.GetComponent<UIGrid>().Reposition();
			this.uiScrollView.ResetPosition();
			this.uiScrollBar.value = 0.0f;

			// The medal count is shown without thousands grouping.
			this.medalLabel.text = string.Format("{0}", PlayerObject.getInstance().PlayerStatus.medal) + ExLocalization.Get("Common_Unit_Medal");

			// This marks setup as done for the move-in check in Update.
			this.isInitializeComplete = true;
		}
	}
}
