/*
 * Lists missions as tappable rows and sends the player to the mission detail, back home, or a
 * reload of this screen with the other receive kind. The FSM calls OnInitialize, which builds the
 * rows from MenuUIInfo.PlayerMissionList filtered by MissionReceiveKind and marks unread ones from
 * the read-id list kept by PlayerPrefsUtil. Update then waits for isInitializeComplete before
 * starting the move-in. OnTapProc blocks further taps, records the choice in MenuUIInfo and fires
 * DO_SCENE_SWITCH. Its default branch reads tapMissionId and playerMissionPacket, so both must
 * hold the tapped mission before it is called.
 */
using System.Collections.Generic;
using System.Linq;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Packet;
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Home.Mission
{
    /// <summary>
    /// ミッション一覧画面: 開催中のミッション(切替ボタンで受取済みのミッション)を並べ、タップされたミッションの詳細へ進む
    /// </summary>
    public class MissionTopUIManager : BaseUIManager
    {
        /// <summary>
        /// ミッション行のひな形(MissionInfo を持つ)
        /// </summary>
        [SerializeField]
        private MissionInfo missionInfoPref;
        /// <summary>
        /// Parent of the created rows; Reposition lays them out after the loop.
        /// </summary>
        [SerializeField]
        private UIGrid missionGrid;

        /// <summary>
        /// タップされたミッション(MissionInfo が設定する)
        /// </summary>
        public int tapMissionId;
        /// <summary>
        /// Copied to MenuUIInfo.SelectedMission along with tapMissionId when a mission is tapped.
        /// </summary>
        public PlayerMissionPacket playerMissionPacket;

        /// <summary>
        /// Created in Awake, so CreateMissionList and OnTapProc depend on Awake having run first.
        /// </summary>
        private PlayerPrefsUtil playerPrefsUtil;

        private void Awake()
        {
            commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
            // Registers this object as the dialog manager's notification target for this screen.
            commonDialogUIManager.NotifyObj = gameObject;
            playerPrefsUtil = new PlayerPrefsUtil();
        }

        private void Update()
        {
            this.CheckAndroidKeyTap();

            // The move-in waits for both flags, and the flag is cleared first so the two events
            // fire only once.
            if (this.isMoveInEnabled && this.isInitializeComplete)
            {
                this.isMoveInEnabled = false;
                this.SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
                this.SetUIManagerFsmEvent("DO_NEXT");
            }
        }

        // FSM呼出し処理
        private void OnInitialize()
        {
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_HOME_MISSION_TOP;
            this.headerObj.GetComponent<Header>().SetTitleArea();
            this.CreateMissionList();
        }

        private void OnShowList()
        {
            MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
            menuUIInfo.IsButtonTapEnabled = true;
            menuUIInfo.IsDateChangeCheckEnabled = true;
        }

        public override void OnTapProc(ButtonName btnName)
        {
            var sid = btnName.getButtonName();

            var menuUIInfo = MenuUIInfo.getInstance();
            Debug.Log("MissionTop.OnTapProc() : btnName [" + sid + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");
            // While taps are disabled every tap is ignored, so a second tap during a scene switch
            // does nothing.
            if (!menuUIInfo.IsButtonTapEnabled)
            {
                return;
            }

            // ボタンタップを無効にする
            menuUIInfo.IsButtonTapEnabled = false;

            // 画面遷移中は日付バブルチェック禁止
            menuUIInfo.IsDateChangeCheckEnabled = false;

            switch (sid)
            {
                case "BackSceneBtn":
                case "LeftBtn":
                    Singleton<SoundManager>.Instance.PlaySe("se01", false, 1f);
                    this.SetMainRootFsmString("NextSceneName", "Home");
                    break;
                case "SwitchReceiveKindBtn":
                    // 受取種別を切り替えて一覧を作り直す
                    Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
                    // Flips between the two kinds; CreateMissionList reads MissionReceiveKind on
                    // the next MissionTop load.
                    if (menuUIInfo.MissionReceiveKind == MenuUIInfo.MISSION_RECEIVE_KIND.NOT_RECEIVING)
                    {
                        menuUIInfo.MissionReceiveKind = MenuUIInfo.MISSION_RECEIVE_KIND.RECEIVED;
                    }
                    else
                    {
                        menuUIInfo.MissionReceiveKind = MenuUIInfo.MISSION_RECEIVE_KIND.NOT_RECEIVING;
                    }
                    // Reloading this same scene is what rebuilds the rows under the new kind.
                    this.SetMainRootFsmString("NextSceneName", "MissionTop");
                    break;
                // Any other button name is taken as a mission tap.
                default:
                    // タップされたミッションを既読にして詳細へ
                    Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
                    menuUIInfo.SelectedMissionId = this.tapMissionId;
                    menuUIInfo.SelectedMission = this.playerMissionPacket;

                    List<int> readMissionList = this.playerPrefsUtil.ReadMissionList;
                    // The id is appended and written back only when it is new, so this path adds
                    // no duplicates to the list.
                    if (!readMissionList.Contains(this.tapMissionId))
                    {
                        readMissionList.Add(this.tapMissionId);
                        this.playerPrefsUtil.ReadMissionList = readMissionList;
                    }
                    this.SetMainRootFsmString("NextSceneName", "MissionDetail");
                    break;
            }
            // Every branch ends in a scene switch, and taps stay disabled from here on.
            this.SetMainRootFsmEvent("DO_SCENE_SWITCH");
        }

        /// <summary>
        /// 今表示できるミッション(期間中のもの。期間のないミッションは報酬を受け取るまで)
        /// </summary>
        public static IEnumerable<PlayerMissionPacket> GetAvailableMissionList()
        {
            List<PlayerMissionPacket> playerMissionList = MenuUIInfo.getInstance().PlayerMissionList ?? new List<PlayerMissionPacket>();
            // Term missions follow only their own isAvailableNow, whatever their status. Other
            // missions are hidden once received, and otherwise shown when they have no schedule or
            // the schedule is open now. The result is a snapshot list, so later changes to
            // PlayerMissionList don't alter it.
            return playerMissionList.Where(mission =>
            {
                PlayerTermMissionPacket termMission = mission as PlayerTermMissionPacket;
                if (termMission != null)
                {
                    return termMission.isAvailableNow;
                }
                if (mission.missionStatusCode == MissionStatusCode.RECIEVED)
                {
                    return false;
                }
                return mission.missionScheduleData == null || mission.missionScheduleData.schedulePacket.isAvailableNow;
            }).ToList();
        }

        /// <summary>
        /// 報酬を受け取ったミッション(期間のないもの)
        /// </summary>
        private static IEnumerable<PlayerMissionPacket> GetReceivedMissionList()
        {
            List<PlayerMissionPacket> playerMissionList = MenuUIInfo.getInstance().PlayerMissionList ?? new List<PlayerMissionPacket>();
            // Takes the non-term missions that GetAvailableMissionList drops for being received;
            // term missions never appear here.
            return playerMissionList.Where(mission => !(mission is PlayerTermMissionPacket) && mission.missionStatusCode == MissionStatusCode.RECIEVED).ToList();
        }

        /// <summary>
        /// 受取種別のミッション行を作る(未読には NEW を出す)
        /// </summary>
        private void CreateMissionList()
        {
            List<int> readMissionList = this.playerPrefsUtil.ReadMissionList;
            bool isReceived = MenuUIInfo.getInstance().MissionReceiveKind == MenuUIInfo.MISSION_RECEIVE_KIND.RECEIVED;
            // A null PlayerMissionList gives an empty list from either filter, so no rows are
            // made.
            foreach (PlayerMissionPacket mission in isReceived ? GetReceivedMissionList() : GetAvailableMissionList())
            {
                MissionInfo missionInfo = Instantiate(this.missionInfoPref);
                // Activated after Instantiate, so the row shows even if the template row is
                // inactive.
                missionInfo.gameObject.SetActive(true);
                missionInfo.transform.parent = this.missionGrid.transform;
                // Setting parent keeps the world scale, so the local scale is reset to one
                // afterwards.
                missionInfo.transform.localScale = Vector3.one;
                // The row is flagged new when its id is missing from the read list.
                missionInfo.Initialize(mission, !readMissionList.Contains(mission.missionId));
            }
            this.missionGrid.Reposition();

            // Lets Update start the move-in on its next frame.
            this.isInitializeComplete = true;
        }
    }
}
