/*
 * Sends the end-of-race report and moves a PlayMaker FSM through the call. It gathers rsuid,
 * multiToken, ruid, the team and result lists, the drop reward box ids per key and the active
 * player ids into one RaceEndPacket. StartApi builds the packet and fires DO_NEXT. OnCommitData
 * sends it with the network dialog open, and Update advances once the reply is in and the dialog
 * has closed. OnCommitDataResult keeps the RaceEndResultPacket or routes to maintenance or error.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Api;
using Assets.Script.ApiClient;

namespace Gallerex.MonsterDash.Race
{	
	/// <summary>
	/// レース終了確認API管理
	/// </summary>
	public class RaceEndApiManager : Common.BaseApiManager
	{
		static RaceEndApiManager instance;
		public static RaceEndApiManager Instance
		{
			get
			{
				return instance;
			}
		}
		
		//API
		RaceEndApiClient apiClient;
		
		RaceEndPacket raceEndPacket;
		
		RaceEndResultPacket raceEndResultPacket;
	
		void Update()
		{
			if (isDataCommit)
			{
				// Nothing advances until the reply is in. The network dialog is closed first, and
				// DO_NEXT fires only on a later frame, when DialogType is NONE.
				if (apiClient.CheckUpdateComplete())
				{
					if (commonDialogUIManager.DialogType == CommonDialogUIManager.DIALOG_TYPE.NETWORK)
					{
						commonDialogUIManager.OnCloseDialog();
					}
					else if (commonDialogUIManager.DialogType == CommonDialogUIManager.DIALOG_TYPE.NONE)
					{
						Debug.Log("ApiComplete.");
						
						isDataCommit = false;
						SetFsmEvent("DO_NEXT");
					}
				}
				else
				{
					Debug.Log("ApiWait...");
				}
			}
		}
		
		public void StartApi(
			string rsuid, 
			string multiToken,
			long ruid, 
			List<RaceTeamPacket> raceTeamPacketList, 
			List<RaceResultPacket> raceResultPacketList,
			Dictionary<int, List<int>> dropRewardBoxIdListMap, 
			List<int> activePlayerIdList)
		{
			// The packet is built once per StartApi, so each later OnCommitData re-sends the same
			// data. NotifyObj is not set here.
			raceEndPacket = new RaceEndPacket()
			{
				rsuid = rsuid,
				multiToken = multiToken,
				ruid = ruid,
				raceTeamPacketList = raceTeamPacketList,
				raceResultPacketList = raceResultPacketList,
				activePlayerIdList = activePlayerIdList,
				dropRewardBoxIdListMap = dropRewardBoxIdListMap,
			};

			InitFlag();
            SetFsmEvent("DO_NEXT");
		}
		
		public RaceEndResultPacket GetRaceEndResultPacket()
		{
			return raceEndResultPacket;
		}
		
		public override Sdk.Api.ErrorPacket GetErrorPacket()
		{
			return apiClient == null ? null : apiClient.ErrorPacket;
		}
		
		public override Sdk.Api.MaintenancePacket GetMaintenancePacket()
		{
			return apiClient == null ? null : apiClient.MaintenancePacket;
		}
		
		public override void OnInitialize()
		{
			instance = this;
			
			base.OnInitialize();
		}
		
		public override void OnCommitData()
		{
			// インスタンス初期化
			if (apiClient == null)
			{
				apiClient = new RaceEndApiClient();
			}
			
			apiClient.Request(raceEndPacket);
			
			// 通信開始のネットワーク中ダイアログ表示
			commonDialogUIManager.NotifyObj = this.gameObject;
			commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2f, false);
			
			base.OnCommitData();
		}
		
		public override void OnCommitDataResult()
		{
			base.OnCommitDataResult();
			
			// Maintenance is checked first, then error, then a null result, and each one fires its
			// own FSM event.
			if (apiClient.CheckMaintenance())
			{
				// メンテナンス処理へ
				SetFsmEvent("DO_MAINTENANCE");
				return;
			}
			
			if (apiClient.CheckError())
			{
				// エラー処理へ
				SetFsmEvent("DO_ERROR");
				return;
			}
			
			raceEndResultPacket = apiClient.GetResult();
			if (raceEndResultPacket == null)
			{
				// 失敗
				SetFsmEvent("DO_ERROR");
				return;
			}
			
			SetFsmEvent("DO_NEXT");
		}
		
		public override void OnComplete ()
		{
			base.OnComplete ();
			// The next OnCommitData will create a new client.
			apiClient = null;
		}
	}
}
