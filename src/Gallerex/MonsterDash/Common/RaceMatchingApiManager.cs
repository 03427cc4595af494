using Assets.Script.ApiClient;
using Gallerex.MonsterDash.Packet;
using UnityEngine;

namespace Gallerex.MonsterDash.Common
{
	/// <summary>
	/// F-12.レース対戦マッチングAPI 管理クラス
	/// </summary>
	public class RaceMatchingApiManager : BaseApiManager
	{
		//------------------
		// Fields
		//------------------

		/// <summary>
		/// 自分自身のインスタンス
		/// </summary>
		private static RaceMatchingApiManager instance;

		/// <summary>
		/// APIクライアント
		/// </summary>
		RaceMatchingApiClient apiClient;

		/// <summary>
		/// F-12.レース対戦マッチングAPI リクエストパケット
		/// </summary>
		private RaceMatchingPacket raceMatchingPacket;

		/// <summary>
		/// F-12.レース対戦マッチングAPI レスポンスパケット
		/// </summary>
		private RaceMatchingResultPacket raceMatchingResultPacket;

		//------------------
		// Properties
		//------------------

		/// <summary>
		/// F-12.レース対戦マッチングAPI インスタンスゲッター
		/// </summary>
		/// <value>The instance.</value>
		public static RaceMatchingApiManager Instance {
			// Stays null until OnInitialize runs. The most recently initialized manager overwrites
			// it.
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
				// Depends on OnCommitData having created apiClient before isDataCommit is set.
				if (apiClient.CheckUpdateComplete ()) {
					if (commonDialogUIManager.DialogType == CommonDialogUIManager.DIALOG_TYPE.NETWORK) {
						// The first completed frame only closes the network dialog. The next step
						// waits until DialogType is NONE, and any other dialog type holds the flow
						// here.
						commonDialogUIManager.OnCloseDialog ();
					} else if (commonDialogUIManager.DialogType == CommonDialogUIManager.DIALOG_TYPE.NONE) {
						Debug.Log ("ApiComplete.");
						// Cleared first so the completion event is raised only once.
						isDataCommit = false;
						SetFsmEvent ("DO_NEXT");

					}
				} else {
					Debug.Log ("ApiWait...");
				}
			}
		}

		/// <summary>
		/// Starts the API.
		/// </summary>
		/// <param name="notifyObj">Notify object.</param>
		/// <param name="raceSeriesId">Race series identifier.</param>
		public void StartApi (GameObject notifyObj, int raceSeriesId)
		{
			//通知先オブジェクトを格納
			NotifyObj = notifyObj;

			//-------------------------------------
			// API リクエストパケットの組み立て
			//-------------------------------------
			raceMatchingPacket = new RaceMatchingPacket {
				raceSeriesId = raceSeriesId
			};

			//-------------------------------------
			// Fsmで使用するFlag系の初期化
			//-------------------------------------
			InitFlag ();

			// The packet above must exist before advancing, because OnCommitData sends the stored
			// packet.
			SetFsmEvent ("DO_NEXT");
		}

		/// <summary>
		/// Gets the race matching result packet.
		/// </summary>
		/// <returns>The race matching result packet.</returns>
		public RaceMatchingResultPacket GetRaceMatchingResultPacket ()
		{
			// Null until a successful result arrives. Maintenance or error exits keep the earlier
			// value, and a null result replaces it with null.
			return raceMatchingResultPacket;
		}

		/// <summary>
		/// APIのエラーレスポンスパケットを返す。
		/// </summary>
		/// <returns>APIのエラーレスポンスパケット</returns>
		public override Sdk.Api.ErrorPacket GetErrorPacket ()
		{
			// Returns null before any commit and after OnComplete releases the client.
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
		/// F-12.レース対戦マッチングAPI実行。
		/// </summary>
		public override void OnCommitData ()
		{
			//API Client クラスの初期化
			if (apiClient == null) {
				// The client is created lazily and reused until OnComplete sets it to null.
				apiClient = new RaceMatchingApiClient ();
			}

			//-------------------------------------------------
			// API クライアントを実行（非同期通信を開始する）
			//-------------------------------------------------
			apiClient.Request (raceMatchingPacket);

			//-------------------------------------
			// ダイアログを表示する
			//-------------------------------------
			commonDialogUIManager.NotifyObj = this.gameObject;
			// This manager's game object becomes the dialog's notify target so Update can watch
			// the dialog state.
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
				// Checked ahead of the error test, so a maintenance response always takes this
				// branch.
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
			raceMatchingResultPacket = apiClient.GetResult ();
			if (raceMatchingResultPacket == null) { 
				// A null result is routed to DO_ERROR even though CheckError passed.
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
			// Runs after base completion. The next commit creates a fresh client, and the error
			// and maintenance getters return null until then.
			apiClient = null;
		}
	}
}
