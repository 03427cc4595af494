/*
 * Error codes for the SDK. Client-side failures use internal codes in the 3999xxxx range, server
 * codes follow the layout described below, and store purchase results use 3700000x. errorCodeTable
 * turns external codes, both negative store results and server API codes, into internal codes. The
 * static constructor builds a table of Japanese text for each internal code. Callers convert with
 * ConvertCodeExToIn and then look up text with GetErrorMessage; both fall back to UNDEFINED_ERROR
 * instead of throwing on unknown input.
 */
using System;
using System.Collections.Generic;

namespace Gallerex.Impl
{
	public struct AppVersion {
		public int latest;
		public int must;
		/// <summary>
		/// Nullable, so a missing value can be told apart from 0.
		/// </summary>
		public int? examination;
		public string marketURL;
	}

	/// <summary>
	/// InCode and ExCode match the two sides of ConvertCodeExToIn: the external code from a store
	/// or server and the internal code it maps to.
	/// </summary>
	public struct ErrorDetail
	{
		[Obsolete] public long Code;
		public long InCode;
		public long ExCode;
		[Obsolete] public string Detail;
		public string Message;
	}
}

namespace Gallerex.GALLANO
{
	/// <summary>
	/// Error code.
	/// </summary>
	public class ErrorCode
	{
		public static readonly long CONNECTION_ERROR          = 39990000;
		public static readonly long TIMEOUT_ERROR             = 39990001;
		public static readonly long VAILID_ERROR              = 39990002;
		public static readonly long SDK_INIT_ERROR            = 39990003;
		public static readonly long SDK_BANKINIT_ERROR        = 39990004;
		
		public static readonly long UNKNOWN_ERROR             = 39999998;
		public static readonly long UNDEFINED_ERROR           = 39999999;

		/// <summary>
		/// Marked Obsolete with a pointer to CONNECTION_ERROR; it has its own value 500 but the
		/// same message text.
		/// </summary>
		[Obsolete("CONNECTION_ERROR", false)]
		public static readonly long NETWORK_ERROR             = 500;

		/* サーバーからのエラーコード一覧
		 * NNNN yyyyyyzz
		 * NNNN=サービス番号 
		 * yyyyyy=API番号
		 * zz=エラー番号
		 */
		public static readonly long API_INPUT_ERROR           = 30000000;	// N000_0000_00
		public static readonly long API_TIMEOUT_ERROR         = 30000001;	// N000_0000_01
		public static readonly long AUTH_SESSION_FAILED_ERROR = 30010101;	//	N001_0101_01
		public static readonly long AUTH_DATA_INVALID_ERROR   = 30010102;	//	N001_0101_02
		public static readonly long AUTH_CANNOT_GET_DATA_ERROR= 30010103;	//	N001_0101_03
		public static readonly long AUTH_INVALID_PFUID_ERROR  = 30010104;	//	N001_0101_04
		public static readonly long AUTH_INVALID_APPUID_ERROR = 30010105;	//	N001_0101_05
		public static readonly long AUTH_NULL_PFUID_ERROR     = 30010106;	//	N001_0101_06
		public static readonly long PURCHASE_NOT_FINISH_ERROR = 30020101;	//	N002_0101_01
		public static readonly long PURCHASE_ID_ERROR         = 30020102;	//	N002_0101_02
		public static readonly long PURCHASE_DUPLICATE_ORDER_ERROR= 30020103;	//	N002_0101_03
		public static readonly long PURCHASE_UPDATE_FAILED_ERROR  = 30020104;	//	N002_0101_04
		public static readonly long PURCHASE_SHORT_BALANCE_ERROR  = 30020105;	//	N002_0101_05
		public static readonly long PURCHASE_NO_ITEM_ERROR        = 30020106;	//	N002_0101_06
		public static readonly long PURCHASE_NOT_RIGHT_RECEIPT_DATA   = 30020107;	//	N002_0101_07
		public static readonly long PURCHASE_NOT_RESTART_DATA     = 30020108;	//	N002_0101_08
		public static readonly long PURCHASE_CONSUME_NOT_FINISH_ERROR = 30020109;	//	N002_0101_09
		public static readonly long PURCHASE_USER_CANCEL      = 37000000;
		public static readonly long PURCHASE_ERROR            = 37000001;
		/// <summary>
		/// Maps an internal code to its message; read only through GetErrorMessage.
		/// </summary>
		private 			  static Dictionary<long, string> ErrorDetail;

