/*
 * Runs the monster fusion top screen. It shows the chosen main monster, ten material slots, the
 * gold needed and the experience gained. It checks the selection, opens a confirmation dialog with
 * warning flags, sends the fusion request and applies the server result before switching scenes.
 * Each callback ends by raising an event such as DO_NEXT, DO_ERROR or DO_COMMIT_DATA on a state
 * machine, and the state machine's state decides the next step. Shared state lives in the
 * MonsterDataCache, PlayerObject, MenuUIInfo and MasterDataContainer singletons, and in device
 * storage through PlayerPrefsUtil. The warning flags must be computed by OnCommitDataCheck before
 * OnConfirmDialog reads them, and apiClient is created by OnCommitData before Update or
 * OnCommitDataResult use it.
 */
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Model.Master.Dao;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Monster.Data;
using Gallerex.MonsterDash.Packet;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.Monster
{
    /// <summary>
    /// Screen manager for fusion that builds its display in Awake, polls the fusion request in
    /// Update and reacts to button, dialog, hold and fade callbacks.
    /// </summary>
    public class MonsterFusionTopManager : BaseUIManager
    {
        /// <summary>
        /// Display of the main monster, set from its muId in CreateButtonInfo; its dash level label
        /// is made fully opaque once the move-in finishes.
        /// </summary>
        [SerializeField]
        private MonsterFusionMainMonster mainMonster;

        /// <summary>
        /// Holder of the material slot objects; CreateButtonInfo indexes MonsterArray from 0 to 9,
        /// so it needs at least ten entries, each with a MonsterFusionMaterialMonster component.
        /// </summary>
        [SerializeField]
        private Monsters materialMonsters;

        /// <summary>
        /// Fusion start button, which CreateButtonInfo enables only when materials are set and the
        /// player's gold covers the cost.
        /// </summary>
        [SerializeField]
        private ButtonName okBtnName;

        /// <summary>
        /// Caption of the OK button, switched between the normal run text and the gold shortage
        /// text.
        /// </summary>
        [SerializeField]
        private UILabel okLabel;

        /// <summary>
        /// Notice shown while no material list is set, and hidden once materials exist.
        /// </summary>
        [SerializeField]
        private GameObject noticeObj;

        /// <summary>
        /// Label showing the gold needed; its color is white when the gold covers the cost, red
        /// when it falls short and gray when no materials are set.
        /// </summary>
        [SerializeField]
        private UILabel needGoldValueLabel;

        /// <summary>
        /// Label showing the total experience the materials give, or 0 when none are set.
        /// </summary>
        [SerializeField]
        private UILabel getExpValueLabel;

        /// <summary>
        /// Camera object for the confirmation dialog, turned on in OnConfirmDialog and off in
        /// OnClosedConfirmFusionDialog.
        /// </summary>
        [SerializeField]
        private GameObject dialogCameraObj;

        /// <summary>
        /// Confirmation dialog that receives the four warning flags in OnConfirmDialog.
        /// </summary>
        [SerializeField]
        private ConfirmFusionDialog confirmFusionDialog;

        /// <summary>
        /// 影UIパネルオブジェクト
        /// </summary>
        [SerializeField]
        private GameObject shadowPanelObj;

        //進化先モンスター詳細画面用
        private long monsterDetailMuId = -1;

        //通信
        private Assets.Script.ApiClient.MonsterFusionApiClient apiClient = null;

        //合成フラグ
        private bool isMainMonsterLevelMax = false;
        /// <summary>
        /// Set when any material's master rarity is RARE_4 or higher.
        /// </summary>
        private bool isIncludeRareMonster = false;
        /// <summary>
        /// Set when the main monster's speed or stamina power-up, plus the sum over all materials,
        /// exceeds the main monster's master limit.
        /// </summary>
        private bool isPowerUpLimitOver = false;
        /// <summary>
        /// Set when the main monster's action skill level equals the skill's master maxLevel.
        /// </summary>
        private bool isActionSkillLevelMax = false;
        /// <summary>
        /// Set together with any of the four specific flags.
        /// </summary>
        private bool isWarning = false;

        //端末保存データ
        private PlayerPrefsUtil playerPrefsUtil;

        //合成フラグ
        private bool isFusionApiCommit = false;

        //------ Unity Event Method ------

        /// <summary>
        /// Awake
        /// </summary>
        private void Awake()
        {
            // Used later by OnCommitData and OnCommitDataResult to read and rewrite the saved New,
            // lock and detail lists, and the effect skip flag.
            playerPrefsUtil = new PlayerPrefsUtil();

            //CommonDialogUIManager取得
            commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
            // Points the shared dialog manager's notifications at this GameObject, so network and
            // error dialog closes are reported here.
            commonDialogUIManager.NotifyObj = this.gameObject;

            //ボタン情報作成
            CreateButtonInfo();
        }

        /// <summary>
        /// Update
        /// </summary>
        private void Update()
        {
            //通信中の場合
            if (isFusionApiCommit)
            {
                // Polled every frame while AsyncDataCommit waits. Clearing the flag lets that
                // coroutine end on its next frame, and closing the network dialog follows once the
                // client reports completion.
                if (apiClient.CheckUpdateComplete())
                {
                    isFusionApiCommit = false;

                    commonDialogUIManager.OnCloseDialog();
                }
            }
            else
            {
                //Android用戻るキー取得.
                CheckAndroidKeyTap();

                //GUIからのコールバックをキャンセルするかシステムのバグで
                //DO_OBJECT_MOVE_INイベントが二重発行されるのを防ぐための仕組み
                if (isMoveInEnabled)
                {
                    // The move-in events fire only after CreateButtonInfo has set
                    // isInitializeComplete, and isMoveInEnabled is cleared first so they fire
                    // once. When no main monster is chosen, CreateButtonInfo returns before that
                    // point, so the screen switches to MonsterBox instead of moving in.
                    if (isInitializeComplete)
                    {
                        isMoveInEnabled = false;

                        SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
                        SetUIManagerFsmEvent("DO_NEXT");
                    }
                }
            }
        }

        /// <summary>
        /// 画面入れ替え演出完了コールバック
        /// </summary>
        public override void OnMoveInFinished()
        {
            base.OnMoveInFinished();

            // Restores the main monster's dash level label to full opacity once the screen
            // transition is over.
            mainMonster.DashLevelValue.SetAlpha(1f);

            //ボタンタップ可能設定
            MenuUIManager.Instance.IsMenuButtonTapEnabled = true;

            // Taps stay blocked during the transition and are only re-enabled here.
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            menuUIInfo.IsButtonTapEnabled = true;
            menuUIInfo.IsDateChangeCheckEnabled = true;
        }

        //------ Methods ------

        /// <summary>
        /// 初期化
        /// </summary>
        private void OnInitialize()
        {
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            // Records this screen as the current scene for the shared menu state.
            menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_MONSTER_FUSION_TOP;
        }

        /// <summary>
        /// 素材モンスター選択コールバック
        /// </summary>
        private void OnSelectMaterialMonster()
        {
            //影UIパネルを非表示
            shadowPanelObj.SetActive(false);

            //画面入れ替え演出完了後の場合
            if (isMoveInFinished)
            {
                //ボタンタップ可能設定
                MenuUIManager.Instance.IsMenuButtonTapEnabled = true;

                // Taps are re-enabled here only if the move-in has already finished; otherwise
                // OnMoveInFinished does it later.
                MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
                menuUIInfo.IsButtonTapEnabled = true;
                menuUIInfo.IsDateChangeCheckEnabled = true;
            }
        }

        /// <summary>
        /// 合成コマンド実行前のデータチェックコールバック
        /// </summary>
        private void OnCommitDataCheck()
        {
            bool isConfirm = true;
            List<long> materialMuIdList = new List<long>();

            // The flags are cleared on every check, so warnings from an earlier cancelled attempt
            // do not carry into the next dialog.
            isMainMonsterLevelMax = false;
            isIncludeRareMonster = false;
            isPowerUpLimitOver = false;
            isActionSkillLevelMax = false;
            isWarning = false;

            MonsterDataCache monsterDataCache = MonsterDataCache.getInstance();

            //マスターデータの取得
            MasterDataContainer masterDataContainer = MasterDataContainer.GetInstance();
            Dictionary<long, PlayerMonsterPacket> playerMonsterDictionary = PlayerObject.getInstance().PlayerMonsterDictionary;
            Dictionary<int, MonsterMasterPacket> monsterMasterDictionary = masterDataContainer.MonsterMasterDictionary;
            Dictionary<int, ActionSkillMasterPacket> actionSkillMasterDictionary = masterDataContainer.ActionSkillDictionary;
            Dictionary<int, ExpTableLevelPacket> expTableLevelDictionary = masterDataContainer.ExpTableLevelDictionary;

            //メインモンスター
            PlayerMonsterPacket mainPlayerMonster = playerMonsterDictionary[monsterDataCache.MonsterFusionMainMuId];
            // The indexers throw if the main muId is missing, which the OKBtn check in OnTapProc
            // rules out before DO_NEXT is raised.
            MonsterMasterPacket mainMonsterMaster = monsterMasterDictionary[mainPlayerMonster.monsterId];

            //メインモンスターがレベル最大かチェック
            if (mainPlayerMonster.level == mainMonsterMaster.speedEachLevelList.Count)
            {
                isMainMonsterLevelMax = true;
                isWarning = true;
            }

            // The sums start from the main monster's own power-ups. For example, a main with speed
            // 3.0 plus materials with 2.0 and 1.5 gives 6.5, which is over a limit of 6.0.
            float speedPowerUpSum = mainPlayerMonster.speedPowerUp;
            float staminaPowerUpSum = mainPlayerMonster.staminaPowerUp;
            int actionSkillLevel = mainPlayerMonster.actionSkillLevel;

            List<long> materialList = MonsterDataCache.getInstance().MonsterFusionMaterialMuIdList;

            foreach (long materialMuId in materialList)
            {
                //未選択の素材モンスターはスルー
                if (materialMuId == -1)
                {
                    // -1 marks an empty slot in the material list.
                    continue;
                }

                // A material that is no longer owned aborts the check with DO_ERROR, before any
                // flag reaches the dialog.
                if (!PlayerObject.getInstance().PlayerMonsterDictionary.ContainsKey(materialMuId))
                {
                    Debug.Log("material not found : " + materialMuId);
                    SetMainRootFsmEvent("DO_ERROR");
                    return;
                }

                PlayerMonsterPacket materialPlayerMonster = PlayerObject.getInstance().PlayerMonsterDictionary[materialMuId];
                int monsterId = materialPlayerMonster.monsterId;

                // A monsterId of -1 marks an invalid entry and also aborts with DO_ERROR.
                if (monsterId == -1)
                {
                    Debug.Log("invalid monsterId : " + materialMuId);
                    SetMainRootFsmEvent("DO_ERROR");
                    return;
                }

                MasterDataContainer masterData = MasterDataContainer.GetInstance();

                //レアリティが高いモンスターを合成に使用しているかどうか調べる
                if (masterData.MonsterMasterDictionary.ContainsKey(monsterId))
                {
                    MonsterMasterPacket materialMonsterMaster = masterData.MonsterMasterDictionary[monsterId];
                    RareCode rareCode = materialMonsterMaster.rareCode;

                    // This relies on the RareCode enum order: RARE_4 and every higher value count
                    // as rare.
                    if (rareCode >= RareCode.RARE_4)
                    {
                        isConfirm = true;

                        materialMuIdList.Add(materialMuId);
                        isIncludeRareMonster = true;
                        isWarning = true;
                    }
                }

                // Power-ups are added for every valid material, whatever its rarity and whether or
                // not its master entry was found.
                speedPowerUpSum += materialPlayerMonster.speedPowerUp;
                staminaPowerUpSum += materialPlayerMonster.staminaPowerUp;
            }

            //基礎力補正上限値を超えていたら
            if (mainMonsterMaster.speedPowerUpLimit < speedPowerUpSum ||
                mainMonsterMaster.staminaPowerUpLimit < staminaPowerUpSum)
            {
                //基礎力補正上限値超えフラグをON
                isPowerUpLimitOver = true;
                isWarning = true;
            }

            //スキルレベルチェック
            if (actionSkillMasterDictionary.ContainsKey(mainMonsterMaster.actionSkillId))
            {
                ActionSkillMasterPacket skillMaster = actionSkillMasterDictionary[mainMonsterMaster.actionSkillId];

                //スキルの最大レベルチェック
                if (actionSkillLevel == skillMaster.maxLevel)
                {
                    isActionSkillLevelMax = true;
                    isWarning = true;
                }
            }

            //確認が必要な場合
            if (isConfirm)
            {
                //合成確認ダイアログへ
                SetUIManagerFsmEvent("DO_NEXT");
            }
            else
            {
                //合成コマンドの実行
                SetUIManagerFsmEvent("DO_COMMIT_DATA");
            }
        }

        /// <summary>
        /// 合成確認ダイアログ表示コールバック
        /// </summary>
        private void OnConfirmDialog()
        {
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            // The date change check is turned off while the confirmation dialog is open.
            menuUIInfo.IsDateChangeCheckEnabled = false;

            dialogCameraObj.SetActive(true);

            // The flags are passed in this fixed order: level max, rare material, power-up limit,
            // skill level max.
            confirmFusionDialog.Initialize(
                isMainMonsterLevelMax,
                isIncludeRareMonster,
                isPowerUpLimitOver,
                isActionSkillLevelMax);

            confirmFusionDialog.OnOpenDialog();
        }

        /// <summary>
        /// 合成コマンド実行コールバック
        /// </summary>
        private void OnCommitData()
        {
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            menuUIInfo.IsDateChangeCheckEnabled = false;

            // The network dialog opens before the request is sent, so it covers the wait; Update
            // closes it when the client reports completion.
            commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2.0f, false);

            // The client is created once and reused by later attempts on this screen.
            if (apiClient == null)
            {
                apiClient = new Assets.Script.ApiClient.MonsterFusionApiClient();
            }

            // The saved New list is read, each material muId is removed from it, and it is written
            // back through the setter afterwards.
            List<long> muIdList = playerPrefsUtil.NewMonsterMuIdList;
            List<long> materialList = MonsterDataCache.getInstance().MonsterFusionMaterialMuIdList;
            Dictionary<long, PlayerMonsterPacket> playerMonsterDictionary = PlayerObject.getInstance().PlayerMonsterDictionary;

            //選択中素材モンスターのID退避
            List<int> monsterIdList = new List<int>();

            //合成素材はNewリストから削除
            foreach (long materialMuId in materialList)
            {
                //未選択の素材モンスターはスルー
                if (materialMuId == -1)
                {
                    continue;
                }

                // The indexer assumes each material is still owned, which OnCommitDataCheck has
                // just verified.
                PlayerMonsterPacket playerMonster = playerMonsterDictionary[materialMuId];

                monsterIdList.Add(playerMonster.monsterId);

                muIdList.RemoveAll(muId => muId == playerMonster.muid);
            }

            playerPrefsUtil.NewMonsterMuIdList = muIdList;

            // The material monster ids are captured now, before OnCommitDataResult replaces the
            // player's monster list.
            MonsterDataCache.getInstance().MonsterFusionMaterialMonsterIdList = monsterIdList;

            //合成パケットを作成
            MonsterFusionPacket monsterFusionPacket = new MonsterFusionPacket();
            monsterFusionPacket.mainMonsterMuid = MonsterDataCache.getInstance().MonsterFusionMainMuId;
            // Empty slots are filtered out of the request; for example, [12, -1, 34] becomes [12,
            // 34].
            monsterFusionPacket.materialMonsterMuidList = materialList.FindAll(muId => muId != -1);
            Debug.Log("Request main:" + monsterFusionPacket.mainMonsterMuid + " material : " + monsterFusionPacket.materialMonsterMuidList.Count);


            // The response is not awaited here; Update polls CheckUpdateComplete each frame until
            // it is ready.
            apiClient.Request(monsterFusionPacket);

            //演出開始
            SetUIManagerFsmEvent("DO_NEXT");
        }

        /// <summary>
        /// 合成コマンド実行中コールバック
        /// </summary>
        private void OnCommitDataWait()
        {
            // The coroutine only holds this state until Update clears isFusionApiCommit.
            StartCoroutine(AsyncDataCommit());
        }

        /// <summary>
        /// DataCommit
        /// </summary>
        /// <returns></returns>
        private IEnumerator AsyncDataCommit()
        {
            // Setting the flag also switches Update from back key and move-in handling to polling
            // the request.
            isFusionApiCommit = true;

            while (isFusionApiCommit)
            {
                yield return null;
            }
        }

        /// <summary>
        ///  OnSendDataResult
        /// </summary> 
        private void OnCommitDataResult()
        {
            // The error kind is reset so that a later error dialog only reflects this response.
            errKind = ERROR_KIND.NONE;

            //メンテナンスチェック
            if (apiClient.CheckMaintenance())
            {
                errKind = ERROR_KIND.MAINTENANCE;
                maintenancePacket = apiClient.MaintenancePacket;

                //メンテナンスエラーダイアログ表示へ
                SetUIManagerFsmEvent("DO_MAINTENANCE");

                return;
            }

            //エラーが存在した場合
            if (apiClient.CheckError())
            {
                errKind = ERROR_KIND.API;
                errPacket = apiClient.ErrorPacket;

                //パケットエラーダイアログ表示へ
                SetUIManagerFsmEvent("DO_ERROR");

                return;
            }

            MonsterFusionResultPacket resultPacket = apiClient.GetResult();

            //resultPacketがnullにならないはずだが保険として
            //※返却されないのは通信が不安定等なので仕方がない。
            if (resultPacket == null)
            {
                errKind = ERROR_KIND.API;
                Debug.Log("MonsterFusionResultPacket is Null");

                //エラーへ
                SetUIManagerFsmEvent("DO_ERROR");

                return;
            }

            //各パケットの確認
            bool isSuccess = true;

            // Every part is checked and logged before failing, so a single log shows all the
            // missing parts at once.
            if (resultPacket.mainMonsterPacket == null)
            {
                Debug.Log("mainMonsterPacket is Null");
                isSuccess = false;
            }

            if (resultPacket.playerPacket == null)
            {
                Debug.Log("playerPacket is Null");
                isSuccess = false;
            }

            if (resultPacket.playerPacket != null && resultPacket.playerPacket.playerMonsterPacketList == null)
            {
                Debug.Log("playerMonsterPacketList is Null");
                isSuccess = false;
            }

            if (resultPacket.playerPacket != null && resultPacket.playerPacket.playerStatusPacket == null)
            {
                Debug.Log("playerStatusPacket is Null");
                isSuccess = false;
            }

            //一つでもnullが返ってきたらエラー
            if (!isSuccess)
            {
                errKind = ERROR_KIND.FUSION;

                //パケットエラーダイアログ表示へ
                SetUIManagerFsmEvent("DO_ERROR");

                return;
            }

            // The pre-fusion main monster is read before PlayerMonsterList is replaced below, and
            // is kept with the result for the scenes that follow.
            long mainMuId = MonsterDataCache.getInstance().MonsterFusionMainMuId;
            PlayerMonsterPacket beforeFusionPlayerMonster = PlayerObject.getInstance().PlayerMonsterDictionary[mainMuId];

            MonsterDataCache.getInstance().BeforeFusionPlayerMonsterPacket = beforeFusionPlayerMonster;
            MonsterDataCache.getInstance().CurrentMonsterFusionResultPacket = resultPacket;

            // The server's player status and monster list overwrite the local ones.
            PlayerObject.getInstance().PlayerStatus = resultPacket.playerPacket.playerStatusPacket;
            PlayerObject.getInstance().PlayerMonsterList = resultPacket.playerPacket.playerMonsterPacketList;

            Dictionary<int, MonsterMasterPacket> monsterMasterDictionary =
                MasterDataContainer.GetInstance().MonsterMasterDictionary;

            // attributeTypeCode is filled in from the master data for every returned monster. A
            // monsterId of -1 gets -1 cast to the enum; any other id must exist in the master
            // dictionary or the indexer throws.
            foreach (PlayerMonsterPacket playerMonster in PlayerObject.getInstance().PlayerMonsterList)
            {
                //モンスターIDが異常な場合
                if (playerMonster.monsterId == -1)
                {
                    playerMonster.attributeTypeCode = unchecked((AttributeTypeCode)(-1));
                }
                    //モンスターIDが正常な場合
                else
                {
                    MonsterMasterPacket monsterMaster = monsterMasterDictionary[playerMonster.monsterId];
                    playerMonster.attributeTypeCode = monsterMaster.attributeTypeCode;
                }
            }

            // Materials are removed from the New, lock and detail lists, and each list is written
            // back through its setter so the change is saved.
            List<long> lockMonsterMuIdList = playerPrefsUtil.LockMonsterMuIdList;
            List<long> newMonsterMuIdList = playerPrefsUtil.NewMonsterMuIdList;
            List<long> showDetailMonsterMuIdList = playerPrefsUtil.ShowDetailMonsterMuIdList;
            List<long> materialMuIdList = MonsterDataCache.getInstance().MonsterFusionMaterialMuIdList;

            //合成素材はお気に入りであれば解除
            foreach (long materialMuId in materialMuIdList)
            {
                //Newリストから削除
                {
                    // Each block copies the loop variable into its own local before the lambda
                    // captures it.
                    long tempMaterialMuId = materialMuId;
                    newMonsterMuIdList.RemoveAll(muId => muId == tempMaterialMuId);
                }

                //お気に入りリストから削除
                {
                    long tempMaterialMuId = materialMuId;
                    lockMonsterMuIdList.RemoveAll(muId => muId == tempMaterialMuId);
                }

                //詳細をタップリストから削除
                {
                    long tempMaterialMuId = materialMuId;
                    showDetailMonsterMuIdList.RemoveAll(muId => muId == tempMaterialMuId);
                }
            }

            playerPrefsUtil.LockMonsterMuIdList = lockMonsterMuIdList;
            playerPrefsUtil.NewMonsterMuIdList = newMonsterMuIdList;
            playerPrefsUtil.ShowDetailMonsterMuIdList = showDetailMonsterMuIdList;

            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            // The monster list scroll position is reset to the top.
            menuUIInfo.ScrollBarValue = 0; //スクロールバー初期化


            //ミッション情報更新
            List<PlayerMissionPacket> playerMissionList = resultPacket.playerPacket.playerMissionPacketList;
            // The term missions are appended after the regular missions in a fixed order: daily,
            // then weekly, then season.
            menuUIInfo.PlayerMissionList = playerMissionList;

            resultPacket.playerPacket.dailyPlayerTermMissionPacketList.ForEach(
                (PlayerTermMissionPacket playerTermMissionPacket) =>
                    menuUIInfo.PlayerMissionList.Add(playerTermMissionPacket));
            resultPacket.playerPacket.weeklyPlayerTermMissionPacketList.ForEach(
                (PlayerTermMissionPacket playerTermMissionPacket) =>
                    menuUIInfo.PlayerMissionList.Add(playerTermMissionPacket));
            resultPacket.playerPacket.seasonPlayerTermMissionPacketList.ForEach(
                (PlayerTermMissionPacket playerTermMissionPacket) =>
                    menuUIInfo.PlayerMissionList.Add(playerTermMissionPacket));


            //合成結果を受け取ったのでアップデートが走った時にマスターである必要がなくなった
            Singleton<GlobalParameter>.Instance.isUpdateRecord = true;

            Debug.Log("Complete");

            //演出スキップフラグ確認
            bool isSkip = playerPrefsUtil.IsEffectSkip;

            // The effect skip setting chooses between going straight to the result scene and
            // playing the fusion production first.
            if (isSkip)
            {
                SetMainRootFsmString("NextSceneName", "MonsterFusionResult");
                SetMainRootFsmEvent("DO_SCENE_SWITCH");
            }
            else
            {
                SetMainRootFsmString("NextSceneName", "MonsterFusionProduction");
                SetMainRootFsmEvent("DO_SCENE_SWITCH");
            }
        }

        /// <summary>
        /// 進化先モンスター情報呼び出しコールバック
        /// </summary>
        private void OnShowMonsterDetail()
        {
            // Shows detail for the muId stored by OnHoldMonster and has the detail UI report back
            // to this object.
            CommonUIManager commonUIManager = Singleton<CommonUIManager>.Instance;
            MonsterDetailUI monsterDetailUI = commonUIManager.MonsterDetailUI;
            monsterDetailUI.NotifyObj = this.gameObject;
            monsterDetailUI.InitializeFromMuId(monsterDetailMuId);
            commonUIManager.ShowMonsterDetailUI();
        }

        /// <summary>
        /// 合成確認ダイアログクローズ時のコールバック
        /// </summary>
        public void OnClosedConfirmFusionDialog()
        {
            // The dialog camera is turned off on every close; the follow-up runs only when the
            // state machine is in ConfirmDialog.
            dialogCameraObj.SetActive(false);

            if (uiManagerFsm.Fsm.ActiveStateName.Equals("ConfirmDialog"))
            {
                //「YES」
                if (yesOrNo == YES_NO.YES)
                {
                    shadowPanelObj.SetActive(true);
                    SetUIManagerFsmEvent("DO_COMMIT_DATA");
                }
                    //「NO」
                else
                {
                    //キャンセルコマンド実行
                    SetUIManagerFsmEvent("DO_CANCEL");
                }
            }
        }

        /// <summary>
        /// 通信中ダイアログクローズ時のコールバック
        /// </summary>
        private void OnClosedNetworkDialog()
        {
            //演出開始
            SetUIManagerFsmEvent("DO_NEXT");
        }

        /// <summary>
        /// エラーダイアログクローズ時のコールバック
        /// </summary>
        private void OnClosedErrorDialog()
        {
            // The back button sets this flag, so closing an error dialog during the scene switch
            // does not advance the state machine.
            if (isDialogCloseEventDisabled)
            {
                return;
            }

            SetUIManagerFsmEvent("DO_NEXT");
        }

        /// <summary>
        /// ボタン処理
        /// </summary>
        /// <param name="btnName">ボタン名</param>
        public override void OnTapProc(ButtonName btnName)
        {
            string name = btnName.getButtonName();

            //ボタンタップ不可であれば処理しない
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            // A tap is handled only if both the screen's tap flag and the menu's tap flag are on.
            if (!menuUIInfo.IsButtonTapEnabled)
            {
                return;
            }

            //メニューボタンタップ不可であれば処理しない
            if (!MenuUIManager.Instance.IsMenuButtonTapEnabled)
            {
                return;
            }

            MonsterDataCache monsterDataCache = MonsterDataCache.getInstance();

            //ボタン押下時のイベント登録
            switch (name)
            {
                //戻るボタン
                case "BackSceneBtn":
                    //戻るSE
                    Singleton<SoundManager>.Instance.PlaySe("se01", false, 1.0f);

                    //コマンドの2度押しなどを防ぐために設定
                    menuUIInfo.IsButtonTapEnabled = false;

                    //エラーダイアログクローズ時の遷移を無効化
                    isDialogCloseEventDisabled = true;

                    //ダイアログが表示されていたら強制クローズ
                    if (commonDialogUIManager.IsDialogOpen)
                    {
                        // Closes any open dialog so it does not stay up across the scene switch.
                        commonDialogUIManager.OnCloseDialog();
                    }

                    //合成情報削除
                    MonsterDataCache.getInstance().MonsterFusionMainMuId = -1;

                    MonsterDataCache.getInstance().MonsterBoxStatus =
                        MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MAIN_MONSTER;

                    //モンスターボックスシーンへ
                    SetMainRootFsmString("NextSceneName", "MonsterBox");
                    SetMainRootFsmEvent("DO_SCENE_SWITCH");

                    break;

                //素材ボタン
                case "MaterialBtn":
                    //決定SE
                    Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);

                    //コマンドの2度押しなどを防ぐために設定
                    menuUIInfo.IsButtonTapEnabled = false;

                    // The monster box opens in material selection mode and keeps the current main
                    // monster.
                    MonsterDataCache.getInstance().MonsterBoxStatus =
                        MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MATERIAL_MONSTER;

                    //モンスターボックスシーンへ
                    SetMainRootFsmString("NextSceneName", "MonsterBox");
                    SetMainRootFsmEvent("DO_SCENE_SWITCH");

                    break;


                //OKボタン
                case "OKBtn":
                    // The OK check requires a selected, owned main monster and a non-empty
                    // material list. Every non-empty slot must be owned, differ from the main
                    // monster and appear only once; for example, [5, 5] stops at the second 5 as a
                    // duplicate.
                    bool isSuccess = true;
                    long mainMuId = monsterDataCache.MonsterFusionMainMuId;

                    //メインモンスターが選択されていない場合
                    if (mainMuId == -1)
                    {
                        Debug.Log("mainMuId is Invalid");
                        isSuccess = false;
                    }
                        //メインモンスターが選択されている場合
                    else
                    {
                        //所持モンスターにメインモンスターが存在しない場合
                        if (!PlayerObject.getInstance().PlayerMonsterDictionary.ContainsKey(mainMuId))
                        {
                            Debug.Log("MainMonster not found : " + mainMuId);
                            isSuccess = false;
                        }
                    }

                    List<long> materialList = monsterDataCache.MonsterFusionMaterialMuIdList;

                    //素材データが設定されていない場合
                    if (materialList == null || materialList.Count <= 0)
                    {
                        Debug.Log("materialMuIdList is null");
                        isSuccess = false;
                    }
                        //素材データが設定されている場合
                    else
                    {
                        List<long> muIdList = new List<long>();

                        foreach (long materialMuId in materialList)
                        {
                            //未選択の素材モンスターはスルー
                            if (materialMuId == -1)
                            {
                                continue;
                            }

                            //メインと素材が同じ
                            if (materialMuId == mainMuId)
                            {
                                Debug.Log("main and material are the same");
                                isSuccess = false;
                                break;
                            }

                            //所持モンスターに素材モンスターが存在しない場合
                            if (!PlayerObject.getInstance().PlayerMonsterDictionary.ContainsKey(materialMuId))
                            {
                                Debug.Log("material not found");
                                isSuccess = false;
                                break;
                            }

                            //同じモンスターが素材に含まれている場合
                            if (muIdList.Contains(materialMuId))
                            {
                                Debug.Log("duplicate material : " + materialMuId);
                                isSuccess = false;
                                break;
                            }

                            muIdList.Add(materialMuId);
                        }
                    }

                    //決定SE
                    Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);

                    if (isSuccess)
                    {
                        //コマンドの2度押しなどを防ぐために設定
                        menuUIInfo.IsButtonTapEnabled = false;
                        SetUIManagerFsmEvent("DO_NEXT");
                    }
                    else
                    {
                        errKind = ERROR_KIND.FUSION;

                        //コマンドの2度押しなどを防ぐために設定
                        menuUIInfo.IsButtonTapEnabled = false;
                        SetUIManagerFsmEvent("DO_ERROR");
                    }

                    break;
            }
        }

        /// <summary>
        /// ダイアログボタン処理
        /// </summary>
        /// <param name="btnName">ボタン名</param>
        public override void OnTapDialogProc(ButtonName btnName)
        {
            string name = btnName.getButtonName();

            //ボタンタップ不可であれば処理しない
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            if (!menuUIInfo.IsButtonTapEnabled)
            {
                return;
            }

            //ボタン押下時のイベント登録
            switch (name)
            {
                case "OKBtn":
                    //合成確認ダイアログであれば
                    if (uiManagerFsm.Fsm.ActiveStateName.Equals("ConfirmDialog"))
                    {
                        //決定SE
                        Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);

                        //メニュー表示ボタンタップ不可
                        MenuUIManager.Instance.IsMenuButtonTapEnabled = false;

                        //コマンドの2度押しなどを防ぐために設定
                        menuUIInfo.IsButtonTapEnabled = false;
                        yesOrNo = YES_NO.YES;

                        //ダイアログを閉じる
                        confirmFusionDialog.OnCloseDialog();

                        //ダイアログクローズSE
                        Singleton<SoundManager>.Instance.PlaySe("se05", false, 1.0f);
                    }
                    //ゴールド不足のダイアログであれば
                    else
                    {
                        //決定SE
                        Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);

                        //コマンドの2度押しなどを防ぐために設定
                        menuUIInfo.IsButtonTapEnabled = false;

                        // In any other state, OK closes the shared dialog.
                        commonDialogUIManager.OnCloseDialog();
                    }
                    break;

                case "CancelBtn":
                    //戻るSE
                    Singleton<SoundManager>.Instance.PlaySe("se01", false, 1.0f);

                    // Cancel has an effect only in ConfirmDialog, where it records NO before
                    // closing the dialog.
                    if (uiManagerFsm.Fsm.ActiveStateName.Equals("ConfirmDialog"))
                    {
                        yesOrNo = YES_NO.NO;

                        //ダイアログを閉じる
                        confirmFusionDialog.OnCloseDialog();

                        //ダイアログキャンセルSE
                        Singleton<SoundManager>.Instance.PlaySe("se05", false, 1.0f);
                    }
                    break;
            }
        }

        /// <summary>
        /// 長押し時のコールバック
        /// </summary>
        /// <param name="muId">muId</param>
        public void OnHoldMonster(long muId)
        {
            Debug.Log("OnHoldMonster(" + muId + ")");

            //モンスターが選択状態じゃなかったら何もしない
            if (muId == -1)
            {
                return;
            }

            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            //ボタンタップ不可であれば処理しない
            if (!menuUIInfo.IsButtonTapEnabled)
            {
                return;
            }

            // The muId is kept for OnShowMonsterDetail, which runs after the move-out event.
            monsterDetailMuId = muId;

            //コマンドの2度押しなどを防ぐために設定
            menuUIInfo.IsButtonTapEnabled = false;

            //SE再生
            Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);

            SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
        }

        //------ FadeUI Callback method ------

        /// <summary>
        /// FadeOut完了コールバック
        /// </summary>
        public void OnFinishedFadeOut()
        {
            // When the fade-out finishes, a fade-in starts, and NotifyObj points at this object so
            // that OnFinishedFadeIn is called here.
            CommonUIManager commonUIManager = Singleton<CommonUIManager>.Instance;
            FadeUI fadeUI = commonUIManager.FadeUI;
            fadeUI.NotifyObj = this.gameObject;
            fadeUI.FadeIn(MenuConstants.SCENE_FADE_TIME);
        }

        /// <summary>
        /// FadeIn完了時のコールバック
        /// </summary>
        public void OnFinishedFadeIn()
        {
            CommonUIManager commonUIManager = Singleton<CommonUIManager>.Instance;
            FadeUI fadeUI = commonUIManager.FadeUI;
            // NotifyObj is cleared so that later fades do not call back into this screen.
            fadeUI.NotifyObj = null;

            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            menuUIInfo.IsButtonTapEnabled = true;

            // Both the main root and the header receive the move-in event.
            SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
            headerFsm.Fsm.Event("DO_OBJECT_MOVE_IN");
        }


        /// <summary>
        /// 表示用ボタン情報を作成
        /// </summary>
        private void CreateButtonInfo()
        {
            MonsterDataCache monsterDataCache = MonsterDataCache.getInstance();

            //マスターデータの取得
            MasterDataContainer masterDataContainer = MasterDataContainer.GetInstance();
            Dictionary<long, PlayerMonsterPacket> playerMonsterDictionary =
                PlayerObject.getInstance().PlayerMonsterDictionary;
            Dictionary<int, MonsterMasterPacket> monsterMasterDictionary = masterDataContainer.MonsterMasterDictionary;
            Dictionary<int, ExpTableLevelPacket> expTableLevelDictionary = masterDataContainer.ExpTableLevelDictionary;

            //メインモンスターのmuIdが見つからない場合(初回？)
            long mainMuId = monsterDataCache.MonsterFusionMainMuId;
            // With no main monster chosen, the screen switches to monster box main selection. It
            // returns without setting isInitializeComplete, so Update never fires the move-in.
            if (mainMuId == -1)
            {
                monsterDataCache.MonsterBoxStatus = MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MAIN_MONSTER;

                //モンスターボックスシーンへ
                SetMainRootFsmString("NextSceneName", "MonsterBox");
                SetMainRootFsmEvent("DO_SCENE_SWITCH");

                return;
            }
                //メインモンスターのmuIdが見つかった場合
            else
            {
                Gallerex.MonsterDash.Menu.Monster.Data.MonsterDataCache.getInstance().MonsterBoxStatus =
                    MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MATERIAL_MONSTER;
            }

            // The main monster display is set up only after the guard above, so it always has a
            // valid muId.
            mainMonster.InitializeFromMuId(mainMuId);

            //モンスター情報で初期化
            List<long> materialList = monsterDataCache.MonsterFusionMaterialMuIdList;

            //初回合成か進化アイテム使用で素材が選択されていない場合
            GameObject[] materialObjects = materialMonsters.MonsterArray;
            // Exactly ten slots are set up. Indexes beyond the list length get -1 for an empty
            // slot; for example, a list of three fills slots 0–2 and clears slots 3–9.
            for (int idx = 0; idx <= 9; ++idx)
            {
                //素材モンスターのMuIdを取得
                long materialMuId = -1;

                //素材モンスターリストが見つかっている場合
                if (materialList != null &&
                    materialList.Count > idx)
                {
                    materialMuId = materialList[idx];
                }

                GameObject materialObj = materialObjects[idx];
                MonsterFusionMaterialMonster materialMonster = materialObj.GetComponent<MonsterFusionMaterialMonster>();
                materialMonster.Initialize(materialMuId);
            }

            //モンスター情報で初期化
            PlayerMonsterPacket mainPlayerMonster = playerMonsterDictionary[monsterDataCache.MonsterFusionMainMuId];
            MonsterMasterPacket mainMonsterMaster = monsterMasterDictionary[mainPlayerMonster.monsterId];

            int needGold = 0;
            int addExp = 0;

            // The button starts disabled and the notice shown; both change only when a material
            // list exists.
            okBtnName.SetState(ButtonName.BUTTON_STATE.DISABLE);
            noticeObj.SetActive(true);

            if (materialList != null && materialList.Count > 0)
            {
                // Gold and experience are computed only from a non-empty material list; otherwise
                // both stay 0.
                needGold = MonsterUtil.GetFusionNeedGold(monsterDataCache.MonsterFusionMainMuId, materialList);

                //ゴールド不足じゃなければONにする
                if (PlayerObject.getInstance().PlayerStatus.gold >= needGold)
                {
                    okBtnName.SetState(ButtonName.BUTTON_STATE.ENABLE);
                }

                noticeObj.SetActive(false);
                addExp = MonsterUtil.GetFusionMaterialTotalExp(monsterDataCache.MonsterFusionMainMuId, materialList);
            }

            needGoldValueLabel.text = MenuUtil.GetReadableNumberText(needGold);

            // The same gold comparison sets both the label color and the button caption.
            if (materialList != null && materialList.Count > 0)
            {
                //ゴールド不足になっているのか比較
                if (PlayerObject.getInstance().PlayerStatus.gold >= needGold)
                {
                    needGoldValueLabel.color = Color.white;
                    okLabel.text = ExLocalization.Get("Menu_Monster_RunFusion");
                }
                else
                {
                    needGoldValueLabel.color = Color.red;
                    okLabel.text = ExLocalization.Get("Menu_Monster_RunFusion_ShortageGold");
                }
            }
            else
            {
                needGoldValueLabel.color = Color.gray;
                okLabel.text = ExLocalization.Get("Menu_Monster_RunFusion");
            }
            getExpValueLabel.text = MenuUtil.GetReadableNumberText(addExp);

            //初期化完了
            isInitializeComplete = true;
        }
    }
}
