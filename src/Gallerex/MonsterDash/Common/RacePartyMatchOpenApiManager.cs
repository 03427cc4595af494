using Assets.Script.ApiClient;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;
using UnityEngine;

namespace Gallerex.MonsterDash.Common
{
	/// <summary>
	/// F-15.パーティマッチ OPEN API 管理クラス
	/// </summary>
	public class RacePartyMatchOpenApiManager : BaseApiManager
	{
		//------------------
		// Fields
		//------------------

		/// <summary>
		/// 自分自身のインスタンス
		/// </summary>
		private static RacePartyMatchOpenApiManager instance;

		/// <summary>
		/// F-15.パーティマッチ OPEN API リクエストパケット
		/// </summary>
		private RacePartyMatchOpenPacket racePartyMatchOpenPacket;

		/// <summary>
		/// F-15.パーティマッチ OPEN API レスポンスパケット
		/// </summary>
		private RacePartyMatchOpenResultPacket racePartyMatchOpenResultPacket;

		/// <summary>
		/// APIクライアント
		/// </summary>
		RacePartyMatchOpenApiClient apiClient;

		//------------------
		// Properties
		//------------------

		/// <summary>
		/// F-15.パーティマッチ OPEN API インスタンスゲッター
		/// </summary>
		/// <value>The instance.</value>
		public static RacePartyMatchOpenApiManager Instance {
			// Null until OnInitialize has run. If several managers initialize, the last one is
			// kept.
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
				// apiClient must already exist here, and only OnCommitData creates it.
				if (apiClient.CheckUpdateComplete ()) {
					if (commonDialogUIManager.DialogType == CommonDialogUIManager.DIALOG_TYPE.NETWORK) {
						// This frame only closes the network dialog. DO_NEXT is raised on a later
						// frame once the dialog type reads NONE, and other dialog types keep this
						// waiting.
						commonDialogUIManager.OnCloseDialog ();
					} else if (commonDialogUIManager.DialogType == CommonDialogUIManager.DIALOG_TYPE.NONE) {
						Debug.Log ("ApiComplete.");
						// Reset before the event so the transition happens once rather than every
						// frame.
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
		/// <param name="partyMatchOpenTypeCode">Party match open type code.</param>
		public void StartApi (GameObject notifyObj, int raceSeriesId, PartyMatchOpenTypeCode partyMatchOpenTypeCode)
		{
			//通知先オブジェクトを格納
			NotifyObj = notifyObj;

			//-------------------------------------
			// API リクエストパケットの組み立て
			//-------------------------------------
			racePartyMatchOpenPacket = new RacePartyMatchOpenPacket {
				raceSeriesId = raceSeriesId,
				partyMatchOpenTypeCode = partyMatchOpenTypeCode
			};

			//-------------------------------------
			// Fsmで使用するFlag系の初期化
			//-------------------------------------
			InitFlag ();

			// Both the series id and the open type code are fixed in the packet now. OnCommitData
			// sends this stored packet, so it has to be in place before the state machine moves
			// on.
			SetFsmEvent ("DO_NEXT");
		}

		/// <summary>
		/// Gets the party match open result packet.
		/// </summary>
		/// <returns>The party match open result packet.</returns>
		public RacePartyMatchOpenResultPacket GetRacePartyMatchOpenResultPacket ()
		{
			// Null until a successful response. An early exit for maintenance or error keeps the
			// earlier value, and a null result sets it to null.
			return racePartyMatchOpenResultPacket;
		}

		/// <summary>
		/// APIのエラーレスポンスパケットを返す。
		/// </summary>
		/// <returns>APIのエラーレスポンスパケット</returns>
		public override Sdk.Api.ErrorPacket GetErrorPacket ()
		{
			// Null before the first commit and after OnComplete has released the client.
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
		/// F-15.パーティマッチ OPENを実行。
		/// </summary>
		public override void OnCommitData ()
		{
			//API Client クラスの初期化
			if (apiClient == null) {
				// Created on first commit and reused until OnComplete clears it.
				apiClient = new RacePartyMatchOpenApiClient ();
			}

			//-------------------------------------------------
			// API クライアントを実行（非同期通信を開始する）
			//-------------------------------------------------
			apiClient.Request (racePartyMatchOpenPacket);

			//-------------------------------------
			// ダイアログを表示する
			//-------------------------------------
			commonDialogUIManager.NotifyObj = this.gameObject;
			// Notifications from the network dialog go to this manager, and Update polls its
			// DialogType to finish.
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
				// Maintenance takes priority over errors because it is checked first.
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
			racePartyMatchOpenResultPacket = apiClient.GetResult ();
			if (racePartyMatchOpenResultPacket == null) { 
				// An empty result is treated as a failure even when CheckError reported none.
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
			// Set to null after base completion so the next run starts with a new client. The
			// error and maintenance getters return null afterwards.
			apiClient = null;
		}
	}
}
