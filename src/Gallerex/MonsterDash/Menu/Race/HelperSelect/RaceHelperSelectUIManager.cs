/*
 * Drives the race helper selection screen. It builds a scrollable list of helper buttons from
 * MenuUIInfo.ExtraMemberPlayerSnapshotList and lets the player sort and filter that list through a
 * sort dialog. It then records the chosen helper, or no helper, before switching to the team
 * select scene. OnInitialize, OnShowList, OnShowDialog and OnShowMonsterDetail each handle one
 * stage of the screen; taps and dialog closes arrive through OnTapProc, OnTapDialogProc and the
 * OnClosed methods; scene changes go out as NextSceneName plus DO_SCENE_SWITCH.
 * MenuUIInfo.IsButtonTapEnabled is the shared tap gate: each accepted tap clears it, and within
 * this class only OnShowList and OnFinishedFadeIn set it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Common.Player;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Common.Dialog;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.Race.HelperSelect
{
    /// <summary>
    /// Screen manager for choosing a helper. All list contents are rebuilt from shared singletons
    /// (MenuUIInfo, MasterDataContainer, PlayerObject) in CreateButtonList rather than kept here,
    /// so a new sort condition is applied by reloading the scene.
    /// </summary>
    public class RaceHelperSelectUIManager : BaseUIManager
    {
        /// <summary>
        /// Records which dialog OnShowDialog should open and which dialog an OK tap in
        /// OnTapDialogProc should close.
        /// </summary>
        private enum DIALOG_KIND : int
        {
            NONE,
            NO_HELPER,
            SORT,
        }

        /// <summary>
        /// Dimming panel shown behind the sort dialog; OnShowDialog turns it on and
        /// OnClosedSortDialog turns it off.
        /// </summary>
        [SerializeField]
        GameObject shadowPanel;
        //ヘルパーウィンドウ
        [SerializeField]
        private UIScrollBar uiScrollBar;
        /// <summary>
        /// Scroll view whose drag is enabled or disabled each frame in OnValueChangeScrollBar,
        /// depending on whether the content fits.
        /// </summary>
        [SerializeField]
        private UIScrollView uiScrollView;
        /// <summary>
        /// Prefab cloned once per listed helper; its RaceHelperInfo component is initialised with
        /// the helper packet.
        /// </summary>
        [SerializeField]
        private Object helperSelectBtnPref;
        /// <summary>
        /// Container for the helper buttons, the skill name bars and the optional no-helper button.
        /// Its UITable component lays them out, in creation order, when Reposition is called.
        /// </summary>
        [SerializeField]
        private GameObject helperSelectBtnParent;
        /// <summary>
        /// Scroll hint arrows; both start hidden in Awake and are then driven by the scroll bar
        /// position.
        /// </summary>
        [SerializeField]
        private UISprite upSprite;
        [SerializeField]
        private UISprite downSprite;
        //ヘルパー詳細ウィンドウ
        [SerializeField]
        private GameObject listInformationPanelObj;
        /// <summary>
        /// Prefab for the header bar that SetSkillView inserts each time the skill id changes
        /// between consecutive helpers.
        /// </summary>
        [SerializeField]
        private Object skillNameBarObj;
        [SerializeField]
        private UIGrid attributeGrid;
        /// <summary>
        /// Indexed directly by the int value of an AttributeTypeCode, so the array order must match
        /// that enum and have an entry for every code that can be selected.
        /// </summary>
        [SerializeField]
        private GameObject[] attributeSpriteObjList; //※AttributeTypeCode参照
        [SerializeField]
        private UIWidget dragArea;
        /// <summary>
        /// Template for the no-helper button, cloned into the list only when the stage's entry
        /// rules restrict the team in some way.
        /// </summary>
        [SerializeField]
        private GameObject noHelperSelectBtn;

        /// <summary>
        /// Helper last picked by a hold in OnHoldMonster. HelperSelectBtn and OnShowMonsterDetail
        /// both read this field, so it must be set before either runs.
        /// </summary>
        public PlayerExtraMemberPacket playerExtraMemberPacket;

        private MenuUIManager menuUIManager;
        private SortDialog sortDialog;
        /// <summary>
        /// Set to NO_HELPER or NONE by OnShowList and to SORT by the sort button. Any other value
        /// makes OnShowDialog and the OK button do nothing.
        /// </summary>
        private DIALOG_KIND dialogKind;
        /// <summary>
        /// Number of helper buttons actually created; skill bars and the no-helper button are not
        /// counted. Zero routes OnShowList to the no-helper dialog.
        /// </summary>
        private int helperCount;

        /// <summary>
        /// Connects the shared sort dialog and the common dialog manager to this object so their
        /// notifications come here. It also marks the sort dialog closed, since it is a shared
        /// instance that may still carry state from another screen.
        /// </summary>
        void Awake()
        {
            menuUIManager = MenuUIManager.Instance;
            sortDialog = menuUIManager.MonsterSortDialog;
            sortDialog.DialogParentObj = this.gameObject;
            sortDialog.isDialogOpen = false;
            commonDialogUIManager = CommonDialogUIManager.Instance;
            commonDialogUIManager.NotifyObj = this.gameObject;

            // Both arrows stay hidden until OnValueChangeScrollBar has a visible scroll bar to
            // judge by.
            upSprite.enabled = false;
            downSprite.enabled = false;
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            CheckAndroidKeyTap();

            // The move-in events fire once: the flag is cleared before they are sent, so the next
            // frame takes the else branch.
            if (isMoveInEnabled && isInitializeComplete)
            {
                this.isMoveInEnabled = false;

                SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
                SetUIManagerFsmEvent("DO_NEXT");
            }
            else
            {
                // Scroll arrow and drag state are refreshed on every frame except the one that
                // starts the move-in.
                OnValueChangeScrollBar();
            }
        }

        //ヘルパーリストのセットアップ
        private void OnInitialize()
        {
            // The current scene is recorded before the list is built.
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_RACE_HELPER_SELECT;
            CreateButtonList();
        }

        /// <summary>
        /// Reloads this screen by switching to its own scene name. OnClosedSortDialog relies on
        /// this so a new sort or filter condition rebuilds the whole list.
        /// </summary>
        private void OnReload()
        {
            SetMainRootFsmString("NextSceneName", "RaceHelperSelect");
            SetMainRootFsmEvent("DO_SCENE_SWITCH");
        }

        //ヘルパーリストのセットアップ
        private void OnShowList()
        {
            // With no helper buttons the list panel is never shown. dialogKind becomes NO_HELPER,
            // and OnShowDialog later switches on it to show the no-helper dialog.
            if (helperCount == 0)
            {
                dialogKind = DIALOG_KIND.NO_HELPER;
                SetUIManagerFsmEvent("DO_NEXT");
            }
            else
            {
                dialogKind = DIALOG_KIND.NONE;
                listInformationPanelObj.SetActive(true);

                MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
                // Taps and date change checks are turned back on only when there is a list to
                // interact with.
                menuUIInfo.IsButtonTapEnabled = true;
                menuUIInfo.IsDateChangeCheckEnabled = true;

                // Enables the per-frame scroll bar handling in OnValueChangeScrollBar.
                this.isShowInformationPanel = true;
            }
        }

        /// <summary>
        /// Opens whichever dialog dialogKind names. Date change checks are disabled and the list
        /// panel is hidden first, so the dialog is not laid over the list.
        /// </summary>
        private void OnShowDialog()
        {
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            menuUIInfo.IsDateChangeCheckEnabled = false;

            //ヘルパー詳細ダイアログを閉じる
            listInformationPanelObj.SetActive(false);

            // NONE and any other value open nothing.
            switch (dialogKind)
            {
                case DIALOG_KIND.NO_HELPER:
                    //「ヘルパーがいない」ダイアログ表示
                    InformationDialog infoDialog = this.commonDialogUIManager.InfoDialog;
                    string titleText = ExLocalization.Get("Menu_Race_HelperDialogTitle");
                    string detailText = ExLocalization.Get("Menu_Race_HelperDialogDetail");
                    // The strings shown come from the two localisation keys above; the remaining
                    // numeric arguments are passed as they stand.
                    infoDialog.init(0, 608, 320, titleText, detailText);
                    this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2.0f, false);
                    this.commonDialogUIManager.DialogCameraObj.GetComponent<BoxCollider2D>().enabled = false; //iOSでダイアログ後ろのヘルパーボタンをタップしてしまうのを防ぐ為
                    break;
                // The shared sort dialog is set up for helper sorting each time it opens, because
                // the same instance serves other screens.
                case DIALOG_KIND.SORT:
                    //ソートダイアログ表示
                    sortDialog.Initialize(SortDialog.SORT_DIALOG_KIND.HELPER);
                    sortDialog.gameObject.SetActive(true);
                    sortDialog.OnOpenDialog();
                    shadowPanel.SetActive(true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Opens the monster detail view for the helper stored in playerExtraMemberPacket, with
        /// this object as the target for its notifications.
        /// </summary>
        private void OnShowMonsterDetail()
        {
            CommonUIManager commonUIManager = CommonUIManager.Instance;
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            menuUIInfo.IsDateChangeCheckEnabled = false;

            MonsterDetailUI monsterDetailUI = commonUIManager.MonsterDetailUI;
            monsterDetailUI.NotifyObj = this.gameObject;
            monsterDetailUI.InitializeFromHelperMonsterPacket(this.playerExtraMemberPacket.playerSnapshotPacket);
            commonUIManager.ShowMonsterDetailUI();
        }

        /// <summary>
        /// Advances the manager FSM only while it is in the ExtraMemberWait state; a network dialog
        /// closed in any other state is ignored.
        /// </summary>
        public void OnClosedNetworkDialog()
        {
            if (uiManagerFsm.Fsm.ActiveStateName.Equals("ExtraMemberWait"))
            {
                SetUIManagerFsmEvent("DO_NEXT");
            }
        }

        /// <summary>
        /// Closing the no-helper dialog moves on to team select with no helper. The disabled flag
        /// is checked first because BackSceneBtn sets it before closing any open dialog, so a close
        /// during back navigation does not also start this switch.
        /// </summary>
        public void OnClosedInformationDialog()
        {
            if (this.isDialogCloseEventDisabled)
            {
                return;
            }

            // Acts only in the ShowDialog state, so a close notice in any other state changes
            // nothing.
            if (uiManagerFsm.Fsm.ActiveStateName.Equals("ShowDialog"))
            {
                MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

                //助っ人なしでチーム選択へ進む
                menuUIInfo.ExtraMemberPlayerSnapshot = null;
                // The cleared snapshot means team select is entered with no helper.
                SetMainRootFsmString("NextSceneName", "RaceTeamSelect");
                SetMainRootFsmEvent("DO_SCENE_SWITCH");
            }
        }

        /// <summary>
        /// Handles the sort dialog closing, and shares the back-navigation guard with
        /// OnClosedInformationDialog.
        /// </summary>
        public void OnClosedSortDialog()
        {
            if (this.isDialogCloseEventDisabled)
            {
                return;
            }

            if (uiManagerFsm.Fsm.ActiveStateName.Equals("ShowDialog"))
            {
                // A changed sort condition cannot be applied in place, since the buttons are
                // already created, so the scene is reloaded. An unchanged condition just hides the
                // dialog and shadow and advances the FSM.
                if (sortDialog.isSortConditionUpdate)
                {
                    OnReload();
                }
                else
                {
                    sortDialog.isDialogOpen = false;
                    shadowPanel.SetActive(false);
                    SetUIManagerFsmEvent("DO_NEXT");
                }
            }
        }

        /// <summary>
        /// Dispatches taps on the screen's own buttons. Each handled button clears
        /// IsButtonTapEnabled before acting, so a second tap during the scene switch or dialog
        /// transition is dropped at the gate below.
        /// </summary>
        public override void OnTapProc(ButtonName btnName)
        {
            string btn = btnName.getButtonName();
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

            Debug.Log("RaceHelperSelect.OnTapProc() : btnName [" + btn + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

            if (!menuUIInfo.IsButtonTapEnabled)
            {
                return;
            }

            switch (btn)
            {
                // Back closes any open sort or common dialog, then returns to the scene this
                // screen was entered from: the tournament code input or the stage select.
                case "BackSceneBtn": //【戻るボタン】
                    if (sortDialog.isDialogOpen)
                    {
                        sortDialog.OnCloseDialog();
                        SoundManager.Instance.PlaySe("se05", false, 1.0f);
                    }
                    menuUIInfo.IsButtonTapEnabled = false;
                    SoundManager.Instance.PlaySe("se01", false, 1.0f);
                    // Set before OnCloseDialog so the close callbacks return early and do not
                    // start their own scene switch.
                    this.isDialogCloseEventDisabled = true;
                    if (this.commonDialogUIManager.IsDialogOpen)
                    {
                        this.commonDialogUIManager.OnCloseDialog();
                    }

                    if (menuUIInfo.IsFromCodeInputToHelperSelect)
                    {
                        SetMainRootFsmString("NextSceneName", "RaceTournamentCodeInput");
                    }
                    else
                    {
                        SetMainRootFsmString("NextSceneName", "RaceStageSelect");
                    }
                    SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    break;
                // Confirms the helper stored in playerExtraMemberPacket. A tap while the sort
                // dialog is open is ignored without touching the gate.
                case "HelperSelectBtn": //【助っ人選択ボタン】
                    if (sortDialog.isDialogOpen)
                    {
                        return;
                    }

                    menuUIInfo.IsButtonTapEnabled = false;
                    SoundManager.Instance.PlaySe("se00", false, 1.0f);
                    // The snapshot goes to MenuUIInfo for the next scene, and its extraMemberId
                    // goes to the race entry cache.
                    menuUIInfo.ExtraMemberPlayerSnapshot = this.playerExtraMemberPacket.playerSnapshotPacket;
                    RaceEntryDataCache.GetInstance().extraMemberId = this.playerExtraMemberPacket.playerSnapshotPacket.extraMemberId;
                    SetMainRootFsmString("NextSceneName", "RaceTeamSelect");
                    SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    break;
                // Continues with no helper: the snapshot is cleared and extraMemberId is set to -1
                // as the no-helper value.
                case "NoHelperSelectBtn": //【助っ人なし選択ボタン】
                    if (sortDialog.isDialogOpen)
                    {
                        return;
                    }

                    menuUIInfo.IsButtonTapEnabled = false;
                    SoundManager.Instance.PlaySe("se00", false, 1.0f);
                    menuUIInfo.ExtraMemberPlayerSnapshot = null;
                    RaceEntryDataCache.GetInstance().extraMemberId = -1;
                    SetMainRootFsmString("NextSceneName", "RaceTeamSelect");
                    SetMainRootFsmEvent("DO_SCENE_SWITCH");
                    break;
                // The sort button toggles. If the dialog is open it is closed without reloading;
                // otherwise dialogKind becomes SORT and the FSM advances to open it.
                case "SortBtn":
                    menuUIInfo.IsButtonTapEnabled = false;
                    if (sortDialog.isDialogOpen)
                    {
                        // Cleared before closing so that OnClosedSortDialog takes the no-reload
                        // branch and only hides the dialog.
                        sortDialog.isSortConditionUpdate = false;
                        sortDialog.OnCloseDialog();
                        SoundManager.Instance.PlaySe("se05", false, 1.0f);
                    }
                    else
                    {
                        SoundManager.Instance.PlaySe("se00", false, 1.0f);
                        dialogKind = DIALOG_KIND.SORT;
                        SetUIManagerFsmEvent("DO_NEXT");
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Called with a helper that was held down. It stores that helper and starts the move-out,
        /// but only if the entry has a real snapshot, taps are enabled and the sort dialog is
        /// closed.
        /// </summary>
        public void OnHoldMonster(PlayerExtraMemberPacket playerExtraMemberPacket)
        {
            Debug.Log("OnHoldMonster(" + playerExtraMemberPacket.playerSnapshotPacket.playerMonsterSnapshot.muid + ")");
            // An entry whose monster snapshot muid is -1 is ignored before any state changes.
            if (playerExtraMemberPacket.playerSnapshotPacket.playerMonsterSnapshot.muid == -1)
            {
                return;
            }

            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            if (!menuUIInfo.IsButtonTapEnabled)
            {
                return;
            }

            //ソートダイアログ表示状態
            if (sortDialog.isDialogOpen)
            {
                return;
            }

            SoundManager.Instance.PlaySe("se00", false, 1.0f);
            // Later steps read the chosen helper from this field rather than from the argument, so
            // it must be stored before the move-out begins.
            this.playerExtraMemberPacket = playerExtraMemberPacket;
            menuUIInfo.IsButtonTapEnabled = false;
            SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
        }

        /// <summary>
        /// Handles the OK button inside dialogs and closes the dialog named by dialogKind. The
        /// matching OnClosed callback then decides what happens next.
        /// </summary>
        public override void OnTapDialogProc(ButtonName btnName)
        {
            string btn = btnName.getButtonName();
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

            Debug.Log("RaceHelperSelect.OnTapDialogProc() : btnName [" + btn + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

            if (!menuUIInfo.IsButtonTapEnabled)
            {
                return;
            }

            switch (btn)
            {
                case "OKBtn":
                    menuUIInfo.IsButtonTapEnabled = false;
                    SoundManager.Instance.PlaySe("se00", false, 1.0f);

                    // For SORT the sort dialog is closed as it stands, so isSortConditionUpdate
                    // keeps whatever the dialog set; OnClosedSortDialog then reloads or only hides
                    // it.
                    if (dialogKind == DIALOG_KIND.SORT)
                    {
                        menuUIInfo.IsButtonTapEnabled = false;
                        sortDialog.OnCloseDialog();
                        SoundManager.Instance.PlaySe("se05", false, 1.0f);
                    }
                    else if (dialogKind == DIALOG_KIND.NO_HELPER)
                    {
                        menuUIInfo.IsButtonTapEnabled = false;
                        this.commonDialogUIManager.OnCloseDialog();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs every frame once the information panel is shown. It sets the up/down arrows and
        /// drag behaviour from the scroll bar's alpha, value and bar size.
        /// </summary>
        private void OnValueChangeScrollBar()
        {
            if (this.isShowInformationPanel)
            {
                // While the scroll bar's alpha is below 1, both arrows are hidden and drag is
                // disabled whenever the content fits.
                if (uiScrollBar.alpha < 1.0f)
                {
                    upSprite.enabled = false;
                    downSprite.enabled = false;
                    uiScrollView.disableDragIfFits = true;
                }
                else
                {
                    // The value is rounded to two decimals before comparing. For example, 0.046
                    // rounds to 0.05 and counts as the top (only the down arrow shows), while
                    // 0.951 rounds to 0.95 and counts as the bottom (only the up arrow shows).
                    double barRate = System.Math.Round(uiScrollBar.value, 2, System.MidpointRounding.AwayFromZero);
                    if (barRate <= 0.05f)
                    {
                        upSprite.enabled = false;
                        downSprite.enabled = true;
                    }
                    else if (barRate >= 0.95f)
                    {
                        upSprite.enabled = true;
                        downSprite.enabled = false;
                    }
                    else
                    {
                        upSprite.enabled = true;
                        downSprite.enabled = true;
                    }

                    uiScrollView.enabled = true;
                    // A bar size of 1 or more means the bar fills the whole track, so dragging is
                    // turned off.
                    if (uiScrollBar.barSize >= 1f)
                    {
                        uiScrollView.disableDragIfFits = true;
                    }
                    else
                    {
                        uiScrollView.disableDragIfFits = false;
                    }
                }

                // The attribute icon grid is pinned to local position (-120, 0, 0) on every call,
                // which overrides any offset it gained since the last frame.
                attributeGrid.gameObject.transform.localPosition = new Vector3(-120f, 0f, 0f);
            }
        }

        /// <summary>
        /// When the fade-out finishes, the fade-in starts, with this object registered so that
        /// OnFinishedFadeIn is the next callback.
        /// </summary>
        public void OnFinishedFadeOut()
        {
            CommonUIManager commonUIManager = CommonUIManager.Instance;
            FadeUI fadeUI = commonUIManager.FadeUI;
            fadeUI.NotifyObj = this.gameObject;
            fadeUI.FadeIn(MenuConstants.SCENE_FADE_TIME);
        }

        /// <summary>
        /// Ends the fade sequence. It unregisters from the fade UI, re-enables taps and sends the
        /// move-in event to both the main root FSM and the header FSM.
        /// </summary>
        public void OnFinishedFadeIn()
        {
            CommonUIManager commonUIManager = CommonUIManager.Instance;
            FadeUI fadeUI = commonUIManager.FadeUI;
            fadeUI.NotifyObj = null;
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            menuUIInfo.IsButtonTapEnabled = true;

            SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
            this.headerFsm.Fsm.Event("DO_OBJECT_MOVE_IN");
        }

        //ヘルパーボタンリスト生成
        private void CreateButtonList()
        {
            // Builds the helper list in this order: remove the player's own entries, expand
            // passive skills, sort, apply the attribute filter, create buttons, optionally add the
            // no-helper button, then lay out. isInitializeComplete is set at the end so that
            // Update can start the move-in.
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            List<PlayerExtraMemberPacket> helperList = new List<PlayerExtraMemberPacket>();
            MasterDataContainer masterData = MasterDataContainer.GetInstance();
            Dictionary<int, MonsterMasterPacket> monsterMasterDictionary = masterData.MonsterMasterDictionary;

            //自分
            menuUIInfo.ExtraMemberPlayerSnapshotList.RemoveAll(snapShot =>
            {
                // Removes every entry whose snapshot belongs to the logged-in player. This changes
                // the shared list held by MenuUIInfo itself, so the entries stay removed after
                // this screen is gone.
                return snapShot.playerSnapshotPacket.playerId == PlayerObject.getInstance().PlayerId;
            });

            //モンスター定数が変わってしまった場合、存在しないモンスターがいる
            foreach (PlayerExtraMemberPacket p in menuUIInfo.ExtraMemberPlayerSnapshotList)
            {
                // Only the passive skill sort expands entries; every other sort copies each entry
                // through unchanged.
                if (menuUIInfo.HelperMonsterSortKind == PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL)
                {
                    //パッシブスキルマスターに紐付いた状態で生成
                    if (!monsterMasterDictionary.ContainsKey(p.playerSnapshotPacket.playerMonsterSnapshot.monsterId))
                    {
                        // A monster id missing from master data is kept here, but both button
                        // loops skip it later.
                        helperList.Add(p);
                    }
                    else
                    {
                        MonsterMasterPacket monsterMaster = monsterMasterDictionary[p.playerSnapshotPacket.playerMonsterSnapshot.monsterId];
                        List<MonsterPassiveSkillPacket> monsterPassiveSkillList = monsterMaster.passiveSkillPacketList;
                        if (monsterPassiveSkillList.Count > 0)
                        {
                            foreach (MonsterPassiveSkillPacket passive in monsterPassiveSkillList)
                            {
                                // One entry per passive skill, each on a cloned snapshot so the
                                // skillId values do not overwrite each other. For example, a
                                // monster with passives 10 and 12 becomes two list entries with
                                // skillId 10 and 12.
                                PlayerExtraMemberPacket helper = new PlayerExtraMemberPacket { friendPoint = p.friendPoint, extraMemberTypeCode = p.extraMemberTypeCode, playerSnapshotPacket = p.playerSnapshotPacket.ClonePacket() };
                                helper.playerSnapshotPacket.skillId = passive.passiveSkillId;
                                helperList.Add(helper);
                            }
                        }
                        else
                        {
                            // A monster with no passives keeps its original entry with skillId -1.
                            // This writes to the shared packet, not to a clone.
                            p.playerSnapshotPacket.skillId = -1;
                            helperList.Add(p);
                        }
                    }
                }
                else
                {
                    helperList.Add(p);
                }
            }

            Debug.Log("helperList.Count = " + helperList.Count);
            bool isDefaultDescending = false;
            // Rarity, speed, stamina and dash value sorts are passed to the comparer as descending
            // by default; every other sort kind is passed as not descending.
            switch (menuUIInfo.HelperMonsterSortKind)
            {
                case PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.RARITY:
                case PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.SPEED:
                case PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.STAMINA:
                case PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.DASH_VALUE:
                    isDefaultDescending = true;
                    break;
            }
            IComparer<PlayerExtraMemberPacket> comparer = new PlayerExtraMemberPacketComparer(menuUIInfo.HelperMonsterSortKind, isDefaultDescending);
            helperList.Sort(comparer);

            foreach (GameObject attributeSprObj in attributeSpriteObjList)
            {
                attributeSprObj.SetActive(false);
            }

            // Every attribute icon was hidden just above. With all attributes checked, every
            // helper is marked active and the sorted order stays as it is.
            if (menuUIInfo.IsHelperSortDialogAttributeAllCheck)
            {
                //全属性チェック時
                foreach (PlayerExtraMemberPacket playerExtraMember in helperList)
                {
                    playerExtraMember.playerSnapshotPacket.deactive = false;
                }
            }
            else if (menuUIInfo.HelperAttributeTypeCodeList.Count > 0)
            {
                // With specific attributes selected, the list is rebuilt so that helpers outside
                // them come last and are flagged deactive. That flag is written to the shared
                // snapshot packets.
                helperList = ResortHelperList(helperList);
                //選択された属性のアイコンを小窓に表示
                foreach (AttributeTypeCode typeCode in menuUIInfo.HelperAttributeTypeCodeList)
                {
                    // Shows the icon for each selected attribute, using the enum value as the
                    // array index; the grid then repositions the visible icons.
                    attributeSpriteObjList[(int)typeCode].SetActive(true);
                }
                attributeGrid.repositionNow = true;
                attributeGrid.Reposition();
            }

            // The three skill sorts go through SetSkillView, which adds skill name bars between
            // groups. The other sorts create plain buttons here.
            if (menuUIInfo.HelperMonsterSortKind == PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL
                || menuUIInfo.HelperMonsterSortKind == PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.LEADER_SKILL
                || menuUIInfo.HelperMonsterSortKind == PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.ACTION_SKILL)
            {
                this.SetSkillView(helperList);
            }
            else
            {
                helperCount = 0;
                // Entries with no monster snapshot, or whose monster id is missing from master
                // data, are skipped and not counted. helperCount can therefore be smaller than
                // helperList.Count.
                foreach (PlayerExtraMemberPacket helper in helperList)
                {
                    PlayerMonsterSnapshot playerMonsterSnapshot = helper.playerSnapshotPacket.playerMonsterSnapshot;
                    if (playerMonsterSnapshot == null)
                    {
                        continue;
                    }

                    if (!monsterMasterDictionary.ContainsKey(playerMonsterSnapshot.monsterId))
                    {
                        continue;
                    }

                    GameObject button = (GameObject)Instantiate(helperSelectBtnPref, Vector3.zero, Quaternion.identity);
                    button.transform.parent = helperSelectBtnParent.transform;
                    button.transform.localScale = Vector3.one;
                    button.transform.localPosition = Vector3.zero;
                    RaceHelperInfo info = button.GetComponent<RaceHelperInfo>();
                    info.Initialize(helper);
                    helperCount++;
                }
            }

            // The stage comes from the selected sub-stage if there is one; otherwise it is looked
            // up by the cached stage id, and the dictionary indexer throws if that id is absent.
            StagePacket stagePacket;
            if (menuUIInfo.SelectSubStage != null)
            {
                stagePacket = menuUIInfo.SelectSubStage.StageSchedule.stagePacket;
            }
            else
            {
                int stageId = RaceEntryDataCache.GetInstance().stageId;
                StageDataContainer stageData = StageDataContainer.GetInstance();
                stagePacket = stageData.StagePacketDictionary[stageId];
            }
            // The no-helper button is added only when helpers were listed and the stage's entry
            // rules set at least one restriction. The checked restrictions are an attribute list,
            // a maximum or minimum rarity, a monster id list, or a same-monster rule.
            if (helperCount > 0 && stagePacket != null && stagePacket.entryRulePacket != null)
            {
                EntryRulePacket entryRulePacket = stagePacket.entryRulePacket;
                bool isPossibleAddNoHelperBtn = false;
                if (entryRulePacket.attributeTypeCodeList != null && entryRulePacket.attributeTypeCodeList.Count > 0)
                {
                    isPossibleAddNoHelperBtn = true;
                }
                else if (entryRulePacket.maxRareCode != RareCode.INVALID)
                {
                    isPossibleAddNoHelperBtn = true;
                }
                else if (entryRulePacket.minRareCode != RareCode.INVALID)
                {
                    isPossibleAddNoHelperBtn = true;
                }
                else if (entryRulePacket.monsterIdList != null && entryRulePacket.monsterIdList.Count > 0)
                {
                    isPossibleAddNoHelperBtn = true;
                }
                else if (entryRulePacket.sameMonsterRuleCode != SameMonsterRuleCode.INVALID)
                {
                    isPossibleAddNoHelperBtn = true;
                }
                if (isPossibleAddNoHelperBtn)
                {
                    // Added after every helper button, so once the table repositions it appears at
                    // the end of the list.
                    NGUITools.AddChild(helperSelectBtnParent, noHelperSelectBtn);
                }
            }

            // Layout and scroll reset are done only when buttons exist. With zero helpers the
            // screen goes to the no-helper dialog instead.
            if (helperCount > 0)
            {
                helperSelectBtnParent.GetComponent<UITable>().repositionNow = true;
                helperSelectBtnParent.GetComponent<UITable>().Reposition();
                uiScrollView.ResetPosition();
                uiScrollBar.value = 0f;
            }

            // Update waits for this flag, together with isMoveInEnabled, before it starts the
            // move-in.
            isInitializeComplete = true;
        }

        //スキルソートした時のみ使用
        private void SetSkillView(List<PlayerExtraMemberPacket> helperList)
        {
            // Creates the helper buttons for the skill sorts and inserts a skill name bar before
            // each run of helpers that share a skill id. The incoming list must therefore already
            // be grouped by skill.
            Dictionary<long, PlayerMonsterPacket> playerMonsterDictionary = PlayerObject.getInstance().PlayerMonsterDictionary;
            MasterDataContainer masterData = MasterDataContainer.GetInstance();
            Dictionary<int, MonsterMasterPacket> monsterMasterDictionary = masterData.MonsterMasterDictionary;
            Dictionary<int, PassiveSkillMasterPacket> passiveSkillDictionary = masterData.PassiveSkillDictionary;
            Dictionary<int, LeaderSkillMasterPacket> leaderSkillDictionary = masterData.LeaderSkillDictionary;
            Dictionary<int, ActionSkillMasterPacket> actionSkillDictionary = masterData.ActionSkillDictionary;

            // The -9999 start value matches no skill id (not even -1 for no skill), so the first
            // listed helper always gets a bar.
            int skillId = -9999;
            PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND sortMode = MenuUIInfo.getInstance().HelperMonsterSortKind;
            GameObject barObj = null;
            this.helperCount = 0;
            // For example, helpers with skill ids 5, 5, 7, -1 produce bars 5, 7 and -1: three bars
            // and four buttons in total, with helperCount ending at 4.
            foreach (PlayerExtraMemberPacket helper in helperList)
            {
                PlayerMonsterSnapshot playerMonsterSnapshot = helper.playerSnapshotPacket.playerMonsterSnapshot;
                if (playerMonsterSnapshot == null)
                {
                    continue;
                }

                if (!monsterMasterDictionary.ContainsKey(playerMonsterSnapshot.monsterId))
                {
                    continue;
                }

                // Entries without a snapshot or a master entry were skipped above, so this lookup
                // cannot miss.
                MonsterMasterPacket monsterMasterPacket = monsterMasterDictionary[helper.playerSnapshotPacket.playerMonsterSnapshot.monsterId];
                int skillIdTmp = -1;
                string skillName = "-";
                switch (sortMode)
                {
                    case PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL:
                        // For passive sorts the id comes from the expanded snapshot. -1 gets the
                        // localised no-property text, and an id missing from the passive
                        // dictionary keeps the "-" placeholder.
                        skillIdTmp = helper.playerSnapshotPacket.skillId;
                        if (skillIdTmp == -1)
                        {
                            skillName = ExLocalization.Get("Menu_Common_NonProperty");
                        }
                        else if (passiveSkillDictionary.ContainsKey(skillIdTmp))
                        {
                            skillName = passiveSkillDictionary[skillIdTmp].passiveSkillName;
                        }
                        break;
                    case PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.LEADER_SKILL:
                        // Leader and action skill ids come from the monster master record. An
                        // unknown id leaves the name as "-" but still starts a new bar when it
                        // differs from the previous id.
                        skillIdTmp = monsterMasterPacket.leaderSkillId;
                        if (leaderSkillDictionary.ContainsKey(skillIdTmp))
                        {
                            skillName = leaderSkillDictionary[skillIdTmp].leaderSkillName;
                        }
                        break;
                    case PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.ACTION_SKILL:
                        skillIdTmp = monsterMasterPacket.actionSkillId;
                        if (actionSkillDictionary.ContainsKey(skillIdTmp))
                        {
                            skillName = actionSkillDictionary[skillIdTmp].actionSkillName;
                        }
                        break;
                    default:
                        break;
                }

                if (skillId != skillIdTmp)
                {
                    //スキル名バー
                    barObj = (GameObject)Instantiate(this.skillNameBarObj);
                    // The bar goes into the same table parent as the buttons, so creation order
                    // decides where it appears.
                    barObj.transform.parent = helperSelectBtnParent.transform;
                    barObj.transform.localScale = Vector3.one;
                    barObj.transform.localPosition = Vector3.zero;
                    SkillNameBar skillNameBar = barObj.GetComponent<SkillNameBar>();
                    UILabel label = skillNameBar.SkillNameLabel;
                    label.text = skillName;

                    skillId = skillIdTmp;
                }

                //ヘルパーボタン
                GameObject button = (GameObject)Instantiate(helperSelectBtnPref, Vector3.zero, Quaternion.identity);
                // helperCount counts only these buttons, not the bars.
                button.transform.parent = helperSelectBtnParent.transform;
                button.transform.localScale = Vector3.one;
                button.transform.localPosition = Vector3.zero;
                RaceHelperInfo info = button.GetComponent<RaceHelperInfo>();
                info.Initialize(helper);
                helperCount++;
            }

            // The table is repositioned here so that bars and buttons are laid out in the order
            // they were created.
            UITable uiTable = helperSelectBtnParent.GetComponent<UITable>();
            uiTable.repositionNow = true;
            uiTable.Reposition();
        }

        /// <summary>
        /// 指定属性が非アクティヴ状態の助っ人を最後尾に持ってくる。
        /// </summary>
        /// <param name="helperList">並び替える予定のListのコピー（参照渡しなので奥のListが変わってしまうので注意）</param>
        /// <returns></returns>
        private List<PlayerExtraMemberPacket> ResortHelperList(List<PlayerExtraMemberPacket> helperList)
        {
            // Returns a new list in which helpers whose attribute is in
            // HelperAttributeTypeCodeList come first and are flagged active, with the rest after
            // them flagged deactive. The input entries themselves are modified through their
            // deactive flag.
            List<PlayerExtraMemberPacket> resortList = new List<PlayerExtraMemberPacket>();
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            MasterDataContainer masterData = MasterDataContainer.GetInstance();
            Dictionary<int, MonsterMasterPacket> monsterMasterDictionary = masterData.MonsterMasterDictionary;

            // The skill sorts keep the skill grouping that SetSkillView needs: within each skill,
            // active helpers come first and deactive ones second.
            if (menuUIInfo.HelperMonsterSortKind == PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL
                || menuUIInfo.HelperMonsterSortKind == PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.ACTION_SKILL
                || menuUIInfo.HelperMonsterSortKind == PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.LEADER_SKILL)
            {
                //使用しているスキルごとにレアリティ順に並べて助っ人を表示するためのディクショナリ(アクティヴ状態のもの)
                Dictionary<int, List<PlayerExtraMemberPacket>> activeHelperDictionary = new Dictionary<int, List<PlayerExtraMemberPacket>>();
                //使用しているスキルごとにレアリティ順に並べて助っ人を表示するためのディクショナリ(非アクティヴ状態のもの)
                Dictionary<int, List<PlayerExtraMemberPacket>> deActiveHelperDictionary = new Dictionary<int, List<PlayerExtraMemberPacket>>();
                // スキルが存在しない助っ人用に初期状態で-1を追加しておく
                activeHelperDictionary.Add(-1, new List<PlayerExtraMemberPacket>());
                // Both dictionaries start with a -1 key, so the final AddRange calls on -1 always
                // find a list, even when every helper has a skill.
                deActiveHelperDictionary.Add(-1, new List<PlayerExtraMemberPacket>());
                foreach (PlayerExtraMemberPacket helper in helperList)
                {
                    // -1 stays the key for helpers whose monster is missing from master data; they
                    // always go to the deactive side.
                    int skillId = -1;
                    if (monsterMasterDictionary.ContainsKey(helper.playerSnapshotPacket.playerMonsterSnapshot.monsterId))
                    {
                        MonsterMasterPacket monsterMasterPacket = monsterMasterDictionary[helper.playerSnapshotPacket.playerMonsterSnapshot.monsterId];
                        switch (menuUIInfo.HelperMonsterSortKind)
                        {
                            case PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL:
                                skillId = helper.playerSnapshotPacket.skillId;
                                break;
                            case PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.ACTION_SKILL:
                                skillId = monsterMasterPacket.actionSkillId;
                                break;
                            case PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.LEADER_SKILL:
                                skillId = monsterMasterPacket.leaderSkillId;
                                break;
                        }
                        // Within each skill bucket, helpers are added in the incoming sorted
                        // order, so the earlier sort order is kept inside each group.
                        if (menuUIInfo.HelperAttributeTypeCodeList.Contains(helper.playerSnapshotPacket.attributeTypeCode))
                        {
                            helper.playerSnapshotPacket.deactive = false;
                            if (!activeHelperDictionary.ContainsKey(skillId))
                            {
                                //スキルがまだディクショナリにない場合、新しく登録する
                                activeHelperDictionary.Add(skillId, new List<PlayerExtraMemberPacket>());
                            }
                            activeHelperDictionary[skillId].Add(helper);
                        }
                        else
                        {
                            helper.playerSnapshotPacket.deactive = true;
                            if (!deActiveHelperDictionary.ContainsKey(skillId))
                            {
                                //スキルがまだディクショナリにない場合、新しく登録する
                                deActiveHelperDictionary.Add(skillId, new List<PlayerExtraMemberPacket>());
                            }
                            deActiveHelperDictionary[skillId].Add(helper);
                        }
                    }
                    else
                    {
                        // A monster unknown to master data is always deactive, whatever its
                        // attribute.
                        helper.playerSnapshotPacket.deactive = true;
                        if (!deActiveHelperDictionary.ContainsKey(skillId))
                        {
                            //スキルがまだディクショナリにない場合、新しく登録する
                            deActiveHelperDictionary.Add(skillId, new List<PlayerExtraMemberPacket>());
                        }
                        deActiveHelperDictionary[skillId].Add(helper);
                    }
                }

                // Buckets are emitted in the order the matching master skill dictionary enumerates
                // its keys. For each key, its active bucket comes before its deactive bucket.
                switch (menuUIInfo.HelperMonsterSortKind)
                {
                    case PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.PASSIVE_SKILL:
                        Dictionary<int, PassiveSkillMasterPacket> passiveSkillDictionary = MasterDataContainer.GetInstance().PassiveSkillDictionary;
                        // Only bucket keys that are also keys of the master skill dictionary are
                        // emitted in this loop.
                        foreach (KeyValuePair<int, PassiveSkillMasterPacket> passiveSkillDic in passiveSkillDictionary)
                        {
                            if (activeHelperDictionary.ContainsKey(passiveSkillDic.Key))
                            {
                                resortList.AddRange(activeHelperDictionary[passiveSkillDic.Key]);
                            }
                            if (deActiveHelperDictionary.ContainsKey(passiveSkillDic.Key))
                            {
                                resortList.AddRange(deActiveHelperDictionary[passiveSkillDic.Key]);
                            }
                        }
                        break;
                    case PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.ACTION_SKILL:
                        Dictionary<int, ActionSkillMasterPacket> actionSkillDictionary = MasterDataContainer.GetInstance().ActionSkillDictionary;
                        foreach (KeyValuePair<int, ActionSkillMasterPacket> actionSkillDic in actionSkillDictionary)
                        {
                            if (activeHelperDictionary.ContainsKey(actionSkillDic.Key))
                            {
                                resortList.AddRange(activeHelperDictionary[actionSkillDic.Key]);
                            }
                            if (deActiveHelperDictionary.ContainsKey(actionSkillDic.Key))
                            {
                                resortList.AddRange(deActiveHelperDictionary[actionSkillDic.Key]);
                            }
                        }
                        break;
                    case PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND.LEADER_SKILL:
                        Dictionary<int, LeaderSkillMasterPacket> leaderSkillDictionary = MasterDataContainer.GetInstance().LeaderSkillDictionary;
                        foreach (KeyValuePair<int, LeaderSkillMasterPacket> leaderSkillDic in leaderSkillDictionary)
                        {
                            if (activeHelperDictionary.ContainsKey(leaderSkillDic.Key))
                            {
                                resortList.AddRange(activeHelperDictionary[leaderSkillDic.Key]);
                            }
                            if (deActiveHelperDictionary.ContainsKey(leaderSkillDic.Key))
                            {
                                resortList.AddRange(deActiveHelperDictionary[leaderSkillDic.Key]);
                            }
                        }
                        break;
                }

                //スキルなし
                resortList.AddRange(activeHelperDictionary[-1]);
                // The no-skill group comes last, active before deactive.
                resortList.AddRange(deActiveHelperDictionary[-1]);
            }
            else
            {
                // For non-skill sorts this is a stable split. For example, with fire selected, [A
                // fire, B water, C fire] becomes [A, C, B], with only B flagged deactive.
                List<PlayerExtraMemberPacket> activeHelperList = new List<PlayerExtraMemberPacket>();
                List<PlayerExtraMemberPacket> deActiveHelperList = new List<PlayerExtraMemberPacket>();
                foreach (PlayerExtraMemberPacket helper in helperList)
                {
                    if (menuUIInfo.HelperAttributeTypeCodeList.Contains(helper.playerSnapshotPacket.attributeTypeCode))
                    {
                        helper.playerSnapshotPacket.deactive = false;
                        activeHelperList.Add(helper);
                    }
                    else
                    {
                        helper.playerSnapshotPacket.deactive = true;
                        deActiveHelperList.Add(helper);
                    }
                }
                // Active helpers are placed first and deactive ones after them, each group in its
                // original order.
                resortList.AddRange(activeHelperList);
                resortList.AddRange(deActiveHelperList);
            }

            return resortList;
        }
    }
}
