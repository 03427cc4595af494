/*
 * Builds a paged list of the player's saved teams and shows the team last entered in the current
 * race series, so that lineup can be copied onto the team on screen. Awake calls CreateButtonInfo,
 * which makes one page per team, fills the history panel and works out which history monsters are
 * no longer owned. The private On* methods are state-machine messages; each does its step and
 * moves the machine on through SetUIManagerFsmEvent. Update polls the team-edit API while a call
 * is running. Otherwise it handles move-in, the back key and the page arrows. Tap and hold
 * handlers lock input through menuUIInfo.IsButtonTapEnabled until the next state turns it back on.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Monster.Data;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Data;

namespace Gallerex.MonsterDash.Menu.Race.TeamHistory
{
public class RaceTeamHistoryUIManager : BaseUIManager
    {
    /// <summary>
    /// Panel filled in CreateButtonInfo from the last race-entry team rather than from a saved
    /// team.
    /// </summary>
    [SerializeField]
    private TeamHistoryInfo historyTeamInfo;

    /// <summary>
    /// Cloned once per saved team; each clone must carry a TeamHistoryInfo component.
    /// </summary>
    [SerializeField]
    private Object teamItemPref;

    [SerializeField]
    private GameObject teamItemParent;

    /// <summary>
    /// One page per saved team. CurrentPage is used directly as the team id and as the index into
    /// PlayerObject's TeamList.
    /// </summary>
    [SerializeField]
    private UIPagedView pagedView;

    /// <summary>
    /// Arrow sprites are hidden in Awake and set each frame in Update while the information panel
    /// is shown.
    /// </summary>
    [SerializeField]
    private UISprite pageLeft;

    [SerializeField]
    private UISprite pageRight;

    /// <summary>
    /// Shown while a dialog or API step blocks the screen, hidden again when the list is shown.
    /// </summary>
    [SerializeField]
    private GameObject shadowPanelObj;

    /// <summary>
    /// Enabled while a dialog is open and disabled in OnShowList.
    /// </summary>
    [SerializeField]
    private BoxCollider2D backSceneBtnColliderBlock;

    GameObject menuUI;

    /// <summary>
    /// True means the detail view is built from monsterDetailMonsterId (a master id); false means
    /// from monsterDetailMuId (an owned monster). -1 in either id means nothing was chosen.
    /// </summary>
    private bool isMonsterDetailType = false;
    private long monsterDetailMuId = -1;
    private int monsterDetailMonsterId = -1;

    private CommonUIManager commonUIManager;

    private MenuUIInfo menuUIInfo;
    private MenuUIManager menuUIManager;

    private MonsterDataCache monsterDataCache;

    /// <summary>
    /// While true, Update only polls the API and skips the back key, move-in and arrow handling.
    /// </summary>
    private bool isTeamEditApiConnect = false;

    private TeamEditApiManager teamEditApiManager;

    private MenuConstants.API_STATE teamEditApiState = MenuConstants.API_STATE.Invalid;

    /// <summary>
    /// Makes OnShowList jump to the selected team only on the first entry, so later returns keep
    /// the current page.
    /// </summary>
    private bool isFirstShowList = true;

    /// <summary>
    /// All three flags are set in CreateButtonInfo. They decide whether the apply button goes
    /// through a dialog and which dialog OnShowDialog opens.
    /// </summary>
    private bool isHistoryTeamMonsterNone = false;
    private bool isHistoryTeamLeaderNone = false;
    private bool isHistoryTeamAllMonsterNone = false;

    /// <summary>
    /// Exactly four muids indexed by team member code 0-3, with -1 where the history slot is empty
    /// or the monster is no longer owned; OnTeamEditInit copies them into the edited team.
    /// </summary>
    private List<long> monsterTeamEditorMuIdList = new List<long>();

    /////////////////////////////////////////////////////////////////
    // MonoBehaviour Messages
    /////////////////////////////////////////////////////////////////
    private void Awake()
        {
        // Routes dialog button and close callbacks to this object.
        commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
        commonDialogUIManager.NotifyObj = this.gameObject;

        commonUIManager = Singleton<CommonUIManager>.Instance;

        menuUIInfo = MenuUIInfo.getInstance();
        menuUIManager = MenuUIManager.Instance;

        monsterDataCache = MonsterDataCache.getInstance();

        // Sets isInitializeComplete at its end, which Update waits for before sending the move-in
        // events.
        CreateButtonInfo();

        pageLeft.enabled = false;
        pageRight.enabled = false;
        }

    // Use this for initialization
    private void Start()
        {
        }

    // Update is called once per frame
    private void Update()
        {
        if (isTeamEditApiConnect && teamEditApiManager != null)
            {
            switch (teamEditApiState)
                {
                case MenuConstants.API_STATE.Start:
                    {
                    break;
                    }

                case MenuConstants.API_STATE.Waiting:
                    {
                    // A finished call with no team packet stays in Waiting and is checked again
                    // next frame.
                    if (teamEditApiManager.IsApiComplete())
                        {
                        if (teamEditApiManager.GetAllTeamPacket() != null)
                            {
                            teamEditApiState = MenuConstants.API_STATE.Finish;
                            }
                        }
                    else if (teamEditApiManager.IsApiError() || teamEditApiManager.IsApiMaintenance())
                        {
                        // Retry sends the same DO_TEAM_EDIT event as the apply button and resets
                        // the state to Start, where polling does nothing until the state is set
                        // again.
                        if (teamEditApiManager.Retry)
                            {
                            teamEditApiState = MenuConstants.API_STATE.Start;
                            SetUIManagerFsmEvent("DO_TEAM_EDIT");
                            }
                        else if (teamEditApiManager.GiveUp)
                            {
                            // Giving up stops polling and keeps the menu locked under the shadow
                            // panel before leaving through DO_GIVEUP.
                            isTeamEditApiConnect = false;
                            menuUIManager.IsMenuButtonTapEnabled = false;
                            shadowPanelObj.SetActive(true);
                            SetUIManagerFsmEvent("DO_GIVEUP");
                            }
                        }
                    break;
                    }

                case MenuConstants.API_STATE.Finish:
                    {
                    // Cleared first so the next frame returns to the normal input branch.
                    isTeamEditApiConnect = false;
                    SetUIManagerFsmEvent("DO_NEXT");
                    break;
                    }

                default:
                    break;
                }
            }
        else
            {
            CheckAndroidKeyTap();

            // Runs once: the flag is cleared, and the early return skips arrow updates for this
            // frame.
            if (isMoveInEnabled && isInitializeComplete)
                {
                isMoveInEnabled = false;
                SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
                SetUIManagerFsmEvent("DO_NEXT");
                return;
                }

            if (isShowInformationPanel)
                {
                // The single-page check comes first so one team hides both arrows. With 3 pages:
                // page 0 shows only the right arrow, page 2 only the left, page 1 both.
                if (pagedView.totalPages == 1)
                    {
                    pageLeft.enabled = false;
                    pageRight.enabled = false;
                    }
                else if (pagedView.CurrentPage == 0)
                    {
                    pageLeft.enabled = false;
                    pageRight.enabled = true;
                    }
                else if (pagedView.CurrentPage + 1 == pagedView.totalPages)
                    {
                    pageLeft.enabled = true;
                    pageRight.enabled = false;
                    }
                else
                    {
                    pageLeft.enabled = true;
                    pageRight.enabled = true;
                    }
                }
            }
        }

    public override void OnClosedErrorDialog()
        {
        // Advances the state machine after an error dialog closes.
        SetUIManagerFsmEvent("DO_NEXT");
        }

    public void OnClosedConfirmDialog()
        {
        // yesOrNo is set by OnTapDialogProc (LeftBtn or RightBtn) before the confirm dialog
        // closes. YES applies the history lineup; NO returns to the list and unlocks input.
        if (yesOrNo == YES_NO.YES)
            {
            SetUIManagerFsmEvent("DO_TEAM_EDIT");
            }
        else
            {
            SetUIManagerFsmEvent("DO_NEXT");
            menuUIManager.IsMenuButtonTapEnabled = true;
            menuUIInfo.IsButtonTapEnabled = true;
            shadowPanelObj.SetActive(false);
            }
        }

    /////////////////////////////////////////////////////////////////
    // StateMachine Messages
    /////////////////////////////////////////////////////////////////
    private void OnInitialize()
        {
        menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_RACE_TEAM_HISTORY;
        }

    private void OnShowList()
        {
        errKind = ERROR_KIND.NONE;

        // The selected team id from the shared cache picks the starting page and is rewritten
        // after a successful edit.
        MonsterTeamEditData data = monsterDataCache.MonsterTeamEditSelectedData;

        int selectTeamId = data.TeamId;
        Debug.Log("selectTeamId [" + selectTeamId + "]");

        if (isFirstShowList)
            {
            pagedView.gotoPage(selectTeamId);
            isFirstShowList = false;
            }

        // Only ever turns the arrow updates on, and only when the selected team id is 0.
        if (selectTeamId == 0)
            {
            isShowInformationPanel = true;
            }

        backSceneBtnColliderBlock.enabled = false;

        shadowPanelObj.SetActive(false);

        EnableTapButton();
        }

    private void OnShowDialog()
        {
        menuUIInfo.IsButtonTapEnabled = false;
        backSceneBtnColliderBlock.enabled = true;

        // The current page indexes this list to fill the team name into the dialog text.
        List<TeamPacket> teamPacketList = PlayerObject.getInstance().TeamList;

        // Checks run in priority order, with every monster missing first. Because a missing leader
        // also sets isHistoryTeamMonsterNone, a missing leader shows the leader dialog on page 0
        // only; on other pages it reaches the confirm dialog below.
        if (isHistoryTeamAllMonsterNone)
            {
            InformationDialog infoDialog = commonDialogUIManager.InfoDialog;
            string title = ExLocalization.Get("Menu_Race_Team_History_Dialog3_Title");
            string desc = ReplaceTagText.ReplaceKey("Menu_Race_Team_History_Dialog3_Detail",
                                                "[SelectRaceTeamName]",
                                                teamPacketList[pagedView.CurrentPage].monsterTeamName);

            // OK-only dialog; its OKBtn tap in OnTapDialogProc sends DO_NEXT.
            infoDialog.initWithOKBtn(0, 608, 450, title, desc, null);
            commonDialogUIManager.NotifyObj = this.gameObject;

            commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2.0f, false);
            }
        else if (isHistoryTeamLeaderNone && pagedView.CurrentPage == 0)
            {
            InformationDialog infoDialog = commonDialogUIManager.InfoDialog;
            string title = ExLocalization.Get("Menu_Race_Team_History_Dialog1_Title");
            string desc = ReplaceTagText.ReplaceKey("Menu_Race_Team_History_Dialog1_Detail",
                                                "[SelectRaceTeamName]",
                                                teamPacketList[pagedView.CurrentPage].monsterTeamName);

            infoDialog.initWithOKBtn(0, 608, 450, title, desc, null);
            commonDialogUIManager.NotifyObj = this.gameObject;

            commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 2.0f, false);
            }
        else if (isHistoryTeamMonsterNone)
            {
            ConfirmDialog dialogA = commonDialogUIManager.ConfirmDialogTypeA;
            string title = ExLocalization.Get("Menu_Race_Team_History_Dialog2_Title");
            string desc = ReplaceTagText.ReplaceKey("Menu_Race_Team_History_Dialog2_Detail",
                                                "[SelectRaceTeamName]",
                                                teamPacketList[pagedView.CurrentPage].monsterTeamName);
            string leftLabel = ExLocalization.Get("Common_Back");
            string rightLabel = ExLocalization.Get("Menu_Race_Team_History_Dialog2_Button1");

            commonDialogUIManager.NotifyObj = this.gameObject;

            // The left and right buttons become LeftBtn/RightBtn taps, whose answer
            // OnClosedConfirmDialog reads.
            commonDialogUIManager.ConfirmDialogTypeA.initWithBtn(0, 608, 360, title, desc, leftLabel, rightLabel);
            commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.CONFIRM_TYPE_A, 2.0f, false);
            }

        // Runs even when no flag matched and no dialog was opened.
        menuUIManager.IsMenuButtonTapEnabled = false;
        shadowPanelObj.SetActive(true);
        }

    private void OnTeamEditInit()
        {
        int mainTeamId = pagedView.CurrentPage;

        Debug.Log("mainTeamId [" + mainTeamId + "]");

        TeamEditPacket mainTeamEditPacket = null;
        // Every saved team is sent, with only the current page's team changed.
        List<TeamEditPacket> teamEditPacketList = new List<TeamEditPacket>();

        List<TeamPacket> teamPacketList = PlayerObject.getInstance().TeamList;

        for (int i = 0; i < teamPacketList.Count; i++)
            {
            TeamPacket teamPacket = teamPacketList[i];

            int teamId = teamPacket.monsterTeamId;
            List<long> muIdList = teamPacket.playerMonsterMuidList;

            // The muid list is copied so the slot overwrite below leaves PlayerObject's team list
            // untouched.
            TeamEditPacket teamEditPacket = new TeamEditPacket
                {
                monsterTeamId           = teamId,
                playerMonsterMuidList   = new List<long>(muIdList),
                };
            if (mainTeamId == teamId)
                {
                mainTeamEditPacket = teamEditPacket;
                }

            teamEditPacketList.Add(teamEditPacket);
            }

        // Each slot is overwritten from monsterTeamEditorMuIdList, which has four entries, so the
        // team must have at most four muids. For example, history [10, 20, 30, 40] with 30 no
        // longer owned gives [10, 20, -1, 40].
        List<long> muidList = mainTeamEditPacket.playerMonsterMuidList;

        for (int i = 0; i < muidList.Count; i++)
            {
            muidList[i] = monsterTeamEditorMuIdList[i];
            }

        // Stores the packet back at index mainTeamId, so list position and team id are expected to
        // match.
        teamEditPacketList[mainTeamId] = mainTeamEditPacket;

        teamEditApiManager = TeamEditApiManager.Instance;
        teamEditApiManager.StartApi(this.gameObject, mainTeamId, teamEditPacketList);
        // Update polls from Waiting; DO_NEXT moves the machine into its wait state.
        teamEditApiState = MenuConstants.API_STATE.Waiting;
        isTeamEditApiConnect = true;
        SetUIManagerFsmEvent("DO_NEXT");
        }

    private void OnTeamEditWait()
        {
        ///////////////////////////////
        // API通信を中止しない場合は
        // ここで何もしなくてよい
        ///////////////////////////////
        }

    private void OnTeamEditResult()
        {
        AllTeamPacket allTeamPacket = teamEditApiManager.GetAllTeamPacket();

        bool isAllTeamPacketOk = true;

        // Both lists must be present; if either is null the result counts as an application error
        // and nothing cached is replaced.
        if (allTeamPacket.teamPacketList == null)
            {
            Debug.Log("teamPacketList is Null");
            isAllTeamPacketOk = false;
            }

        if (allTeamPacket.playerMonsterPacketList == null)
            {
            Debug.Log("playMonsterPacketList is Null");
            isAllTeamPacketOk = false;
            }

        if (!isAllTeamPacketOk)
            {
            errKind = ERROR_KIND.APPLICATION;
            SetUIManagerFsmEvent("DO_ERROR");
            return;
            }

        PlayerObject playerObj = PlayerObject.getInstance();
        // Replaces the cached player status and team list with the server's response.
        playerObj.PlayerStatus = allTeamPacket.playerStatusPacket;
        playerObj.TeamList = allTeamPacket.teamPacketList;

        MonsterTeamEditData data = monsterDataCache.MonsterTeamEditSelectedData;
        // Remembers the edited team so the list reopens on this page.
        data.TeamId = pagedView.CurrentPage;

        SetUIManagerFsmEvent("DO_NEXT");
        }

    private void OnShowMonsterDetail()
        {
        MonsterDetailUI monsterDetailUI = commonUIManager.MonsterDetailUI;
        monsterDetailUI.NotifyObj = this.gameObject;

        // The hold handler sets the detail type and id before the move-out that leads here.
        if (isMonsterDetailType)
            {
            if (monsterDetailMonsterId != -1)
                {
                MasterDataContainer masterData = MasterDataContainer.GetInstance();
                // The dictionary indexer throws KeyNotFoundException if the id is not in master
                // data.
                MonsterMasterPacket monsterMasterPacket = masterData.MonsterMasterDictionary[monsterDetailMonsterId];
                monsterDetailUI.InitializeFromMonsterMasterPacket(monsterMasterPacket, 0f, 0f, 1, 1, 1);
                commonUIManager.ShowMonsterDetailUI();
                }
            else
                {
                //ERROR
                }
            }
        else
            {
            if (monsterDetailMuId != -1)
            {
            monsterDetailUI.InitializeFromMuId(monsterDetailMuId);
            commonUIManager.ShowMonsterDetailUI();
            }
                else
            {
            //ERROR
            }
            }
        }

    private void OnGoBackScene()
        {
        // Same scene switch as the back button in OnTapProc.
        SetMainRootFsmString("NextSceneName", "RaceTeamSelect");
        SetMainRootFsmEvent("DO_SCENE_SWITCH");
        }

    ////////////////////////////////////////////////////////////////////
    // Tap Proc
    ////////////////////////////////////////////////////////////////////
    public override void OnTapProc(ButtonName btnName)
        {
        string buttonName = btnName.getButtonName();

        Debug.Log("RaceTeamHistory.OnTapProc() : btnName [" + buttonName + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");

        // Every button is ignored while taps are locked by a dialog, API call or detail view.
        if (menuUIInfo.IsButtonTapEnabled == false)
            return;

        switch (buttonName)
            {
            case "BackSceneBtn":
                menuUIInfo.IsButtonTapEnabled = false;

                // Set before any open dialog is closed as the scene switches.
                isDialogCloseEventDisabled = true;
                Singleton<SoundManager>.Instance.PlaySe("se01", false, 1.0f);

                if (commonDialogUIManager.IsDialogOpen)
                    commonDialogUIManager.OnCloseDialog();

                SetMainRootFsmString("NextSceneName", "RaceTeamSelect");
                SetMainRootFsmEvent("DO_SCENE_SWITCH");
                break;

            case "RaceHistoryApplyBtn":
                menuUIInfo.IsButtonTapEnabled = false;

                Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);

                // Any missing history monster goes to OnShowDialog for a warning or confirmation;
                // a fully owned history team is applied at once.
                if (isHistoryTeamLeaderNone || isHistoryTeamMonsterNone || isHistoryTeamAllMonsterNone)
                    {
                    SetUIManagerFsmEvent("DO_NEXT");
                    }
                else
                    {
                    SetUIManagerFsmEvent("DO_TEAM_EDIT");
                    }
                break;
            }
        }

    public override void OnTapDialogProc(ButtonName btnName)
        {
        string buttonName = btnName.getButtonName();

        Debug.Log("RaceTeamSelect.OnTapDialogProc() : btnName [" + buttonName + "]");
        if (!menuUIInfo.IsButtonTapEnabled)
            {
            return;
            }

        switch (buttonName)
            {
            // Left and right only record the answer and close the dialog; OnClosedConfirmDialog
            // then acts on yesOrNo.
            case "LeftBtn":
                commonDialogUIManager.OnCloseDialog();
                yesOrNo = YES_NO.NO;
                break;

            case "RightBtn":
                commonDialogUIManager.OnCloseDialog();
                yesOrNo = YES_NO.YES;
                break;

            case "OKBtn":
                commonDialogUIManager.OnCloseDialog();
                SetUIManagerFsmEvent("DO_NEXT");
                break;

            // The back key closes the dialog and cancels instead of answering.
            case "BackKeyBtn":
                Singleton<SoundManager>.Instance.PlaySe("se01", false, 1.0f);
                commonDialogUIManager.OnCloseDialog();
                SetUIManagerFsmEvent("DO_CANCEL");
                break;
            }
        }

    ////////////////////////////////////////////////////////////////////
    // MonsterIcon Proc
    ////////////////////////////////////////////////////////////////////
    public void OnHoldMonsterMuId(long muId)
        {
        Debug.Log("OnHoldMonsterMuId(" + muId + ")");
        // -1 marks an empty or unowned slot, which shows no owned detail.
        if (muId == -1)
            {
            return;
            }

        if (!menuUIInfo.IsButtonTapEnabled)
            {
            return;
            }

        // Stores the muid and detail type that OnShowMonsterDetail reads, then locks taps before
        // the move-out.
        monsterDetailMuId = muId;
        menuUIInfo.IsButtonTapEnabled = false;
        isMonsterDetailType = false;

        Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);

        SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
        }

    /// <summary>
    /// Same flow as OnHoldMonsterMuId, keyed by master monster id, for slots whose monster is not
    /// owned.
    /// </summary>
    public void OnHoldMonsterId(int monsterId)
        {
        Debug.Log("OnHoldMonsterId(" + monsterId + ")");
        if (monsterId == -1)
            {
            return;
            }

        if (!menuUIInfo.IsButtonTapEnabled)
            {
            return;
            }

        monsterDetailMonsterId = monsterId;
        menuUIInfo.IsButtonTapEnabled = false;
        isMonsterDetailType = true;

        Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);

        SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
        }

    /////////////////////////////////////////////////////////////////
    // MonsterDetailUI Messages
    /////////////////////////////////////////////////////////////////
    public void OnFinishedFadeOut()
        {
        FadeUI fadeUI = commonUIManager.FadeUI;
        // Keeps this object as the fade target so the fade-in that follows also reports back here.
        fadeUI.NotifyObj = this.gameObject;
        fadeUI.FadeIn(MenuConstants.SCENE_FADE_TIME);
        }

    public void OnFinishedFadeIn()
        {
        FadeUI fadeUI = commonUIManager.FadeUI;
        // Detaches from the fade, restores taps and moves the root and header back in.
        fadeUI.NotifyObj = null;
        menuUIInfo.IsButtonTapEnabled = true;
        SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
        headerFsm.Fsm.Event("DO_OBJECT_MOVE_IN");
        }

    ////////////////////////////////////////////////////////////////////
    // Other Proc
    ////////////////////////////////////////////////////////////////////
    private void CreateButtonInfo()
        {
        PlayerObject playerObj = PlayerObject.getInstance();
        Dictionary<long, PlayerMonsterPacket> playerMonsterDictionary
                = playerObj.PlayerMonsterDictionary;

        List<TeamPacket> teamPacketList = playerObj.TeamList;
        // Pages are created in TeamList order, which is why a page index can stand for a team.
        foreach (TeamPacket teamPacket in teamPacketList)
            {
            GameObject teamItemObj = Instantiate(teamItemPref,
                                        new Vector3 (0, 0, 0),
                                        Quaternion.identity) as GameObject;

            teamItemObj.SetActive(true);
            teamItemObj.transform.parent = teamItemParent.transform;
            teamItemObj.transform.localScale = Vector3.one;

            TeamHistoryInfo teamHistoryInfo = teamItemObj.GetComponent<TeamHistoryInfo>();
            teamHistoryInfo.init(teamPacket);
            }

        // The grid is laid out once after all items are added, and the page count follows the team
        // count.
        teamItemParent.GetComponent<UIGrid>().Reposition();
        pagedView.totalPages = teamPacketList.Count;

        historyTeamInfo.init(monsterDataCache.CurrentRaceSeriesLastEntryTeamPacket);

        // Starts true and is cleared by the first owned entry. For entries {leader missing, one
        // owned}: AllMonsterNone becomes false, MonsterNone true, LeaderNone true. An empty entity
        // list leaves AllMonsterNone true.
        isHistoryTeamAllMonsterNone = true;

        foreach (PlayerMonsterTeamEntity entry
                    in monsterDataCache.CurrentRaceSeriesLastEntryTeamPacket.monsterTeamEntityList)
            {
            if (!playerMonsterDictionary.ContainsKey(entry.muid))
                {
                isHistoryTeamMonsterNone = true;
                if (entry.teamMemberCode == TeamMemberCode.LEADER)
                    {
                    isHistoryTeamLeaderNone = true;
                    }
                }
            else
                {
                isHistoryTeamAllMonsterNone = false;
                }
            }

        monsterTeamEditorMuIdList.Clear();
        // Slots 0-3 are found by team member code cast to int. Find returns the first match or
        // null, and a missing slot gets -1.
        for (int i = 0; i < 4; i++)
            {
            PlayerMonsterTeamEntity entry
                = monsterDataCache.CurrentRaceSeriesLastEntryTeamPacket.monsterTeamEntityList.Find(
                        delegate(PlayerMonsterTeamEntity v) { return (int)v.teamMemberCode == i; } );

            if (entry != null)
                {
                if (!playerMonsterDictionary.ContainsKey(entry.muid))
                    {
                    monsterTeamEditorMuIdList.Add(-1);
                    }
                else
                    {
                    monsterTeamEditorMuIdList.Add(entry.muid);
                    }
                }
            else
                {
                monsterTeamEditorMuIdList.Add(-1);
                }
            }

        // Lets Update start the move-in.
        isInitializeComplete = true;
        }

    private void EnableTapButton()
        {
        // Unlocks every input path that the dialog, API and hold handlers turn off.
        menuUIInfo.IsButtonTapEnabled        = true;
        menuUIInfo.IsDateChangeCheckEnabled  = true;
        menuUIManager.IsMenuButtonTapEnabled = true;

        shadowPanelObj.SetActive(false);
        }

    /////////////////////////////////////////////////////////////////
    // Private Static Variable
    /////////////////////////////////////////////////////////////////
    private static Dictionary<string, int> teamToIntDictionary;
    private static Dictionary<string, int> intToTeamDictionary;
    }
}
