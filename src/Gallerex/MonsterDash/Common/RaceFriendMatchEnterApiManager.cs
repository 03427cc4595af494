/*
 * Runs the request that enters a friend match by its code, moving a PlayMaker FSM forward with
 * events. StartApi wraps the code in a RaceFriendMatchEnterPacket, resets the flags and fires
 * DO_NEXT. OnCommitData sends that packet and shows the network dialog, and Update waits for the
 * reply and for the dialog to close before firing DO_NEXT. OnCommitDataResult stores a
 * RaceFriendMatchEnterResultPacket or routes to maintenance or error, and OnComplete releases the
 * client.
 */
using UnityEngine;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Api;
using Assets.Script.ApiClient;

namespace Gallerex.MonsterDash.Common
{	
	/// <summary>
	/// フレンド対戦路占有API管理
	/// </summary>
	public class RaceFriendMatchEnterApiManager : BaseApiManager
	{
		static RaceFriendMatchEnterApiManager instance;
		public static RaceFriendMatchEnterApiManager Instance
		{
			get
			{
				return instance;
			}
		}
		
		//API
		RaceFriendMatchEnterApiClient apiClient;
		
		RaceFriendMatchEnterPacket raceFriendMatchEnterPacket;
		
		RaceFriendMatchEnterResultPacket raceFriendMatchEnterResultPacket;
		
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
		
		public void StartApi(GameObject notifyObj, string friendMatchCode)
		{
			NotifyObj = notifyObj;
			// The packet is built only here, so every later OnCommitData sends the same code until
			// StartApi is called again.
			raceFriendMatchEnterPacket = new RaceFriendMatchEnterPacket()
			{
				friendMatchCode = friendMatchCode,
			};
			
			InitFlag();
            SetFsmEvent("DO_NEXT");
		}
		
		public RaceFriendMatchEnterResultPacket GetRaceFriendMatchEnterResultPacket()
		{
			return raceFriendMatchEnterResultPacket;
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
				apiClient = new RaceFriendMatchEnterApiClient();
			}
			
			apiClient.Request(raceFriendMatchEnterPacket);
			
			// 通信開始のネットワーク中ダイアログ表示
			commonDialogUIManager.NotifyObj = this.gameObject;
			commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2f, false);
			
			// This runs last, so isDataCommit turns true only once apiClient exists and the
			// request has been sent, which Update relies on.
			base.OnCommitData();
		}
		
		public override void OnCommitDataResult()
		{
			base.OnCommitDataResult();
			
			// Maintenance wins over error when both are reported.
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
			
			raceFriendMatchEnterResultPacket = apiClient.GetResult();
			// An empty result is also routed to the error state.
			if (raceFriendMatchEnterResultPacket == null)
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
			// Clearing the client makes the error and maintenance getters return null.
			apiClient = null;
		}
	}
}
