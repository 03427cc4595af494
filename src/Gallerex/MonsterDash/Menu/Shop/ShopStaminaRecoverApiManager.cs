using Assets.Script.ApiClient;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Packet;
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Shop
{
	/// <summary>
	/// F-41.ショップ、スタミナ 回復 API 管理クラス
	/// </summary>
	public class ShopStaminaRecoverApiManager : BaseApiManager
	{

		//------------------
		// Fields
		//------------------

		/// <summary>
		/// 自分自身のインスタンス
		/// </summary>
		private static ShopStaminaRecoverApiManager instance;

		/// <summary>
		/// APIクライアント
		/// </summary>
		PlayerRecoverApiClient apiClient;

		/// <summary>
		/// F-41.ショップ、スタミナ 回復 API レスポンスパケット
		/// </summary>
		private ShopStaminaRecoverPacket shopStaminaRecoverPacket;

		//------------------
		// Properties
		//------------------

		/// <summary>
		/// F-41.ショップ、スタミナ 回復 API インスタンスゲッター
		/// </summary>
		/// <value>The instance.</value>
		public static ShopStaminaRecoverApiManager Instance {
			// Null until OnInitialize. The last manager to initialize is the one returned.
			get { return instance; }
		}

		//------------------
		// Methods
		//------------------

		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update () {
			if (isDataCommit) {
				// Polls without logging while waiting. Requires apiClient, which OnCommitData
				// creates.
				if (apiClient.CheckUpdateComplete ()) {
					if (commonDialogUIManager.DialogType == CommonDialogUIManager.DIALOG_TYPE.NETWORK) {
						// The completing frame only closes the network dialog. DO_NEXT follows on
						// a later frame once DialogType is NONE, and any other dialog type stalls
						// here.
						commonDialogUIManager.OnCloseDialog ();
					} else if (commonDialogUIManager.DialogType == CommonDialogUIManager.DIALOG_TYPE.NONE) {
						Debug.Log ("ApiComplete.");
						// Cleared before raising the event so it fires once.
						isDataCommit = false;
						SetFsmEvent ("DO_NEXT");

					}
				}
			}
		}

		/// <summary>
		/// Starts the API.
		/// </summary>
		/// <param name="notifyObj">Notify object.</param>
		public void StartApi (GameObject notifyObj)
		{
			Debug.Log ("StartApi()");

			//通知先オブジェクトを格納
			NotifyObj = notifyObj;

			//-------------------------------------
			// Fsmで使用するFlag系の初期化
			//-------------------------------------
			InitFlag ();

			// No request packet is built for this API, because OnCommitData calls Request with no
			// arguments.
			SetFsmEvent ("DO_NEXT");

		}

		/// <summary>
		/// Gets the result.
		/// </summary>
		/// <returns>The result.</returns>
		public ShopStaminaRecoverPacket GetResult ()
		{
			// Null until a successful response. It keeps its old value on maintenance or error,
			// and becomes null if the client returns null.
			return shopStaminaRecoverPacket;
		}

		/// <summary>
		/// APIのエラーレスポンスパケットを返す。
		/// </summary>
		/// <returns>APIのエラーレスポンスパケット</returns>
		public override Sdk.Api.ErrorPacket GetErrorPacket ()
		{
			// Null before the first commit and after OnComplete releases the client.
			return (apiClient == null) ? null : apiClient.ErrorPacket;
		}

		/// <summary>
		/// APIのメンテナンスレスポンスパケットを返す。
		/// </summary>
		/// <returns>APIのメンテナンスレスポンスパケット</returns>
		public override Sdk.Api.MaintenancePacket GetMaintenancePacket ()
		{
			return (apiClient == null) ? null : apiClient.MaintenancePacket;
		}

		/// <summary>
		/// Raises the initialize event.
		/// </summary>
		public override void OnInitialize ()
		{
			instance = this;
			base.OnInitialize ();
		}


		/// <summary>
		///F-41.ショップ、スタミナ 回復 API 実行。
		/// </summary>
		public override void OnCommitData ()
		{
			if (apiClient == null) {
				// Reused across commits until OnComplete clears it.
				apiClient = new PlayerRecoverApiClient ();
			}

			apiClient.Request ();

			//-------------------------------------
			// ダイアログを表示する
			//-------------------------------------
			commonDialogUIManager.NotifyObj = this.gameObject;
			// The dialog reports to this object, and Update watches its DialogType.
			commonDialogUIManager.OnOpenDialog (CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2, false);

			//Baseの処理を最後に実行
			base.OnCommitData ();
		}

		/// <summary>
		/// API実行完了後のデータ取得処理を記述する。
		/// </summary>
		public override void OnCommitDataResult ()
		{

			//Baseの処理を最初に実行
			base.OnCommitDataResult ();

			//-------------------------------------------------
			// メンテナンスがあれば停止させて待つか、強制終了させる。
			//-------------------------------------------------
			if (apiClient.CheckMaintenance ()) {

				Debug.Log (name + " : Maintenance");
				// Maintenance is checked before errors and wins when both are present.
				SetFsmEvent ("DO_MAINTENANCE");
				return;
			}

			//-------------------------------------------------
			// エラーがあれば停止させて待つか、強制終了させる。
			//-------------------------------------------------
			if (apiClient.CheckError ()) {

				Debug.Log (name + " : Error");
				SetFsmEvent ("DO_ERROR");
				return;
			}

			//通信結果の格納処理
			shopStaminaRecoverPacket = apiClient.GetResult ();
			if (shopStaminaRecoverPacket == null) { 
				// A missing result is routed to DO_ERROR even though no error was reported.
				SetFsmEvent ("DO_ERROR");
				return;
			}

			SetFsmEvent ("DO_NEXT");
		}

		/// <summary>
		/// Raises the complete event.
		/// </summary>
		public override void OnComplete ()
		{
			base.OnComplete ();

			// Released after base completion. The next commit creates a new client, and the error
			// and maintenance getters return null.
			apiClient = null;
		}
	}
}
