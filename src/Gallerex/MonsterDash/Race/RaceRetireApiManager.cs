using Assets.Script.ApiClient;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Packet;
using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
	/// <summary>
	/// F-24.レースリタイアAPI 管理クラス
	/// </summary>
	public class RaceRetireApiManager : BaseApiManager
	{
		//------------------
		// Fields
		//------------------

		/// <summary>
		/// 自分自身のインスタンス
		/// </summary>
		private static RaceRetireApiManager instance;

		/// <summary>
		/// F-24.レースリタイアAPI リクエストパケット
		/// </summary>
		private RaceRetirePacket raceRetirePacket;

		/// <summary>
		/// APIクライアント
		/// </summary>
		RaceRetireApiClient apiClient;

		//------------------
		// Properties
		//------------------
	
		/// <summary>
		/// F-24.レースリタイアAPI インスタンスゲッター
		/// </summary>
		/// <value>The instance.</value>
		public static RaceRetireApiManager Instance {
			// Null until OnInitialize runs. Each initialization overwrites it with the newest
			// manager.
			get { return instance; }
		}

		/// <summary>
		/// F-24.レースリタイアAPI レスポンスパケットプロパティ
		/// </summary>
		/// <value>The player status packet.</value>
		public PlayerStatusPacket PlayerStatusPacket { get; private set; }

		//------------------
		// Methods
		//------------------

		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update () {
			if (isDataCommit) {
				// Needs apiClient, which exists only after OnCommitData.
				if (apiClient.CheckUpdateComplete ()) {
					if (commonDialogUIManager.DialogType == CommonDialogUIManager.DIALOG_TYPE.NETWORK) {
						// This frame just closes the network dialog. The state machine advances on
						// a later frame once the type is NONE, and another dialog type keeps this
						// waiting.
						commonDialogUIManager.OnCloseDialog ();
					} else if (commonDialogUIManager.DialogType == CommonDialogUIManager.DIALOG_TYPE.NONE) {
						Debug.Log ("ApiComplete.");
						// Reset before the event so DO_NEXT is raised once.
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
		/// <param name="rsuid">Rsuid.</param>
		public void StartApi (string rsuid)
		{
			//-------------------------------------
			// Fsmで使用するFlag系の初期化
			//-------------------------------------
			InitFlag ();

			//-------------------------------------
			// API リクエストパケットの組み立て
			//-------------------------------------
			raceRetirePacket = new RaceRetirePacket {
				rsuid = rsuid
			};

			// No notify object is passed here, so NotifyObj keeps whatever it held before. The
			// packet is stored before advancing because OnCommitData sends it.
			SetFsmEvent ("DO_NEXT");
		}

		/// <summary>
		/// APIのエラーレスポンスパケットを返す。
		/// </summary>
		/// <returns>APIのエラーレスポンスパケット</returns>
		public override Sdk.Api.ErrorPacket GetErrorPacket ()
		{
			// Null before the first commit and again after OnComplete.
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
		/// F-24.レースリタイアAPI実行。
		/// </summary>
		public override void OnCommitData ()
		{
			//API Client クラスの初期化
			if (apiClient == null) {
				// Created lazily and kept until OnComplete drops it.
				apiClient = new RaceRetireApiClient ();
			}

			//-------------------------------------------------
			// API クライアントを実行（非同期通信を開始する）
			//-------------------------------------------------
			apiClient.Request (raceRetirePacket);

			//-------------------------------------
			// ダイアログを表示する
			//-------------------------------------
			commonDialogUIManager.NotifyObj = this.gameObject;
			// Notifications go to this object, and Update waits on the dialog type.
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
				// Maintenance is tested first, so it takes precedence over an error.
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
			PlayerStatusPacket = apiClient.GetResult ();
			// The property is assigned before this check, so a null result also clears any earlier
			// status and is treated as an error.
			if (PlayerStatusPacket == null) { 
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
			// Dropped after base completion so the next run uses a new client. The error and
			// maintenance getters then return null.
			apiClient = null;
		}


	}
}
