/*
 * Runs the time-attack top screen. Awake registers this object as the instance and as the dialog
 * notify target. If no tab is chosen yet, it picks OPENED or CLOSED depending on which has
 * entries. Update steps a state machine: build one button per displayable time attack, play
 * move-in, enable taps, then idle. Tapping a button stores its master packet, which every dialog
 * choice then reads. The ranking choice makes Update send a request and poll it each frame before
 * switching scene. GetDisplayList merges master view windows with MenuUIInfo's schedule list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.UI;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Data;
using Gallerex.MonsterDash.Menu.Common.Scene;
using Assets.Script.ApiClient;


namespace Gallerex.MonsterDash.Menu.TimeAttack{
    public class TimeAttackTopUIManager : BaseUIManager{
        [SerializeField]
        private GameObject timeAttackBtnPrefab = null;
        [SerializeField]
        private UILabel timeAttackNothingLabel = null;
        [SerializeField]
        private UIGrid timeAttackBtnGrid = null;
        [SerializeField]
        private UIScrollBar uiScrollBar = null;
        [SerializeField]
        private UIScrollView uiScrollView = null;
        [SerializeField]
        private UISprite upSprite = null;
        [SerializeField]
        private UISprite downSprite = null;
        [SerializeField]
        private UILabel nothingLabel = null;
        [SerializeField]
        private TimeAttackDialogManager timeAttackDialogManager = null;

        /// <summary>
        /// Set in Awake to the most recently woken instance and never cleared here.
        /// </summary>
        private static TimeAttackTopUIManager instance;
        public static TimeAttackTopUIManager Instance{
            get{
                return instance;
            }
        }

        /// <summary>
        /// Normal flow is Initialize, ShowInformation, Finally, End. The ranking button starts a
        /// second path: RequestCheckRanking, WaitRequest, End.
        /// </summary>
        enum TimeAttackTopStatus{
            Invalid = -1,
            Initialize = 0,
            ShowInformation = 1,
            Finally = 2,
            RequestCheckRanking = 3,
            WaitRequest = 4,
            End = 5,
        }
        /// <summary>
        /// Awake sets this to Initialize. Update has no case for Invalid, so that value would do
        /// nothing there.
        /// </summary>
        TimeAttackTopStatus taTopStatus = TimeAttackTopStatus.Invalid;
        /// <summary>
        /// Set only by OnTapTimeAttackBtn. The reward, entry and ranking handlers and
        /// RequestCheckRanking all dereference it, so a button must have been tapped first.
        /// </summary>
        private TimeAttackMasterPacket tapTimeAttackMaster;
        private TimeAttackRankingApiClient timeAttackRankingApiClient;
        /// <summary>
        /// -1 means no monster. Written by OnHoldMonsterIcon and read by OnShowMonsterDetail.
        /// </summary>
        private int monsterDetailMonsterId = -1;

        MenuUIInfo menuUIInfo;
        void Awake(){
            instance = this;
            commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
            // Taps on both dialog kinds are routed to this object's handlers.
            commonDialogUIManager.NotifyObj = this.gameObject;
            timeAttackDialogManager.NotifyObj = this.gameObject;

            menuUIInfo = MenuUIInfo.getInstance();
            menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_HOME_TIME_ATTACK_TOP;
            SetSceneName(SceneNameDefine.SCENE.MAIN_HOME_TIME_ATTACK_TOP);

            //TimeAttackOpendKind( MenuUIInfo.NowScene )が未設定の場合の初期化対応
            if (menuUIInfo.TimeAttackOpenedKind == MenuUIInfo.TIME_ATTACK_OPENED_KIND.NONE){
                // The chosen kind is stored in MenuUIInfo, so it survives the reload that
                // TimeAttackTopSwitchBtn triggers.
                List<TimeAttackMasterPacket> opendList = GetDisplayList(MenuUIInfo.TIME_ATTACK_OPENED_KIND.OPENED);
                //開催中のリストをチェック
                if(opendList != null && opendList.Count > 0){
                    menuUIInfo.TimeAttackOpenedKind = MenuUIInfo.TIME_ATTACK_OPENED_KIND.OPENED;
                }else{
                    List<TimeAttackMasterPacket> closedList = GetDisplayList(MenuUIInfo.TIME_ATTACK_OPENED_KIND.CLOSED);
                    //未開催のリストをチェック
                    if(closedList != null && closedList.Count >0){
                        menuUIInfo.TimeAttackOpenedKind = MenuUIInfo.TIME_ATTACK_OPENED_KIND.CLOSED;
                    }else{
                        //どちらも空だったら開催中に設定しておく
                        menuUIInfo.TimeAttackOpenedKind = MenuUIInfo.TIME_ATTACK_OPENED_KIND.OPENED;
                    }
                }
            }

            // Setting this last means Update builds the screen only after the kind is settled.
            taTopStatus = TimeAttackTopStatus.Initialize;
        }
        void Update(){
            // Each state advances once per frame. Building happens in frame one, move-in in frame
            // two, and taps are enabled in frame three.
            switch(taTopStatus){
            case TimeAttackTopStatus.RequestCheckRanking:
                RequestCheckRanking();
                // Moving to WaitRequest right away keeps the request from being sent twice.
                taTopStatus = TimeAttackTopStatus.WaitRequest;
                break;
            case TimeAttackTopStatus.WaitRequest:
                CheckRankingResponse();
                break;
            case TimeAttackTopStatus.End:
                // Do Nothing
                break;
            case TimeAttackTopStatus.Initialize:
                SetInformation();
                taTopStatus = TimeAttackTopStatus.ShowInformation;
                break;

            case TimeAttackTopStatus.ShowInformation:
                SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
                taTopStatus = TimeAttackTopStatus.Finally;
                break;

            case TimeAttackTopStatus.Finally:
                FinallyProc();
                taTopStatus = TimeAttackTopStatus.End;
                // This return skips the Android back-key check and the scroll-arrow update, but
                // only on this one frame.
                return;
            }

            base.CheckAndroidKeyTap();

            OnValueChangeScrollBar();
        }
        private void SetInformation(){
            // Each call instantiates new buttons, so it must only run once. Here that happens
            // through the Initialize state.
            List<TimeAttackMasterPacket> displayList = GetDisplayList(menuUIInfo.TimeAttackOpenedKind);
            bool isOpenedKind = menuUIInfo.TimeAttackOpenedKind == MenuUIInfo.TIME_ATTACK_OPENED_KIND.OPENED;
            if(displayList.Count > 0){
                foreach (TimeAttackMasterPacket tamp in displayList){
                    // The prefab must carry a TimeAttackBtnInfo component, because GetComponent's
                    // result is used without a check.
                    GameObject timeAttackBtnObj = NGUITools.AddChild(timeAttackBtnGrid.gameObject, timeAttackBtnPrefab);
                    TimeAttackBtnInfo timeAttackBtnInfo = timeAttackBtnObj.GetComponent<TimeAttackBtnInfo>();
                    timeAttackBtnInfo.SetInformation(tamp, isOpenedKind);
                }
                // The grid is laid out once after all children are added, then the scroll view is
                // moved back to its start.
                timeAttackBtnGrid.Reposition();
                uiScrollView.ResetPosition();
            }else{
                if(isOpenedKind){
                    nothingLabel.text = ExLocalization.Get("Menu_Home_Time_Attack_Top_Nothing_Open");
                }else{
                    nothingLabel.text = ExLocalization.Get("Menu_Home_Time_Attack_Top_Nothing_Close");
                }
                nothingLabel.gameObject.SetActive(true);
            }
        }
        private void FinallyProc(){
            menuUIInfo.IsButtonTapEnabled = true;
            // isShowInformationPanel comes from the base class. Until it is true,
            // OnValueChangeScrollBar leaves the arrows untouched.
            isShowInformationPanel = true;
        }

        private void RequestCheckRanking(){
            // A new client is created for every ranking request. CheckRankingResponse polls
            // whichever one was created last.
            timeAttackRankingApiClient = new TimeAttackRankingApiClient(); 
            timeAttackRankingApiClient.RequestRankingAtFirst(tapTimeAttackMaster.timeAttackId);
        }
        private void CheckRankingResponse(){
            // While the request is incomplete the state stays WaitRequest, and Update polls again
            // next frame.
            if(timeAttackRankingApiClient.CheckUpdateComplete()){
                // End is set before the outcome is inspected, so error, maintenance and success
                // all stop the polling.
                taTopStatus = TimeAttackTopStatus.End;
                if (timeAttackRankingApiClient.CheckError()){ 
                    errPacket = timeAttackRankingApiClient.ErrorPacket;
                    errKind = ERROR_KIND.API;

                    base.OnError();						//共通エラー処理オブジェクトを呼び出す

                    headerFsm.gameObject.SetActive(false);		//ヘッダフェードイン中の場合、強制的にオブジェクトを非アクティブ化する

                    return; //エラーが発生したので以降の処理を行わない
                }
                // Maintenance is checked only when no error was reported.
                if (timeAttackRankingApiClient.CheckMaintenance()){
                    maintenancePacket = timeAttackRankingApiClient.MaintenancePacket;
                    errKind = ERROR_KIND.MAINTENANCE;

                    base.OnMaintenance();     //メンテナンスを通知する

                    headerFsm.gameObject.SetActive(false);      //ヘッダフェードイン中の場合、強制的にオブジェクトを非アクティブ化する

                    return;
                }

                //正常な通信結果受信
                menuUIInfo.CheckedRankingResponsePacket = timeAttackRankingApiClient.GetResult();
                menuUIInfo.TimeAttackTargetId = tapTimeAttackMaster.timeAttackId;
                SetMainRootFsmString( "NextSceneName", "TimeAttackRanking" );
                SetMainRootFsmEvent( "DO_SCENE_SWITCH" );
            }
        }


        //SceneSwitchFadeイベント実行後にNotifyObjを指定していた、FadeUIを利用して、FadeInを実行することができます
        public void OnFinishedFadeOut(){
            //レースHeaderでFadeOutが終了した場合、続きでレースUIのFadeInを実行します
            CommonUIManager commonUIManager = Singleton<CommonUIManager>.Instance;
            // Registering here is what lets OnFinishedFadeIn run next. That method clears the
            // registration again.
            FadeUI fadeUI = commonUIManager.FadeUI;
            fadeUI.NotifyObj = this.gameObject;
            fadeUI.FadeIn( MenuConstants.SCENE_FADE_TIME );
        }
        //FadeInイベント実行後にNotifyObjを指定していた、CommonUIManagerを利用して、ボタンのタップを許可できます
        public void OnFinishedFadeIn(){
            CommonUIManager commonUIManager = Singleton<CommonUIManager>.Instance;
            FadeUI fadeUI = commonUIManager.FadeUI;
            // Cleared so that later fades do not call back into this screen.
            fadeUI.NotifyObj = null;
            
            menuUIInfo.IsButtonTapEnabled = true;

            SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
            // The header FSM does not receive the main root event, so it gets the same event
            // separately.
            headerFsm.Fsm.Event("DO_OBJECT_MOVE_IN");
        }

        private void OnShowMonsterDetail(){
            CommonUIManager commonUIManager = Singleton<CommonUIManager>.Instance;
            MonsterDetailUI monsterDetailUI = commonUIManager.MonsterDetailUI;
            monsterDetailUI.NotifyObj = this.gameObject;

            //渡されたmonsterIdが有効な場合はソートされていないmaster情報を基にモンスター情報を構築
            Dictionary<int, MonsterMasterPacket> monsterMasterDictionary = MasterDataContainer.GetInstance().MonsterMasterDictionary;
            // With -1 or an id missing from the master dictionary, the detail UI is shown without
            // being initialized here.
            if(monsterDetailMonsterId != -1 && monsterMasterDictionary.ContainsKey(monsterDetailMonsterId)){
                MonsterMasterPacket mmp = monsterMasterDictionary[monsterDetailMonsterId];
                monsterDetailUI.InitializeFromMonsterMasterPacket(mmp,0.0f,0.0f,1,1,1);
            }

            commonUIManager.ShowMonsterDetailUI();
        }
        
        public override void OnTapProc( ButtonName btnName ){
            string buttonName = btnName.getButtonName();
            Debug.Log ("TimeAttackTopUIManager.OnTapProc() : btnName [" + buttonName + "], IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");
            // This check comes before the tap-enabled test because opening the dialog disables
            // taps. Back must still close it and turn taps on again.
            if(timeAttackDialogManager.IsDialogOpen && buttonName == "BackSceneBtn"){
                timeAttackDialogManager.OnCloseDialog();
                menuUIInfo.IsButtonTapEnabled = true;
                return;
            }
            if(!menuUIInfo.IsButtonTapEnabled){ return; }

            switch (buttonName){
            case "BackSceneBtn":
                // Taps are disabled at once so a second tap cannot queue another switch while the
                // scene changes.
                menuUIInfo.IsButtonTapEnabled = false;
                SoundManager.Instance.PlaySe("se01", false, 1f);
                if (monsterBoxOverflowDialog != null && monsterBoxOverflowDialog.isDialogOpen){
                    monsterBoxOverflowDialog.OnCloseDialog();
                }
                if (commonDialogUIManager.IsDialogOpen){
                    commonDialogUIManager.OnCloseDialog();
                }
                SetMainRootFsmString("NextSceneName", "Home");
                SetMainRootFsmEvent("DO_SCENE_SWITCH");
                break;

            // The tab is switched by flipping the kind and reloading this same scene. Awake then
            // finds the kind already set and keeps it.
            case "TimeAttackTopSwitchBtn":
                menuUIInfo.IsButtonTapEnabled = false;
                SoundManager.Instance.PlaySe("se00", false, 1f);
                if(menuUIInfo.TimeAttackOpenedKind == MenuUIInfo.TIME_ATTACK_OPENED_KIND.OPENED){
                    menuUIInfo.TimeAttackOpenedKind = MenuUIInfo.TIME_ATTACK_OPENED_KIND.CLOSED;
                }else{
                    menuUIInfo.TimeAttackOpenedKind = MenuUIInfo.TIME_ATTACK_OPENED_KIND.OPENED;
                }
                SetMainRootFsmString("NextSceneName", "TimeAttackTop");
                SetMainRootFsmEvent("DO_SCENE_SWITCH");
                break;

            default:
                base.OnTapProc(btnName);
                break;
            }
        }

        public override void OnTapDialogProc( ButtonName btnName ){
            string buttonName = btnName.getButtonName();
            Debug.Log ("TimeAttackTop.OnTapDialogProc() : btnName [" + buttonName + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");
            // Every dialog choice below is ignored while taps are disabled.
            if(!menuUIInfo.IsButtonTapEnabled){ return; }

            switch (buttonName){
            case "TimeAttackTopRewardBtn":
                menuUIInfo.IsButtonTapEnabled = false;
                SoundManager.Instance.PlaySe("se00", false, 1f);
                timeAttackDialogManager.OnCloseDialog();
                // The reward scene reads this id from MenuUIInfo.
                menuUIInfo.TimeAttackTargetId = tapTimeAttackMaster.timeAttackId;
                SetMainRootFsmString("NextSceneName", "TimeAttackReward");
                SetMainRootFsmEvent("DO_SCENE_SWITCH");
                break;
            case "TimeAttackTopEntryBtn":
                menuUIInfo.IsButtonTapEnabled = false;
                SoundManager.Instance.PlaySe("se00", false, 1f);
                timeAttackDialogManager.OnCloseDialog();

                //モンスターボックスから呼ばれているかの判定を行うため、あえてnewしている
                nextSceneName = new NextSceneName();
                isOverMonsterBox = false;
                nextSceneName.nextScene = SceneNameDefine.SCENE.MAIN_RACE_STAGE_SELECT;
                // SetNextSceneForRaceStage may set isOverMonsterBox. In that case this handler
                // stops before the stage id is stored or the scene switches.
                SetNextSceneForRaceStage(tapTimeAttackMaster.stageId);
                if(isOverMonsterBox){ return; }     //OverMonsterBoxから読ばれいているので以降の処理を行わない

                menuUIInfo.TimeAttackEntryStageId = tapTimeAttackMaster.stageId;
                SetMainRootFsmString("NextSceneName", "RaceStageSelect");
                SetMainRootFsmEvent("DO_SCENE_SWITCH");
                break;

            case "TimeAttackTopRankingBtn":
                menuUIInfo.IsButtonTapEnabled = false;
                SoundManager.Instance.PlaySe("se00", false, 1f);
                timeAttackDialogManager.OnCloseDialog();

                // The request itself is sent from Update on the next frame, not here.
                taTopStatus = TimeAttackTopStatus.RequestCheckRanking;
                break;

            case "CancelBtn":
            case "BackKeyBtn":
                SoundManager.Instance.PlaySe("se01", false, 1f);
                // The time-attack dialog takes priority. The common dialog is closed only when
                // that one is not open.
                if(timeAttackDialogManager.IsDialogOpen){
                    timeAttackDialogManager.OnCloseDialog();
                }else{
                    commonDialogUIManager.OnCloseDialog();
                }
                break;

            case "OKBtn":
                SoundManager.Instance.PlaySe("se00", false, 1f);
                if (commonDialogUIManager.IsDialogOpen){
                    commonDialogUIManager.OnCloseDialog();
                }
                break;

            default:
                base.OnTapDialogProc(btnName);
                break;
            }
        }
        public void OnTapTimeAttackBtn(TimeAttackBtnInfo timeAttackBtnInfo){
            // Taps stay disabled while the dialog is open. Closing it with BackSceneBtn in
            // OnTapProc enables them again.
            menuUIInfo.IsButtonTapEnabled = false;
            SoundManager.Instance.PlaySe("se00", false, 1f);

            // This packet is kept for the dialog's reward, entry and ranking handlers.
            tapTimeAttackMaster = timeAttackBtnInfo.timeAttackMasterPacket;
            TimeAttackTopDialog taTopDialog = timeAttackDialogManager.TimeAttackTopDialog;
            taTopDialog.initDialog(tapTimeAttackMaster.timeAttackName,
                menuUIInfo.TimeAttackOpenedKind == MenuUIInfo.TIME_ATTACK_OPENED_KIND.OPENED);
            timeAttackDialogManager.OnOpenDialog(TimeAttackDialogManager.DIALOG_TYPE.TIMEATTACK_TOP);
        }

        public void OnHoldMonsterIcon(int monsterId){
            Debug.Log("OnHoldMonsterIcon(" + monsterId + ")");
            //選択したモンスターがいなかったら何もしない
            if(monsterId == -1){ return; }
            if(!menuUIInfo.IsButtonTapEnabled){ return; }

            // Kept until OnShowMonsterDetail reads it after the move-out event.
            monsterDetailMonsterId = monsterId;
            menuUIInfo.IsButtonTapEnabled = false;
            SoundManager.Instance.PlaySe("se00", false, 1f);
            SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
        }
        private void OnValueChangeScrollBar(){
            if(isShowInformationPanel){
                // NOTE: panelのアルファ値を使ってスクロールバーを非表示にしているので、バーのalpha値も連動する
                if(uiScrollBar.alpha < 1.0f){
                    upSprite.enabled = false;
                    downSprite.enabled = false;
                    uiScrollView.disableDragIfFits = true;
                }else{
                    // 一番上
                    double val = Math.Round(uiScrollBar.value, 2, MidpointRounding.AwayFromZero);
                    if(val <= 0.05f ) {
                        upSprite.enabled = false;
                        downSprite.enabled = true;
                    }else if(val >= 0.95f){
                        upSprite.enabled = true;
                        downSprite.enabled = false;
                    }else {
                        upSprite.enabled = true;
                        downSprite.enabled = true;
                    }
                    uiScrollView.enabled = true;
                    // A bar size below 1 means the content is larger than the view, so dragging
                    // must stay possible.
                    if(uiScrollBar.barSize < 1.0f){
                        uiScrollView.disableDragIfFits = false;
                    }else{
                        uiScrollView.disableDragIfFits = true;
                    }
                }
            }
        }
        
        private List<TimeAttackMasterPacket> GetDisplayList(MenuUIInfo.TIME_ATTACK_OPENED_KIND kind)
        {
            // Never null. When nothing matches, an empty list is returned.
            List<TimeAttackMasterPacket> packetList = new List<TimeAttackMasterPacket>();

            var taDic = MasterDataContainer.GetInstance().TimeAttackDictionary;

            // Visibility checks include both ends, so an entry is listed at exactly its
            // viewStartDate and at exactly its viewEndDate. The ids below come only from taDic's
            // keys, so the later taDic lookups cannot miss.
            DateTime nowDate = DateTimeUtil.Instance.NowDateTime;

            //タイムアタック開催期間内(home表示)のIDをリスト化 
            List<int> visibleTimeAttackMasterList = taDic
                .Where(a => nowDate.CompareTo(a.Value.viewStartDate) >= 0 && nowDate.CompareTo(a.Value.viewEndDate) <= 0)
                .Select(a => a.Key)
                .Distinct()
                .ToList();

            // 開催期間内のタイムアタックIDのリストを作成 
            List<int> timeAttackIdList = menuUIInfo.TimeAttackScheduleList.Where( a => a.schedulePacket.isAvailableNow)
                .Where(a => visibleTimeAttackMasterList.Contains(a.timeAttackId))
                .Select(a => a.timeAttackId)
                .Distinct()
                .ToList();

            //開催中・未開催のスケジュールリストを作成し、それぞれソートを行う
            List<TimeAttackSchedulePacket> opendList = menuUIInfo.TimeAttackScheduleList.Where(a => a.schedulePacket.isAvailableNow)
                                                                                        .Where(a => visibleTimeAttackMasterList.Contains(a.timeAttackId))
                                                                                        .ToList();
            Debug.Log("visibleTimeAttackMasterList.cout: " + visibleTimeAttackMasterList.Count);
            Debug.Log("menuUIInfo.TimeAttackScheduleList count:" + menuUIInfo.TimeAttackScheduleList.Count);
            Debug.Log("timeAttackIdList.count: " + timeAttackIdList.Count);

            //開催中のタイムアタックリストを取得
            if (kind == MenuUIInfo.TIME_ATTACK_OPENED_KIND.OPENED)
            {
                // 開催期間の古い順にソートする
				//NOTE: SDK4.16向けにソートをComparisonの引数として渡す処理
                opendList.Sort(TimeAttackSchedulePacketComparisonByStartDate);

                // One button is added per matching schedule entry, so two available schedules for
                // the same id give two entries.
                foreach (TimeAttackSchedulePacket packet in opendList)
                {
                    // リスト作成
                    packetList.Add(taDic[packet.timeAttackId]);
                }
            }
            //未開催のタイムアタックリストを取得
            else
            {
                // Closed means visible in the master data but without a currently available
                // schedule. For example, visible ids {1,2,3} with an available schedule only for 2
                // list 1 and 3, and they are then sorted by end date.
                foreach (int id in visibleTimeAttackMasterList)
                {
                    if (timeAttackIdList.Contains(id))
                    {
                        Debug.Log("Already end TimeAttack. ID[ " + id + "]");
                    }
                    else
                    {
                        packetList.Add(taDic[id]);
                    }
                }

				//NOTE: SDK4.16向けにソートをComparisonの引数として渡す処理
                packetList.Sort(TimeAttackMasterPacketComparisonByEndDate);
            }

            return packetList;
        }
		
		//NOTE: SDK4.16向けにソートをComparisonの引数として渡す処理用の比較関数
		private static int TimeAttackSchedulePacketComparisonByStartDate(
			TimeAttackSchedulePacket packet0, TimeAttackSchedulePacket packet1)
		{
            // Sorts ascending by schedule start, earliest first. List.Sort is not stable, so
            // schedules with equal starts may come out in either order.
            if (packet0.schedulePacket.startDate < packet1.schedulePacket.startDate) 
			{
                return -1;
            }
            else if (packet0.schedulePacket.startDate == packet1.schedulePacket.startDate) 
			{
                return 0;
            }
            else 
			{
                return 1;
            }
		}
		
		//NOTE: SDK4.16向けにソートをComparisonの引数として渡す処理用の比較関数
		private static int TimeAttackMasterPacketComparisonByEndDate(
			TimeAttackMasterPacket packet0, TimeAttackMasterPacket packet1)
		{
            // Sorts ascending by view end, so the entry that stops showing soonest comes first.
            // Ties return 0 and keep no guaranteed order.
            if (packet0.viewEndDate < packet1.viewEndDate) 
			{
                return -1;
            }
            else if (packet0.viewEndDate == packet1.viewEndDate) 
			{
                return 0;
            }
            else 
			{
                return 1;
            }
		}
    }
}
