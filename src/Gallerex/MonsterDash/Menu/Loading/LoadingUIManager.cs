/*
 * Runs the post-race loading steps named in MenuUIInfo.LoadingModeList one at a time, then
 * switches to the scene in NextSceneAfterLoading. OnNextMode turns the entry at loadingModeIndex
 * into the FSM event "DO_" plus its name. Each step's Init method starts a request and sets its
 * connect flag. Update polls that request, and once it completes the FSM moves on to the matching
 * Result method. That method stores the data and calls GoNextMode to advance the index and loop
 * back. A failed or maintenance response sends DO_ERROR or DO_MAINTENANCE instead and leaves the
 * index where it is.
 */
using Assets.Script.ApiClient;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Player;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.Api;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Loading
{
	/// <summary>
	/// Loading画面(レース後の読み込み画面)UIマネージャー
	/// </summary>
	public class LoadingUIManager : BaseUIManager
	{
		// 通信中フラグ
		bool isTutorialStatusApiConnect;
		bool isLoginApiConnect;
		bool isPlayerInfoApiConnect;
		bool isPlayerExtraMemberApiConnect;

		// 次に読む内容(MenuUIInfo.LoadingModeListの番号)
		int loadingModeIndex;

		/// <summary>
		/// チュートリアルステータスAPIクライアント.
		/// </summary>
		TutorialStatusApiClient tutorialStatusApiClient;

		/// <summary>
		/// ログインAPIクライアント.
		/// </summary>
		LoginApiClient loginApiClient;

		// プレイヤー情報APIマネージャー
		PlayerInfoApiManager playerInfoApiManager;
		// プレイヤー追加メンバーAPIマネージャー
		PlayerExtraMemberApiManager playerExtraMemberApiManager;

		void Awake ()
		{
			commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
			commonDialogUIManager.NotifyObj = gameObject;
		}

		void Update ()
		{
			// Steps run one after another, so this chain polls only the request of the active step
			// each frame.
			if (isTutorialStatusApiConnect) {
				if (tutorialStatusApiClient.CheckUpdateComplete ()) {
					isTutorialStatusApiConnect = false;
					// For tutorial and login only the network dialog is closed here; the FSM
					// advances through OnClosedNetworkDialog.
					commonDialogUIManager.OnCloseDialog ();
				}
			} else if (isLoginApiConnect) {
				if (loginApiClient.CheckUpdateComplete ()) {
					isLoginApiConnect = false;
					commonDialogUIManager.OnCloseDialog ();
				}
			} else if (isPlayerInfoApiConnect) {
				if (playerInfoApiManager.IsApiComplete ()) {
					isPlayerInfoApiConnect = false;
					// The player info and extra member requests open no dialog from this class, so
					// DO_NEXT is sent straight away.
					SetUIManagerFsmEvent ("DO_NEXT");
				}
			} else if (isPlayerExtraMemberApiConnect) {
				if (playerExtraMemberApiManager.IsApiComplete ()) {
					isPlayerExtraMemberApiConnect = false;
					SetUIManagerFsmEvent ("DO_NEXT");
				}
			}
		}

		public void OnClosedNetworkDialog ()
		{
			SetUIManagerFsmEvent ("DO_NEXT");
		}

		// 次に読む内容へ(すべて読んだらレースが指定したシーンへ)
		void OnNextMode ()
		{
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance ();

			// With two entries, indexes 0 and 1 fire their events and index 2 reaches this branch;
			// an empty list switches scene at once.
			if (loadingModeIndex >= menuUIInfo.LoadingModeList.Count) {
				SetMainRootFsmString ("NextSceneName", SceneNameDefine.SceneNameDictionary [menuUIInfo.NextSceneAfterLoading]);
				SetMainRootFsmEvent ("DO_SCENE_SWITCH");
				return;
			}

			// Each entry's text must match an FSM event name after the DO_ prefix.
			SetUIManagerFsmEvent ("DO_" + menuUIInfo.LoadingModeList [loadingModeIndex]);
		}

		// 読み終えた内容の次へ
		void GoNextMode ()
		{
			// Advancing before DO_NEXT makes OnNextMode pick the following entry.
			loadingModeIndex++;
			SetUIManagerFsmEvent ("DO_NEXT");
		}

		// API結果のエラー・メンテナンスチェック(エラー・メンテナンスならその処理へ)
		bool CheckApiError<T> (BaseApiClient<T> apiClient) where T : ApiPacket, new()
		{
			// Errors are checked before maintenance, so a response with both goes to DO_ERROR. A
			// true result tells the caller to stop before reading the result.
			if (apiClient.CheckError ()) {
				errPacket = apiClient.ErrorPacket;
				errKind = ERROR_KIND.API;
				SetUIManagerFsmEvent ("DO_ERROR");
				return true;
			}
			if (apiClient.CheckMaintenance ()) {
				maintenancePacket = apiClient.MaintenancePacket;
				errKind = ERROR_KIND.MAINTENANCE;
				SetUIManagerFsmEvent ("DO_MAINTENANCE");
				return true;
			}
			return false;
		}

		// チュートリアル完了送信開始
		void OnTutorialCompleteInit ()
		{
			commonDialogUIManager.NotifyObj = gameObject;
			// NotifyObj is set again before the dialog opens, so the close notification comes back
			// to this object.
			commonDialogUIManager.OnOpenDialog (CommonDialogUIManager.DIALOG_TYPE.NETWORK, 0.0f, false);

			TutorialStatusPacket tutorialStatusPacket = new TutorialStatusPacket ();
			tutorialStatusPacket.tutorialStatusCode = TutorialStatusCode.COMPLETE;
			tutorialStatusApiClient = new TutorialStatusApiClient ();
			tutorialStatusApiClient.Request (tutorialStatusPacket);

			isTutorialStatusApiConnect = true;
		}

		// チュートリアル完了送信結果
		void OnTutorialCompleteResult ()
		{
			if (CheckApiError (tutorialStatusApiClient)) {
				return;
			}

			// The response replaces the player status held by PlayerObject.
			PlayerObject.getInstance ().PlayerStatus = tutorialStatusApiClient.GetResult ();

			GoNextMode ();
		}

		// ログイン受信開始
		void OnLoginInit ()
		{
			commonDialogUIManager.NotifyObj = gameObject;
			commonDialogUIManager.OnOpenDialog (CommonDialogUIManager.DIALOG_TYPE.NETWORK, 0.0f, false);

			loginApiClient = new LoginApiClient ();
			loginApiClient.Request ();

			isLoginApiConnect = true;
		}

		// ログイン受信結果
		void OnLoginResult ()
		{
			if (CheckApiError (loginApiClient)) {
				return;
			}

			LoginPacket login = loginApiClient.GetResult ();

			// Sets the shared clock from the server time and the day separator in master data
			// before the login data is applied. DateTime.Parse throws if that string is not a
			// valid date.
			DateTimeUtil.Initialize (login.nowDate, DateTime.Parse (MasterDataContainer.GetInstance ().GameDesign.daySeparateDate));

			SetDataFromLoginPacket (login);

			GoNextMode ();
		}

		// プレイヤー情報取得開始
		void OnPlayerInfoInit ()
		{
			// Clears any earlier error kind before the request starts.
			errKind = ERROR_KIND.NONE;
			playerInfoApiManager = PlayerInfoApiManager.Instance;
			playerInfoApiManager.StartApi (gameObject);

			isPlayerInfoApiConnect = true;
		}

		// プレイヤー情報取得結果
		void OnPlayerInfoResult ()
		{
			SetDataFromPlayerInfoResultPacket (playerInfoApiManager.GetResult (), PLAYER_MONSTER_UPDATE_MODE.FROM_LOADING);

			GoNextMode ();
		}

		// プレイヤー追加メンバー取得開始
		void OnPlayerExtraMemberInit ()
		{
			errKind = ERROR_KIND.NONE;
			playerExtraMemberApiManager = PlayerExtraMemberApiManager.Instance;
			playerExtraMemberApiManager.StartApi (gameObject);

			isPlayerExtraMemberApiConnect = true;
		}

		// プレイヤー追加メンバー取得結果
		void OnPlayerExtraMemberResult ()
		{
			List<PlayerExtraMemberPacket> playerExtraMemberPacketList = playerExtraMemberApiManager.GetResult ().playerExtraMemberPacketList;
			SetPlayerExtraMemberAttribute (playerExtraMemberPacketList);
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance ();
			menuUIInfo.ExtraMemberPlayerSnapshotList = playerExtraMemberPacketList;
			// Stamps when the list was fetched, using DateTimeUtil's current time.
			menuUIInfo.ExtraMemberGetDateTime = DateTimeUtil.Instance.NowDateTime;

			GoNextMode ();
		}
	}
}