		/// <summary>
		/// Every internal code declared above gets an entry. Dictionary.Add throws on a repeated
		/// key, and an exception here fails the whole type's initialization, so each new code needs
		/// a distinct value before its message is added.
		/// </summary>
		static ErrorCode() {
			Dictionary<long, string> ed = new Dictionary<long, string>();
			ed.Add(SDK_INIT_ERROR, "SDKの初期化が行われていません");
			ed.Add(SDK_BANKINIT_ERROR, "仮想通貨の初期化が行われていません");
			ed.Add(UNDEFINED_ERROR, "不明なエラーコードです");
			ed.Add(UNKNOWN_ERROR, "想定外のエラーです");
			ed.Add(CONNECTION_ERROR, "通信エラーです");
			ed.Add(NETWORK_ERROR, "通信エラーです");
			ed.Add(TIMEOUT_ERROR, "通信中のタイムアウトエラーです");
			ed.Add(API_TIMEOUT_ERROR, "API通信中のタイムアウトエラーです");
			ed.Add(API_INPUT_ERROR, "入力チェックエラーです");
			ed.Add(VAILID_ERROR, "パラメータエラー/バリデーションエラー");
			ed.Add(PURCHASE_NOT_FINISH_ERROR,"購入処理未終了です");
			ed.Add(PURCHASE_CONSUME_NOT_FINISH_ERROR,"consume処理に失敗しました");
			ed.Add(AUTH_SESSION_FAILED_ERROR, "セッションID作成に失敗しました");
			ed.Add(AUTH_DATA_INVALID_ERROR, "PF情報とアプリ情報が一致しません");
			ed.Add(AUTH_CANNOT_GET_DATA_ERROR, "外部PFユーザ情報を取得できません");
			ed.Add(AUTH_INVALID_PFUID_ERROR, "既に他のpfuidと紐付いています");
			ed.Add(AUTH_INVALID_APPUID_ERROR, "既に他のappuidと紐付いています");
			ed.Add(AUTH_NULL_PFUID_ERROR, "存在しない共通ユーザIDです");
			ed.Add(PURCHASE_ID_ERROR, "注文ID取得エラーです");
			ed.Add(PURCHASE_DUPLICATE_ORDER_ERROR, "二重注文エラーです");
			ed.Add(PURCHASE_UPDATE_FAILED_ERROR, "残高レコード更新エラーです");
			ed.Add(PURCHASE_SHORT_BALANCE_ERROR, "残高不足エラーです");
			ed.Add(PURCHASE_NO_ITEM_ERROR, "マーケット商品に対応する仮想通貨商品がありません");
			ed.Add(PURCHASE_NOT_RIGHT_RECEIPT_DATA, "不正なレシートIDです");
			ed.Add(PURCHASE_NOT_RESTART_DATA, "再購入対象のデータがありません");
			ed.Add(PURCHASE_USER_CANCEL, "ストア決済の途中でユーザーによってキャンセルされました");
			ed.Add(PURCHASE_ERROR, "ストア決済に失敗しました");
			ErrorDetail = ed;
		}
		
