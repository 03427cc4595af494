/*
 * Runs the shop menu screen: it shows the shop list and banner, turns button taps into
 * state-machine events, and drives the stamina-recovery and monster-box-expansion purchases. A tap
 * is checked in OnTapProc, which records a SHOP_DIALOG_KIND and fires DO_ERROR, DO_STAMINA_RECOVER
 * or DO_EXTENSION_MONSTER_BOX. The On* state handlers then open a dialog, start a request, or
 * apply a result. The dialog-close callbacks read shopDialogKind, yesOrNo and the active state
 * name to choose the next event or scene. Update polls the two in-flight requests through the
 * isStaminaRecoverApiConnect and isExpandSlotApiConnect flags. Only while neither request is
 * running does it handle the Android key, the one-time list layout and the scroll arrows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.NguiEx;
using UnityEngine;
using Assets.Script.ApiClient;

namespace Gallerex.MonsterDash.Menu.Shop
{
    /// <summary>
    /// ショップのメインクラスです。
    /// </summary>
    public class ShopUIManager : BaseUIManager
    {
        /// <summary> ダイアログ種類のenum</summary>
        private enum SHOP_DIALOG_KIND
        {
            /// <summary> 無効値</summary>
            INVALID,
            
            /// <summary> 通信中</summary>
            NETWORK,
            
            /// <summary> ゲージ満杯中</summary>
            STAMINA_RECOVER_FULL,
            
            /// <summary> クリスタル不足中</summary>
            STAMINA_RECOVER_SHORTAGE_BILLING_ITEM,
            
            /// <summary> 回復確認中</summary>
            STAMINA_RECOVER_CONFIRM,
            
            /// <summary> 回復完了中</summary>
            STAMINA_RECOVER_COMPLETE,
            
            /// <summary> モンスター満杯中</summary>
            EXTENSION_MONSTER_BOX_FULL,
            
            /// <summary> クリスタル不足中</summary>
            EXTENSION_MONSTER_BOX_SHORTAGE_BILLING_ITEM,
            
            /// <summary> 拡張確認中</summary>
            EXTENSION_MONSTER_BOX_CONFIRM,
            
            /// <summary> 拡張完了中</summary>
            EXTENSION_MONSTER_BOX_COMPLETE,
            
            /// <summary> エラー</summary>
            ERROR,
        }

        /// <summary>
        /// ダイアログ種類
        /// </summary>
        private SHOP_DIALOG_KIND shopDialogKind;

        /// <summary>
        /// エラーダイアログ(共通ダイアログとは別に開いているときだけ設定される)
        /// </summary>
        private CommonDialogUIManager errorUIManager = null;

        /// <summary>
        /// スクロールバー
        /// </summary>
        [SerializeField]
        private UIScrollBar uiScrollBar;

        /// <summary>
        /// スクロールビュー
        /// </summary>
        [SerializeField]
        private UIScrollView uiScrollView;

        /// <summary>
        /// 上スライダー
        /// </summary>
        [SerializeField]
        private UISprite upSprite;

        /// <summary>
        /// 下スライダー
        /// </summary>
        [SerializeField]
        private UISprite downSprite;

        /// <summary>
        /// リスト型インフォメーションパネルのオブジェクト
        /// </summary>
        [SerializeField]
        private GameObject listInformationPanelObj;

        /// <summary>
        /// 影パネルのオブジェクト
        /// </summary>
        [SerializeField]
        private GameObject ShadowPanel;

        /// <summary>
        /// テーブルスクリプト
        /// </summary>
        [SerializeField]
        private UITable uiTable;

        /// <summary>
        /// バナーオブジェクト
        /// </summary>
        [SerializeField]
        private GameObject bannerObj;

        /// <summary> スタミナ回復通信フラグ</summary>
        private bool isStaminaRecoverApiConnect;

        /// <summary> モンスター拡張通信フラグ</summary>
        private bool isExpandSlotApiConnect;

        /// <summary> モンスターBOX拡張API</summary>
        private ExpandSlotApiClient expandSlotApiClient;

        /// <summary> インスタンス</summary>
        private static ShopUIManager instance;

        /// <summary>
        /// インスタンス取得
        /// </summary>
        public static ShopUIManager Instance
        {
            get
            {
                // Returns whichever ShopUIManager ran Awake most recently. As a static reference
                // it is null until the first Awake.
                return instance;
            }
        }

        /// <summary>
        /// 担当クラスの初期設定を行います。
        /// </summary>
        private void Awake()
        {
            // The static instance is set before anything else in Awake, so code that runs during
            // the later steps can already reach this manager through Instance.
            instance = this;

            //メニュー用BGM設定、再生
            SoundManager.Instance.LoadBgmData("bgm01", false, "bgm01");
            SoundManager.Instance.PlayBgm("bgm01", 0f, 1f);
            
            // The shared dialog manager is cached and pointed at this GameObject. Later handlers
            // set NotifyObj again before each OnOpenDialog, because another screen may have
            // retargeted it in between.
            this.commonDialogUIManager = CommonDialogUIManager.Instance;
            this.commonDialogUIManager.NotifyObj = this.gameObject;

            // CreateButtonInfo decides whether the banner is shown and ends by setting
            // isInitializeComplete. Update waits for that flag before it runs the first list
            // layout and move-in.
            this.CreateButtonInfo();

            //スライダーは表示しない
            this.upSprite.enabled = false;
            this.downSprite.enabled = false;
        }

        /// <summary>
        /// Start is called just before any of the Update methods is called the first time.
        /// </summary>
        private void Start()
        {
        }

        /// <summary>
        /// Update is called every frame, if the MonoBehaviour is enabled.
        /// </summary>
        private void Update()
        {
            //スタミナ回復通信中
            if (this.isStaminaRecoverApiConnect)
            {
                //スタミナ回復API破棄
                if (ShopStaminaRecoverApiManager.Instance.GiveUp)
                {
                    // A given-up stamina request is acted on only in the StaminaRecoverWait state.
                    // Clearing the flag here also ends the AsyncStaminaRecover coroutine on its
                    // next frame.
                    if (this.uiManagerFsm.Fsm.ActiveStateName.Equals("StaminaRecoverWait"))
                    {
                        this.isStaminaRecoverApiConnect = false;
                        this.SetUIManagerFsmEvent("DO_GIVEUP");
                    }
                    // This returns even when the state did not match, so the completion check
                    // below is skipped on every frame while GiveUp stays true.
                    return;
                }

                // Completion needs both a finished request and the StaminaRecoverWait state. A
                // request that finishes before the wait state is entered keeps the flag set and is
                // picked up on a later frame.
                bool isApiComplete = ShopStaminaRecoverApiManager.Instance.IsApiComplete();
                if (isApiComplete && this.uiManagerFsm.Fsm.ActiveStateName.Equals("StaminaRecoverWait"))
                {
                    this.isStaminaRecoverApiConnect = false;
                    this.SetUIManagerFsmEvent("DO_NEXT");
                }
            }

            //モンスター拡張通信中
            else if (this.isExpandSlotApiConnect)
            {
                //アップデート完了
                bool isComplete = this.expandSlotApiClient.CheckUpdateComplete();
                // When the expand-slot request reports completion, the flag is cleared, which lets
                // AsyncExtensionMonsterBox finish. Then the network dialog opened in
                // OnExtensionMonsterBoxInit is closed, and OnClosedNetworkDialog advances the
                // state machine out of ExtensionMonsterBoxWait.
                if (isComplete)
                {
                    this.isExpandSlotApiConnect = false;
                    this.commonDialogUIManager.OnCloseDialog();
                }
            }
            
            else
            {
                //アンドロイドの端末キータップ設定
                this.CheckAndroidKeyTap();

                // The layout and move-in run once. The layout runs on the first frame where both
                // flags are true, and isMoveInEnabled is cleared at once so the next frames fall
                // through to the scroll-arrow update instead.
                if (this.isMoveInEnabled && this.isInitializeComplete)
                {
                    this.isMoveInEnabled = false;

                    // テーブルの整列位置更新
                    this.uiTable.repositionNow = true;
                    // The table is forced to lay out its rows now, and the scroll view is then
                    // reset, so the view is measured against the final row positions before the
                    // objects move in.
                    this.uiTable.Reposition();
                    this.uiScrollView.ResetPosition();
                    
                    //オブジェクトフェードイン開始
                    this.SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
                    // Two events are sent. The main root starts the object fade-in, and this
                    // screen's own state machine steps to its next state.
                    this.SetUIManagerFsmEvent("DO_NEXT");
                }
                else
                {
                    //スクロールバーを更新
                    this.OnValueChangeScrollBar();
                }
            }
        }

        /// <summary>
        /// ネットワークダイアログを閉じた時に呼ばれます。
        /// </summary>
        public void OnClosedNetworkDialog()
        {
            // Both purchase flows wait in a state that is left only through this callback. The
            // event fires only from ExtensionMonsterBoxWait or StaminaRecoverWait, so a network
            // dialog closed in any other state does not move the state machine.
            string fsmName = this.uiManagerFsm.Fsm.ActiveStateName;
            //モンスター拡張ダイアログ消去またはスタミナ回復ダイアログ消去
            if (fsmName.Equals("ExtensionMonsterBoxWait") || 
                fsmName.Equals("StaminaRecoverWait"))
            {
                this.SetUIManagerFsmEvent("DO_NEXT");
            }
        }

        /// <summary>
        /// エラーダイアログを閉じた時に呼ばれます。
        /// </summary>
        public void OnClosedErrorDialog()
        {
            // isDialogCloseEventDisabled is set when leaving for Home. Dialogs force-closed during
            // that exit then skip this handler and send no events.
            if (this.isDialogCloseEventDisabled)
            {
                return;
            }
            
            // ボックスコライダーを有効にする
            this.commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = true;

            //エラー
            if (this.uiManagerFsm.Fsm.ActiveStateName.Equals("Error"))
            {
                // The dialog camera collider, disabled when the dialog opened, is re-enabled
                // first. Only the Error state reacts to the close, with DO_NEXT.
                this.SetUIManagerFsmEvent("DO_NEXT");
            }
        }

        /// <summary>
        /// インフォメーションダイアログを閉じた時に呼ばれます。
        /// </summary>
        public void OnClosedInformationDialog()
        {
            if (this.isDialogCloseEventDisabled)
            {
                return;
            }

            // ボックスコライダーを有効にする
            this.commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = true;

            // shopDialogKind was set by OnTapProc or by a result handler before the dialog opened,
            // and it tells this handler which dialog was closed. Kinds with no case here, such as
            // NETWORK after a failed expand-slot request, change nothing beyond the collider.
            switch (this.shopDialogKind)
            {
                //スタミナ回復エラー
                case SHOP_DIALOG_KIND.STAMINA_RECOVER_FULL:
                    //エラー
                    if (this.uiManagerFsm.Fsm.ActiveStateName.Equals("Error"))
                    {
                        this.ShadowPanel.SetActive(false);
                        this.SetUIManagerFsmEvent("DO_NEXT");
                    }
                    break;

                //モンスター拡張エラー
                case SHOP_DIALOG_KIND.EXTENSION_MONSTER_BOX_FULL:
                    //エラー
                    if (this.uiManagerFsm.Fsm.ActiveStateName.Equals("Error"))
                    {
                        this.ShadowPanel.SetActive(false);
                        this.SetUIManagerFsmEvent("DO_NEXT");
                    }
                    break;

                //スタミナ回復完了
                case SHOP_DIALOG_KIND.STAMINA_RECOVER_COMPLETE:
                    //スタミナ回復結果
                    if (this.uiManagerFsm.Fsm.ActiveStateName.Equals("StaminaRecoverResult"))
                    {
                        this.ShadowPanel.SetActive(false);
                        this.SetUIManagerFsmEvent("DO_NEXT");
                    }
                    break;

                //モンスター拡張完了
                case SHOP_DIALOG_KIND.EXTENSION_MONSTER_BOX_COMPLETE:
                    //モンスター拡張結果
                    if (this.uiManagerFsm.Fsm.ActiveStateName.Equals("ExtensionMonsterBoxResult"))
                    {
                        this.ShadowPanel.SetActive(false);
                        this.SetUIManagerFsmEvent("DO_NEXT");
                    }
                    break;

                //スタミナ回復クリスタル不足
                case SHOP_DIALOG_KIND.STAMINA_RECOVER_SHORTAGE_BILLING_ITEM:
                //モンスター拡張クリスタル不足
                case SHOP_DIALOG_KIND.EXTENSION_MONSTER_BOX_SHORTAGE_BILLING_ITEM:
                    // エラー
                    if (this.uiManagerFsm.Fsm.ActiveStateName.Equals("Error"))
                    {
                        // For the two crystal-shortage kinds, closing the dialog in the Error
                        // state leaves the shop for the crystal purchase scene instead of
                        // returning to the list.
                        this.SetMainRootFsmString("NextSceneName", "ShopBuyBillingItem");
                        this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    }
                    break;
            }
        }

        /// <summary>
        /// 確認ダイアログを閉じた時に呼ばれます。
        /// </summary>
        public void OnClosedConfirmDialog()
        {
            // Like the other close handlers, this one does nothing while the screen is exiting.
            // The collider is restored before the choice made in OnTapDialogProc is read.
            if (this.isDialogCloseEventDisabled)
            {
                return;
            }

            this.commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = true;

            // The state name separates the two purchase confirmations from any other confirm
            // dialog. Among the dialogs opened here, the only other confirm dialog is the
            // crystal-shortage prompt opened from OnError.
            string fsmName = this.uiManagerFsm.Fsm.ActiveStateName;

            //モンスター拡張確認中またはスタミナ回復確認中
            if (fsmName.Equals("ExtensionMonsterBoxConfirm") || 
                fsmName.Equals("StaminaRecoverConfirm"))
            {
                //はい
                if (this.yesOrNo == YES_NO.YES)
                {
                    // On "yes", shopDialogKind, which OnTapProc set to the matching CONFIRM value,
                    // picks the purchase event. Any other kind falls through the switch and sends
                    // nothing.
                    switch (this.shopDialogKind)
                    {
                        //スタミナ回復確認
                        case SHOP_DIALOG_KIND.STAMINA_RECOVER_CONFIRM:
                            this.SetUIManagerFsmEvent("DO_STAMINA_RECOVER");
                            break;

                        //モンスター拡張確認
                        case SHOP_DIALOG_KIND.EXTENSION_MONSTER_BOX_CONFIRM:
                            this.SetUIManagerFsmEvent("DO_EXTENSION_MONSTER_BOX");
                            break;
                    }
                }
                //いいえ
                else
                {
                    // On "no", the shadow is hidden and DO_NEXT sends the state machine onward
                    // without a purchase.
                    this.ShadowPanel.SetActive(false);
                    this.SetUIManagerFsmEvent("DO_NEXT");
                }               
            }

            //クリスタル不足
            else
            {
                //はい
                if (this.yesOrNo == YES_NO.YES)
                {
                    // On the crystal-shortage prompt, "yes" goes to the crystal purchase scene.
                    // "No" hides the shadow and continues the way a declined purchase does.
                    this.SetMainRootFsmString("NextSceneName", "ShopBuyBillingItem");
                    this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
                }
                //いいえ
                else
                {
                    this.ShadowPanel.SetActive(false);
                    this.SetUIManagerFsmEvent("DO_NEXT");
                }
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void OnInitialize()
        {
            //画面タイプ設定
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            // The current scene is recorded as the shop in the shared menu info.
            menuUIInfo.NowScene = SceneNameDefine.SCENE.MENU_SHOP;

            // yesOrNo is reset so a choice left over from a previous dialog cannot be read by
            // OnClosedConfirmDialog.
            this.yesOrNo = YES_NO.INVALID;
        }

        /// <summary>
        /// リストの表示
        /// </summary>        
        private void OnShowList()
        {
            //影は消す
            this.ShadowPanel.SetActive(false);

            //リスト表示
            this.listInformationPanelObj.SetActive(true);

            //ボタン操作有効
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            // Returning to the list re-enables every input that the purchase flows turn off: shop
            // buttons, the date-change check and menu buttons. It also sets
            // isShowInformationPanel, which OnValueChangeScrollBar needs before it touches the
            // arrows.
            menuUIInfo.IsButtonTapEnabled = true;

            //日付変更のチェックをオン
            menuUIInfo.IsDateChangeCheckEnabled = true;

            //メニューのボタン操作有効
            MenuUIManager.Instance.IsMenuButtonTapEnabled = true;

            //リストは表示中
            this.isShowInformationPanel = true;
        }

        /// <summary>
        /// スタミナ回復確認
        /// </summary>
        private void OnStaminaRecoverConfirm()
        {
            //日付変更チェックは許可しない
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            // The date-change check stays off from here until OnShowList turns it back on, which
            // covers the confirm dialog, the request and the result dialog.
            menuUIInfo.IsDateChangeCheckEnabled = false;

            //影表示
            this.ShadowPanel.SetActive(true);
            //リストは消す
            this.listInformationPanelObj.SetActive(false);

            // Unlike the other dialog openers, this one leaves shopDialogKind alone. It relies on
            // OnTapProc having set STAMINA_RECOVER_CONFIRM, which OnClosedConfirmDialog later maps
            // to DO_STAMINA_RECOVER.
            ConfirmDialog ConfirmDia = this.commonDialogUIManager.ConfirmDialogTypeB;
            
            //ダイアログ表示            
            //スタミナ回復確認ダイアログ
            string strTitle = ExLocalization.Get("Menu_Shop_StaminaRecover_ConfirmDialogTitle");
            // 文言置き換え
            string strDetail = ReplaceTagText.ReplaceKey("Menu_Shop_StaminaRecover_ConfirmDialogDetail", "[CrystalNum]",
                string.Format("{0}", 1));
            // The detail text has its [CrystalNum] tag filled with 1. That matches the
            // crystalEntityNum < 1 check in OnTapProc, which sends a player with no crystals to
            // the shortage dialog instead of here.
            string btnLeftStr = ExLocalization.Get("Menu_Shop_StaminaRecover_ConfirmDialogLeftBtn");
            string btnRightStr = ExLocalization.Get("Menu_Shop_StaminaRecover_ConfirmDialogRightBtn");
            
            ConfirmDia.initWithBtn(0, 608, 320, strTitle, strDetail, btnLeftStr, btnRightStr);
            this.commonDialogUIManager.NotifyObj = this.gameObject;
            // The dialog opens before its camera's collider is disabled, and OnClosedConfirmDialog
            // re-enables that collider when the dialog closes.
            this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2f);
            
            // ボックスコライダーを無効にする
            this.commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
        }

        /// <summary>
        /// スタミナ回復初期化
        /// </summary>
        private  void OnStaminaRecoverInit()
        {
            //エラー種類を初期化
            this.errKind = ERROR_KIND.NONE;

            //スタミナ回復API開始
            ShopStaminaRecoverApiManager.Instance.StartApi(this.gameObject); 

            //終了
            this.SetUIManagerFsmEvent("DO_NEXT");
        }

        /// <summary>
        /// スタミナ回復待機
        /// </summary>
        private void OnStaminaRecoverWait()
        {
            // This state only starts the wait coroutine. Leaving the state is driven by Update,
            // which clears the flag and sends DO_GIVEUP or DO_NEXT.
            this.StartCoroutine(this.AsyncStaminaRecover());
        }
        
        /// <summary>
        /// 非同期処理（スタミナ回復通信中）
        /// </summary>
        private IEnumerator AsyncStaminaRecover()
        {
            // StartCoroutine runs this body up to the first yield before it returns, so the flag
            // is already true when OnStaminaRecoverWait finishes. The loop then yields once per
            // frame until Update clears the flag.
            this.isStaminaRecoverApiConnect = true;
            while (this.isStaminaRecoverApiConnect)
            {
                yield return null;
            }
        }

        /// <summary>
        /// スタミナ回復結果
        /// </summary>
        private void OnStaminaRecoverResult()
        {
            //メニューのタップを有効
            MenuUIManager.Instance.IsMenuButtonTapEnabled = true;

            // The result packet replaces the player status and crystal entity as a whole. The new
            // stamina and crystal count come straight from the response instead of being adjusted
            // locally.
            ShopStaminaRecoverPacket apiResult = ShopStaminaRecoverApiManager.Instance.GetResult();

            //プレイヤーステータス更新
            PlayerObject playerObject = PlayerObject.getInstance();
            playerObject.PlayerStatus = apiResult.playerStatusPacket;

            //クリスタル更新
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            menuUIInfo.CrystalEntity = apiResult.crystalEntity;

            // ダイアログの種類を変更しておく
            this.shopDialogKind = SHOP_DIALOG_KIND.STAMINA_RECOVER_COMPLETE;

            // 回復が完了したら回復完了ダイアログを表示する
            //スタミナ回復完了ダイアログ
            InformationDialog infoDialog = this.commonDialogUIManager.InfoDialog;
            // shopDialogKind was set to STAMINA_RECOVER_COMPLETE just above, so
            // OnClosedInformationDialog will send DO_NEXT when this dialog closes in the
            // StaminaRecoverResult state.
            string strTitle = ExLocalization.Get("Menu_Shop_StaminaRecover_CompleteDialogTitle");
            string strDetail = ExLocalization.Get("Menu_Shop_StaminaRecover_CompleteDialogDetail");
            infoDialog.init(0, 608, 320, strTitle, strDetail);
            this.commonDialogUIManager.NotifyObj = this.gameObject;
            // This is the only dialog opener here that calls Initialize on the shared dialog
            // manager before OnOpenDialog.
            this.commonDialogUIManager.Initialize();
            this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2f);

            // ボックスコライダーを無効にする
            this.commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
        }

        /// <summary>
        /// モンスターBOX拡張確認
        /// </summary>
        private void OnExtensionMonsterBoxConfirm()
        {
            //日付変更チェックは許可しない
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            // The same input setup as the stamina confirmation is used. The date-change check is
            // disabled here and turned back on in OnShowList.
            menuUIInfo.IsDateChangeCheckEnabled = false;

            //ゲームデザイン
            MasterDataContainer masterDataContainer = MasterDataContainer.GetInstance();
            GameDesignPacket gameDesignPacket = masterDataContainer.GameDesign;

            //影表示
            this.ShadowPanel.SetActive(true);
            //リストは消す
            this.listInformationPanelObj.SetActive(false);
            
            ConfirmDialog ConfirmDia = this.commonDialogUIManager.ConfirmDialogTypeB;
           
            //ダイアログ表示            
            // MEMO:メモリーパフォーマンス向上のため、Getter内処理最適化を行っておく
            PlayerObject playerObject = PlayerObject.getInstance();
            // The current box size is read once so it can fill the [MonsterBoxNum] tag below.
            int monsterNum = playerObject.PlayerStatus.monsterBoxSize;

            // モンスター拡張確認ダイアログ
            string strTitle = ExLocalization.Get("Menu_Shop_ExtensionMonsterBox_ConfirmDialogTitle");

            // 文言置き換え
            string strDetail = ExLocalization.Get("Menu_Shop_ExtensionMonsterBox_ConfirmDialogDetail");
            // Each ReplaceText call works on the result of the previous one. The order of the four
            // calls does not matter, because each one replaces a different tag.
            strDetail = ReplaceTagText.ReplaceText(strDetail, "[CrystalNum]", string.Format("{0}", 1));
            // Example: with monsterBoxPerCrystal 5, maxMonsterBox 200 and a current box size of
            // 100, the text shows a cost of 1, a gain of 5, a limit of 200 and a current size of
            // 100.
            strDetail = ReplaceTagText.ReplaceText(strDetail, "[ExtensionMonsterBoxNum]", string.Format("{0}", gameDesignPacket.monsterBoxPerCrystal));
            strDetail = ReplaceTagText.ReplaceText(strDetail, "[MonsterBoxLimitByBillingItem]", string.Format("{0}", gameDesignPacket.maxMonsterBox));
            strDetail = ReplaceTagText.ReplaceText(strDetail, "[MonsterBoxNum]", string.Format("{0}", monsterNum));

            string btnLeftStr = ExLocalization.Get("Menu_Shop_ExtensionMonsterBox_ConfirmDialogLeftBtn");
            string btnRightStr = ExLocalization.Get("Menu_Shop_ExtensionMonsterBox_ConfirmDialogRightBtn");
            
            // This confirm dialog is opened with the same call shape as the stamina one. It passes
            // 420 where the other dialogs pass 320.
            ConfirmDia.initWithBtn(0, 608, 420, strTitle, strDetail, btnLeftStr, btnRightStr);
            this.commonDialogUIManager.NotifyObj = this.gameObject;
            this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2f);
            
            // ボックスコライダーを無効にする
            this.commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
        }
        
        /// <summary>
        /// モンスター拡張初期化
        /// </summary>
        private void OnExtensionMonsterBoxInit()
        {
            // ネットワークダイアログを表示する            
            this.shopDialogKind = SHOP_DIALOG_KIND.NETWORK;
            // The kind is set to NETWORK while the request runs. If the request fails, OnError
            // finds no matching case and falls back to the base error dialog.
            this.commonDialogUIManager.NotifyObj = this.gameObject;
            this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2f);

            //渡すデータを作る
            this.expandSlotApiClient = new ExpandSlotApiClient();
            // A new client is created for each expansion. Update and OnExtensionMonsterBoxResult
            // both read the one stored in expandSlotApiClient.
            PlayerObject playerObject = PlayerObject.getInstance();
            
            ExpandSlotPacket expandSlotPacket = new ExpandSlotPacket();
            // totalSlot is sent as the current number of entries in the player's monster list, not
            // as monsterBoxSize.
            expandSlotPacket.totalSlot = playerObject.PlayerMonsterList.Count;

            // The request is only issued here. Completion is polled in Update through
            // CheckUpdateComplete, so DO_NEXT moves straight on to the wait state.
            this.expandSlotApiClient.Request(expandSlotPacket);
            this.SetUIManagerFsmEvent("DO_NEXT");
        }

        /// <summary>
        /// モンスター拡張待機
        /// </summary>
        private void OnExtensionMonsterBoxWait()
        {
            // Unlike the stamina wait, this state has no give-up path. Only CheckUpdateComplete in
            // Update clears the flag.
            this.StartCoroutine(this.AsyncExtensionMonsterBox());
        }
        
        /// <summary>
        /// 非同期処理（モンスター拡張通信中）
        /// </summary>
        private IEnumerator AsyncExtensionMonsterBox()
        {
            // As with the stamina wait, the flag is set before the first yield and the coroutine
            // ends one frame after Update clears it.
            this.isExpandSlotApiConnect = true;
            while (this.isExpandSlotApiConnect)
            {
                yield return null;
            }
        }

        /// <summary>
        /// モンスター拡張結果
        /// </summary>
        private void OnExtensionMonsterBoxResult()
        {
            // メニューのタップを有効にしておく
            MenuUIManager.Instance.IsMenuButtonTapEnabled = true;

            // Errors are checked before maintenance, and the result is read only when neither is
            // reported. errPacket and errKind are filled before DO_ERROR so the error handling can
            // use them.
            if (this.expandSlotApiClient.CheckError())
            {
                // エラーがあるとき
                this.errPacket = this.expandSlotApiClient.ErrorPacket;
                this.errKind = ERROR_KIND.API;
                this.SetUIManagerFsmEvent("DO_ERROR");
            }
            else if (this.expandSlotApiClient.CheckMaintenance())
            {
                // メンテナンス中のとき
                this.errKind = ERROR_KIND.MAINTENANCE;
                // Maintenance takes its own event and stores the maintenance packet, and it does
                // not go through OnError.
                this.maintenancePacket = this.expandSlotApiClient.MaintenancePacket;
                this.SetUIManagerFsmEvent("DO_MAINTENANCE");
            }
            else
            {
                // 成功したとき
                PlayerObject playerObject = PlayerObject.getInstance();
                
                ExpandSlotResultPacket apiResult = this.expandSlotApiClient.GetResult();
                // The monster list and status are replaced with the server's versions. The
                // attribute codes below are then recomputed on the new list objects.
                playerObject.PlayerMonsterList = apiResult.playerMonsterPacketList;
                playerObject.PlayerStatus = apiResult.playerStatusPacket;             

                // モンスタアトリビュートタイプコードを更新する
                Dictionary<int, MonsterMasterPacket> monsterMasterDictionary =
                    MasterDataContainer.GetInstance().MonsterMasterDictionary;

                foreach (PlayerMonsterPacket packet in playerObject.PlayerMonsterList)
                {
                    // An id of -1 marks an empty slot, which gets the INVALID attribute instead of
                    // a master-data lookup.
                    if (-1 == packet.monsterId)
                    {
                        // 空モンスターのとき
                        packet.attributeTypeCode = AttributeTypeCode.INVALID;
                    }
                    else
                    {
                        // The dictionary indexer throws KeyNotFoundException when a monster id has
                        // no master entry, so every non-empty id in the response must exist in
                        // MonsterMasterDictionary.
                        MonsterMasterPacket monsterMaster = monsterMasterDictionary[packet.monsterId];
                        packet.attributeTypeCode = monsterMaster.attributeTypeCode;
                    }
                }
                
                //クリスタル更新
                MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
                // The crystal entity from the response replaces the local one, in the same way as
                // in the stamina result.
                menuUIInfo.CrystalEntity = apiResult.crystalEntity;
             
                // ダイアログの種類を変更しておく
                this.shopDialogKind = SHOP_DIALOG_KIND.EXTENSION_MONSTER_BOX_COMPLETE;

                // ダイアログ表示            
                //モンスター拡張完了ダイアログ
                InformationDialog infoDialog = this.commonDialogUIManager.InfoDialog;
                string strTitle = ExLocalization.Get("Menu_Shop_ExtensionMonsterBox_CompleteDialogTitle");
                // The box size is read after PlayerStatus was replaced above, so the completion
                // text shows the expanded size.
                int monsterNum = PlayerObject.getInstance().PlayerStatus.monsterBoxSize;
                string strDetail = ReplaceTagText.ReplaceKey("Menu_Shop_ExtensionMonsterBox_CompleteDialogDetail",
                    "[MonsterBoxNum]", string.Format("{0}", monsterNum));
                infoDialog.init(0, 608, 320, strTitle, strDetail);
                this.commonDialogUIManager.NotifyObj = this.gameObject;
                this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2f);

                // ボックスコライダーを無効にする
                this.commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
            }
        }

        /// <summary>
        /// エラーUIの表示
        /// </summary>
        public override void OnError()
        {
            //メニューのタップを有効
            MenuUIManager.Instance.IsMenuButtonTapEnabled = true;

            //日付変更チェックは許可しない
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            menuUIInfo.IsDateChangeCheckEnabled = false;

            // Both dialog objects are fetched up front. The switch opens an info dialog for the
            // "already full" kinds and a two-button dialog for the crystal shortage.
            var infoDialog = this.commonDialogUIManager.InfoDialog;
            var confirmDialog = this.commonDialogUIManager.ConfirmDialogTypeB;
            
            // The shadow is shown in every branch. This branch is reached through DO_ERROR both
            // from OnTapProc's pre-checks and from API failures, and shopDialogKind is what tells
            // them apart.
            switch (this.shopDialogKind)
            {
                //スタミナ回復エラー
                case SHOP_DIALOG_KIND.STAMINA_RECOVER_FULL:
                    //影表示
                    this.ShadowPanel.SetActive(true);

                    //スタミナ回復ダイアログ
                    infoDialog.init(0, 608, 320,
                        ExLocalization.Get("Menu_Shop_ExtensionMonsterBox_StaminaFullDialogTitle"),
                        ExLocalization.Get("Menu_Shop_ExtensionMonsterBox_StaminaFullDialogDetail"));
                    this.commonDialogUIManager.NotifyObj = this.gameObject;
                    this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2f);
                    
                    // ボックスコライダーを無効にする
                    this.commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
                    break;

                //モンスター拡張エラー
                case SHOP_DIALOG_KIND.EXTENSION_MONSTER_BOX_FULL:
                    //影表示
                    this.ShadowPanel.SetActive(true);

                    //モンスター拡張ダイアログ
                    infoDialog.init(0, 608, 320,
                        ExLocalization.Get("Menu_Shop_ExtensionMonsterBox_BoxFullDialogTitle"),
                        ExLocalization.Get("Menu_Shop_ExtensionMonsterBox_BoxFullDialogDetail"));
                    this.commonDialogUIManager.NotifyObj = this.gameObject;
                    this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2f);
                    
                    // ボックスコライダーを無効にする
                    this.commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
                    break;
                //スタミナ回復クリスタル不足
                case SHOP_DIALOG_KIND.STAMINA_RECOVER_SHORTAGE_BILLING_ITEM:
                //モンスター拡張クリスタル不足
                case SHOP_DIALOG_KIND.EXTENSION_MONSTER_BOX_SHORTAGE_BILLING_ITEM:
                    //影表示
                    this.ShadowPanel.SetActive(true);

                    // クリスタルショップへの誘導
                    string strTitle;
                    
                    // Both shortage kinds share the detail and button texts. Only the title
                    // changes, reusing the confirm-dialog title of the purchase that was
                    // attempted.
                    if (this.shopDialogKind == SHOP_DIALOG_KIND.STAMINA_RECOVER_SHORTAGE_BILLING_ITEM)
                    {
                        //スタミナ回復クリスタル不足ダイアログ
                        strTitle = ExLocalization.Get("Menu_Shop_StaminaRecover_ConfirmDialogTitle");
                    }
                    else
                    {
                        //モンスター拡張クリスタル不足ダイアログ
                        strTitle = ExLocalization.Get("Menu_Shop_ExtensionMonsterBox_ConfirmDialogTitle");
                    }

                    string strDetail = ExLocalization.Get("Menu_Shop_ShortageBillingItemDialogDetail");
                    string btnLeftStr = ExLocalization.Get("Menu_Shop_ShortageBillingItemDialogLeftBtn");
                    string btnRightStr = ExLocalization.Get("Menu_Shop_ShortageBillingItemDialogRightBtn");
                    
                    confirmDialog.initWithBtn(0, 608, 320, strTitle, strDetail,
                        btnLeftStr, btnRightStr);
                    this.commonDialogUIManager.NotifyObj = this.gameObject;
                    this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 2f);
                    
                    // ボックスコライダーを無効にする
                    this.commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
                    break;

                // Any other kind, including NETWORK after a failed expand-slot request and
                // STAMINA_RECOVER_CONFIRM, is handed to the inherited error display after the
                // shadow is shown.
                default:
                    //影表示
                    this.ShadowPanel.SetActive(true);
                    base.OnError();
                    break;
            }
        }

        /// <summary>
        /// タップされたときのイベント
        /// </summary>
        public override void OnTapProc(ButtonName btnName)
        {
            string btnNameStr = btnName.getButtonName();

            //ボタン操作を確認
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

            Debug.Log("Shop.OnTapProc() : btnName [" + btnNameStr + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

            // Every shop button is ignored while IsButtonTapEnabled is false. Each case below
            // clears it first, so a second tap before the next state re-enables input does
            // nothing.
            if (!menuUIInfo.IsButtonTapEnabled)
            {
                return;
            }            
         
            //クリスタル所持数を取得
            int crystalEntityNum = menuUIInfo.GetCrystalEntityNum();

            // The crystal count is read once before the switch and used by both purchase buttons
            // to check for a shortage.
            switch (btnNameStr)
            {
                //メニューへ戻る
                case "BackSceneBtn":
                {
                    // 連続タップ防止
                    menuUIInfo.IsButtonTapEnabled = false;
                    // This is set before the dialogs are force-closed, so the close handlers
                    // return early and do not send DO_NEXT or switch scenes in competition with
                    // the move to Home.
                    this.isDialogCloseEventDisabled = true;

                    //SE再生
                    SoundManager.Instance.PlaySe("se01", false, 1.0f);

                    //エラー/メニューエラー/インフォメーションダイアログを閉じる
                    if (this.errorUIManager != null && this.errorUIManager.IsDialogOpen)
                    {
                        // Each dialog manager is closed only if it is open. errorUIManager is
                        // checked for null first.
                        this.errorUIManager.OnCloseDialog();
                    }
                    if (this.commonDialogUIManager.IsDialogOpen)
                    {
                        this.commonDialogUIManager.OnCloseDialog();
                    }

                    //ホームのメインに戻る
                    this.SetMainRootFsmString("NextSceneName", "Home");
                    this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    break;
                }

                //クリスタルを購入する
                case "BuyBillingItemBtn":
                    //ボタン操作無効
                    menuUIInfo.IsButtonTapEnabled = false;

                    //SE再生
                    SoundManager.Instance.PlaySe("se00", false, 1.0f);

                    //クリスタルショップ購入へ遷移
                    this.SetMainRootFsmString("NextSceneName", "ShopBuyBillingItem");
                    this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    break;

                //スタミナ回復する
                case "StaminaRecoverBtn":
                    //ボタン操作無効
                    menuUIInfo.IsButtonTapEnabled = false;

                    //SE再生
                    SoundManager.Instance.PlaySe("se00", false, 1.0f);

                    //プレイヤーステータス
                    PlayerObject playerObject = PlayerObject.getInstance();
                    // Example: with nowStamina 50 and maxStamina 50 the gauge counts as full, and
                    // the full dialog is shown even when crystals are available. The full check is
                    // made before the crystal check.
                    int staminaNowNum = playerObject.PlayerStatus.nowStamina;
                    int staminaMaxNum = playerObject.PlayerStatus.maxStamina;
                    if (staminaNowNum >= staminaMaxNum)
                    {
                        //ダイアログの種類を情報しておく
                        this.shopDialogKind = SHOP_DIALOG_KIND.STAMINA_RECOVER_FULL;
                        this.SetUIManagerFsmEvent("DO_ERROR");
                    }
                    else if (crystalEntityNum < 1)
                    {
                        //ダイアログの種類を情報しておく
                        this.shopDialogKind = SHOP_DIALOG_KIND.STAMINA_RECOVER_SHORTAGE_BILLING_ITEM;
                        this.SetUIManagerFsmEvent("DO_ERROR");
                    }
                    else
                    {
                        //ダイアログの種類を情報しておく
                        this.shopDialogKind = SHOP_DIALOG_KIND.STAMINA_RECOVER_CONFIRM;
                        // The CONFIRM kind is recorded so that OnClosedConfirmDialog knows which
                        // purchase event to send when "yes" is chosen.
                        this.SetUIManagerFsmEvent("DO_STAMINA_RECOVER");
                    }
                    break;

                //モンスター拡張する
                case "ExtensionMonsterBoxBtn":
                    //ボタン操作無効
                    menuUIInfo.IsButtonTapEnabled = false;

                    //SE再生
                    SoundManager.Instance.PlaySe("se00", false, 1.0f);

                    //ゲームデザイン
                    List<PlayerMonsterPacket> playerMonsterList = PlayerObject.getInstance().PlayerMonsterList;
                    
                    // MEMO:メモリーパフォーマンス向上のため、Getter内処理最適化を行っておく
                    int monsterNum = PlayerObject.getInstance().PlayerStatus.monsterBoxSize;
                    MasterDataContainer masterdataContainer = MasterDataContainer.GetInstance();
                    GameDesignPacket gameDesignPacket = masterdataContainer.GameDesign;

                    // The box check uses monsterBoxSize against maxMonsterBox. Example: a size of
                    // 200 with a maximum of 200 shows the box-full dialog, and a size of 195 goes
                    // on to the crystal check.
                    if (monsterNum >= gameDesignPacket.maxMonsterBox)
                    {
                        //ダイアログの種類を情報しておく
                        this.shopDialogKind = SHOP_DIALOG_KIND.EXTENSION_MONSTER_BOX_FULL;
                        this.SetUIManagerFsmEvent("DO_ERROR");
                    }
                    else if (crystalEntityNum < 1)
                    {
                        //ダイアログの種類を情報しておく
                        this.shopDialogKind = SHOP_DIALOG_KIND.EXTENSION_MONSTER_BOX_SHORTAGE_BILLING_ITEM;
                        this.SetUIManagerFsmEvent("DO_ERROR");
                    }
                    else
                    {
                        //ダイアログの種類を情報しておく
                        this.shopDialogKind = SHOP_DIALOG_KIND.EXTENSION_MONSTER_BOX_CONFIRM;
                        this.SetUIManagerFsmEvent("DO_EXTENSION_MONSTER_BOX");
                    }
                    break;

                //ゴールドに両替する
                case "ExchangeGoldBtn":
                    //ボタン操作無効
                    menuUIInfo.IsButtonTapEnabled = false;

                    //SE再生
                    SoundManager.Instance.PlaySe("se00", false, 1.0f);

                    //ボタン操作有効
                    menuUIInfo.IsButtonTapEnabled = true;
                    // Input is disabled and enabled again in the same call, so this button only
                    // plays the sound effect and changes no state.
                    break;

                //メダルに交換する
                case "ExchangeMedalBtn":
                    //ボタン操作無効
                    menuUIInfo.IsButtonTapEnabled = false;

                    //SE再生
                    SoundManager.Instance.PlaySe("se00", false, 1.0f);

                    //メダルに交換へ遷移
                    this.SetMainRootFsmString("NextSceneName", "ShopExchangeMedal");
                    this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    break;

                //アイテムに交換する
                case "ExchangeItemBtn":
                    //ボタン操作無効
                    menuUIInfo.IsButtonTapEnabled = false;

                    //SE再生
                    SoundManager.Instance.PlaySe("se00", false, 1.0f);

                    //アイテムに交換へ遷移
                    this.SetMainRootFsmString("NextSceneName", "ShopExchangeItem");
                    this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    break;
                
                //バナーのクリック
                case "Banner":
                    //ボタン操作無効
                    menuUIInfo.IsButtonTapEnabled = false;

                    //SE再生
                    SoundManager.Instance.PlaySe("se00", false, 1.0f);

                    //ボタン操作有効
                    menuUIInfo.IsButtonTapEnabled = true;

                    break;
                          
                default:
                    // Buttons not listed here go to the inherited tap handler.
                    base.OnTapProc(btnName);
                    break;
            }
        }

        /// <summary>
        /// タップされたときのイベント(ダイアログ)
        /// </summary>
        public override void OnTapDialogProc(ButtonName btnName)
        {
            string btnNameStr = btnName.getButtonName();

            //ボタン操作を確認
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            Debug.Log("Shop.OnTapDialogProc() : btnName [" + btnNameStr + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

            if (!menuUIInfo.IsButtonTapEnabled)
            {
                return;
            }

            switch (btnNameStr)
            {
                //OK
                case "OKBtn":
                    //ボタン操作無効
                    menuUIInfo.IsButtonTapEnabled = false;

                    //SE再生
                    SoundManager.Instance.PlaySe("se00", false, 1.0f);

                    this.commonDialogUIManager.OnCloseDialog();
                    break;

                //いいえ
                case "LeftBtn":
                    //ボタン操作無効
                    menuUIInfo.IsButtonTapEnabled = false;

                    // yesOrNo is set before the dialog is closed, so it is already in place when
                    // OnClosedConfirmDialog branches on it.
                    this.yesOrNo = YES_NO.NO;

                    //SE再生
                    SoundManager.Instance.PlaySe("se00", false, 1.0f);

                    this.commonDialogUIManager.OnCloseDialog();
                    break;

                //はい
                case "RightBtn":
                    //ボタン操作無効
                    menuUIInfo.IsButtonTapEnabled = false;

                    //メニューのボタン操作無効
                    MenuUIManager.Instance.IsMenuButtonTapEnabled = false;

                    // "Yes" also locks the menu buttons. They stay locked until a result handler,
                    // OnError or OnShowList re-enables them.
                    this.yesOrNo = YES_NO.YES;

                    //SE再生
                    SoundManager.Instance.PlaySe("se00", false, 1.0f);

                    this.commonDialogUIManager.OnCloseDialog();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// 垂直バーのスクロールバーを更新
        /// </summary>
        private void OnValueChangeScrollBar()
        {
            // Nothing happens until OnShowList has marked the list as visible.
            if (!this.isShowInformationPanel)
            {
                return;
            }

            //スクロールバー非表示
            if (this.uiScrollBar.alpha < 1f)
            {
                this.upSprite.enabled = false;
                this.downSprite.enabled = false;

                // An alpha below 1 is treated as a hidden scroll bar. Both arrows are hidden, and
                // dragging is disabled when the content fits.
                this.uiScrollView.disableDragIfFits = true;
            }
            //スクロールバー表示
            else
            {
                //四捨五入された値を取得
                double value = Math.Round(this.uiScrollBar.value, 2, MidpointRounding.AwayFromZero);

                //上に戻り
                if (value <= 0.05f)
                {
                    // value is the scroll bar position rounded to two places away from zero.
                    // Example: 0.045 becomes 0.05, which counts as the top, so only the down arrow
                    // shows. 0.955 becomes 0.96, which counts as the bottom, so only the up arrow
                    // shows. 0.5 shows both arrows.
                    this.upSprite.enabled = false;
                    this.downSprite.enabled = true;
                }
                //下に戻り
                else if (value >= 0.95f)
                {
                    this.upSprite.enabled = true;
                    this.downSprite.enabled = false;
                }
                else
                {
                    this.upSprite.enabled = true;
                    this.downSprite.enabled = true;
                }

                // The scroll view is re-enabled on every visible-bar frame.
                this.uiScrollView.enabled = true;

                // スクロール位置が BarSize と Value から計算され BarSize から変化した場合スクロールが効かなくなる
                if (this.uiScrollBar.barSize < 1)
                {
                    // A bar size below 1 means the content is longer than the view, so dragging
                    // must stay on even if the content would otherwise be judged to fit.
                    this.uiScrollView.disableDragIfFits = false;
                }
                else
                {
                    this.uiScrollView.disableDragIfFits = true;
                }
            }
        }

        /// <summary>
        /// ボタンを生成
        /// </summary>
        private void CreateButtonInfo()
        {
            #region バナー　初期表示判定処理

            // 日時情報取得
            DateTimeUtil dateTimeUtil = DateTimeUtil.Instance;
            // One timestamp is read up front, so every banner schedule is compared against the
            // same moment.
            DateTime dateTimeNow = dateTimeUtil.NowDateTime;

            // バナースケジュール一覧内のバナー一覧を取得
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            List<BannerSchedulePacket> bannerScheduleList = menuUIInfo.BannerScheduleList;
            List<BannerPacket> bannerPacketList = new List<BannerPacket>();
            foreach (BannerSchedulePacket bannerSchedule in bannerScheduleList)
            {
                // 日付範囲内か確認
                SchedulePacket schedulePacket = bannerSchedule.schedulePacket;
                // The schedule window is inclusive at both ends. A schedule whose start or end
                // equals the current time is kept.
                if (!(dateTimeNow.CompareTo(schedulePacket.startDate) >= 0 && dateTimeNow.CompareTo(schedulePacket.endDate) <= 0))
                {
                    continue;
                }

                // 毎週のチェック
                if (schedulePacket.scheduleTypeCode == ScheduleTypeCode.WEEKLY &&
                    DayOfWeekUtil.GetDayOfWeekCode(dateTimeNow.DayOfWeek) != schedulePacket.dayOfWeekCode)
                {
                    // A weekly schedule also needs today's day-of-week code to match. Example: a
                    // weekly schedule coded for a different day is skipped even inside its date
                    // window.
                    continue;
                }

                // 表示位置判定
                BannerPacket bannerPacket = bannerSchedule.bannerPacket;
                // Only banners whose display location is the shop are collected.
                if (bannerPacket.displayLocationCode != DisplayLocationCode.SHOP)
                {
                    continue;
                }

                // 表示可
                bannerPacketList.Add(bannerPacket);
            }

            Debug.Log("bannerPacketList.Count [" + bannerPacketList.Count + "]");

            // バナーの状態更新
            if (bannerPacketList.Count > 0)
            {
                // バナー表示
                this.bannerObj.SetActive(true);

                // The banner object is shown and initialised only when at least one banner passed
                // the filters, and it is hidden otherwise. Either way, isInitializeComplete is set
                // afterwards, which lets Update run the first layout and move-in.
                Banner banner = this.bannerObj.GetComponent<Banner>();
                banner.Initialize(bannerPacketList);
            }
            else
            {
                // バナー非表示
                this.bannerObj.SetActive(false);
            }
            #endregion

            // 初期化完了
            this.isInitializeComplete = true;
        }
    }
}
