/*
 * Runs the billing-item screen that gates purchases by age. It requests per-age monthly purchase
 * limits and shows an age-selection dialog; for a low age it asks for parent permission and checks
 * the remaining monthly amount. Each step is an action handler for a state of the UI state machine
 * and advances it with DO_NEXT or DO_ERROR. Dialogs report their close through SendMessage
 * callbacks, which read selectedAge and yesOrNo set by the tap handlers beforehand. Results go
 * into the shared MenuUIInfo before switching to ShopSalesItem; errors set shopError, and OnError
 * picks the dialog and the scene to leave for.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Gallerex.Sdk.NguiEx;

using Gallerex.GALLANO;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Shop.Dialog;
using Gallerex.MonsterDash.Menu.ShopBuyBillingItem.Dialog;

namespace Gallerex.MonsterDash.Menu.ShopBuyBillingItem
{
	public class ShopBuyBillingItemUIManager : Gallerex.MonsterDash.Menu.Common.BaseUIManager
	{
		[SerializeField] private UnityEngine.Object selectAgeDialogPref;
		[SerializeField] private UnityEngine.Object confirmParentPermissionDialogPref;
		[SerializeField] private GameObject contentsAreaObj;

		/// <summary>
		/// Set by the HighAgeBtn or LowAgeBtn tap before the age dialog closes;
		/// OnClosedSelectAgeDialog branches on it.
		/// </summary>
		private Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo.SELECTED_AGE selectedAge;
		/// <summary>
		/// Limit minus this month's purchases, computed in OnConfirmParentPermission and passed to
		/// MenuUIInfo when the parent confirms.
		/// </summary>
		private long remainAmount = 0;

		/// <summary>
		/// Picks which dialog OnError shows; NONE and ERROR_OTHER fall to the default branch.
		/// </summary>
		private enum SHOP_ERROR {
			NONE = 0,
			ERROR_CHECK_AMOUNT,
			ERROR_NEED_PARENT_PERMISSION,
			ERROR_SELECT_AGE_DATA_ACCESS,
			ERROR_OTHER,
		}

		/// <summary>
		/// Where OnClosedErrorDialog goes after an error dialog closes; OnError sets it in every
		/// branch.
		/// </summary>
		private enum NEXT_SCENE {
			STAY = 0,
			HOME,
			SHOP_TOP,
		}

		private SHOP_ERROR shopError;
		private NEXT_SCENE nextScene;
		/// <summary>
		/// Replaced by the list from the success event; while empty, the age dialog gets only the
		/// high-age row.
		/// </summary>
		private System.Collections.Generic.List<PurchaseLimit> purchaseLimitList = new System.Collections.Generic.List<PurchaseLimit> ();
		/// <summary>
		/// Each dialog is created on first need and reused; null means not yet shown, which the
		/// back button checks before closing it.
		/// </summary>
		private GameObject selectAgeDialogObj = null;
		private GameObject confirmParentPermissionDialogObj = null;
		/// <summary>
		/// 0 means the last limit request succeeded; the error event stores its non-zero code here.
		/// </summary>
		private long zeroAccessErrorCode = 0;

		/// <summary>
		/// Set by SelectAgeInfo when a low-age row is tapped; the amount checks read its Limit.
		/// </summary>
		public Gallerex.GALLANO.PurchaseLimit selectedPurchaseLimit;
		/// <summary>
		/// Highest age in the limit list, written by SelectAgeDialog.Initialize and shown in the
		/// under-age titles.
		/// </summary>
		public long limitMaxAge;

		private void Awake()
		{
			// BGM再生
			Singleton<SoundManager>.Instance.LoadBgmData("bgm01", false, "bgm01");
			Singleton<SoundManager>.Instance.PlayBgm("bgm01", 0, 1.0f);

			// ダイアログクラスの生成
			commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
			commonDialogUIManager.NotifyObj = this.gameObject;

			this.shopError = SHOP_ERROR.NONE;

			this.CreateButtonInfo();

			{
				Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo menuUIInfo = Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo.getInstance();
				menuUIInfo.IsDateChangeCheckEnabled = false;		// 日付変わりチェック不要
			}

			// Subscribed here, before OnSelectAgeDataAccessInit sends the request, and removed in
			// OnDestroy.
			GallerexEventManager.getMonthlyPurchaseLimitSuccessEvent += getMonthlyPurchaseLimitSuccessEvent;
			GallerexEventManager.getMonthlyPurchaseLimitErrorEvent += getMonthlyPurchaseLimitErrorEvent;
		}

		private void OnDestroy()
		{
			// Removes the handlers Awake added so the events stop calling into this destroyed
			// component.
			GallerexEventManager.getMonthlyPurchaseLimitSuccessEvent -= getMonthlyPurchaseLimitSuccessEvent;
			GallerexEventManager.getMonthlyPurchaseLimitErrorEvent -= getMonthlyPurchaseLimitErrorEvent;
		}

		// Use this for initialization
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
			this.CheckAndroidKeyTap();	// AndroidキーのTap確認

			// Fires DO_OBJECT_MOVE_IN once, since the flag is cleared first; isInitializeComplete
			// is already true from CreateButtonInfo in Awake.
			if (this.isMoveInEnabled && this.isInitializeComplete) {
				this.isMoveInEnabled = false;

				// オブジェクトのMove IN完了
				this.SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
			}

			// Turns the finished move-in into a single DO_NEXT for the UI state machine.
			if (this.isMoveInFinished) {
				this.isMoveInFinished = false;

				this.SetUIManagerFsmEvent ("DO_NEXT");
			}
		}

		private void getMonthlyPurchaseLimitSuccessEvent(System.Collections.Generic.List<Gallerex.GALLANO.PurchaseLimit> list)
		{
			foreach (Gallerex.GALLANO.PurchaseLimit purchaseLimit in list) {
				Debug.Log ("[zero]年齢別課金額制限 : " + (purchaseLimit.Age).ToString () +
					"歳以下は、" + (purchaseLimit.Limit).ToString () + "円が上限");
			}

			// Kept for OnShowAgePopup, which passes it to the age dialog.
			this.purchaseLimitList = list;

			// Clearing the code before DO_NEXT lets OnSelectAgeDataAccessResult treat this as
			// success.
			this.zeroAccessErrorCode = 0;
			this.SetUIManagerFsmEvent ("DO_NEXT");
		}

		private void getMonthlyPurchaseLimitErrorEvent(long error)
		{
			Debug.LogError ("[zero]*** 年齢別課金額制限\u3000リスト取得\u3000failed ***");
			Debug.LogError ("[zero]buttonEventExecLimit() : errorCode= " + error);

			// The error path also sends DO_NEXT; OnSelectAgeDataAccessResult then sees the
			// non-zero code and raises DO_ERROR.
			this.zeroAccessErrorCode = error;
			this.SetUIManagerFsmEvent ("DO_NEXT");
		}

		public void OnOpenedSelectAgeDialog()
		{
			// Makes the dialog root and every child widget fully opaque, then re-enables both tap
			// flags.
			selectAgeDialogObj.GetComponent<UIWidget>().alpha = 1.0f;
			UIWidget[] widgets = selectAgeDialogObj.GetComponentsInChildren<UIWidget>();
			foreach (UIWidget widget in widgets) {
				widget.alpha = 1.0f;
			}

			Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo menuUiInfo = Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo.getInstance();
			menuUiInfo.IsButtonTapEnabled = true;

			Gallerex.MonsterDash.Menu.Common.MenuUIManager.Instance.IsMenuButtonTapEnabled = true;
		}

		public void OnClosedSelectAgeDialog()
		{
			// Ignored while the back button is leaving the scene and outside the ShowAgePopup
			// state, so those closes trigger no transition.
			if (this.isDialogCloseEventDisabled) {
				return;
			}

			if (!this.uiManagerFsm.Fsm.ActiveStateName.Equals("ShowAgePopup")) {
				return;
			}

			// High age gets RemainAmount long.MaxValue and goes straight to ShopSalesItem; a low
			// age continues with DO_NEXT.
			if (this.selectedAge == MonsterDash.Menu.Common.Data.MenuUIInfo.SELECTED_AGE.HIGH_AGE) {
				Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo menuUIInfo = Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo.getInstance();
				menuUIInfo.SelectedAge = selectedAge;
				menuUIInfo.RemainAmount = long.MaxValue;

				this.SetMainRootFsmString("NextSceneName", "ShopSalesItem");
				this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
			} else {
				this.SetUIManagerFsmEvent ("DO_NEXT");
			}
		}

		public void OnClosedConfirmParentPermissionDialog()
		{
			if (this.isDialogCloseEventDisabled) {
				return;
			}

			// YES passes selectedAge and the computed remainAmount on to ShopSalesItem; NO ends in
			// the parent-permission error.
			if (this.yesOrNo == YES_NO.YES) {
				Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo menuUIInfo = Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo.getInstance();
				menuUIInfo.SelectedAge = selectedAge;
				menuUIInfo.RemainAmount = this.remainAmount;

				this.SetMainRootFsmString("NextSceneName", "ShopSalesItem");
				this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
			} else {
				shopError = SHOP_ERROR.ERROR_NEED_PARENT_PERMISSION;
				this.SetUIManagerFsmEvent("DO_ERROR");
			}
		}

		public void OnClosedInformationDialog()
		{
			if (this.isDialogCloseEventDisabled) {
				return;
			}
			
			// Only closes during the Error state count; this answers with DO_NEXT and does not
			// read nextScene.
			if (!this.uiManagerFsm.Fsm.ActiveStateName.Equals("Error")) {
				return;
			}
			
			this.SetUIManagerFsmEvent("DO_NEXT");
		}

		public override void OnClosedErrorDialog()
		{
			if (this.isDialogCloseEventDisabled) {
				return;
			}
			
			if (!this.uiManagerFsm.Fsm.ActiveStateName.Equals("Error")) {
				return;
			}

			// STAY re-raises DO_ERROR; SHOP_TOP and HOME switch scenes through the main root state
			// machine.
			if (this.nextScene == NEXT_SCENE.STAY) {
				this.SetUIManagerFsmEvent("DO_ERROR");
			} else if (this.nextScene == NEXT_SCENE.SHOP_TOP) {
				this.SetMainRootFsmString("NextSceneName", "ShopTop");
				this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
			} else if (this.nextScene == NEXT_SCENE.HOME) {
				this.SetMainRootFsmString("NextSceneName", "Home");
				this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
			}
		}

		/*
		 * Action (State : Initialize)
		 * 	初期化.
		 */
		private void OnInitialize()
		{
			Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo menuUIInfo = Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo.getInstance();
			menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_SHOP_BUY_BILLING_ITEM;
		}

		private void OnSelectAgeDataAccessInit()
		{
			// Resets the per-attempt state before sending the request, so a retry starts with no
			// error.
			this.nextScene = NEXT_SCENE.STAY;
			this.shopError = SHOP_ERROR.NONE;
			this.zeroAccessErrorCode = 0;

			GallerexBridge bridge = GallerexBridge.Instance;
			bridge.requestMonthlyPurchaseLimit ();
			
			// DO_NEXT is sent right after the request, not after the reply; the reply's events
			// send the next DO_NEXT.
			this.SetUIManagerFsmEvent("DO_NEXT");
		}

		/// <summary>
		/// Does nothing; the state is left when the success or error event sends DO_NEXT.
		/// </summary>
		private void OnSelectAgeDataAccessWait()
		{
		}

		private void OnSelectAgeDataAccessResult()
		{
			Debug.Log("zeroAccessErrorCode [" + zeroAccessErrorCode + "]");

			// A non-zero code becomes ERROR_SELECT_AGE_DATA_ACCESS with error kind ZERO.
			if (this.zeroAccessErrorCode != 0) {
				shopError = SHOP_ERROR.ERROR_SELECT_AGE_DATA_ACCESS;
				errKind = ERROR_KIND.ZERO;
				this.SetUIManagerFsmEvent("DO_ERROR");
			} else {
				this.SetUIManagerFsmEvent("DO_NEXT");
			}
		}

		private void OnShowAgePopup()
		{
			SelectAgeDialog selectAgeDialog;
			// Initialize runs only on first creation, so a reused dialog keeps the rows built from
			// the first list.
			if (this.selectAgeDialogObj == null) {
				this.selectAgeDialogObj = Instantiate(this.selectAgeDialogPref) as GameObject;
				this.selectAgeDialogObj.transform.parent = this.contentsAreaObj.transform;
				this.selectAgeDialogObj.transform.localPosition = Vector3.zero;
				selectAgeDialog = this.selectAgeDialogObj.GetComponent<SelectAgeDialog>();
				selectAgeDialog.Initialize(purchaseLimitList);
				// DialogParentObj makes the dialog's completion handlers send their messages to
				// this object.
				selectAgeDialog.DialogParentObj = this.gameObject;
			} else {
				selectAgeDialog = this.selectAgeDialogObj.GetComponent<SelectAgeDialog>();
			}

			selectAgeDialog.OnOpenDialog();

			Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo menuUIInfo = Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo.getInstance();
			menuUIInfo.IsButtonTapEnabled = true;
		}

		private void OnConfirmParentPermission()
		{
			ConfirmParentPermissionDialog confirmParentPermissionDialog;
			if (this.confirmParentPermissionDialogObj == null) {
				this.confirmParentPermissionDialogObj = Instantiate(this.confirmParentPermissionDialogPref) as GameObject;
				this.confirmParentPermissionDialogObj.transform.parent = this.contentsAreaObj.transform;
				this.confirmParentPermissionDialogObj.transform.localPosition = Vector3.zero;
				confirmParentPermissionDialog = this.confirmParentPermissionDialogObj.GetComponent<ConfirmParentPermissionDialog>();
			} else {
				confirmParentPermissionDialog = this.confirmParentPermissionDialogObj.GetComponent<ConfirmParentPermissionDialog>();
			}
			
			// The selected age's monthly limit minus this month's purchases, e.g. limit 5000 and
			// purchases 1200 give 3800, shown in place of [Amount].
			remainAmount = selectedPurchaseLimit.Limit - (long)(Gallerex.GALLANO.Bank.ReadMonthlyPurchase());
			
			string remainAmountStr = ExLocalization.Get ("Menu_Shop_BuyBillingItem_PurchaseAmountAvailable");
			remainAmountStr = remainAmountStr.Replace("[Amount]", string.Format("{0:D}", remainAmount));

			// The title names the highest listed age from limitMaxAge.
			confirmParentPermissionDialog.TitleLabel.text = ReplaceTagText.ReplaceKey(
				"Menu_Shop_BuyBillingItem_ForUnderAge", "[Age]", string.Format ("{0}", limitMaxAge));
			confirmParentPermissionDialog.RemainAmountLabel.text = remainAmountStr;
			confirmParentPermissionDialog.DialogParentObj = this.gameObject;
			confirmParentPermissionDialog.OnOpenDialog();
		}

		private void OnCheckAmount()
		{
			// Same subtraction as OnConfirmParentPermission; limit 5000 with 5000 already spent
			// gives 0, which raises ERROR_CHECK_AMOUNT.
			if (selectedPurchaseLimit.Limit - (long)(Gallerex.GALLANO.Bank.ReadMonthlyPurchase ()) <= 0) {
				shopError = SHOP_ERROR.ERROR_CHECK_AMOUNT;
				this.SetUIManagerFsmEvent ("DO_ERROR");
			} else {
				this.SetUIManagerFsmEvent ("DO_NEXT");
			}
		}

		public override void OnError()
		{
			Debug.Log("shopError [" + shopError + "]");
			ErrorDialog dialog = commonDialogUIManager.ErrDialog;
			
			// Each branch fills and opens a dialog, disables the BoxCollider2D on the dialog
			// camera object, and stores the scene to leave for.
			switch (shopError) {
			case SHOP_ERROR.ERROR_NEED_PARENT_PERMISSION:
				dialog.TitleLabel.text = ReplaceTagText.ReplaceKey(
					"Menu_Shop_BuyBillingItem_ForMinorTitle", "[Age]", string.Format ("{0}", limitMaxAge));
				UILabel detailLabel = dialog.DetailLabel;
				detailLabel.text = ReplaceTagText.ReplaceKey(
					"Menu_Shop_BuyBillingItem_ForMinorDetail", "[Age]", string.Format ("{0}", limitMaxAge));
				detailLabel.pivot = UIWidget.Pivot.Left;
				
				commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.ERROR, 2.0f, false);
				commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
				
				nextScene = NEXT_SCENE.SHOP_TOP;
				break;
			case SHOP_ERROR.ERROR_CHECK_AMOUNT:
				// The amount error uses the information dialog, whose close goes through
				// OnClosedInformationDialog.
				InformationDialog dialog2 = commonDialogUIManager.InfoDialog;
				dialog2.TitleLabel.text = ExLocalization.Get ("Menu_Shop_BuyBillingItem_Error_LimitAmountTitle");
				UILabel detailLabel2 = dialog2.DetailLabel;
				detailLabel2.text = ExLocalization.Get ("Menu_Shop_BuyBillingItem_Error_LimitAmount");
				detailLabel2.pivot = UIWidget.Pivot.Center;
				
				commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2.0f, false);
				commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
				
				nextScene = NEXT_SCENE.SHOP_TOP;
				break;
			case SHOP_ERROR.ERROR_SELECT_AGE_DATA_ACCESS:
				string title = ExLocalization.Get ("Menu_Shop_BuyBillingItem_SelectAgeDataAccessError_Title");
				// The failed request's error code replaces [ErrorCode].
				string detail = ReplaceTagText.ReplaceKey("Menu_Shop_BuyBillingItem_SelectAgeDataAccessError_Detail",
					"[ErrorCode]", string.Format ("{0}", this.zeroAccessErrorCode));
				dialog.init(0, 608, 320, title, detail);

				commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.ERROR, 2.0f, false);
				commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;

				nextScene = NEXT_SCENE.SHOP_TOP;
				break;
			default:
				// Unhandled errors use the base dialog and return to Home.
				base.OnError ();
				commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false;
				nextScene = NEXT_SCENE.HOME;
				break;
			}
		}

		public override void OnTapProc (Gallerex.MonsterDash.Menu.Common.ButtonName btnName)
		{
			string btnNameStr = btnName.getButtonName();
			Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo menuUIInfo = Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo.getInstance();
			Debug.Log("ShopBuyBillingItem.OnTapProc() : btnName [" + btnNameStr +
				"], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

			if (!menuUIInfo.IsButtonTapEnabled) {
				return;
			}

			switch (btnNameStr) {
			// Leaves for ShopTop from any state.
			case "BackSceneBtn":
				// ボタン連打禁止
				menuUIInfo.IsButtonTapEnabled = false;

				// ダイアログの閉じるイベント無効化
				this.isDialogCloseEventDisabled = true;

				// SE再生
				Singleton<SoundManager>.Instance.PlaySe("se01", false, 1.0f);

				// The close callbacks of these dialogs return early because
				// isDialogCloseEventDisabled was set above.
				if (this.selectAgeDialogObj != null) {
					SelectAgeDialog dialog = this.selectAgeDialogObj.GetComponent<SelectAgeDialog>();
					dialog.OnCloseDialog();

					// SE再生
					Singleton<SoundManager>.Instance.PlaySe("se05", false, 1.0f);
				}

				if (this.confirmParentPermissionDialogObj != null) {
					ConfirmParentPermissionDialog dialog = this.confirmParentPermissionDialogObj.GetComponent<ConfirmParentPermissionDialog>();
					dialog.OnCloseDialog();
					
					// SE再生
					Singleton<SoundManager>.Instance.PlaySe("se05", false, 1.0f);
				}

				// インフォメーションダイアログを表示している場合は、非表示にする.
				if (this.commonDialogUIManager.IsDialogOpen) {
					// ダイアログを非表示
					this.commonDialogUIManager.OnCloseDialog();
				}

				// シーン切替えイベント発生
				this.SetMainRootFsmString("NextSceneName", "ShopTop");
				this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
				break;
			default:
				break;
			}
		}

		public override void OnTapDialogProc (Gallerex.MonsterDash.Menu.Common.ButtonName btnName)
		{
			string btnNameStr = btnName.getButtonName();
			Debug.Log("ShopBuyBillingItem.OnTapProc() : btnName [" + btnNameStr + "]");
			Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo menuUIInfo = Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo.getInstance();
			if (!menuUIInfo.IsButtonTapEnabled) {
				return;
			}
			
			switch (btnNameStr) {
			// In a dialog, back returns to BeforeScene rather than ShopTop.
			case "BackSceneBtn":
				// ボタン連打禁止
				menuUIInfo.IsButtonTapEnabled = false;

				// SE再生
				Singleton<SoundManager>.Instance.PlaySe("se01", false, 1.0f);
				
				NextSceneName nextSceneName = new NextSceneName();
				nextSceneName.nextScene = menuUIInfo.BeforeScene;
				this.SetMainRootFsmString("NextSceneName", nextSceneName.getNextSceneName());
				this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
				break;
			case "HighAgeBtn":
				// ボタン連打禁止
				menuUIInfo.IsButtonTapEnabled = false;

				// SE再生
				Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
			
				// selectedAge is set before closing because OnClosedSelectAgeDialog reads it when
				// the close completes.
				selectedAge = Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo.SELECTED_AGE.HIGH_AGE;
				this.selectAgeDialogObj.GetComponent<SelectAgeDialog>().OnCloseDialog();

				Singleton<SoundManager>.Instance.PlaySe("se05", false, 1.0f);
				break;
			case "LowAgeBtn":
				// ボタン連打禁止
				menuUIInfo.IsButtonTapEnabled = false;

				// SE再生
				Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);

				selectedAge = Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo.SELECTED_AGE.LOW_AGE;
				this.selectAgeDialogObj.GetComponent<SelectAgeDialog>().OnCloseDialog();

				Singleton<SoundManager>.Instance.PlaySe("se05", false, 1.0f);
				break;
			case "LeftBtn":
				// ボタン連打禁止
				menuUIInfo.IsButtonTapEnabled = false;
				
				// SE再生
				Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
				// yesOrNo is set before closing because OnClosedConfirmParentPermissionDialog
				// reads it.
				this.yesOrNo = YES_NO.NO;
				this.confirmParentPermissionDialogObj.GetComponent<ConfirmParentPermissionDialog>().OnCloseDialog();
				Singleton<SoundManager>.Instance.PlaySe("se05", false, 1.0f);
				break;
			case "RightBtn":
				// ボタン連打禁止
				menuUIInfo.IsButtonTapEnabled = false;
				
				// SE再生
				Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
				this.yesOrNo = YES_NO.YES;
				this.confirmParentPermissionDialogObj.GetComponent<ConfirmParentPermissionDialog>().OnCloseDialog();
				Singleton<SoundManager>.Instance.PlaySe("se05", false, 1.0f);
				break;
			case "OKBtn":
				// ボタン連打禁止
				menuUIInfo.IsButtonTapEnabled = false;

				// SE再生
				Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);

				commonDialogUIManager.OnCloseDialog();
				break;
			default:
				break;
			}
		}

		private void CreateButtonInfo()
		{
			// Marks setup complete, which Update needs before starting the move-in.
			this.isInitializeComplete = true;
		}
	}
}
