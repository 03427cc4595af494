/*
 * Sends a team-edit request to the server and reports the outcome to a state machine through the
 * events "DO_NEXT", "DO_ERROR" and "DO_MAINTENANCE". StartApi builds the request packet, resets
 * flags and fires "DO_NEXT". OnCommitData then sends the packet and opens the network dialog.
 * While isDataCommit is set, Update polls the client each frame and fires "DO_NEXT" only after the
 * request has finished and the dialog is closed. OnCommitDataResult picks the outcome event and
 * keeps the response for GetAllTeamPacket, and OnComplete drops the client.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.MonsterDash.Packet;
using Assets.Script.ApiClient;

namespace Gallerex.MonsterDash.Common
{
    public class TeamEditApiManager : BaseApiManager
    {
        //------------------------------------
        // 変数定義
        //------------------------------------

        // 自身のstatic変数
        private static TeamEditApiManager instance = null;
        /// <summary>
        /// Null until OnInitialize runs; if several instances initialize, the last one is returned.
        /// </summary>
        public static TeamEditApiManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Created on the first OnCommitData and reused until OnComplete clears it.
        /// </summary>
        private TeamEditApiClient apiClient = null;

        /// <summary>
        /// Built in StartApi and sent by OnCommitData, so StartApi must run first.
        /// </summary>
        private AllTeamEditPacket allTeamEditPacket = null;

        /// <summary>
        /// Filled only on a successful result in OnCommitDataResult; it stays null after errors,
        /// maintenance or before any request.
        /// </summary>
        private AllTeamPacket allTeamPacket = null;



        private void Update()
        {

            if(isDataCommit)
            {//データ送信中
                // Completion alone is not enough to move on, because the network dialog must also
                // be closed first.
                if(apiClient.CheckUpdateComplete())
                {//リクエスト終了、ダイアログ開いていたら終了する

                    // The frame that closes the dialog does not advance; a later frame sees NONE
                    // and takes the next branch, so finishing takes at least two frames after
                    // completion.
                    if(commonDialogUIManager.DialogType == CommonDialogUIManager.DIALOG_TYPE.NETWORK)
                    {//通信中ダイアログ終了
                        commonDialogUIManager.OnCloseDialog();
                    }
                    else if(commonDialogUIManager.DialogType == CommonDialogUIManager.DIALOG_TYPE.NONE)
                    {//終了して通信中ダイアログを開いていないなら次に進める
                        Debug.Log("ApiComplete.");
                        isDataCommit = false;
                        // Clearing the flag first stops later frames from firing "DO_NEXT" a
                        // second time.
                        SetFsmEvent("DO_NEXT");
                    }
                }
                else
                {//まだ終っていないので終了完了待機中にする
                    Debug.Log("ApiWait...");
                }
            }
        }

        //--------------------------------
        // Unityイベント
        //--------------------------------

        // 初期化
        public override void OnInitialize()
        {
            instance = this;
            base.OnInitialize();
        }

        /// <summary>
        /// The caller's list is stored as given, not copied, so changing it before OnCommitData
        /// changes what is sent.
        /// </summary>
        public void StartApi(GameObject notifyObj, int mainMonsterTeamId, List<TeamEditPacket> teamEditPacketList)
        {
            NotifyObj = notifyObj;

            allTeamEditPacket = new AllTeamEditPacket();
            allTeamEditPacket.mainMonsterTeamId = mainMonsterTeamId;
            allTeamEditPacket.teamEditPacketList = teamEditPacketList;


            InitFlag();

            SetFsmEvent("DO_NEXT");
        }

        public AllTeamPacket GetAllTeamPacket()
        {
            return allTeamPacket;
        }

        public override Sdk.Api.ErrorPacket GetErrorPacket()
        {
            // Returns null before the first commit and after OnComplete, because the client is
            // null then.
            return apiClient?.ErrorPacket;
        }

        public override Sdk.Api.MaintenancePacket GetMaintenancePacket()
        {
            return apiClient?.MaintenancePacket;
        }


        // コマンド完了時の処理
        // コマンドが完了したら、通信中ダイアログを閉じるまで、待ち状態に入る
        public override void OnCommitData()
        {
            // Lazy creation lets the same client be reused if the commit step runs again before
            // OnComplete.
            if (apiClient == null)
            {
                apiClient = new TeamEditApiClient();
            }

  
            apiClient.Request(allTeamEditPacket);


            // 通信中ダイアログ
            commonDialogUIManager.NotifyObj = this.gameObject;
            // The dialog notifies this object, which ties the dialog's closing to the wait in
            // Update.
            commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2.0f);

            // データ送信中に入る
            base.OnCommitData();
            // 待ってます
        }

        public override void OnCommitDataResult()
        {
            base.OnCommitDataResult();

            // Maintenance is checked before error, so a response that is both is reported only as
            // maintenance.
            if (apiClient.CheckMaintenance())
            {
                Debug.Log(this.name + " : Maintenance");
                SetFsmEvent("DO_MAINTENANCE");
            }
            else if (apiClient.CheckError())
            {//Errorによる終了
                Debug.Log(this.name + " : Error");
                SetFsmEvent("DO_ERROR");
            }
            else
            {
                allTeamPacket = apiClient.GetResult();
                // A response without a result is treated as an error even when the client reports
                // none.
                if (allTeamPacket == null)
                {
                    SetFsmEvent("DO_ERROR");
                    return;
                }

  
                SetFsmEvent("DO_NEXT");
            }
        }


        // 完了状態になったら行う処理
        // 状態からかえるとき、１度だけ実行される
        public override void OnComplete()
        {
            base.OnComplete();

            if (apiClient != null)
            {
                // With the client gone, GetErrorPacket and GetMaintenancePacket return null, and
                // the next OnCommitData creates a new client.
                apiClient = null;
            }


        }
    }
}
