/*
 * Fetches player information through one API call that takes no request data, moving a PlayMaker
 * FSM forward with DO_NEXT, DO_ERROR and DO_MAINTENANCE events. StartApi clears the flags and
 * fires DO_NEXT. OnCommitData sends the request, opens the network dialog and marks data as
 * committed. Update then closes that dialog once the reply is in and fires DO_NEXT when no dialog
 * is left. The result is kept for GetResult, and errors get a retry-only dialog handled in this
 * class.
 */
using UnityEngine;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Api;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.Player
{
	/// <summary>
	/// プレイヤー情報API管理
	/// </summary>
	public class PlayerInfoApiManager : BaseApiManager
	{
		static PlayerInfoApiManager instance;
		public static PlayerInfoApiManager Instance
		{
			get
			{
				return instance;
			}
		}
		
		//API
		Assets.Script.ApiClient.PlayerInfoApiClient apiClient;
		
		// プレイヤー情報
		PlayerInfoResultPacket playerInfoResultPacket;
		
		void Update()
		{
			if (isDataCommit)
			{
				// apiClient is read only while isDataCommit is true, and base OnCommitData sets
				// that flag after the client is created.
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
			}
		}
		
		public void StartApi(GameObject notifyObj)
		{
			Debug.Log("StartApi()");
			
			NotifyObj = notifyObj;
			InitFlag();
            SetFsmEvent("DO_NEXT");
		}
		
		public PlayerInfoResultPacket GetResult()
		{
			return playerInfoResultPacket;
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
				apiClient = new Assets.Script.ApiClient.PlayerInfoApiClient();
			}
			
			apiClient.Request();
			
			// 通信開始のネットワーク中ダイアログ表示
			commonDialogUIManager.NotifyObj = this.gameObject;
			commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2f, false);
			
			base.OnCommitData();
		}
		
		public override void OnCommitDataResult()
		{
			base.OnCommitDataResult();
			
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
			
			// プレイヤー情報取得
			playerInfoResultPacket = apiClient.GetResult();
			if (playerInfoResultPacket == null)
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
			// After this, GetErrorPacket returns null and the next OnCommitData builds a new
			// client.
			apiClient = null;
		}
		
		/// <summary>
		/// Keeps the base handler's flag and error-level logic, but the dialog is the ERROR type
		/// with only a retry button, so the player cannot give up here.
		/// </summary>
		public override void OnError()
		{
			isApiError = true;
			
			Gallerex.Sdk.Api.ErrorPacket errorPacket = GetErrorPacket();
			
			int errorLevel = 0;
			
			if (errorPacket != null)
			{
				errorLevel = errorPacket.errorLevel;
			}
			
			// エラーレベルが1未満ならエラーダイアログを表示する
			if (errorLevel < 1)
			{
				string errTitle = ExLocalization.Get("Common_Error_Title");
				string errDetail = errorPacket == null ? ExLocalization.Get("Common_Error_Detail") : errorPacket.message;
				
				// プレイヤー情報取得処理は[再試行]ボタンのみ表示
				commonDialogUIManager.ErrDialog.initWithOKBtn(0, 600, 400, errTitle, errDetail, ExLocalization.Get("Common_APIError_ConfirmDialogBtn_Retry"));
				commonDialogUIManager.NotifyObj = this.gameObject;
				commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.ERROR, 2f, false);
			}
		}
		
		public void OnTapDialogProc(ButtonName btnName)
		{
			// プレイヤー情報取得処理では[再試行]のみ
			if (btnName.button == ButtonNameDefine.BUTTON.OK)
			{
				Debug.Log("Retry");
				Retry = true;
				SetFsmEvent("DO_NEXT");
			}
			
			commonDialogUIManager.OnCloseDialog();
		}
	}
}
