/*
 * Sends a race continue request for the race identified by rsuid and ruid, along with the list of
 * active player ids, moving a PlayMaker FSM forward with events. StartApi builds the packet,
 * resets the flags and fires DO_NEXT. OnCommitData sends it and opens the network dialog, and
 * Update waits for the reply and for the dialog to close. OnCommitDataResult stores the reply in
 * RaceContinueResultPacket or routes to maintenance or error.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Api;

namespace Gallerex.MonsterDash.Race
{	
	/// <summary>
	/// レース続行API管理
	/// </summary>
	public class RaceContinueApiManager : Common.BaseApiManager
	{
		static RaceContinueApiManager instance;
		public static RaceContinueApiManager Instance
		{
			get
			{
				return instance;
			}
		}
		
		//API
		Assets.Script.ApiClient.RaceContinueApiClient apiClient;
		
		// レース続行リクエスト
		RaceContinuePacket raceContinuePacket;
		
		void Update()
		{
			if (isDataCommit)
			{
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
		
		public void StartApi(string rsuid, long ruid, List<int> activePlayerIdList)
		{
			// StartApi takes no notify object, so NotifyObj keeps whatever value it had before.
			raceContinuePacket = new RaceContinuePacket()
			{
				rsuid = rsuid,
				ruid = ruid,
				activePlayerIdList = activePlayerIdList,
			};
			
			InitFlag();
            
			SetFsmEvent("DO_NEXT");
		}

		/// <summary>
		/// Only this class sets it, and StartApi does not clear it, so it keeps the previous reply
		/// until OnCommitDataResult reads the next result.
		/// </summary>
		public RaceContinueResultPacket RaceContinueResultPacket {get;private set;}
		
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
				apiClient = new Assets.Script.ApiClient.RaceContinueApiClient();
			}
			
			apiClient.Request(raceContinuePacket);
			
			// 通信開始のネットワーク中ダイアログ表示
			commonDialogUIManager.NotifyObj = this.gameObject;
			commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2f, false);
			
			base.OnCommitData();
		}
		
		public override void OnCommitDataResult()
		{
			base.OnCommitDataResult();
			
			// Maintenance takes priority over error, and a null result is also treated as an
			// error.
			if (apiClient.CheckMaintenance())
			{
				Debug.Log(this.name + " : Maintenance");
				
				// メンテナンス処理へ
				SetFsmEvent("DO_MAINTENANCE");
				return;
			}
			
			if (apiClient.CheckError())
			{
				Debug.Log(this.name + " : Error");
				
				// エラー処理へ
				SetFsmEvent("DO_ERROR");
				return;
			}

			RaceContinueResultPacket = apiClient.GetResult();
			if (RaceContinueResultPacket == null)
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
			// Dropping the client makes GetErrorPacket and GetMaintenancePacket return null.
			apiClient = null;
		}
	}
}
