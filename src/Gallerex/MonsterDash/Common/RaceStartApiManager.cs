using System.Collections.Generic;
using Assets.Script.ApiClient;
using Gallerex.MonsterDash.Packet;
using UnityEngine;
using Gallerex.MonsterDash.Menu.Common;

namespace Gallerex.MonsterDash.Common
{
	/// <summary>
	/// F-10.レース API 管理クラス
	/// </summary>
	public class RaceStartApiManager : BaseApiManager
	{
		//------------------
		// Fields
		//------------------

		/// <summary>
		/// 自分自身のインスタンス
		/// </summary>
		private static RaceStartApiManager instance;

		/// <summary>
		/// F-10.レース API リクエストパケット
		/// </summary>
		private RaceStartPacket raceStartPacket;

		/// <summary>
		/// F-10.レース API レスポンスパケット
		/// </summary>
		private RacePacket racePacket;

		/// <summary>
		/// APIクライアント
		/// </summary>
		RaceStartApiClient apiClient;

		//------------------
		// Properties
		//------------------

		/// <summary>
		/// F-10.レース API インスタンスゲッター
		/// </summary>
		/// <value>The instance.</value>
		public static RaceStartApiManager Instance {
			// Null until OnInitialize has run on some instance; the last instance to initialize
			// replaces any earlier one.
			get { return instance; }
		}

		//------------------
		// Methods
		//------------------

		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update () {
			// Polls every frame while a commit is pending; nothing happens until OnCommitData has
			// set isDataCommit.
			if (isDataCommit) {
				if (apiClient.CheckUpdateComplete ()) {
					// On completion the network dialog is closed first. DO_NEXT fires only on a
					// later frame, once the dialog type reads NONE, so the state machine never
					// advances while the dialog is still shown.
					if (commonDialogUIManager.DialogType == CommonDialogUIManager.DIALOG_TYPE.NETWORK) {
						commonDialogUIManager.OnCloseDialog ();
					} else if (commonDialogUIManager.DialogType == CommonDialogUIManager.DIALOG_TYPE.NONE) {
						Debug.Log ("ApiComplete.");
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
		/// <param name="rsuid">Rsuid.</param>
		/// <param name="multiToken">Multi token.</param>
		/// <param name="activePlayerIdList">Active player identifier list.</param>
		public void StartApi (GameObject notifyObj, string rsuid, string multiToken, List<int> activePlayerIdList)
		{
			//通知先オブジェクトを格納
			NotifyObj = notifyObj;

			//-------------------------------------
			// API リクエストパケットの組み立て
			//-------------------------------------
			raceStartPacket = new RaceStartPacket {
				rsuid = rsuid,
				multiToken = multiToken,
				activePlayerIdList = activePlayerIdList
			};

			//-------------------------------------
			// Fsmで使用するFlag系の初期化
			//-------------------------------------
			InitFlag ();

			// InitFlag runs before this event so the state machine starts from cleared flags.
			SetFsmEvent ("DO_NEXT");
		
		}
			
		/// <summary>
		/// Gets the race packet.
		/// </summary>
		/// <returns>The race packet.</returns>
		public RacePacket GetRacePacket ()
		{
			return racePacket;
		}

		/// <summary>
		/// APIのエラーレスポンスパケットを返す。
		/// </summary>
		/// <returns>APIのエラーレスポンスパケット</returns>
		public override Sdk.Api.ErrorPacket GetErrorPacket ()
		{
			// Null before the first commit and again after OnComplete, because the client is
			// dropped there.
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
		/// F-10.レース APIを実行。
		/// </summary>
		public override void OnCommitData ()
		{
			//API Client クラスの初期化
			if (apiClient == null) {
				// The client is reused across retries within one run and is only recreated after
				// OnComplete clears it.
				apiClient = new RaceStartApiClient ();
			}

			//-----------------------
			//リタイアフラグをリセットする
			//-----------------------
			PlayerPrefsUtil ppU = new PlayerPrefsUtil ();
			// The retire flag is cleared before the request goes out, so a stale retire from an
			// earlier race cannot carry into this one.
			ppU.IsRaceRetire = false;


			//-------------------------------------------------
			// API クライアントを実行（非同期通信を開始する）
			//-------------------------------------------------
			apiClient.Request (raceStartPacket);

			//-------------------------------------
			// ダイアログを表示する
			//-------------------------------------
			commonDialogUIManager.NotifyObj = this.gameObject;
			// The dialog reports back to this object; Update closes it once the request completes.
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
				
				// Maintenance is checked before errors, and each branch returns so exactly one
				// state machine event is raised.
				Debug.Log (name + " : Maintenance");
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
			racePacket = apiClient.GetResult ();
			// A missing result counts as an error even when CheckError reported none.
			if (racePacket == null) { 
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
			// After completion GetErrorPacket and GetMaintenancePacket return null, and the next
			// commit builds a fresh client.
			apiClient = null;

		}



	}
}