		/// <summary>
		/// Static field initializers run in textual order before the static constructor body, so
		/// the codes used as values here are already set; moved above their declarations, they
		/// would be read as 0. Negative keys are purchase-flow results, the 8-digit keys are server
		/// codes, and several server input errors collapse onto API_INPUT_ERROR.
		/// </summary>
		public static readonly Dictionary<long, long> errorCodeTable = new Dictionary<long, long>{
//		同期リクエスト
//			-1 : 購入ダイアログをキャンセルした。	37000000	PURCHASE_USER_CANCEL
			{-1,    PURCHASE_USER_CANCEL},	
//			-1005 : ユーザーによって操作がキャンセルされました。	37000000	PURCHASE_USER_CANCEL
			{-1005, PURCHASE_USER_CANCEL},	
//			-1000 : 適切なフィルターが見つかりません。	37000001	PURCHASE_ERROR
			{-1000, PURCHASE_ERROR},	
//			-1001 : 無効なアプリケーションです。	37000001	PURCHASE_ERROR
			{-1001, PURCHASE_ERROR},	
//			-1002 : 請求処理できません。ストアから適切な通知を受け取りませんでした。	37000001	PURCHASE_ERROR
			{-1002, PURCHASE_ERROR},	
//			-1003 : アプリケーションの実行時にエラーが発生しました。	37000001	PURCHASE_ERROR
			{-1003, PURCHASE_ERROR},	
//			-1004 : Bazaar に AppModule がインストールされていません。	37000001	PURCHASE_ERROR
			{-1004, PURCHASE_ERROR},	
//			-1006 : ローカル データベースの更新に失敗しました。	37000001	PURCHASE_ERROR
			{-1006, PURCHASE_ERROR},	
//			-1007 : 致命的なエラーが発生しました。	37000001	PURCHASE_ERROR
			{-1007, PURCHASE_ERROR},	
//			-1008 : この機種はIABをサポートしていません。	37000001	PURCHASE_ERROR
			{-1008, PURCHASE_ERROR},	
//			-1009 : 無効な Vending Machine API です。	37000001	PURCHASE_ERROR
			{-1009, PURCHASE_ERROR},	
//			-1010 : バージョンが新しすぎます。	37000001	PURCHASE_ERROR
			{-1010, PURCHASE_ERROR},	

			{10020100, API_INPUT_ERROR},
			{10020101, AUTH_SESSION_FAILED_ERROR},
			{10020102, AUTH_DATA_INVALID_ERROR},
			{10020103, AUTH_CANNOT_GET_DATA_ERROR},
			{10020104, AUTH_INVALID_PFUID_ERROR},
			{10020105, AUTH_INVALID_APPUID_ERROR},
			{10020106, AUTH_NULL_PFUID_ERROR},

			{10110100, API_INPUT_ERROR},
			{10120101, API_TIMEOUT_ERROR},
			{10120102, PURCHASE_ID_ERROR},
			{10120103, PURCHASE_DUPLICATE_ORDER_ERROR},
			{10120104, PURCHASE_UPDATE_FAILED_ERROR},
			{10120105, PURCHASE_SHORT_BALANCE_ERROR},
			{10120106, PURCHASE_NO_ITEM_ERROR},
			{10120107, PURCHASE_NOT_RIGHT_RECEIPT_DATA},

			{10210100, API_INPUT_ERROR},
		};

		/// <summary>
		/// Example: -1005 gives 37000000 (PURCHASE_USER_CANCEL), 10120105 gives
		/// PURCHASE_SHORT_BALANCE_ERROR, and any code not in the table, such as 0, gives
		/// UNDEFINED_ERROR without an exception.
		/// </summary>
		public static long ConvertCodeExToIn(long exCode) {
			long inCode;
			if(errorCodeTable.TryGetValue(exCode, out inCode)){
				return inCode;
			} else {
				return UNDEFINED_ERROR;
			}
		}

		/// <summary>
		/// Takes an internal code, not a raw external one: passing 10120105 directly finds no entry
		/// and returns the UNDEFINED_ERROR text, so convert first.
		/// </summary>
		public static string GetErrorMessage(long inCode) {
			string message;
			if(ErrorDetail.TryGetValue(inCode, out message)) {
				return message;
			} else {
				return ErrorDetail[UNDEFINED_ERROR];
			}
		}

		private ErrorCode() {
		}

	}
	
}
