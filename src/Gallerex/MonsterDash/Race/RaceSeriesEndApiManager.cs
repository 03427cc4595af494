using Assets.Script.ApiClient;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Packet;
using System.Collections.Generic;
using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
	/// <summary>
	/// F-25.レースシリーズ終了API 管理クラス
	/// </summary>
	public class RaceSeriesEndApiManager : BaseApiManager
	{
		//------------------
		// Fields
		//------------------

		/// <summary>
		/// 自分自身のインスタンス
		/// </summary>
		private static RaceSeriesEndApiManager instance;

		/// <summary>
		/// F-25.レースシリーズ終了API リクエストパケット
		/// </summary>
		private RaceSeriesEndPacket raceSeriesEndPacket;

		/// <summary>
		/// F-25.レースシリーズ終了API レスポンスパケット
		/// </summary>
		private RaceSeriesEndResultPacket raceSeriesEndResultPacket;

		/// <summary>
		/// APIクライアント
		/// </summary>
		RaceSeriesEndApiClient apiClient;

		//------------------
		// Properties
		//------------------

		/// <summary>
		/// F-25.レースシリーズ終了API インスタンスゲッター
		/// </summary>
		/// <value>The instance.</value>
		public static RaceSeriesEndApiManager Instance {
			// Null until OnInitialize. Later initializations replace it.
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
				// apiClient must already have been created by OnCommitData when isDataCommit is
				// set.
				if (apiClient.CheckUpdateComplete ()) {
					if (commonDialogUIManager.DialogType == CommonDialogUIManager.DIALOG_TYPE.NETWORK) {
						// The completing frame only closes the network dialog. DO_NEXT waits for a
						// later frame where the type is NONE, and other dialog types hold it here.
						commonDialogUIManager.OnCloseDialog ();
					} else if (commonDialogUIManager.DialogType == CommonDialogUIManager.DIALOG_TYPE.NONE) {
						Debug.Log ("ApiComplete.");
						// Cleared ahead of the event so it fires once per request.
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
		/// <param name="multiToken">Multi token.</param>
		/// <param name="activePlayerIdList">Active player identifier list.</param>
		public void StartApi (string rsuid, string multiToken, List<int> activePlayerIdList)
		{
			//-------------------------------------
			// API リクエストパケットの組み立て
			//-------------------------------------
			raceSeriesEndPacket = new RaceSeriesEndPacket {
				rsuid = rsuid,
				multiToken = multiToken,
				activePlayerIdList = activePlayerIdList
			};

			//-------------------------------------
			// Fsmで使用するFlag系の初期化
			//-------------------------------------
			InitFlag ();

			// No notify object is taken here, so NotifyObj keeps its earlier value. OnCommitData
			// sends the packet stored above.
			SetFsmEvent ("DO_NEXT");
		}

		/// <summary>
		/// Gets the race series end result packet.
		/// </summary>
		/// <returns>The race series end result packet.</returns>
		public RaceSeriesEndResultPacket GetRaceSeriesEndResultPacket ()
		{
			// Null until a successful response. Maintenance or error exits leave the earlier
			// value, and a null result overwrites it.
			return raceSeriesEndResultPacket;
		}

		/// <summary>
		/// APIのエラーレスポンスパケットを返す。
		/// </summary>
		/// <returns>APIのエラーレスポンスパケット</returns>
		public override Sdk.Api.ErrorPacket GetErrorPacket ()
		{
			// Null only before the first commit. The client is kept afterwards, so this reflects
			// the latest request.
			return (apiClient == null) ? null : apiClient.ErrorPacket;
		}

		/// <summary>
		/// APIのメンテナンスレスポンスパケットを返す。
		/// </summary>
		/// <returns>APIのメンテナンスレスポンスパケット</returns>
		public Sdk.Api.MaintenancePacket GetMaintenancePacket ()
		{
			// Same null rule as the error packet: null only until the first commit.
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
		/// F-25.レースシリーズ終了APIを実行。
		/// </summary>
		public override void OnCommitData ()
		{
			//API Client クラスの初期化
			if (apiClient == null) {
				// Created on the first commit and reused for all later ones.
				apiClient = new RaceSeriesEndApiClient ();
			}

			//-------------------------------------------------
			// API クライアントを実行（非同期通信を開始する）
			//-------------------------------------------------
			apiClient.Request (raceSeriesEndPacket);

			//-------------------------------------
			// ダイアログを表示する
			//-------------------------------------
			commonDialogUIManager.NotifyObj = this.gameObject;
			// The dialog reports to this object, and Update polls its type before continuing.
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
				// Checked before errors, so maintenance wins when both are flagged.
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
			raceSeriesEndResultPacket = apiClient.GetResult ();
			if (raceSeriesEndResultPacket == null) { 
				// An empty result is treated as an error even though CheckError passed.
				SetFsmEvent ("DO_ERROR");
				return;
			}

			// Reached only with no maintenance, no error and a non-null result.
			SetFsmEvent ("DO_NEXT");
		}

	}
}
