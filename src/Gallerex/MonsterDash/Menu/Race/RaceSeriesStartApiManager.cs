using Assets.Script.ApiClient;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Packet;
using System.Collections.Generic;
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Race
{
	/// <summary>
	/// F-22.レースシリーズ 開始API 管理クラス
	/// </summary>
	public class RaceSeriesStartApiManager : BaseApiManager
	{
		//------------------
		// Fields
		//------------------

		/// <summary>
		/// 自分自身のインスタンス
		/// </summary>
		private static RaceSeriesStartApiManager instance;

		/// <summary>
		/// F-22.レースシリーズ 開始API リクエストパケット
		/// </summary>
		private RaceSeriesStartPacket raceSeriesStartPacket;

		/// <summary>
		/// F-22.レースシリーズ 開始API レスポンスパケット
		/// </summary>
		private RaceSeriesStartResultPacket raceSeriesStartResultPacket;

		/// <summary>
		/// APIクライアント
		/// </summary>
		RaceSeriesStartApiClient apiClient;

		//------------------
		// Properties
		//------------------

		/// <summary>
		/// F-22.レースシリーズ 開始API インスタンスゲッター
		/// </summary>
		/// <value>The instance.</value>
		public static RaceSeriesStartApiManager Instance {
			// Remains null until OnInitialize. A later initialization replaces the stored
			// instance.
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
				// apiClient is created by OnCommitData, so this check assumes a request is already
				// in flight whenever isDataCommit is true.
				if (apiClient.CheckUpdateComplete ()) {
					if (commonDialogUIManager.DialogType == CommonDialogUIManager.DIALOG_TYPE.NETWORK) {
						// Closing the network dialog happens on one frame, and DO_NEXT only on a
						// later frame when DialogType is NONE. A different dialog type leaves this
						// waiting.
						commonDialogUIManager.OnCloseDialog ();
					} else if (commonDialogUIManager.DialogType == CommonDialogUIManager.DIALOG_TYPE.NONE) {
						Debug.Log ("ApiComplete.");
						// Cleared first so DO_NEXT fires a single time per request.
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
		/// <param name="raceSeriesId">Race series identifier.</param>
		/// <param name="raceSeriesStartTeamPacketList">Race series start team packet list.</param>
		/// <param name="isFriend">If set to <c>true</c> is friend.</param>
		public void StartApi (GameObject notifyObj, string rsuid, string multiToken, int raceSeriesId, List<RaceSeriesStartTeamPacket> raceSeriesStartTeamPacketList, bool isFriend = false)
		{
			//通知先オブジェクトを格納
			NotifyObj = notifyObj;

			//-------------------------------------
			// API リクエストパケットの組み立て
			//-------------------------------------
			raceSeriesStartPacket = new RaceSeriesStartPacket {
				rsuid = rsuid,
				multiToken = multiToken,
				raceSeriesId = raceSeriesId,
				raceSeriesStartTeamPacketList = raceSeriesStartTeamPacketList,
				isFriend = isFriend
			};

			//-------------------------------------
			// Fsmで使用するFlag系の初期化
			//-------------------------------------
			InitFlag ();

			// isFriend defaults to false, so callers that omit it send a start request with
			// isFriend false. The packet must be complete here because OnCommitData sends the
			// stored one.
			SetFsmEvent ("DO_NEXT");
		}

		/// <summary>
		/// Gets the race series start result packet.
		/// </summary>
		/// <returns>The race series start result packet.</returns>
		public RaceSeriesStartResultPacket GetRaceSeriesStartResultPacket ()
		{
			// Null until a request succeeds. Maintenance or error exits keep the earlier value,
			// while a null result overwrites it.
			return raceSeriesStartResultPacket;
		}

		/// <summary>
		/// APIのエラーレスポンスパケットを返す。
		/// </summary>
		/// <returns>APIのエラーレスポンスパケット</returns>
		public override Sdk.Api.ErrorPacket GetErrorPacket ()
		{
			// Null only before the first commit. This class keeps apiClient afterwards, so the
			// packet from the latest request stays readable.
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
		/// F-22.レースシリーズ 開始APIを実行。
		/// </summary>
		public override void OnCommitData ()
		{
			//API Client クラスの初期化
			if (apiClient == null) {
				// Created on the first commit and reused for every later one, since nothing in
				// this class resets it.
				apiClient = new RaceSeriesStartApiClient ();
			}

			//-------------------------------------------------
			// API クライアントを実行（非同期通信を開始する）
			//-------------------------------------------------
			apiClient.Request (raceSeriesStartPacket);

			//-------------------------------------
			// ダイアログを表示する
			//-------------------------------------
			commonDialogUIManager.NotifyObj = this.gameObject;
			// The dialog notifies this object, and Update waits on the dialog's type before moving
			// on.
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
				// Maintenance is examined before errors, so a response carrying both goes this
				// way.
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
			raceSeriesStartResultPacket = apiClient.GetResult ();
			if (raceSeriesStartResultPacket == null) { 
				// A null result is handled as an error although CheckError passed.
				SetFsmEvent ("DO_ERROR");
				return;
			}

			// Only reached when the response has no maintenance, no error and a non-null result.
			SetFsmEvent ("DO_NEXT");

		}

	}
}
