/*
 * Sends requests to a server as coroutines on one persistent GameObject and reports results
 * through static events on GallerexEventManager, or through SendMessage for purchases. Every
 * request goes through Send, which tests a precondition code from Check first, then parses the
 * response as JSON and calls either the ok or the error callback. A successful BankInit sets the
 * shared bankInitialized flag, which calls that use Check(true) require. A purchase chains two
 * requests, creating a transaction and then confirming it, and adds the price to the local monthly
 * total only when the server reports a purchased status.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Gallerex.Impl;
using UnityEngine;

namespace Gallerex.GALLANO {
	/// <summary>
	/// GALLANO サーバーへの通信窓口. 結果は GallerexEventManager のイベントで返す.
	/// </summary>
	public class GallerexBridge
		: MonoBehaviour
	{
		//----- Fields
		private const string BRIDGE_NAME = "GallerexBridge";
		private const string EVENT_MANAGER_NAME = "Gallerex.GALLANO.GallerexEventManager";
		private const string APP_VERSION_HEADER = "app-version";

		private static GallerexBridge mInstance;
		/// <summary>
		/// Static, so it lasts for the whole process; only a successful BankInit sets it, and
		/// nothing in this class clears it.
		/// </summary>
		private static bool bankInitialized;

		//----- Properties
		public static GallerexBridge Instance
		{
			get
			{
				// Looks for an existing object by name before creating one, so a bridge already
				// placed in a scene is reused instead of duplicated.
				if (mInstance == null)
				{
					GameObject obj = GameObject.Find(BRIDGE_NAME);
					if (obj == null)
					{
						obj = new GameObject(BRIDGE_NAME);
					}
					mInstance = obj.GetComponent<GallerexBridge>();
					if (mInstance == null)
					{
						mInstance = obj.AddComponent<GallerexBridge>();
					}
				}
				return mInstance;
			}
		}

		//----- Methods
		private void Awake()
		{
			mInstance = this;
			DontDestroyOnLoad(this.gameObject);
		}

		/// <summary>
		/// 共通ユーザーのセッションを作成し、仮想通貨を使えるようにする.
		/// </summary>
		public void BankInit(string publicKey, Action onOk, Action<long> onErr)
		{
			WWWForm form = new WWWForm();
			form.AddField("appid", Settings.AppID);
			form.AddField("appuid", Settings.AppUID);
			// An empty AppUID fails before any network call; otherwise Check(false) tests only the
			// app ID and base URL, because the bank is not needed yet.
			long precondition = string.IsNullOrEmpty(Settings.AppUID) ? ErrorCode.SDK_INIT_ERROR : Check(false);
			Send(Url(ENV.AUTH_SESSION), form, precondition,
				(string text) => {
					BaseDTO session = new BaseDTO();
					session.Update(text);
					// Set before the events fire, so handlers can start Check(true) requests
					// straight away.
					bankInitialized = true;
					if (GallerexEventManager.authAuthenticateSuccessEvent != null) {
						GallerexEventManager.authAuthenticateSuccessEvent((string)session.deserializedData["csid"]);
					}
					onOk();
				},
				(long error) => {
					if (GallerexEventManager.authAuthenticateErrorEvent != null) {
						GallerexEventManager.authAuthenticateErrorEvent(error);
					}
					onErr(error);
				});
		}

		public void requestMonthlyPurchaseLimit()
		{
			Send(Url(ENV.GET_MONTHLY_PURCHASE_LIMIT), null, Check(true),
				(string text) => {
					MonthlyPurchaseLimitDTO dto = new MonthlyPurchaseLimitDTO();
					dto.Update(text);
					if (GallerexEventManager.getMonthlyPurchaseLimitSuccessEvent != null) {
						GallerexEventManager.getMonthlyPurchaseLimitSuccessEvent(dto.GetLimitList());
					}
				},
				(long error) => {
					if (GallerexEventManager.getMonthlyPurchaseLimitErrorEvent != null) {
						GallerexEventManager.getMonthlyPurchaseLimitErrorEvent(error);
					}
				});
		}

		public void requestBalance()
		{
			Send(Url(ENV.GET_CURRENCY, WWW.EscapeURL(Settings.AppUID)), null, Check(true),
				(string text) => {
					if (GallerexEventManager.getBalanceSuccessEvent != null) {
						GallerexEventManager.getBalanceSuccessEvent(new BalanceDTO(text).Balances);
					}
				},
				(long error) => {
					if (GallerexEventManager.getBalanceErrorEvent != null) {
						GallerexEventManager.getBalanceErrorEvent(error);
					}
				});
		}

		public void requestPurchaseProduct()
		{
			Send(Url(ENV.GET_PRODUCT), null, Check(true),
				(string text) => {
					ProductDTO dto = new ProductDTO();
					dto.Update(text);
					// Success is reported only after ReadPrices has filled in the store prices,
					// and it is reported from there.
					StartCoroutine(ReadPrices(dto.ProductList));
				},
				PurchaseProductError);
		}

		/// <summary>
		/// 商品の価格はストアのもの: ストアに問い合わせて Price に入れてから商品一覧を返す.
		/// </summary>
		private IEnumerator ReadPrices(List<Product> productList)
		{
			WWW www = StoreBilling.QueryPrices(Settings.MarketID, productList.ConvertAll(p => p.ProductID).ToArray());
			yield return www;
			BaseDTO store = new BaseDTO();
			store.Update(www.text);
			if (!store.isOK())
			{
				PurchaseProductError(ErrorCode.CONNECTION_ERROR);
				yield break;
			}
			// Every product ID must be a key in the store's prices; the cast to long relies on
			// Json returning integers as long.
			IDictionary prices = (IDictionary)store.deserializedData["prices"];
			for (int i = 0; i < productList.Count; i++)
			{
				Product product = productList[i];
				product.Price = (long)prices[product.ProductID];
				productList[i] = product;
			}
			if (GallerexEventManager.getPurchaseProductSuccessEvent != null) {
				GallerexEventManager.getPurchaseProductSuccessEvent(productList);
			}
		}

		private void PurchaseProductError(long error)
		{
			if (GallerexEventManager.getPurchaseProductErrorEvent != null) {
				GallerexEventManager.getPurchaseProductErrorEvent(error);
			}
		}

		/// <summary>
		/// 取引を作成して購入を確定する. サーバーが購入済みとした取引だけが purchaseSuccessEvent になる.
		/// </summary>
		public void purchase(Product product)
		{
			WWWForm form = new WWWForm();
			form.AddField("market_id", Settings.MarketID.ToString());
			form.AddField("market_product_id", product.ProductID);
			Send(Url(ENV.CREATE_TRANSACTION_URL, WWW.EscapeURL(Settings.AppUID)), form, Check(true),
				(string created) => {
					TransactionDTO transaction = new TransactionDTO(created);
					// The confirm step reuses the same form and passes precondition 0, because the
					// first request already passed Check; the transaction ID becomes the URL's
					// fourth argument, after the base URL, app ID and escaped user ID.
					Send(Url(ENV.PURCHASE_URL, WWW.EscapeURL(Settings.AppUID), transaction.TransactionID), form, 0,
						(string text) => {
							TransactionDTO purchased = new TransactionDTO(text);
							// Status is compared with the enum member's number written as decimal
							// text, because format "d" gives the numeric value, not the member
							// name.
							if (purchased.Status != TransactionStatus.PURCHASED.ToString("d")) {
								PurchaseResult(ErrorCode.PURCHASE_NOT_FINISH_ERROR);
								return;
							}
							// Only a confirmed purchase counts toward the monthly total kept by
							// Bank.
							Bank.AddMonthlyPurchase(product.Price);
							EventManager().SendMessage("onPurchaseSuccess", purchased.TransactionID);
						},
						PurchaseResult);
				},
				PurchaseResult);
		}

		private void PurchaseResult(long error)
		{
			// A user-cancel code goes to onPurchaseCancel and every other code goes to
			// onPurchaseError, in both cases with the code as the argument.
			EventManager().SendMessage(error == ErrorCode.PURCHASE_USER_CANCEL ? "onPurchaseCancel" : "onPurchaseError", error);
		}

		private static GameObject EventManager()
		{
			// Creates the named object with a GallerexEventManager component when it is missing,
			// so SendMessage always has a target.
			GameObject obj = GameObject.Find(EVENT_MANAGER_NAME);
			if (obj == null)
			{
				obj = new GameObject(EVENT_MANAGER_NAME);
				obj.AddComponent<GallerexEventManager>();
			}
			return obj;
		}

		internal static string Url(string template, params object[] args)
		{
			// Placeholders {0} and {1} are always the base URL and app ID, and extra arguments
			// follow from {2}; for example, Url(t, uid, txid) fills {2} with uid and {3} with
			// txid.
			List<object> values = new List<object> { ENV.getBaseURL(), Settings.AppID };
			values.AddRange(args);
			return string.Format(template, values.ToArray());
		}

		/// <summary>
		/// 通信の前提が整っていなければそのエラーコード、整っていれば 0.
		/// </summary>
		internal static long Check(bool needBank)
		{
			// The init error is checked before the bank, so an uninitialized app reports
			// SDK_INIT_ERROR even when the bank is also missing.
			if (Settings.AppID == 0 || ENV.getBaseURL() == null)
			{
				return ErrorCode.SDK_INIT_ERROR;
			}
			return needBank && !bankInitialized ? ErrorCode.SDK_BANKINIT_ERROR : 0;
		}

		internal void Send(string url, WWWForm form, long precondition, Action<string> onOk, Action<long> onErr)
		{
			StartCoroutine(SendRoutine(url, form, precondition, onOk, onErr));
		}

		private IEnumerator SendRoutine(string url, WWWForm form, long precondition, Action<string> onOk, Action<long> onErr)
		{
			if (precondition != 0)
			{
				// Waits one frame before reporting a failed precondition, so onErr never runs
				// inside the caller's own call to Send.
				yield return null;
				onErr(precondition);
				yield break;
			}
			Dictionary<string, string> headers = new Dictionary<string, string> { { APP_VERSION_HEADER, Settings.CurrentAppVersion.ToString() } };
			// A null form sends no body; a form sends its encoded fields as a POST. The
			// app-version header goes out with every request.
			WWW www = new WWW(url, form == null ? null : form.data, headers);
			yield return www;

			BaseDTO dto = new BaseDTO();
			dto.Update(www.text);
			// An empty or unparseable response body counts as a connection error.
			if (dto.deserializedData == null)
			{
				onErr(ErrorCode.CONNECTION_ERROR);
			}
			else if (!dto.isOK())
			{
				// Maps the server's error code to an internal one; the value must be an integer,
				// which Json reads as long.
				onErr(ErrorCode.ConvertCodeExToIn((long)dto.deserializedData[BaseDTO.ERROR_CODE]));
			}
			else
			{
				onOk(www.text);
			}
		}
	}
}
