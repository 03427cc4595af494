/*
 * Runs the item exchange shop screen. `Awake` builds one list row per goods entry whose schedule
 * is active now, then marks initialization complete so `Update` can fire the move-in events.
 * Progress runs through events sent to the UI manager FSM ("DO_NEXT", "DO_ERROR", "DO_CANCEL",
 * "DO_MAINTENANCE"). A tap on an item first checks the player's balance against the price of
 * `itemShopGoodsPacket`: it sends DO_ERROR with kind SHORTAGE, or DO_NEXT with kind CONFIRM.
 * Dialog buttons set `yesOrNo` and close the dialog, and the close handlers send the next event.
 * An exchange sends an `ItemShopApiClient` request. `Update` polls it while `isItemShopApiConnect`
 * is set, then the result handler applies player data or routes to the error or maintenance event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Common.Utility;
using Gallerex.MonsterDash.Common.Utility.Sdk.Logger;
using Gallerex.MonsterDash.Control.Ingame;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.NguiEx;
using Assets.Script.ApiClient;

/// <summary>
/// ショップ交換アイテム　UIマネージャークラス
/// </summary>
namespace Gallerex.MonsterDash.Menu.Shop
{
    public class ShopExchangeItemUIManager : BaseUIManager
    {
        /// <summary>
        /// Shown while a confirm, shortage or error dialog is up, and hidden again when the list is
        /// shown, a dialog closes or the exchange succeeds.
        /// </summary>
        [SerializeField] private GameObject shadowPanel;

        /// <summary>
        /// Instantiated once per goods entry in `CreateButtonInfo` and placed under
        /// `exchangeItemItemParent`, whose `UIGrid` lays the rows out.
        /// </summary>
        [SerializeField] private UnityEngine.Object exchangeItemItemPref;
        [SerializeField] private GameObject exchangeItemItemParent;

        /// <summary>
        /// Read each frame by `OnValueChangeScrollBar` to decide which arrow sprites show and
        /// whether dragging is allowed.
        /// </summary>
        [SerializeField] private UIScrollBar uiScrollBar;
        [SerializeField] private UIScrollView uiScrollView;
        [SerializeField] private UISprite upSprite;
        [SerializeField] private UISprite downSprite;

        /// <summary>
        /// Hidden while the confirm dialog is shown and shown again by `OnShowList`.
        /// </summary>
        [SerializeField] private GameObject listInformationPanelObj;

        /// <summary>
        /// メダルラベル(残り所持メダル)
        /// </summary>
        [SerializeField] private UILabel medalLabel;

        /// <summary>
        /// アイテム交換ショップパケット
        /// バナーから遷移した際に交換アイテム情報を保持しておく
        /// </summary>
        public ItemShopGoodsPacket itemShopGoodsPacket = null;

        /// <summary>
        /// ショップダイアログ種別
        /// </summary>
        private enum ITEM_SHOP_DIALOG_KIND {
            /// <summary>
            /// `OnError` treats only SHORTAGE specially; every other kind falls through to
            /// `base.OnError`.
            /// </summary>
            INVALID = 0,
            NETWORK,          // 通信中
            ALL_EXCHANGED,    // 全部交換しきったとき
            SHORTAGE,         // 交換するときに足りないとき
            CONFIRM,          // 交換するとき
            COMPLETE,         // 交換完了
            ERROR,
        }; 
        /// <summary>
        /// ショップダイアログ種別
        /// </summary>
        private ITEM_SHOP_DIALOG_KIND shopDialogKind = ITEM_SHOP_DIALOG_KIND.INVALID;

        /// <summary>
        /// 交換アイテムがリストに表示させられるなら真
        /// </summary>
        private bool isShowList = false;

        /// <summary>
        /// アイテムショップAPI通信中かどうか
        /// </summary>
        private bool isItemShopApiConnect = false;

        /// <summary>
        /// アイテムショップAPIクライアント
        /// </summary>
        private ItemShopApiClient itemShopApiClient;

        void Awake()
        {
            // Takes the shared dialog manager and registers this `GameObject` as its `NotifyObj`.
            commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
            commonDialogUIManager.NotifyObj = this.gameObject;

            // 交換可能アイテムの表示
            CreateButtonInfo();

            // UIScrollViewのスクロールバーが動けば矢印を動かすのでその矢印を非表示に。
            upSprite.enabled = false;
            // Both arrows start hidden; `OnValueChangeScrollBar` turns them on once the list panel
            // is showing and the bar is visible.
            downSprite.enabled = false;
        }

        // Use this for initialization
        void Start () {
        }

        // Update is called once per frame
        void Update () {

            // While a request is in flight, key input, the move-in step and scroll handling are
            // all skipped. When the client reports completion, clearing the flag also ends the
            // loop in `AsyncExchange`, and the network dialog opened in `OnExchangeInit` is
            // closed.
            if (isItemShopApiConnect)
            {
                // アイテムショップAPI通信が終了していれば
                if (itemShopApiClient.CheckUpdateComplete())
                {
                    // ネットワークダイアログが終わったときにresponseの用途を考慮
                    isItemShopApiConnect = false;
                    commonDialogUIManager.OnCloseDialog();
                }
            }
            else
            {
                // Android端末のキー入力を取り扱う
                CheckAndroidKeyTap();

                // Runs once: both flags must be set, and `isInitializeComplete` is set at the end
                // of `CreateButtonInfo`. Clearing `isMoveInEnabled` stops the two events from
                // being sent again on later frames.
                if (isMoveInEnabled && isInitializeComplete)
                {
                    isMoveInEnabled = false;
                    SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
                    SetUIManagerFsmEvent("DO_NEXT");
                }
                else
                {
                    // スクロールバーの表示、非表示を決める
                    OnValueChangeScrollBar();
                }
            }
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        void OnInitialize()
        {
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_SHOP_EXCHANGE_ITEM;
        }

        /// <summary>
        /// リストを見せる
        /// </summary>
        void OnShowList()
        {
            // Hides the dialog shadow, shows the list, and re-enables taps and the date-change
            // check that dialogs turn off. `isShowInformationPanel` lets `OnValueChangeScrollBar`
            // start adjusting the arrows.
            shadowPanel.SetActive (false);

            this.listInformationPanelObj.SetActive (true);

             MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
             menuUIInfo.IsButtonTapEnabled = true;
             menuUIInfo.IsDateChangeCheckEnabled = true;
             MenuUIManager.Instance.IsMenuButtonTapEnabled = true;

            this.isShowInformationPanel = true;
        }

        /// <summary>
        /// 交換確認ダイアログを見せる
        /// </summary>
        void OnShowDialog()
        {
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance ();
            // The date-change check stays off while the dialog is open; `OnShowList` turns it back
            // on.
            menuUIInfo.IsDateChangeCheckEnabled = false;

           this.shadowPanel.SetActive (true);
           this.listInformationPanelObj.SetActive (false);

           ConfirmDialog dialog = this.commonDialogUIManager.ConfirmDialogTypeB;

           // マスターデータ
           Dictionary<int, ItemMasterPacket> itemDictionary = MasterDataContainer.GetInstance().ItemDictionary;

           string title = ExLocalization.Get("Menu_Shop_ExchangeItem_ConfirmDialogTitle");
           string detail = string.Empty;
           Debug.Log ("itemShopGoodsPacket.paymentTypeCode [" + itemShopGoodsPacket.paymentTypeCode + "]");
           // The localized detail key is chosen by payment type, and "[Price]" is filled with the
           // matching price; for example a MEDAL price of 30 puts "30" in place of "[Price]". Any
           // other payment type leaves `detail` empty.
           switch (itemShopGoodsPacket.paymentTypeCode) {
           // クリスタル
           case PaymentTypeCode.CRYSTAL:
               detail = ReplaceTagText.ReplaceKey("Menu_Shop_ExchangeItem_ConfirmDialogDetail_Crystal", "[Price]", string.Format("{0}", this.itemShopGoodsPacket.crystal));
               break;
           // ゴールド
           case PaymentTypeCode.GOLD:
               detail = ReplaceTagText.ReplaceKey("Menu_Shop_ExchangeItem_ConfirmDialogDetail_Gold", "[Price]", string.Format("{0}", this.itemShopGoodsPacket.gold));
               break;
           // メダル
           case PaymentTypeCode.MEDAL:
               detail = ReplaceTagText.ReplaceKey("Menu_Shop_ExchangeItem_ConfirmDialogDetail_Medal", "[Price]", string.Format("{0}", this.itemShopGoodsPacket.medal));
               break;
           default:
               break;
           }

           // 交換アイテム名を作成
           if (itemDictionary.ContainsKey (this.itemShopGoodsPacket.itemId)) {
               detail = ReplaceTagText.ReplaceText (detail, "[ItemName]", itemDictionary[this.itemShopGoodsPacket.itemId].itemName);
           }

           // The left and right buttons of this dialog arrive in `OnTapDialogProc` as "LeftBtn"
           // (NO) and "RightBtn" (YES).
           dialog.initWithBtn(0, 608, 320, title, detail, 
                              ExLocalization.Get("Menu_Shop_ExchangeItem_ConfirmDialogLeftBtn"), 
                              ExLocalization.Get("Menu_Shop_ExchangeItem_ConfirmDialogRightBtn"));
           this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 
                                                   2f, 
                                                   false);
           this.commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
        }

        /// <summary>
        /// アイテム交換仕掛け
        /// スプリット用に処理を独立
        /// </summary>
        void OnExchangeInit()
        {
            // The kind is set to NETWORK and the network dialog is opened before the request goes
            // out. A new client is created for each exchange, and the request names the shop and
            // slot taken from `itemShopGoodsPacket`.
            shopDialogKind = ITEM_SHOP_DIALOG_KIND.NETWORK;
            commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 
                                               2f, false);

            // 保持していたアイテムゲットのAPIに渡すパケット類の生成
            itemShopApiClient = new ItemShopApiClient();
            ItemShopRequestPacket itemShopRequestPacket = new ItemShopRequestPacket();
            // 対象アイテムショップのID
            itemShopRequestPacket.itemShopId = this.itemShopGoodsPacket.itemShopId;
            // 交換する枠の指定
            itemShopRequestPacket.slotId = this.itemShopGoodsPacket.slotId;
            itemShopApiClient.Request(itemShopRequestPacket);
            SetUIManagerFsmEvent("DO_NEXT");
        }

        /// <summary>
        /// アイテム交換待ち
        /// スプリット用に処理を独立
        /// </summary>
        void OnExchangeWait()
        {
            // The coroutine only raises `isItemShopApiConnect` and yields each frame until
            // `Update` clears it on completion.
            StartCoroutine(AsyncExchange());
        }
        IEnumerator AsyncExchange()
        {
            this.isItemShopApiConnect = true;
            while(isItemShopApiConnect)
            {
                yield return null;
            }
        }

        /// <summary>
        /// アイテム交換の結果処理。
        /// スプリット用に処理を独立
        /// </summary>
        void OnExchangeResult()
        {
            // APIエラーのとき
            if (itemShopApiClient.CheckError())
            {
                errPacket = itemShopApiClient.ErrorPacket;
                errKind = BaseUIManager.ERROR_KIND.API;
                shopDialogKind = ITEM_SHOP_DIALOG_KIND.ERROR;
                SetUIManagerFsmEvent("DO_ERROR");
                return;
            }
            // メンテナンス
            else if (itemShopApiClient.CheckMaintenance())
            {
                // Maintenance leaves `shopDialogKind` unchanged and sends its own event.
                maintenancePacket = itemShopApiClient.MaintenancePacket;
                errKind = BaseUIManager.ERROR_KIND.MAINTENANCE;
                SetUIManagerFsmEvent("DO_MAINTENANCE");
                return;
            }
            else
            {
                // 成功時の処理
                ItemShopResultPacket result = itemShopApiClient.GetResult();
                // On success the returned player data and crystal count are stored before the
                // scene switch, so the next screen reads the updated balances.
                PlayerPacket playerPacket = result.playerPacket;
                SetDataFromPlayerPacket(playerPacket, PLAYER_MONSTER_UPDATE_MODE.NORMAL, -1L);

                MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
                menuUIInfo.CrystalEntity = result.crystalEntity;

                shadowPanel.SetActive (false);

                SetMainRootFsmString("NextSceneName", "ShopExchangeItem");
                SetMainRootFsmEvent("DO_SCENE_SWITCH");
            }

        }

        /// <summary>
        /// エラー時の処理
        /// </summary>
        override public void OnError()
        {
            // The date-change check is turned off for either dialog. A SHORTAGE builds an info
            // dialog with the same price and item-name substitution as the confirm dialog, using
            // the shortage title and detail keys.
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            menuUIInfo.IsDateChangeCheckEnabled = false;

            InformationDialog dialog = this.commonDialogUIManager.InfoDialog;

            switch (shopDialogKind)
            {
            // 支払いが足りないとき
            case ITEM_SHOP_DIALOG_KIND.SHORTAGE:
                {
                    shadowPanel.SetActive(true);

                    // マスターデータ
                    Dictionary<int, ItemMasterPacket> itemDictionary = MasterDataContainer.GetInstance().ItemDictionary;

                    string title = string.Empty;
                    string detail = string.Empty;
                    switch (itemShopGoodsPacket.paymentTypeCode) {
                    // クリスタル
                    case PaymentTypeCode.CRYSTAL:
                        title = ExLocalization.Get("Menu_Shop_ExchangeItem_ShortageDialogTitle_Crystal");
                        detail = ReplaceTagText.ReplaceKey("Menu_Shop_ExchangeItem_ShortageDialogDetail_Crystal", "[Price]", string.Format("{0}", this.itemShopGoodsPacket.crystal));
                        break;
                    // ゴールド
                    case PaymentTypeCode.GOLD:
                        title = ExLocalization.Get("Menu_Shop_ExchangeItem_ShortageDialogTitle_Gold");
                        detail = ReplaceTagText.ReplaceKey("Menu_Shop_ExchangeItem_ShortageDialogDetail_Gold", "[Price]", string.Format("{0}", this.itemShopGoodsPacket.gold));
                        break;
                    // メダル
                    case PaymentTypeCode.MEDAL:
                        title = ExLocalization.Get("Menu_Shop_ExchangeItem_ShortageDialogTitle_Medal");
                        detail = ReplaceTagText.ReplaceKey("Menu_Shop_ExchangeItem_ShortageDialogDetail_Medal", "[Price]", string.Format("{0}", this.itemShopGoodsPacket.medal));
                        break;
                    default:
                        break;
                    }

                    // 交換アイテム名を作成
                    if (itemDictionary.ContainsKey (this.itemShopGoodsPacket.itemId)) {
                        detail = ReplaceTagText.ReplaceText (detail, "[ItemName]", itemDictionary[this.itemShopGoodsPacket.itemId].itemName);
                    }

                    dialog.init(0, 608, 320, title, detail);
                    this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2f, false);
                    this.commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
                }
                break;
            default:
                shadowPanel.SetActive(true);
                base.OnError();
                break;
            }
        }

        /// <summary>
        /// ネットワークダイアログが返した時の処理
        /// </summary>
        public void OnClosedNetworkDialog()
        {
            // Sends the FSM on once the network dialog has closed.
            SetUIManagerFsmEvent("DO_NEXT");
        }

        /// <summary>
        /// Shortage(OK)ダイアログ も、Confirm(YES/NO)ダイアログ が返した時の処理
        /// </summary>
        public void OnClosedInformationDialog()
        {
            // Used for the closing of both the shortage dialog and the confirm dialog: it hides
            // the shadow and moves the FSM on.
            shadowPanel.SetActive(false);
            SetUIManagerFsmEvent("DO_NEXT");
        }

        /// <summary>
        /// ConfirmA(YES/NO)ダイアログが返した時の処理
        /// </summary>
        public void OnClosedConfirmDialog()
        {
            // `yesOrNo` is set by "LeftBtn" or "RightBtn" in `OnTapDialogProc`. YES continues
            // toward the exchange and NO cancels; any other value sends no event.
            if (yesOrNo == YES_NO.YES)
            {
                // YESなら処理継続。
                SetUIManagerFsmEvent("DO_NEXT");
            }
            else if (yesOrNo == YES_NO.NO)
            {
                shadowPanel.SetActive(false);

                // NOならキャンセル処理
                SetUIManagerFsmEvent("DO_CANCEL");
            }
            // それ以外は、とりあえずなにもしないでおく。
        }

        /// <summary>
        /// エラーダイアログが返した時のイベント
        /// </summary>
        override public void OnClosedErrorDialog()
        {
            // Acts only while the FSM is in the "Error" state, so an error-dialog close in any
            // other state sends no event.
            if (uiManagerFsm.Fsm.ActiveStateName.Equals("Error"))
            {
                shadowPanel.SetActive(false);
                SetUIManagerFsmEvent("DO_NEXT");
            }
        }


        #region ボタンイベント処理

        /// <summary>
        /// ボタン操作を処理する
        /// </summary>
        override public void OnTapProc(ButtonName btnName)
        {
            string buttonName = btnName.getButtonName();
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

            Debug.Log("ShopExchangeItem.OnTapProc() : btnName [" + buttonName + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

            // 現在のタップが可能でない場合
            if (!menuUIInfo.IsButtonTapEnabled)
            {
                return;
            }

            switch (buttonName)
            {

            // 戻るボタン
            case "BackSceneBtn":
               {
                   menuUIInfo.IsButtonTapEnabled = false;
                   Singleton<SoundManager>.Instance.PlaySe("se01", false, 1.0f);

                   // ダイアログが開いていて、ユーザが戻るボタンを押したら
                   // ダイアログは強制終了する
                   if (commonDialogUIManager.IsDialogOpen)
                   {
                       commonDialogUIManager.OnCloseDialog();
                   }

                    SetMainRootFsmString("NextSceneName", "ShopTop");
                    SetMainRootFsmEvent("DO_SCENE_SWITCH");
               }
               break;

                // アイテム
            case "ExchangeItemItemBtn":
               {
                   menuUIInfo.IsButtonTapEnabled = false;

                   // 支払いが足りなければ、不足している旨のダイアログを表示したい
                   if(this.itemShopGoodsPacket != null){
                       switch(this.itemShopGoodsPacket.paymentTypeCode){
                           case PaymentTypeCode.CRYSTAL:
                               if(menuUIInfo.GetCrystalEntityNum() < this.itemShopGoodsPacket.crystal){
                                   this.shopDialogKind = ITEM_SHOP_DIALOG_KIND.SHORTAGE;
                                   SetUIManagerFsmEvent("DO_ERROR");
                                   return;
                               }
                               break;
                           case PaymentTypeCode.GOLD:
                               if(PlayerObject.getInstance().PlayerStatus.gold < this.itemShopGoodsPacket.gold){
                                   this.shopDialogKind = ITEM_SHOP_DIALOG_KIND.SHORTAGE;
                                   SetUIManagerFsmEvent("DO_ERROR");
                                   return;
                               }
                               break;
                           case PaymentTypeCode.MEDAL:
                               if(PlayerObject.getInstance().PlayerStatus.medal < this.itemShopGoodsPacket.medal){
                                   this.shopDialogKind = ITEM_SHOP_DIALOG_KIND.SHORTAGE;
                                   SetUIManagerFsmEvent("DO_ERROR");
                                   return;
                               }
                               break;
                        }
                   }

                   this.shopDialogKind = ITEM_SHOP_DIALOG_KIND.CONFIRM;
                   // 交換してよいかのダイアログを表示する
                   SetUIManagerFsmEvent("DO_NEXT");
               }
               break;
            default:
               break;
            }

        }

        /// <summary>
        /// ダイアログのボタン操作を処理する
        /// </summary>
        override public void OnTapDialogProc(ButtonName btnName)
        {
            string buttonName = btnName.getButtonName();
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

            Debug.Log("ShopExchangeItem.OnTapDialogProc() : btnName [" + buttonName + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

            // 現在のタップが可能でない場合
            if (!menuUIInfo.IsButtonTapEnabled)
            {
                return;
            }

            switch (buttonName)
            {

            // "LeftBtn" records NO and "RightBtn" records YES, and YES also disables the menu
            // buttons. "OKBtn" closes without touching `yesOrNo`. All three close the dialog.
            case "LeftBtn":
                {
                    menuUIInfo.IsButtonTapEnabled = false;
                    yesOrNo = YES_NO.NO;
                    Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
                    commonDialogUIManager.OnCloseDialog();
                }
                break;

            case "RightBtn":
                {
                    menuUIInfo.IsButtonTapEnabled = false;
                    MenuUIManager.Instance.IsMenuButtonTapEnabled = false;
                    yesOrNo = YES_NO.YES;
                    Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
                    commonDialogUIManager.OnCloseDialog();
                }
                break;

            case "OKBtn":
                {
                    menuUIInfo.IsButtonTapEnabled = false;
                    Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
                    commonDialogUIManager.OnCloseDialog();
                }
                break;
            default:
                break;
            }
        }

        #endregion

        /// <summary>
        /// スクロールバーが一定値以下ならば矢印スプライトを非表示
        /// スクロールするための場所がなければUIScrollViewは使わない
        /// </summary>
        void OnValueChangeScrollBar()
        {
            // Does nothing until `OnShowList` has shown the list. A bar with alpha below 1 counts
            // as hidden: both arrows go off and dragging is disabled while the content fits.
            if (this.isShowInformationPanel)
            {
                if (uiScrollBar.alpha < 1.0f)
                {
                    upSprite.enabled = false;
                    downSprite.enabled = false;

                    // scrollbargは表示されているが、非アクティブなときは動かさない
                    uiScrollView.disableDragIfFits = true;
                }
                else
                {
                    // The bar value is rounded to two decimals. A value of 0.03 shows only the
                    // down arrow, 0.97 only the up arrow, and 0.5 both arrows.
                    double top = System.Math.Round(uiScrollBar.value, 2, MidpointRounding.AwayFromZero);
                    if (top <= 0.05f)
                    {
                        upSprite.enabled = false;
                        downSprite.enabled = true;
                    }
                    else if (top >= 0.95f)
                    {
                        upSprite.enabled = true;
                        downSprite.enabled = false;
                    }
                    else
                    {
                        upSprite.enabled = true;
                        downSprite.enabled = true;
                    }
                    uiScrollView.enabled = true;

                    // A `barSize` below 1 means the content is longer than the view, so dragging
                    // is allowed; otherwise it is disabled while the content fits.
                    if (uiScrollBar.barSize < 1.0f)
                    {
                        // scrollbargが動いて良いときにスクロールを有効化する
                        uiScrollView.disableDragIfFits = false;
                    }
                    else
                    {
                        uiScrollView.disableDragIfFits = true;
                    }
                }
            }
        }

        /// <summary>
        /// 交換可能アイテムの表示作成
        /// </summary>
        void CreateButtonInfo()
        {
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            // A schedule is skipped when now is before its start or after its end, so both bounds
            // are inclusive. A WEEKLY schedule also needs today's day-of-week code to match its
            // own.
            List<ItemShopSchedulePacket> itemShopScheduleList = menuUIInfo.ItemShopScheduleList;
            // ※ゲームの時間は日本時間で管理
            DateTimeUtil dateTimeUtil = DateTimeUtil.Instance;
            DateTime nowDateTime = dateTimeUtil.NowDateTime;

            foreach (ItemShopSchedulePacket itemShopSchedulePacket in itemShopScheduleList)
            {
                SchedulePacket schedulePacket = itemShopSchedulePacket.schedulePacket;

                // 指定している日時内でなければ
                if (nowDateTime.CompareTo(schedulePacket.startDate) < 0
                    || nowDateTime.CompareTo(schedulePacket.endDate) > 0)
                {
                    continue;
                }

                // もし、毎日定刻配信で、指定の曜日ではないなら
                if (schedulePacket.scheduleTypeCode == ScheduleTypeCode.WEEKLY
                    && DayOfWeekUtil.GetDayOfWeekCode(nowDateTime.DayOfWeek) != schedulePacket.dayOfWeekCode)
                {
                    continue;
                }

                ItemShopPacket itemShopSchedule = itemShopSchedulePacket.itemShopPacket;
                int itemShopId = itemShopSchedule.itemShopId;
                string itemShopName = itemShopSchedule.itemShopName;
                string itemShopText = itemShopSchedule.itemShopText;
                List<ItemShopGoodsPacket> itemShopGoodsPacketList = itemShopSchedule.itemShopGoodsPacketList;

                // 交換アイテムの作成
                                foreach (ItemShopGoodsPacket itemShopGoodsPacket in itemShopGoodsPacketList)
                                {
                                    // Set as soon as at least one row is created. Each row is
                                    // named from the shop and item ids; for example shop 3 with
                                    // item 12 gives "3_12_ExchangeItemItem".
                                    isShowList = true;

                                    // 交換アイテムの生成
                                    GameObject exchangeItemItemObj =
                                        Instantiate(this.exchangeItemItemPref,
                                                    Vector3.zero,
                                                    Quaternion.identity) as GameObject;

                                    ShopExchangeItemItemInfo itemInfo = exchangeItemItemObj.GetComponent<ShopExchangeItemItemInfo>();
                                    itemInfo.init(itemShopGoodsPacket);

                                    // 生成されたアイテムを準備して…
                                    exchangeItemItemObj.SetActive(true);
                                    // Setting `transform.parent` keeps the world transform, so the
                                    // local scale is reset to one afterwards.
                                    exchangeItemItemObj.transform.parent = exchangeItemItemParent.transform;
                                    exchangeItemItemObj.transform.localScale = Vector3.one;
                                    exchangeItemItemObj.name = string.Format("{0}_{1}_ExchangeItemItem", itemShopGoodsPacket.itemShopId, itemShopGoodsPacket.itemId);
                                }
            }

            // The grid lays out the newly added rows, then the scroll view is moved back to its
            // start position.
            this.exchangeItemItemParent.GetComponent<UIGrid>().repositionNow = true;
            this.exchangeItemItemParent.GetComponent<UIGrid>().Reposition();

                        uiScrollView.ResetPosition();

            // Shows the current medal count followed by the localized medal unit.
            medalLabel.text = string.Format("{0}", PlayerObject.getInstance().PlayerStatus.medal) + ExLocalization.Get("Common_Unit_Medal");

            // Set last, so the move-in in `Update` waits until the list and the label are built.
            isInitializeComplete = true;
        }
    }
}
