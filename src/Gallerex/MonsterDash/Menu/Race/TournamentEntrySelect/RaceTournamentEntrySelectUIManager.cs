/*
 * Drives the race tournament entry select screen, where the player can host, join by code, or look
 * for another tournament. Awake registers the static instance and builds the banner list and
 * button visibility, ending by marking initialization complete. Update then fires the move-in FSM
 * events once, when both that flag and isMoveInEnabled are set. OnShowList skips ahead when too
 * many monsters are set, and OnShowDialog opens the shared monster-overflow dialog. Tap handling
 * is gated on the shared tap flag. It records the owner or guest role both in MenuUIInfo and in
 * RaceEntryDataCache, then changes scene through the main FSM.
 */
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Variation;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Packet;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Race.TournamentEntrySelect {
public class RaceTournamentEntrySelectUIManager : BaseUIManager {
    // バナー格納用オブジェクト
    [SerializeField]
    private Banner banner;

    // 参加ボタン1の親オブジェクト
    [SerializeField]
    private GameObject participateBtn1Obj;

    // 参加ボタン2の親オブジェクト
    [SerializeField]
    private GameObject participateBtn2Obj;

    //////////////////////////
    //// インスタンス変数
    //////////////////////////

    // このクラスのインスタンス
    private static RaceTournamentEntrySelectUIManager instance;

    ////////////////////////
    //// プロパティ
    ////////////////////////

    // カスタムプロパティ
    public static RaceTournamentEntrySelectUIManager Instance {
        get {
            // Holds whichever instance last ran Awake, and is null until one has.
            return instance;
        }
    }

    ////////////////////////
    //// 初期化系メソッド
    ////////////////////////

    // インスタンス初期化
    void Awake() {
        instance = this;
        // Building the buttons in Awake means the banners are ready before Start and before Update
        // can trigger the move-in.
        CreateButtonInfo();        
    }

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        // The back-key check runs every frame, even before initialization completes.
        CheckAndroidKeyTap();

        // 画面モード切り替え(戻る遷移時は除外)
        if (isMoveInEnabled
            && isInitializeComplete) {
            // The flag is cleared before the events are sent, so the move-in fires only once per
            // enable.
            isMoveInEnabled = false;

            SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");

            SetUIManagerFsmEvent("DO_NEXT");
        }
    }

    // 初期化
    private void OnInitialize() {
        MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
        menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_RACE_TOURNAMENT_ENTRY_SELECT;
    }

    // 表示中リスト初期化
    private void OnShowList() {
        // モンスター数によるスキップチェック
        PlayerObject playerObject = PlayerObject.getInstance();

        List<PlayerMonsterPacket> playerMonsterList = playerObject.PlayerMonsterList;
        int validPlayerMonsterCount = 0;
        // Only monsters with status SET are counted; any other status is ignored.
        foreach (PlayerMonsterPacket playerMonsterPacket in playerMonsterList) {
            if (playerMonsterPacket.monsterStatusCode == MonsterStatusCode.SET) {
                validPlayerMonsterCount ++;
            }
        }

        PlayerStatusPacket playerStatusPacket = playerObject.PlayerStatus;
        int maxPlayerMonsterCount = playerStatusPacket.monsterBoxSize;
        // The comparison is strict. With a box size of 3, three SET monsters still show the list,
        // while four send DO_NEXT and skip it.
        if (validPlayerMonsterCount > maxPlayerMonsterCount) {
            // モンスター所持限界に達している場合は、遷移スキップ
            SetUIManagerFsmEvent("DO_NEXT");
            return;
        }

        MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
        menuUIInfo.IsButtonTapEnabled = true;
        menuUIInfo.IsDateChangeCheckEnabled = true;
        isShowInformationPanel = true;
    }

    // モンスター最大数超過ダイアログ表示
    private void OnShowDialog() {
        MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
        // The date-change check stays off while the overflow dialog is up.
        menuUIInfo.IsDateChangeCheckEnabled = false;

        // The dialog object is shared through MenuUIManager. Reassigning its parent routes its
        // close messages to this screen, and isDialogOpen is reset before Initialize.
        monsterBoxOverflowDialog = MenuUIManager.Instance.MonsterBoxOverflowDialog;
        monsterBoxOverflowDialog.DialogParentObj = gameObject;
        monsterBoxOverflowDialog.isDialogOpen = false;

        monsterBoxOverflowDialog.Initialize();
        monsterBoxOverflowDialog.gameObject.SetActive(true);
        monsterBoxOverflowDialog.OnOpenDialog();
    }

    ////////////////////////
    //// イベント系メソッド
    ////////////////////////

    // ボタンタップイベント処理
    public override void OnTapProc(Common.ButtonName btnName) {
        string btnNameStr = btnName.getButtonName();
        Debug.Log("RaceTournamentEntrySelect.OnTapProc() : btnName [" + btnNameStr + "]");
        MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
        if (menuUIInfo.IsButtonTapEnabled == false) {
            // While taps are disabled every button is ignored. Each handled case below clears the
            // flag at once, so a second tap cannot start another scene switch.
            return;
        }

        switch(btnNameStr) {
            // 「戻る」ボタン
            case "BackSceneBtn":
                menuUIInfo.IsButtonTapEnabled = false;
                SoundManager.Instance.PlaySe("se01", false, 1f);

                // The Unity object check treats a missing or destroyed dialog as false, so close
                // is only called on a dialog that exists and is open.
                if (monsterBoxOverflowDialog && monsterBoxOverflowDialog.isDialogOpen) {
                    monsterBoxOverflowDialog.OnCloseDialog();
                }
                SetMainRootFsmString("NextSceneName", "RaceTop");
                SetMainRootFsmEvent("DO_SCENE_SWITCH");
                break;

            // 「主催する」ボタン
            case "HoldingBtn":
                menuUIInfo.IsButtonTapEnabled = false;
                SoundManager.Instance.PlaySe("se00", false, 1f);

                menuUIInfo.RaceOwnerGuest = MenuUIInfo.RACE_OWNER_GUEST.OWNER;
                // The role is written both to MenuUIInfo and to the entry cache, which keeps the
                // two in agreement.
                RaceEntryDataCache.GetInstance().raceOwnerGuest = MenuUIInfo.RACE_OWNER_GUEST.OWNER;

                SetMainRootFsmString("NextSceneName", "RaceStageSelect");
                SetMainRootFsmEvent("DO_SCENE_SWITCH");
                break;

            // 「参加する」ボタン
            case "ParticipateBtn":
                menuUIInfo.IsButtonTapEnabled = false;
                SoundManager.Instance.PlaySe("se00", false, 1f);

                menuUIInfo.RaceOwnerGuest = MenuUIInfo.RACE_OWNER_GUEST.GUEST;
                RaceEntryDataCache.GetInstance().raceOwnerGuest = MenuUIInfo.RACE_OWNER_GUEST.GUEST;
                // The match-code open type is set only in party play. In other modes,
                // partyMatchOpenType keeps its earlier value.
                if (menuUIInfo.RaceMode == MenuUIInfo.RACE_MODE.PARTY_PLAY) {
                    RaceEntryDataCache.GetInstance().partyMatchOpenType = PartyMatchOpenTypeCode.MATCH_CODE;
                }

                SetMainRootFsmString("NextSceneName", "RaceTournamentCodeInput");
                SetMainRootFsmEvent("DO_SCENE_SWITCH");
                break;

            // 「ほかのトーナメントをさがす」ボタン
            case "PartyFindOtherTournamentBtn":
                menuUIInfo.IsButtonTapEnabled = false;
                SoundManager.Instance.PlaySe("se00", false, 1f);

                menuUIInfo.RaceOwnerGuest = MenuUIInfo.RACE_OWNER_GUEST.GUEST;
                RaceEntryDataCache.GetInstance().raceOwnerGuest = MenuUIInfo.RACE_OWNER_GUEST.GUEST;
                // This goes to stage select just like hosting, but as a guest with the ANYBODY
                // open type instead of as owner.
                RaceEntryDataCache.GetInstance().partyMatchOpenType = PartyMatchOpenTypeCode.ANYBODY;

                SetMainRootFsmString("NextSceneName", "RaceStageSelect");
                SetMainRootFsmEvent("DO_SCENE_SWITCH");
                break;

            // Unknown button names fall through here and leave the tap flag true.
            default:
                break;
        }
    }

    ///////////////////////
    //// 内部メソッド
    ///////////////////////

    // ボタン情報作成
    private void CreateButtonInfo() {

        DateTimeUtil dateTimeUtil = DateTimeUtil.Instance;
        DateTime nowDateTime = dateTimeUtil.NowDateTime;

        // バナーリスト作成
        MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
        List<BannerSchedulePacket> bannerScheduleList = menuUIInfo.BannerScheduleList;

        List<BannerPacket> bannerPacketList = new List<BannerPacket>();

        DisplayLocationCode displayLocationCode;
        // Party play uses PARTY_MATCH banners and shows the second participate button. Any other
        // mode uses FRIEND_MATCH banners and leaves that button as the scene set it.
        if (menuUIInfo.RaceMode == MenuUIInfo.RACE_MODE.PARTY_PLAY) {
            displayLocationCode = DisplayLocationCode.PARTY_MATCH;
            participateBtn2Obj.SetActive(true);
        } else {
            displayLocationCode = DisplayLocationCode.FRIEND_MATCH;
        }

        if (displayLocationCode != DisplayLocationCode.INVALID) {
            foreach (BannerSchedulePacket bannerSchedulePacket in bannerScheduleList) {
                BannerPacket bannerPacket = bannerSchedulePacket.bannerPacket;
                // Only banners for this screen's location are kept; the rest are skipped.
                if (bannerPacket.displayLocationCode != displayLocationCode) {
                    continue;
                }        
    
                SchedulePacket schedulePacket = bannerSchedulePacket.schedulePacket;
                // The date window is inclusive. A banner whose start or end equals the current
                // time is kept, while one before its start or after its end is dropped.
                if (nowDateTime.CompareTo(schedulePacket.startDate) < 0 || nowDateTime.CompareTo(schedulePacket.endDate) > 0) {
                    continue;
                }
                // Weekly schedules also need the current day of the week to match. Other schedule
                // types are filtered by the date window alone.
                if (schedulePacket.scheduleTypeCode == ScheduleTypeCode.WEEKLY) {
                    if (DayOfWeekUtil.GetDayOfWeekCode(nowDateTime.DayOfWeek) != schedulePacket.dayOfWeekCode) {
                        continue;
                    }
                }
    
                bannerPacketList.Add(bannerPacket);
            }
            Debug.Log("bannerPacketList.Count [" + bannerPacketList.Count + "]");
            // With no matching banners the banner object is hidden, and Initialize is never called
            // with an empty list.
            if (bannerPacketList.Count > 0) {
                banner.gameObject.SetActive(true);
                banner.Initialize(bannerPacketList);
            } else {
                banner.gameObject.SetActive(false);
            }
        }

        // The flag is set last, so Update cannot start the move-in before the banners and buttons
        // are set up.
        isInitializeComplete = true;
    }
}
}
