/*
 * Shows the selected mail's title and body and, when the delete button is tapped, asks the server
 * to delete that one mail before returning to the mail box top. Flow goes through the UI state
 * machine: the private On... steps advance it with events such as DO_NEXT, DO_ERROR and
 * DO_MAINTENANCE. For a delete, OnMailDeleteInit opens the network dialog and sends the request,
 * and the wait step sets a flag so Update polls the client and closes the dialog.
 * OnMailDeleteResult then picks error, maintenance or success. State shared with other screens
 * lives in the MenuUIInfo singleton: the selected mail, the mail list and the tap and date-check
 * flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;
using Assets.Script.ApiClient;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Menu.Home.MailBox
{
	public class MailBoxDetailUIManager : BaseUIManager
	{
		/// <summary>
		/// Filled from MenuUIInfo.SelectedMail in CreateButtonInfo during Awake.
		/// </summary>
		[SerializeField] private UILabel mailTitleLabel = null;
		[SerializeField] private UILabel mailDetailLabel = null;
		/// <summary>
		/// Created anew for each delete request in OnMailDeleteInit, so Update's polling and
		/// OnMailDeleteResult both need that step to have run first.
		/// </summary>
		private MailDeleteApiClient mailDeleteApiClient = null;
		/// <summary>
		/// While true, Update only polls the delete request, so back-key handling and the move-in
		/// check are paused.
		/// </summary>
		private bool isMailDeleteApiConnect = false;

		void Awake()
		{
			this.commonDialogUIManager					= Singleton<CommonDialogUIManager>.Instance;
			this.commonDialogUIManager.NotifyObj		= this.gameObject;
			// Running this in Awake fills the labels and sets isInitializeComplete before the
			// first Update, so the move-in check can fire on the first frame.
			CreateButtonInfo();
		}

		void Start()
		{
		}

		void Update()
		{
			if (isMailDeleteApiConnect)
			{
				if (mailDeleteApiClient.CheckUpdateComplete())
				{
					this.isMailDeleteApiConnect		= false;
					// Closing the network dialog ends the wait; the response is read later in
					// OnMailDeleteResult.
					this.commonDialogUIManager.OnCloseDialog();
				}
				// Returning here keeps the Android back key from acting while the request is still
				// in flight.
				return;
			}

			CheckAndroidKeyTap();

			if(this.isMoveInEnabled && this.isInitializeComplete)
			{
				// The flag is cleared before the events are sent, so move-in fires once and not on
				// every later frame.
				this.isMoveInEnabled = false;
				SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
				SetUIManagerFsmEvent("DO_NEXT");
			}
		}
			
		// OnInitialize
		private void OnInitialize()
		{
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

			menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_HOME_MAIL_BOX_DETAIL;
		}

		// OnShowDetail
		private void OnShowDetail()
		{
			// 表示開始時にボタン押下を受け付ける
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			// OnTapProc and OnTapDialogProc ignore every tap until this point.
			menuUIInfo.IsButtonTapEnabled = true;

			// 日付変更チェックを禁止
			menuUIInfo.IsDateChangeCheckEnabled = false;
		}

		// MailDeleteInit
		private void OnMailDeleteInit()
		{
			// 通信中ダイアログ表示
			commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2.0f, false);

			// ApiClient生成
			this.mailDeleteApiClient = new MailDeleteApiClient();

			// リクエストパラメータ生成
			MailDeletePacket mailDeletePacket = new MailDeletePacket();
			List<long>	mluidList = new List<long>();

			// MenuUIInfo から選択中のメール情報を取得
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			// Only the selected mail's mluid is added, so the list always has exactly one entry.
			mluidList.Add(menuUIInfo.SelectedMail.mluid);
			mailDeletePacket.mluidList = mluidList; 

			// MailDeleteApiをリクエスト
			this.mailDeleteApiClient.Request(mailDeletePacket);
			// DO_NEXT is sent right after the request without waiting for a reply; the wait itself
			// happens in the next state.
			SetUIManagerFsmEvent("DO_NEXT");
		}

		// MailDeleteWait
		private void OnMailDeleteWait()
		{
			StartCoroutine(AsyncMailDelete());
		}

		IEnumerator AsyncMailDelete()
		{
			isMailDeleteApiConnect = true;
			while (!isMailDeleteApiConnect)
			{
				yield return null;
			}
		}

		// MailDeleteResult
		private void OnMailDeleteResult()
		{
			// Error is checked before maintenance, so a response that reports both takes the error
			// path.
			if (this.mailDeleteApiClient.CheckError())
			{
				this.errPacket	= this.mailDeleteApiClient.ErrorPacket;
				this.errKind	= ERROR_KIND.API;
				SetUIManagerFsmEvent("DO_ERROR");
			}
			else if(this.mailDeleteApiClient.CheckMaintenance())
			{
				this.maintenancePacket	= this.mailDeleteApiClient.MaintenancePacket;
				this.errKind			= ERROR_KIND.MAINTENANCE;

				SetUIManagerFsmEvent("DO_MAINTENANCE");
			}
			else
			{
				MailDeleteResultPacket mailDeleteResult = this.mailDeleteApiClient.GetResult();
				// MenuUIInfo にメールリスト情報を設定
				MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
                // Replaces the cached mail list with the list returned after the delete, so the
                // top screen shows the list without the deleted mail.
                menuUIInfo.MailList = mailDeleteResult.mailPacketList;

				SetUIManagerFsmEvent("DO_NEXT");
			}
		}

		// GoMailBoxTop
		private void OnGoMailBoxTop()
		{
			// 遷移先をメールホームで設定
			SetMainRootFsmString("NextSceneName", "MailBoxTop");
			SetMainRootFsmEvent("DO_SCENE_SWITCH");
		}

		// OnTapProc
		public override void OnTapProc(ButtonName btnName)
		{
			string	tapBtnName = btnName.getButtonName();

			// MenuUIInfo からホーム情報を取得
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

			Debug.Log("MailBoxDetail.OnTapProc() : btnName [" + tapBtnName + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

			// ボタン押下禁止期間中は抜け出す
			if(menuUIInfo.IsButtonTapEnabled == false) return;

			switch (tapBtnName)
			{
			// 戻る
			case "BackSceneBtn":
			case "LeftBtn":
				// Taps are turned off before the sound and scene switch, so a second quick tap is
				// dropped.
				menuUIInfo.IsButtonTapEnabled = false;
				Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
				OnGoMailBoxTop();
				break;
			// 削除
			case "RightBtn":
				menuUIInfo.IsButtonTapEnabled = false;				// 押下禁止
				menuUIInfo.IsDateChangeCheckEnabled = false;		// 押下禁止していなくても切り替わるのでここでも禁止
				Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
				// This does not delete anything directly; it only moves the state machine on to
				// the next state.
				SetUIManagerFsmEvent("DO_NEXT");
				break;
			default:
				break;
			}
		}

		public override void OnTapDialogProc(ButtonName btnName)
		{
			string	tapBtnName = btnName.getButtonName();
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

			Debug.Log("MailBoxDetail.OnTapDialogProc() : btnName [" + tapBtnName + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

			if(menuUIInfo.IsButtonTapEnabled == false) return;

			switch(tapBtnName)
			{
				// はい
			case "OKBtn":
				menuUIInfo.IsButtonTapEnabled = false;									// 押下禁止
				Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
				commonDialogUIManager.OnCloseDialog();
				break;
			default:
				break;
			}
		}

		// OnClosedConfirmDialog
		public void OnClosedConfirmDialog()
		{
			// A result that is neither YES nor NO sends no event, so the state machine stays where
			// it is.
			if(this.yesOrNo ==  YES_NO.YES)
			{
				SetUIManagerFsmEvent("DO_NEXT");
			}
			else if(this.yesOrNo ==  YES_NO.NO)
			{
				SetUIManagerFsmEvent("DO_CANCEL");
			}
		}

		// OnClosedNetworkDialog
		public void OnClosedNetworkDialog()
		{
			// Network dialog closes in any other state are ignored, so only the delete wait moves
			// on here.
			if(uiManagerFsm.Fsm.ActiveStateName.Equals("MailDeleteWait") == true)
			{
				SetUIManagerFsmEvent("DO_NEXT");
			}
		}

		// OnClosedInformationDialog
		public void OnClosedInformationDialog()
		{
			SetUIManagerFsmEvent("DO_NEXT");
		}

		// 内部メソッド
	
		// CreateButtonInfo
		private void CreateButtonInfo()
		{
			// MenuUIInfo からホーム情報を取得
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

			// SelectedMail must be set before this object wakes, because it is read here without a
			// null check.
			MailPacket mailPacket = menuUIInfo.SelectedMail;

			mailTitleLabel.text		= mailPacket.mailTitle;
			mailDetailLabel.text	= mailPacket.mailtext;
		
			// 初期化完了
			this.isInitializeComplete = true;
		}
	
	}
}
