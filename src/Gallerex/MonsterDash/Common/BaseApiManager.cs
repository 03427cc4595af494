using UnityEngine;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Menu.Common;

namespace Gallerex.MonsterDash.Common
{
	/// <summary>
	/// API管理用の共通クラス
	/// </summary>
	public class BaseApiManager : MonoBehaviour
	{
		/// <summary>
		/// PlayMakerのFSM
		/// </summary>
		[SerializeField]
		PlayMakerFSM fsm;
		
		/// <summary>
		/// API完了か？
		/// </summary>
		bool isApiComplete = false;
		
		/// <summary>
		/// APIエラーか？
		/// </summary>
		protected bool isApiError = false;
		
		/// <summary>
		/// APIメンテ状態か？
		/// </summary>
		bool isApiMaintenance = false;
		
		/// <summary>
		/// 共通ダイアログ管理クラスの参照
		/// </summary>
		protected CommonDialogUIManager commonDialogUIManager;
		
		
		/// <summary>
		/// Names such as "DO_NEXT", "DO_ERROR" and "DO_MAINTENANCE" must match transitions in the
		/// assigned FSM. fsm must be set in the inspector, or this throws.
		/// </summary>
		public void SetFsmEvent(string str)
		{
			fsm.Fsm.Event(str);
		}
		
		/// <summary>
		/// リトライするか？
		/// </summary>
		/// <value><c>true</c> if retry; otherwise, <c>false</c>.</value>
		public bool Retry {get;set;}
		
		/// <summary>
		/// 終了するか？
		/// </summary>
		/// <value><c>true</c> if give up; otherwise, <c>false</c>.</value>
		public bool GiveUp {get;set;}
		
		/// <summary>
		/// APIが完了したか？
		/// </summary>
		/// <returns><c>true</c> if this instance is api complete; otherwise, <c>false</c>.</returns>
		public bool IsApiComplete()
		{
			return isApiComplete;
		}
		
		/// <summary>
		/// APIのエラー状態か？
		/// </summary>
		/// <returns><c>true</c> if this instance is api error; otherwise, <c>false</c>.</returns>
		public bool IsApiError()
		{
			return isApiError;
		}
		
		/// <summary>
		/// APIのメンテナンス状態か？
		/// </summary>
		/// <returns><c>true</c> if this instance is api maintenance; otherwise, <c>false</c>.</returns>
		public bool IsApiMaintenance()
		{
			return isApiMaintenance;
		}

		public bool isDataCommit {get;set;}
		public GameObject NotifyObj {get;set;}
		
		// 初期化を行う
		public void InitFlag()
		{
			// This also clears Retry and GiveUp. isDataCommit and NotifyObj are left untouched.
			Retry = false;
			GiveUp = false;
			isApiComplete = false;
			isApiError = false;
			isApiMaintenance = false;
		}
		
		/// <summary>
		/// エラーパケットの取得
		/// </summary>
		/// <returns>The error packet.</returns>
		public virtual Sdk.Api.ErrorPacket GetErrorPacket()
		{
			// The base returns null, so OnError falls back to level 0 and the generic localized
			// detail text.
			return null;
		}
		
		/// <summary>
		/// メンテナンスパケットの取得
		/// </summary>
		/// <returns>The maintenance packet.</returns>
		public virtual Sdk.Api.MaintenancePacket GetMaintenancePacket()
		{
			return null;
		}
		
		/// <summary>
		/// 初期化時の処理
		/// </summary>
		public virtual void OnInitialize()
		{
			if (commonDialogUIManager == null)
			{
				// The singleton is fetched once, and later calls keep the cached reference.
				commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
			}
		}
		
		/// <summary>
		/// 通信開始時の処理
		/// </summary>
		public virtual void OnCommitData()
		{
			// This is set before DO_NEXT so that a subclass Update starts polling for completion.
			isDataCommit = true;
			SetFsmEvent("DO_NEXT");
		}
		
		/// <summary>
		/// 通信待ちの処理
		/// </summary>
		public virtual void OnCommitDataWait()
		{
		}
		
		/// <summary>
		/// 通信結果の処理
		/// </summary>
		public virtual void OnCommitDataResult()
		{
		}
		
		/// <summary>
		/// Apiエラー時の処理
		/// </summary>
		public virtual void OnError()
		{
			isApiError = true;
			
			Gallerex.Sdk.Api.ErrorPacket errorPacket = GetErrorPacket();
			
			// A missing error packet counts as level 0, so a dialog is still shown. At level 1 or
			// higher, isApiError is set but no dialog appears.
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
				
				// The left button means give up and the right means retry; OnTapDialogProc checks
				// them in that order.
				commonDialogUIManager.ConfirmDialogTypeB.initWithBtn(0, 600, 400, errTitle, errDetail, ExLocalization.Get("Common_APIError_ConfirmDialogBtn_GiveUp"), ExLocalization.Get("Common_APIError_ConfirmDialogBtn_Retry"));
				// Points the dialog at this object, which holds OnTapDialogProc and
				// OnClosedConfirmDialog.
				commonDialogUIManager.NotifyObj = this.gameObject;
				commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_B, 0f, true);
			}
		}
		
		/// <summary>
		/// メンテナンス時の処理
		/// </summary>
		public virtual void OnMaintenance()
		{
			isApiMaintenance = true;
		}
		
		/// <summary>
		/// リトライ時の処理
		/// </summary>
		public virtual void OnRetry()
		{
			// Flags are cleared before DO_NEXT so that the retried run starts with no leftover
			// error or maintenance state.
			InitFlag();
			SetFsmEvent("DO_NEXT");
		}
		/// <summary>
		/// 通信完了時の処理
		/// </summary>
		public virtual void OnComplete()
		{
			isApiComplete = true;
		}
		
		public void OnTapDialogProc(ButtonName btnName)
		{
			if (btnName.button == ButtonNameDefine.BUTTON.DIALOG_LEFT)
			{
				Debug.Log("GiveUp");
				// 終了
				GiveUp = true;
			}
			else
			{
				if (btnName.button == ButtonNameDefine.BUTTON.DIALOG_RIGHT)
				{
					Debug.Log("Retry");
					
					// InitFlag resets Retry, so Retry must be set after it.
					InitFlag();
					Retry = true;
				}
			}
			
			commonDialogUIManager.OnCloseDialog();
		}
		
		public void OnClosedConfirmDialog()
		{
			// DO_NEXT is sent only after the dialog closes, only in the "Error" state and only for
			// retry. Giving up sends no event.
			if (fsm.ActiveStateName.Equals("Error"))
			{
				if (Retry)
				{
					SetFsmEvent("DO_NEXT");
				}
			}
		}
	}
}
