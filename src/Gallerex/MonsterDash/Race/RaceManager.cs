/*
 * Runs a race series in one scene as a per-frame state machine. Update reads Status each frame and
 * either does local work (loading, camera scroll, runner selection, running, server API calls) or
 * waits in WaitingForOtherPlayers until a network callback moves it on, such as OnPickFirstRunner,
 * OnRaceCountDown, OnRaceRunningStart or OnRaceEnd. InitPlayers builds players and their monsters
 * from the cached race packet; GetPlayer and the player property look them up. During Running,
 * players are updated, ranked and synchronized, and events (switches, skills, start dashes, goals,
 * snapshots) go out as packets through the game controller and take effect when the matching On*
 * callback arrives. The race start, end, continue, series end and retire server calls each run a
 * small sub-state machine, which InitRace puts back to its rest value. Initialize has to finish
 * first, because it selects the game controller that later steps call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using Gallerex.MonsterDash;
using Gallerex.MonsterDash.Data;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// MonoBehaviour that owns the race flow. One instance per scene is expected, because Awake
    /// writes itself into the static instance and other code reaches it through Instance.
    /// </summary>
    public class RaceManager : MonoBehaviour
    {
        /// <summary>
        /// Static access point set in Awake. If a second RaceManager wakes, it replaces the first,
        /// and callers see the newer one.
        /// </summary>
        public static RaceManager Instance
        {
            get { return instance; }
        }
        private static RaceManager instance;

        // UIs
        public GameObject PrefabSpineBaseObject;
        public UIFont EffectFont;

        /// <summary>
        /// When true, Update returns early, but only in single play; network play keeps simulating.
        /// OpenTutorialDialog sets it for the auto-move, switch and skill steps, and
        /// OnClosedTutorialDialog clears it.
        /// </summary>
        public bool Paused;
        /// <summary>
        /// Polled at the end of each Running frame. When set, lap-time measurement stops and Status
        /// moves to Retire, which starts the retire API sub-machine.
        /// </summary>
        public bool Retire;

        // 汎用タイマ
        private float stateElapsedTime;
        /// <summary>
        /// Seconds since the last authority confirm packet. It is reset to
        /// AUTHORITY_CONFIRM_INTERVAL on every state change, so SendAuthorityConfirm's strict
        /// greater-than test passes on the first frame of a Waiting*Api state and the first request
        /// goes out immediately.
        /// </summary>
        private float stateDurationTime;

        // 汎用タイマ 背景位置・各レーン位置・ステータスのスナップショット送受信
        private float playerPositionSnapShotDurationTime;
        /// <summary>
        /// Both snapshot timers grow by the frame delta only in multi and party play during
        /// Running. Once one passes RaceDesign.raceSyncInterval, a snapshot of that kind is built
        /// and broadcast that frame and the timer returns to 0.
        /// </summary>
        private float playerParamSnapShotDurationTime;

        // レース開始前レーン選択タイマ
        private float raceStartSelectTimer;
        // レース開始前レーン選択OKフラグ
        private bool raceStartSelectOkFlag;

        /// <summary>自プレイヤーID</summary>
        private int OwnPlayerId = -1;

        /// <summary>レースAPIマルチトークン</summary>
        private RaceApiMultiToken raceApiMultiToken = new RaceApiMultiToken();

        /// <summary>ゴール開始からタイムオーバまでの時間</summary>
        private float winnerGoalTime = 0;
        /// <summary>Raceの経過時間</summary>
        private float raceStartTime = 0;
        /// <summary>ダッシュ開始を押したか</summary>
        private bool isStartTiming = false;
        /// <summary>NPCスタートダッシュ実施か</summary>
        private bool isNpcStartDash = false;

        /// <summary>カメラ最小時の高さ</summary>
        private float CameraMinHeightSize = RaceConstants.fOrthoGraphicSize;
        /// <summary>カメラ最大時の高さ</summary>
        private float CameraMaxHeightSize = RaceConstants.MAX_CAMERA_SIZE;

        /// <summary>
        /// Top-level race phase. Update switches on it once per frame. Some values mark local work,
        /// and WaitingForOtherPlayers is a passive hold that only a network callback or method call
        /// can leave.
        /// </summary>
        public enum RaceStatus
        {
            Invalid = -1,

            Initialize,
            NextInitialize,
            /// <summary>
            /// Update does nothing here except a tutorial check. Leaving this state depends on
            /// callbacks such as OnPickFirstRunner, OnRaceCountDown, OnRaceRunningStart,
            /// OnRaceRunningFinish, OnRaceEnd or OnRaceGetReady setting Status.
            /// </summary>
            WaitingForOtherPlayers,
            StartFadeOut,
            PickNPCFirstRunner,
            Introduction,

            RaceReady,
            RunnerSelect,
            MoveStartLine,
            ReadyToRun,
            RaceStart,
            Running,
            RunningFinishPreparation,
            RunningFinishReady,
            Finished,
            NextRaceStartReady,
            RaceSeriesEndReady,

            /// <summary>
            /// Each Execute* state drives one API call through its own RaceApiStatus (or
            /// RaceRetireStatus) sub-machine and reaches it only after the matching Waiting*Api
            /// state has been granted authority by the game controller.
            /// </summary>
            ExecuteRaceEndApi,
            ExecuteRaceContinueApi,
            ExecuteRaceStartApi,
            ExecuteRaceSeriesEndApi,

            RaceResult,
            NextRace,
            Retire,

            /// <summary>
            /// In these states the client repeatedly asks the controller for permission to run the
            /// named API. It moves to the matching Execute* state once the controller's authority
            /// flag for that API is set.
            /// </summary>
            WaitingRaceStartApi,
            WaitingRaceEndApi,
            WaitingRaceSeriesEndApi,
        }

        /// <summary>
        /// Sub-steps of the first scene load: controller and players, then waiting for monster
        /// assets, then the course, then effects, then camera placement and race setup. Setting
        /// Status to Initialize resets this to Start.
        /// </summary>
        private enum InitializeStatus
        {
            Invalid = -1,

            Start,
            Monster,
            Course,
            Effect,
            End,
        }
        /// <summary>
        /// Sub-steps of a later race in the same series. Players are rebuilt only in single or
        /// party play without a continue; otherwise the Start step skips straight to End after
        /// starting the course load.
        /// </summary>
        private enum NextInitializeStatus
        {
            Invalid = -1,

            Start,
            Monster,
            Course,
            End,
        }

        /// <summary>
        /// Shared sub-machine for the start, end, continue and series-end APIs: RaceStatusRest goes
        /// to RunRaceAPI on the next frame, RunRaceAPI starts the call and goes to WaitResult, and
        /// WaitResult ends in ApiComplete or ApiError. From ApiError, a Retry returns to WaitResult
        /// and a GiveUp leaves through DoApiGiveUp into ApiGiveUp, which does nothing further.
        /// </summary>
        public enum RaceApiStatus
        {
            Invalid = -1,
            RaceStatusRest,
            RunRaceAPI,
            WaitResult,
            ApiError,
            ApiComplete,
            ApiGiveUp,
        }

        /// <summary>
        /// Retire counterpart of RaceApiStatus. The success path goes through MoveHomeScene to
        /// Retired. A give-up after an error quits the application instead of leaving through
        /// DoApiGiveUp.
        /// </summary>
        public enum RaceRetireStatus
        {
            Invalid = -1,
            RaceStatusRest,
            RunRetireAPI,
            WaitResult,
            ApiError,
            MoveHomeScene,
            Retired,
        }

        /// <summary>
        /// Status setter: writing Initialize or NextInitialize also rewinds the matching sub-step
        /// enum to Start. Re-entering either phase therefore always starts loading from the
        /// beginning, even if a previous pass stopped midway.
        /// </summary>
        public RaceStatus Status
        {
            get
            {
                return status;
            }
            set
            {
                if (value == RaceStatus.Initialize)
                {
                    initializeStatus = InitializeStatus.Start;
                }
                else if (value == RaceStatus.NextInitialize)
                {
                    nextInitializeStatus = NextInitializeStatus.Start;
                }
                status = value;
            }
        }

        public float RaceStartSelectTimer
        {
            get { return raceStartSelectTimer; }
        }

        public bool RaceStartSelectOkFlag
        {
            get { return raceStartSelectOkFlag; }
        }

        public Course Course
        {
            get
            {
                return course;
            }
        }

        /// <summary>
        /// Own player, found by OwnPlayerId in PlayerDictionary. It is keyed differently from
        /// GetPlayer, because InitPlayers stores players whose id fails Validator.isValidId under
        /// their lane number. Before InitPlayers has run, or with no matching key, the dictionary
        /// indexer throws KeyNotFoundException.
        /// </summary>
        private Player player
        {
            get
            {
                return PlayerDictionary[OwnPlayerId];
            }
        }

        /// <summary>
        /// Linear search of Players by PlayerId. Returns the first match or null when no player has
        /// that id. Most network callbacks below resolve the sending player through this.
        /// </summary>
        private Player GetPlayer(int playerId)
        {
            Player obj = null;
            for (int i = 0; i < Players.Count; i++)
            {
                if (Players[i].PlayerId == playerId)
                {
                    obj = Players[i];
                    break;
                }
            }
            return obj;
        }

        public CameraController MainCamController
        {
            get
            {
                return mainCamController;
            }
        }

        public RaceUI RaceUI
        {
            get
            {
                return raceUI;
            }
        }

        /// <summary>
        /// Backing flag for the single-play photo finish. The setter also changes Time.timeScale,
        /// so every Time.deltaTime read, including GetDeltaTime, the runner-select countdown and
        /// lap-time accumulation, slows by RaceDesign.photoFinishAnimePlayRate while it is true and
        /// returns to real time when it is cleared.
        /// </summary>
        private bool IsPhotoFinish
        {
            get
            {
                return _isPhotoFinish;
            }
            set
            {
                _isPhotoFinish = value;
                Time.timeScale = (_isPhotoFinish) ? RaceDesign.photoFinishAnimePlayRate : 1.0f;
            }
        }

        /// <summary>
        /// Play mode comes from the series start packet held in raceSeriesStartResultPacket. It can
        /// change between races when OnNextRaceStartReady stores a new packet.
        /// </summary>
        public PlayTypeCode PlayType
        {
            get
            {
                return raceSeriesStartResultPacket.playTypeCode;
            }
        }
        public bool IsSinglePlay
        {
            get
            {
                return PlayType == PlayTypeCode.SINGLE;
            }
        }
        public bool IsMultiPlay
        {
            get
            {
                return PlayType == PlayTypeCode.MULTI;
            }
        }
        public bool IsPartyPlay
        {
            get
            {
                return PlayType == PlayTypeCode.PARTY;
            }
        }
        /// <summary>
        /// True for both multi and party play. Disconnect handling and the all-humans-finished
        /// time-over shortcut are limited to these modes.
        /// </summary>
        public bool IsNetworkPlay
        {
            get
            {
                return (IsMultiPlay || IsPartyPlay);
            }
        }
        /// <summary>
        /// Set once the time limit after the winner's goal runs out in the Running state. While
        /// true, the per-frame rank recalculation is skipped, so ranks stay as they were at
        /// time-over. InitRace clears it.
        /// </summary>
        public bool IsTimeOver
        {
            get;
            private set;
        }
        /// <summary>レース所要時間</summary>
        private int raceLapTime;
        /// <summary>
        /// Lap time in seconds, held in raceLapTime as whole milliseconds combined by XOR with the
        /// same constant as MINO. XOR with the same value is its own inverse, so the getter gets
        /// the milliseconds back before scaling.
        /// </summary>
        public float RaceLapTime
        {
            get
            {
                // Example: a stored value for 12345 ms is XORed back to 12345, divided by 1000 to
                // 12.345, and passed to Util.ToRoundDown with 2 as its second argument.
                return Util.ToRoundDown((this.raceLapTime ^ 540516574) / 1000f, 2);
            }
            private set
            {
                // The setter truncates to whole milliseconds (12.3456 s becomes 12345) and then
                // pushes the same seconds into the UI lap time. Setting RaceLapTime also updates
                // the display unless the UI value has been frozen.
                this.raceLapTime = ((int)(value * 1000f)) ^ 540516574;
                RaceUiRaceLapTime = value;
            }
        }

        /// <summary>UI用レース所要時間</summary>
        private int raceUiRaceLapTime;
        /// <summary>
        /// Display copy of the lap time, kept in the same XOR form as raceLapTime. It separates the
        /// time shown to the player from the running clock, so the screen can hold the official
        /// goal time while the clock keeps counting for time-over checks.
        /// </summary>
        public float RaceUiRaceLapTime
        {
            get
            {
                return Util.ToRoundDown((this.raceUiRaceLapTime ^ 540516574) / 1000f, 2);
            }
            set
            {
                // Once the host's result for the own player has arrived, writes are ignored and
                // the shown time stays fixed. OnPlayerRaceResult writes the final value before it
                // sets this flag, which lets that one write through.
                if (!isReceivedFromHostPlayerRaceResultPacket)
                {
                    this.raceUiRaceLapTime = ((int)(value * 1000f)) ^ 540516574;
                }
            }
        }
        /// <summary>
        /// Reports false when no series start packet has been cached, instead of throwing.
        /// </summary>
        public bool IsNoContinue
        {
            get
            {
                if (raceSeriesStartResultPacket == null)
                {
                    return false;
                }
                return raceSeriesStartResultPacket.noContinue;
            }
        }
        /// <summary>
        /// Delegates to the game controller; false before Initialize has assigned one.
        /// </summary>
        public bool IsOwner
        {
            get
            {
                if (gameController == null)
                {
                    return false;
                }
                return gameController.IsOwner();
            }
        }
        public bool IsOwnerActive
        {
            get
            {
                if (gameController == null)
                {
                    return false;
                }
                return gameController.IsOwnerActive();
            }
        }
        /// <summary>
        /// Players grouped by RaceGroupCode and rebuilt in InitPlayers. GetAllyPlayerList returns a
        /// group's list itself, and GetEnemyPlayerList merges all other groups.
        /// </summary>
        private Dictionary<RaceGroupCode, List<Player>> RaceGroupDictionary
        {
            get;
            set;
        }
        public RaceDesignPacket RaceDesign
        {
            get;
            private set;
        }
        public RacePacket RacePacket
        {
            get { return racePacket; }
            private set { racePacket = value; }
        }

        private RaceRetireStatus RetireStatus
        {
            get;
            set;
        }

        /// <summary>
        /// The four RaceApiStatus properties and RetireStatus each track one API sub-machine.
        /// InitRace sets all of them back to their rest value, which is what lets a new race run
        /// the same API again.
        /// </summary>
        private RaceApiStatus RaceEndApiStatus
        {
            get;
            set;
        }

        private RaceApiStatus RaceContinueApiStatus
        {
            get;
            set;
        }

        private RaceApiStatus RaceStartApiStatus
        {
            get;
            set;
        }

        private RaceApiStatus RaceSeriesEndApiStatus
        {
            get;
            set;
        }

        /// <summary>
        /// One-shot tutorial markers. Each is set when the tutorial hint at its course distance has
        /// opened, so the Running state does not reopen it. The RACE_CONTINUE tutorial close clears
        /// both for the retry.
        /// </summary>
        public bool IsMonsterSwitch
        {
            get;
            set;
        }
        public bool IsMonsterSkill
        {
            get;
            set;
        }

        /// <summary>フェーズ</summary>
        private RaceStatus status;
        /// <summary>旧フェーズ</summary>
        private RaceStatus oldState;

        /// <summary>スタート演出でスタミナ回復を行うか</summary>
        private bool isStartStaminaRecovery;
        /// <summary>スタート演出でタイトルをフェードインするか</summary>
        private bool isStartTitleFade;

        /// <summary>カメラ初期位置(Y)</summary>
        private float cameraPosY = 0.0f;

        /// <summary>コース</summary>
        [SerializeField]
        private Course course;

        /// <summary>プレイヤーを格納するオブジェクト</summary>
        private GameObject PlayersObject;
        /// <summary>プレイヤーリスト</summary>
        public List<Player> Players;
        /// <summary>プレイヤールックアップ</summary>
        private Dictionary<int, Player> PlayerDictionary;

        /// <summary>ゴールしたかどうか</summary>
        private bool isGoal;
        /// <summary>ゴールエフェクトを実行したかどうか</summary>
        private bool goalEffect;
        /// <summary>ゴールエフェクトを実行して遷移したかどうか</summary>
        private bool goResult;
        /// <summary>リザルト画面から次ステージに遷移できるかどうか</summary>
        private bool goNextRace;

        /// <summary>カメラユーティリティ</summary>
        private CameraUtil cameraUtil;
        /// <summary>メインカメラ</summary>
        private CameraController mainCamController;
        /// <summary>レースUI</summary>
        [SerializeField]
        private RaceUI raceUI;

        /// <summary>フォトフィニッシュ中かどうかのフラグ  デバウンス用</summary>
        private bool _isPhotoFinish;

        /// <summary>スタートダッシュを使用済みか</summary>
        private bool startDash;
        /// <summary>リトライ可能か</summary>
        private bool continuable;
        /// <summary>コンティニュー済みか</summary>
        private bool isContinued;

        /// <summary>コントローラ</summary>
        private BaseGameController gameController;

        /// <summary>タイムオーバ時間(秒)</summary>
        private float raceTimeOverTime = 0;

        /// <summary>レースコンポーネント</summary>
        private RacePacket racePacket;

        /// <summary>シリーズレース開始結果コンポーネント</summary>
        private RaceSeriesStartResultPacket raceSeriesStartResultPacket;

        /// <summary>レース終了結果コンポーネント</summary>
        private RaceEndResultPacket raceEndResultPacket;
        /// <summary>シリーズレース終了結果コンポーネント</summary>
        private RaceSeriesEndResultPacket raceSeriesEndResultPacket;

        /// <summary>レースデータキャッシュ</summary>
        private RaceDataCache raceDataCache;

        /// <summary>共通ダイアログマネージャ</summary>
        private CommonDialogUIManager commonDialogUIManager;

        /// <summary>接続プレイヤーIDリスト</summary>
        private List<int> activePlayerIdList;

        /// <summary>レース演出終了リザルト遷移時間(秒)</summary>
        private float raceResultAutoTransitionTime;

        /// <summary>レース終了送信済</summary>
        private bool isSendRaceRunningFinishPacket;

        private GlobalParameter globalParam;

        private CommonUIManager commonUIManager;

        private SoundManager soundManager;
        /// <summary>
        /// Last-spurt music sequence in Running: Wait until the leader nears the goal, Fade while
        /// the normal track fades out, Change to start the end track on the next frame, then Last,
        /// where nothing more happens.
        /// </summary>
        private enum BgmState
        {
            Wait,
            Fade,
            Change,
            Last,
        }
        private BgmState lastBgmChangeState;
        /// <summary>
        /// BGM clip names built in OnRaceRunningStart from the course packet's normal and end BGM
        /// ids, for example id 7 gives "bgm07". They are loaded there, so the Running state can
        /// play them without loading.
        /// </summary>
        private string startBgmName;
        private string lastBgmName;
        /// <summary>
        /// Guards the one-time goal-approach SE (se80) played when the leading runner's estimated
        /// time to the goal drops below GOAL_SE_ATTAINMENT_TIME.
        /// </summary>
        private bool isGoalSePlay;
        /// <summary>
        /// Set while the first-place jingle jg07 plays. Update switches to bgm04 on the first frame
        /// the jingle is no longer playing and clears the flag.
        /// </summary>
        private bool isGoalJinglePlaying;
        /// <summary>
        /// Prevents StartFadeOut from re-running InitializePivot and SetRunner on every player.
        /// NextInitialize clears it when players are rebuilt for a new race.
        /// </summary>
        private bool isInitializePivot = false;

        // 送信済レーンスナップショットシーケンス番号
        private int SendSnapShotSeconds;
        // 背景位置・各レーン位置・各モンスターステータスのスナップショット
        private List<PlayerSnapShot> playerSnapShotList = new List<PlayerSnapShot>();
        /// <summary>
        /// These lists are replaced with new instances whenever a snapshot is due. The list passed
        /// into a sent packet is therefore never refilled by a later frame.
        /// </summary>
        private List<PlayerPositionSnapShot> playerPositionSnapShotList = new List<PlayerPositionSnapShot>();
        private List<PlayerParamSnapShot> playerParamSnapShotList = new List<PlayerParamSnapShot>();
        // ホストプレイヤーからのゴール通知を受け取ったか
        private bool isReceivedFromHostPlayerRaceResultPacket;

        private bool debugUserLeaved = false;

        /// <summary>
        /// Players whose connection the server reported as suspended, with the seconds left for
        /// each. OnRaceSuspend adds entries, Update counts them down while the controller is
        /// suspended, and OnRaceResume and InitRace empty the list.
        /// </summary>
        public List<RaceSuspendUserEntity> raceSuspendUserList = new List<RaceSuspendUserEntity>();

        /// <summary>
        /// Countdown record for one suspended user; suspendSec is the time left before that user
        /// counts as timed out.
        /// </summary>
        public class RaceSuspendUserEntity
        {
            public int userId;
            public string userName;
            public float suspendSec;
            public RaceSuspendUserEntity() {}
            /// <summary>
            /// Subtracts the elapsed time but never goes below zero: 0.3 s left minus a 0.5 s frame
            /// leaves 0, not -0.2.
            /// </summary>
            public void ElapseSuspendSec(float t)
            {
                this.suspendSec = Mathf.Max(0.0f, this.suspendSec - t);
            }
            /// <summary>
            /// True once the countdown has reached zero; a suspension created with zero or negative
            /// seconds counts as timed out at once.
            /// </summary>
            public bool isTimeOver()
            {
                return this.suspendSec <= 0.0f;
            }
        }

        /// <summary>
        /// Tutorial progression. OpenTutorialDialog sets the shown step, and OnClosedTutorialDialog
        /// advances from it: START_SELECT, START_MOVE, then WAIT, with AUTO_MOVE, MONSTER_SWITCH
        /// and MONSTER_SKILL returning to WAIT. A win leads through GOAL and CLEAR; a loss leads
        /// through CONTINUE_WAIT and CONTINUE back to START_SELECT.
        /// </summary>
        public enum RaceTutorialStatus
        {
            Invalid = -1,
            RACE_START_SELECT = 0,
            RACE_START_MOVE,
            RACE_WAIT,
            RACE_AUTO_MOVE,
            RACE_MONSTER_SWITCH,
            RACE_MONSTER_SKILL,
            RACE_GOAL,
            RACE_CLEAR,
            RACE_CONTINUE_WAIT,
            RACE_CONTINUE
        }
        /// <summary>
        /// Invalid means no tutorial step is active. Several Update states compare against it to
        /// hold progress while a tutorial dialog is open.
        /// </summary>
        public RaceTutorialStatus TutorialStatus = RaceTutorialStatus.Invalid;

        /// <summary>チュートリアル時に離脱判定にする</summary>
        private bool isDisconnectOk;
        /// <summary>タッチしないで進行する</summary>
        private bool isAutoMove = false;

        /// <summary>
        /// Same XOR constant used literally by the lap-time properties. AddRaceLapTime uses this
        /// name, and its value must stay equal to the literal, or the two time paths would decode
        /// each other's values wrongly.
        /// </summary>
        private static readonly int MINO = 540516574;

        /// <summary>
        /// Runs before Start. It registers the singleton, reads cached race and series packets, the
        /// own player id and master race design, and clears leftover sound and resource priority
        /// data from the previous scene, so Start and the first Update can rely on these being set.
        /// </summary>
        private void Awake()
        {
            instance = this;
            // BinaryFormatter の reflection(MakeGenericType) 対策
            System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

            // Caches the main camera's controller; Start initializes it and later states set what
            // it follows.
            mainCamController = Camera.main.GetComponent<CameraController>();

            globalParam = GlobalParameter.Instance;
            TutorialStatus = RaceTutorialStatus.Invalid;
            isAutoMove = false;
            IsMonsterSwitch = false;
            IsMonsterSkill = false;
            isDisconnectOk = false;

            // The race packet and series start result come from the shared cache, which a previous
            // scene is expected to have filled; PlayType and InitPlayers read them.
            raceDataCache = RaceDataCache.GetInstance();
            raceSeriesStartResultPacket = raceDataCache.RaceSeriesStartResult;
            RacePacket = raceDataCache.Race;
            OwnPlayerId = PlayerObject.getInstance().PlayerId;

            soundManager = SoundManager.Instance;
            // Stops current music and drops clips loaded earlier, so the race loads its own BGM
            // and SE set in Start and in later states.
            soundManager.StopBgm(0);
            soundManager.RemoveAllBgmClip();
            soundManager.RemoveNotAlwaysSeClip();

            ResourceManager.Instance.ReleasePriorityAssetBundle(0);
            ResourceManager.Instance.ReleasePriority(0);

            RaceDesign = MasterDataContainer.GetInstance().RaceDesign;

            commonUIManager = CommonUIManager.Instance;
        }

        /// <summary>
        /// Measures the camera's visible world size, which the Running zoom math uses, preloads the
        /// race sound effects, shows the loading indicator and enters Initialize.
        /// </summary>
        void Start()
        {
            mainCamController.Initialize();
            // Viewport corners converted to world space; with an orthographic camera, width =
            // right minus left and height = top minus bottom give the visible area, for example 20
            // by 10 world units.
            float left = Camera.main.ViewportToWorldPoint(new Vector3(0.0f, 1.0f, 0.0f)).x;
            float right = Camera.main.ViewportToWorldPoint(new Vector3(1.0f, 1.0f, 0.0f)).x;
            float bottom = Camera.main.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, 0.0f)).y;
            float top = Camera.main.ViewportToWorldPoint(new Vector3(0.0f, 1.0f, 0.0f)).y;
            CameraWidthSize = right - left;
            CameraHeightSize = top - bottom;

            // Setup SE
            string[] seNameList = new string[]
            {
            "se10", "se11", "se12", "se13", "se14", "se15", "se16", "se17", "se18", "se19",
            "se20", "se26", "se27", "se28", "se29", "se30", "se34", "se39", "se40", "se54",
            "se55", "se62", "se79", "se80", "se83", "jg07",
            "se56", "se57", "se58", "se59", "se60", "se61", "se63", "se74",
            "jg00", "jg01", "jg09","jg10",
            };
            // Each clip is loaded under its own name, so later PlaySe and CheckPlayingSe calls use
            // the same strings.
            for (int i = 0; i < seNameList.Length; i++)
            {
                soundManager.LoadSeData(seNameList[i], false, seNameList[i]);
            }

            commonUIManager.IndicatorUI.Show();
            // Setting Initialize through the property also rewinds initializeStatus to Start, so
            // the first Update begins loading from the first sub-step.
            Status = RaceStatus.Initialize;
        }

        /// <summary>ゴール到達数</summary>
        private int GoalRank;
        /// <summary>カメラズーン距離</summary>
        private float CameraZoonMaxDist;
        /// <summary>カメラ画面サイズ(横)</summary>
        private float CameraWidthSize;
        /// <summary>カメラ画面サイズ(縦)</summary>
        private float CameraHeightSize;

        /// <summary>
        /// Start dashes and first-runner choices arrive from the network at any time; they are
        /// queued and applied later at a fixed point (Running frames and OnRaceCountDown), so they
        /// take effect at the right moment rather than when received.
        /// </summary>
        private Queue<StartDashEntity> startDashQueue = new Queue<StartDashEntity>();
        private Queue<FirstRunnerEntity> firstRunnerQueue = new Queue<FirstRunnerEntity>();

        /// <summary>ゴールラインカテゴリ</summary>
        private AttributeTypeCode GoalAttributeType = (AttributeTypeCode)(-1);

        // Update is called once per frame
        public void Update()
        {
            // The controller is updated first every frame, even while paused, so network traffic
            // keeps flowing. A retire disconnect or a time-out disconnect ends the frame here,
            // with the disconnect dialog opened once the other dialogs are closed.
            if (gameController != null)
            {
                gameController.Update();
                if (gameController.IsRetireDisconnect)
                {
                    // 途中離脱
                    return;
                }
                if (gameController.IsTimeOutDisconnect)
                {
                    // タイムアウト切断
                    if (this.isDisconnectOk == false && commonDialogUIManager.IsDialogClose)
                    {
                        OnShowDisconnectDialog();
                    }
                    return;
                }
                // While the controller reports the race as suspended, only the suspend countdowns
                // advance. Loading in Initialize and NextInitialize still continues, and every
                // other state is frozen for the frame.
                if (this.gameController.IsRaceSuspend)
                {
                    // レース進行を一時停止する API中断の時だけ対応
                    this.raceSuspendUserList.ForEach(delegate(RaceSuspendUserEntity s)
                    {
                        s.ElapseSuspendSec(GetDeltaTime());
                    });
                    switch (this.Status)
                    {
                    case RaceStatus.Initialize:
			        case RaceStatus.NextInitialize:
                        break;
                    default:
                        return;
                    }
                }
            }

            // Single play can be frozen outright. In network play Paused is ignored here, so
            // tutorial or menu pauses cannot halt a shared race.
            if (Paused && IsSinglePlay)
            {
                return;
            }

            // After the first-place jingle ends, the result BGM starts once; the flag check keeps
            // CheckPlayingSe from being polled for the rest of the scene.
            if (isGoalJinglePlaying && !soundManager.CheckPlayingSe("jg07"))
            {
                soundManager.LoadBgmData("bgm04", false, "bgm04");
                soundManager.PlayBgm("bgm04", 0.0f, 1.0f);
                isGoalJinglePlaying = false;
            }

            // On the first frame of a new Status, both timers restart, so timed states such as
            // StartFadeOut, Introduction and RaceStart count from their own entry.
            if (oldState != Status)
            {
                oldState = Status;
                stateElapsedTime = 0;
                stateDurationTime = RaceConstants.AUTHORITY_CONFIRM_INTERVAL;	// 初回 即時権限確認
            }

            // Both timers use the scaled frame delta, so during a photo finish, state timeouts and
            // authority resend intervals stretch by the same factor.
            stateElapsedTime += GetDeltaTime();
            stateDurationTime += GetDeltaTime();

            switch (Status)
            {
                case RaceStatus.Initialize:
                    Initialize();
                    break;

                // Setting up a later race in the same series. The Start step reloads the race
                // packet, resets the camera and decides whether players need to be rebuilt.
                case RaceStatus.NextInitialize:
                    switch (nextInitializeStatus)
                    {
                        case NextInitializeStatus.Start:
                            RacePacket = raceDataCache.Race;

                            // The camera is detached and moved to the origin before
                            // re-initialization, so any parenting or offset left from the previous
                            // race or result screen does not carry over.
                            Camera.main.transform.parent = null;
                            Camera.main.transform.position = Vector3.zero;
                            mainCamController.Initialize();

                            // All three play types currently set the same time limit and result
                            // auto-transition time from RaceDesign.
                            switch (PlayType)
                            {
                                case PlayTypeCode.SINGLE:
                                    raceTimeOverTime = RaceDesign.timeOver;
                                    raceResultAutoTransitionTime = RaceDesign.multiSkipWaitTime;
                                    break;
                                case PlayTypeCode.MULTI:
                                    raceTimeOverTime = RaceDesign.timeOver;
                                    raceResultAutoTransitionTime = RaceDesign.multiSkipWaitTime;
                                    break;
                                case PlayTypeCode.PARTY:
                                    raceTimeOverTime = RaceDesign.timeOver;
                                    raceResultAutoTransitionTime = RaceDesign.multiSkipWaitTime;
                                    break;
                            }

                            // Re-enables the players object and course hidden by
                            // SetResultBackground for the result screen.
                            ReturnRaceBackground();

                            // コンティニューしていない、かつシングルかパーティーの時だけ
                            if (isContinued == false)
                            {
                                // Single and party play get a fresh set of players and monsters
                                // for each race unless this pass follows a continue. Multi play,
                                // or any continue, keeps the existing players and only swaps the
                                // course.
                                if (IsSinglePlay || IsPartyPlay)
                                {
                                    isInitializePivot = false;
                                    List<RaceTeamPacket> raceTeamPacketList = RacePacket.raceTeamPacketList;
                                    InitPlayers(raceTeamPacketList, true);
                                    nextInitializeStatus = NextInitializeStatus.Monster;
                                    break;
                                }
                            }

                            // 2ステージ目からはモンスター情報をロードしなくていいので、コースのロードだけ
                            StartCoroutine(course.Load(RacePacket.coursePacket));
                            nextInitializeStatus = NextInitializeStatus.End;
                        break;

                        case NextInitializeStatus.Monster:
                            // モンスターロード処理
                            bool isMonsterLoad = false;
                            // Scans until the first monster whose asset has not finished loading.
                            // The step repeats each frame until none remain, and then all monsters
                            // are activated at once.
                            for (int i = 0; i < Players.Count; i++)
                            {
                                Player p = Players[i];
                                for (int j = 0; j < p.Monsters.Count; j++)
                                {
                                    Monster m = p.Monsters[j];
                                    if (!m.isLoad)
                                    {
                                        isMonsterLoad = true;
                                        break;
                                    }
                                }
                                if (isMonsterLoad)
                                {
                                    break;
                                }
                            }

                            // モンスターロードが完了したら
                            if (!isMonsterLoad)
                            {
                                // Once every monster has loaded, all players are set to Staying
                                // with the first run animation, and the course load starts.
                                // Starting the course earlier would compete with the monster
                                // coroutines.
                                Players.ForEach(delegate(Player p)
                                {
                                    p.SetStatus(Player.PlayerStatus.Staying);
                                    p.Monsters.ForEach(delegate(Monster m)
                                    {
                                        m.SetAnimation(Player.RUNNER_ANIMATION_RUN1);
                                        m.gameObject.SetActive(true);
                                    });
                                });

                                // コースのロードを開始
                                CoursePacket coursePacket = RacePacket.coursePacket;
                                StartCoroutine(course.Load(coursePacket));
                                nextInitializeStatus = NextInitializeStatus.End;
                            }
                            break;

                        case NextInitializeStatus.End:
                            // Waits for the course coroutine, then places players, resets per-race
                            // skill and item state, restores stamina and cooldowns, restarts music
                            // and moves to RaceReady.
                            if (course.isLoad)
                            {
                                // The goal line's ground attribute is cached for
                                // ComparisonGoalPlayer, which breaks goal ties by each runner's
                                // match against it.
                                GoalAttributeType = Ground.GetGround(GetGoal().transform.position).AttributeType;

                                mainCamController.FollowPlayer = player;
                                CameraController.SetPosition(Camera.main, new Vector3(Camera.main.transform.position.x, cameraPosY, RaceConstants.fCameraPosZ));
                                // InitRace resets all per-race flags, timers, queues, API
                                // sub-machines and UI before the players are repositioned below.
                                InitRace();

                                // Lane stagger: even indices use GETTING_READY_POS_OFFSET_X, odd
                                // indices add GETTING_READY_POS_DIFF_X, so neighbouring lanes
                                // start at different x. y steps down by fLaneInterval per index,
                                // and z steps back 10 per index so lower lanes draw in front.
                                for (int idx = Players.Count, i = 0; i < idx; i++)
                                {
                                    Player p = Players[i];
                                    p.SetStatus(Player.PlayerStatus.Staying);

                                    GameObject obj = p.gameObject;

                                    float posXOffs = ((RaceConstants.GETTING_READY_POS_OFFSET_X + (RaceConstants.GETTING_READY_POS_DIFF_X * (i % 2))));
                                    obj.transform.localPosition = new Vector3(-posXOffs, RaceConstants.fLaneTop - RaceConstants.fLaneInterval * i, RaceConstants.fMonstersPosZ - 10.0f * i);

                                    // スキル削除
                                    p.Monsters.ForEach(delegate(Monster m)
                                    {
                                        m.skillEffect.RemoveAllActionSkill();
                                    });
                                    p.Monsters.ForEach(delegate(Monster m)
                                    {
                                        m.skillEffect.RemoveAllCheckPointItem();
                                    });

                                    // Every player restarts with monster 0 as runner, switched
                                    // immediately without the switch animation.
                                    p.SwitchRunnerImmediately(0, false);
                                    p.Monsters.ForEach(delegate(Monster m)
                                    {
                                        // A leftover colour tween from the previous race is set to
                                        // half-grey and told to finish, so monsters do not keep
                                        // the previous race's tint.
                                        SpineColorTween spine = m.MonsterObject.GetComponent<SpineColorTween>();
                                        if (spine != null)
                                        {
                                            spine.value = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                                            spine.OnFinishDestroy();
                                        }

                                        // 初回はその場にいるモンスター以外のスタミナを回復させる
                                        if (!isContinued)
                                        {
                                            if (!p.IsPlayer)
                                            {
                                                // NPCはスタミナを回復しないので、モンスターに付与されたスキル効果で調整する
                                                float add = (m.MaxStamina - m.Stamina) * RaceDesign.staminaRecoveryRate * m.skillEffect.RecoveryUp;
                                                // NPC refill example: MaxStamina 100, Stamina 40,
                                                // staminaRecoveryRate 0.5, RecoveryUp 1.2 gives (100
                                                // - 40) * 0.5 * 1.2 = 36 passed to AddStamina.
                                                // Non-NPC players are not topped up here; the start
                                                // UI's stamina recovery runs later in Introduction.
                                                m.AddStamina(add);
                                            }

                                            m.LoadGroundEffect(GetCourseSummary().attributeTypeCodeList);
                                            m.SwitchGroundEffect((AttributeTypeCode)(-1));
                                        }

                                        // In single and party play, monsters of players outside
                                        // the own player's race group have their skill cooldown
                                        // reset using SkillRecovery; the own group keeps its
                                        // cooldown from the previous race.
                                        if (IsSinglePlay || IsPartyPlay)
                                        {
                                            // 同レースグループのモンスター以外はクールタイムを即時フル回復
                                            if (p.RaceGroupCode != GetUserPlayer().RaceGroupCode)
                                            {
                                                m.ActionSkill.ResetCoolTime(m.skillEffect.SkillRecovery);
                                            }
                                        }
                                    });

                                    // Per-race player flags are cleared. Leaving
                                    // isPickedFirstRunner, isRaceResultEnd or isRankDefined set
                                    // would make OnPlayerRaceResult and the first-runner pick
                                    // treat the new race as already decided.
                                    p.SwitchCount = 0;
                                    p.UpdateNiceTouchPosition(course.baseNiceTouchPositionList);

                                    p.aiSwitchable = true;
                                    p.isPickedFirstRunner = false;
                                    p.isRaceResultEnd = false;
                                    p.isRankDefined = false;
                                }
                                // The start-screen stamina recovery runs only for a fresh race.
                                // isContinued is cleared right after, so the next race counts as
                                // fresh.
                                if (!isContinued)
                                {
                                    isStartStaminaRecovery = true;
                                }
                                isContinued = false;

                                soundManager.LoadBgmData("bgm02", false, "bgm02");
                                soundManager.PlayBgm("bgm02", 0.0f, 1.0f);
                                lastBgmChangeState = BgmState.Wait;
                                isGoalSePlay = false;
                                isGoalJinglePlaying = false;

                                // Start UI reset. Fading the title and fade layer out here is
                                // undone in StartFadeOut and Introduction.
                                raceUI.RaceStartUI.Init();
                                raceUI.RaceStartUI.FadeTitleUI.FadeOut(RaceUI.FADE_TIME);
                                raceUI.RaceStartUI.FadeUI.FadeOut(RaceUI.FADE_TIME);

                                Status = RaceStatus.RaceReady;
                            }
                            break;
                    }

                    break;

                case RaceStatus.RaceReady:
                    {
                        // Tells the other side that this client finished loading, then waits;
                        // OnPickFirstRunner is the callback that moves on to StartFadeOut.
                        MessagePacketRaceReady raceReady = new MessagePacketRaceReady() { playerId = this.player.RaceTeamPacket.playerId };
                        this.gameController.Send(raceReady);
                        commonUIManager.IndicatorUI.Show();
                        Status = RaceStatus.WaitingForOtherPlayers;
                    }
                    break;

                case RaceStatus.WaitingForOtherPlayers:
                    {
                        // After a lost tutorial race, OnRaceRunningFinish parks the client here
                        // with RACE_CONTINUE_WAIT. Two seconds later the continue tutorial opens,
                        // and closing it restarts the race locally.
                        if (this.TutorialStatus == RaceTutorialStatus.RACE_CONTINUE_WAIT && this.stateElapsedTime > 2.0f)
                        {
                            this.OpenTutorialDialog(RaceTutorialStatus.RACE_CONTINUE);
                        }

                        //待機
                        Debug.Log("waiting...");
                    }
                    break;

                case RaceStatus.StartFadeOut:
                    // Runs once the start fade has finished and at least two seconds have passed
                    // in this state. Then players are switched to Running pivots, tinted
                    // half-grey, hidden behind the fade, and the NPC first-runner pick follows.
                    if (raceUI.RaceStartUI.FadeUI.IsFade() == false)
                    {
                        bool next = false;

                        // 2 SEC Timeout
                        if (this.stateElapsedTime > 2.0f)
                        {
                            next = true;
                        }
                        if (next)
                        {
                            // Pivot set-up must happen once per player set. A repeat would re-run
                            // InitializePivot on players already positioned.
                            if (isInitializePivot == false)
                            {
                                Players.ForEach(delegate(Player p)
                                {
                                    p.SetStatus(Player.PlayerStatus.Running);
                                    p.InitializePivot();
                                    p.SetRunner(p.runnerIndex);
                                });
                                isInitializePivot = true;
                            }

                            // This loop variable hides the player property inside the loop only;
                            // each monster's first shared material is tinted half-grey when the
                            // renderer has one.
                            foreach (Player player in Players)
                            {
                                player.Monsters.ForEach(delegate(Monster monster)
                                {
                                    SkeletonAnimation spine = monster.MonsterObject.GetComponent<SkeletonAnimation>();
                                    if (spine != null && spine.renderer.sharedMaterials != null && spine.renderer.sharedMaterials.Length > 0 && spine.renderer.sharedMaterials[0] != null)
                                    {
                                        spine.renderer.sharedMaterials[0].color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                                    }
                                });
                            }

                            // Players stay hidden through the Introduction scroll and runner
                            // selection; RunnerSelect shows them again after sending the choice.
                            PlayersObject.SetActive(false);

                            raceUI.RaceStartUI.FadeUI.FadeIn(RaceUI.FADE_TIME);
                            this.isStartTitleFade = true;
                            Status = RaceStatus.PickNPCFirstRunner;
                        }
                    }
                    break;

                case RaceStatus.PickNPCFirstRunner:
                    {
                        // Any player missing from the controller's entry list is made an NPC here.
                        // Every NPC then picks a first runner with the same switch rule it uses
                        // mid-race and sends a host-only packet, so only the host acts on it.
                        Players.ForEach(delegate(Player p)
                        {
                            if (!gameController.GetEntryUserIdList().Contains(p.PlayerId))
                            {
                                p.IsNPC = true;
                            }
                            if (p.IsNPC)
                            {
                                // モンスター切替時と同じ処理をNPCも行う
                                int buttonIndex = p.CheckSwitchCondition(course, true);

                                // 注意 :
                                // AnnouncePacket と MessagePacket は処理が逆
                                // AnnouncePacket はサーバからPlayerへ通知
                                // MessagePacket はPlayerからサーバへ送信
                                MessagePacketNpcFirstRunner monsterFirstRunner = new MessagePacketNpcFirstRunner()
                                {
                                    playerId = p.PlayerId,
                                    index = buttonIndex,
                                    muid = p.Monsters[buttonIndex].MuId,
                                };
                                // IsHostOnly limits this NPC pick to the host, so NPC choices are
                                // made in one place.
                                monsterFirstRunner.IsHostOnly = true;
                                this.gameController.Send(monsterFirstRunner);
                            }
                        });
                        Status = RaceStatus.Introduction;
                    }
                    break;

                case RaceStatus.Introduction:
                    // For the first two seconds the camera scrolls up from cameraPosY - 2 *
                    // fCameraInitScrollH to cameraPosY; at 0.5 s it is 1.5 scroll heights below.
                    // From 1 s, stamina recovery and the title fade-in each start once.
                    if (stateElapsedTime < 2.0f)
                    {
                        float posY = cameraPosY - (2.0f - stateElapsedTime) * RaceConstants.fCameraInitScrollH;

                        CameraController.SetForceVerticalPos(Camera.main, posY);

                        if (stateElapsedTime >= 1.0f)
                        {
                            if (this.isStartStaminaRecovery)
                            {
                                this.isStartStaminaRecovery = false;
                                raceUI.StartStaminaRecovery();
                            }

                            if (this.isStartTitleFade)
                            {
                                this.isStartTitleFade = false;
                                raceUI.RaceStartUI.FadeTitleUI.FadeIn(1.0f);
                            }
                        }
                    }
                    else if (stateElapsedTime >= 2.5f)
                    {
                        // From 2.5 s, runner selection opens with the full RACE_START_SELECT_TIME,
                        // and the camera snaps back to its starting height. The interval from 2.0
                        // to 2.5 s is a pause with no work.
                        Status = RaceStatus.RunnerSelect;
                        raceStartSelectTimer = RaceConstants.RACE_START_SELECT_TIME;
                        raceStartSelectOkFlag = false;
                        raceUI.RaceStartUI.StartFirstRunnerSelect();

                        //カメラを元の高さに（自分の初期位置に）戻す
                        Vector3 backToInitPositionVector = Camera.main.transform.position;
                        backToInitPositionVector.y = cameraPosY;
                        CameraController.SetPosition(Camera.main, backToInitPositionVector);

                        // 初回起動時、以下の処理を行う
                        if (globalParam.isTutorial == true)
                        {
                            OpenTutorialDialog(RaceTutorialStatus.RACE_START_SELECT);
                        }
                    }
                    break;

                case RaceStatus.RunnerSelect:
                    {
                        // The selection countdown runs only while the selection UI is active and
                        // the tutorial's first dialog is not shown, so a new player is not timed
                        // out while reading it.
                        if (this.TutorialStatus != RaceTutorialStatus.RACE_START_SELECT && raceUI.RaceStartUI.IsFirstRunnerSelect)
                        {
                            raceStartSelectTimer -= Time.deltaTime;
                        }

                        // Single play closes the selection on either OK or timeout. Multi and
                        // party close the UI only on timeout, so after OK the player still sees
                        // selection until the shared start arrives through OnRaceCountDown.
                        if (raceStartSelectOkFlag || raceStartSelectTimer <= 0)
                        {
                            switch (PlayType)
                            {
                                case PlayTypeCode.SINGLE:
                                    raceUI.RaceStartUI.EndFirstRunnerSelect();
                                    break;
                                case PlayTypeCode.MULTI:
                                case PlayTypeCode.PARTY:
                                    if (raceStartSelectTimer <= 0)
                                    {
                                        raceUI.RaceStartUI.EndFirstRunnerSelect();
                                    }
                                    break;
                            }
                            raceStartSelectTimer = 0;

                            // Sends the own player's current runner as the first-runner choice;
                            // OnFirstRunner receives the choices and OnRaceCountDown applies them.
                            MessagePacketFirstRunner firstRunner = new MessagePacketFirstRunner() {
                                playerId = this.player.PlayerId,
                                index = this.player.runnerIndex,
                                muid = this.player.Runner.MuId,
                            };
                            this.gameController.Send(firstRunner);

                            Status = RaceStatus.WaitingForOtherPlayers;
                            soundManager.PlaySe("se10");
                            this.PlayersObject.SetActive(true);
                        }
                    }
                    break;
                case RaceStatus.MoveStartLine:
                    {
                        // In the START_MOVE tutorial step, the walk to the start line is held
                        // until that dialog closes and the step advances.
                        if (TutorialStatus == RaceTutorialStatus.RACE_START_MOVE)
                        {
                            break;
                        }

                        // Every player is kept in MoveStartLine and stepped each frame. Once all
                        // of them have reached Countdown status, the ready animation stops and
                        // ReadyToRun follows.
                        Players.ForEach(delegate(Player p)
                        {
                            p.SetStatus(Player.PlayerStatus.MoveStartLine);
                            p.UpdateProc(GetDeltaTime());
                        });
                        List<Player> inactivePlayer = Players.FindAll(delegate(Player p) { return (p.Status != Player.PlayerStatus.Countdown); });
                        if (inactivePlayer.Count == 0)
                        {
                            raceUI.RaceStartUI.StopReadyAnimation();
                            Status = RaceStatus.ReadyToRun;
                        }
                    }
                    break;

                case RaceStatus.ReadyToRun:
                    {
                        // Announces readiness to run and returns to waiting; OnRaceRunningStart
                        // moves to RaceStart and closes the network dialog opened below.
                        AnnouncePacketRaceStart startpacket = new AnnouncePacketRaceStart(OwnPlayerId);
                        gameController.Send(startpacket);
                        Status = RaceStatus.WaitingForOtherPlayers;

                        //Hostが落ちたり、パケットがHostに届かなかったり等でスタートしない場合へのタイムアウト対策
                        this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 2.0f, false);
                        break;
                    }

                case RaceStatus.RaceStart:
                    // The start sequence lasts three seconds in this state. Then the clock starts,
                    // players run, lap-time measurement begins and start BGM and SE play.
                    if (stateElapsedTime >= 3.0f)
                    {
                        // raceStartTime marks the start; StartDash measures how far from this
                        // moment the player's tap was.
                        raceStartTime = Time.time;
                        Status = RaceStatus.Running;

                        Players.ForEach(delegate(Player p)
                        {
                            p.SetStatus(Player.PlayerStatus.Running);
                        });
                        raceUI.StartMeasureLapTime();

                        soundManager.PlaySe("se12");

                        soundManager.PlayBgm(startBgmName, 0.0f, 1.0f);
                        soundManager.PlaySe("se79");

                        Players.ForEach(delegate(Player p)
                        {
                            GameObject effect = null;
                            // Runners with dash level 2 or more get a dash effect whose id counts
                            // up from EFFECT_ID_DASH_1: level 2 uses that id, level 3 the next
                            // one, and so on.
                            if (p.Runner.RaceMonsterPacket.dashLevel > 1)
                            {//ダッシュレベルが2以上
                                effect = EffectObjectCacheManager.Instance.GetEffectObj(RaceConstants.EFFECT_ID_DASH_1 + (p.Runner.RaceMonsterPacket.dashLevel - 2));
                                if(effect != null){
                                    effect.transform.parent = p.gameObject.transform;
                                    effect.transform.localPosition = p.Runner.GetLeftPos();
                                }
                            }
                        });
                    }
                    // NPC start dashes are rolled once, on the first RaceStart frame. The chance
                    // tables are indexed by the team's start-dash level and given in percent, so
                    // 25 becomes 0.25 for JudgeRate.
                    if (isNpcStartDash == false)
                    {
                        Players.ForEach(delegate(Player p)
                        {
                            if (p.IsNPC)
                            {
                                int level = p.RaceTeamPacket.startDashLevel;
                                float superStartDashRate = RaceDesign.superStartDashRateMap[level];
                                float startDashRate = RaceDesign.startDashRateMap[level];

                                AnnouncePacketStartDash packet = null;
                                // The super dash is rolled first; the good dash is rolled only if
                                // it fails. The NPC reports the edge of the matching time window
                                // as its tap time, which ExecuteMonsterStartDash compares against
                                // the same window.
                                if (Util.JudgeRate(superStartDashRate / 100.0f, 1.0f))
                                {
                                    packet = new AnnouncePacketStartDash(p.PlayerId, RaceDesign.bestStartTimeRange);
                                }
                                else if (Util.JudgeRate(startDashRate / 100.0f, 1.0f))
                                {
                                    packet = new AnnouncePacketStartDash(p.PlayerId, RaceDesign.goodStartTimeRange);
                                }

                                if (packet != null)
                                {
                                    packet.IsHostOnly = true;
                                    this.gameController.Send(packet);
                                }
                            }
                        });

                        // The flag stays set until InitRace, so the three seconds of RaceStart
                        // frames roll NPC dashes only once.
                        isNpcStartDash = true;
                    }
                    break;

                case RaceStatus.Running:
                    {
                        // Tutorial hints fire from the own runner's progress, taken as course
                        // distance in meters times 100 minus the remaining goal distance. Each
                        // hint opens once at its threshold and ends Update for that frame, which
                        // also skips the camera update.
                        if (TutorialStatus == RaceTutorialStatus.RACE_WAIT)
                        {
                            if (!isAutoMove){
                                float pos = CourseOverViewUI.Instance.GetDistanceMeter() * 100 - CourseOverViewUI.Instance.GetRemainingGoalDistance(GetUserPlayer().RunningPosition);
                                if (RaceConstants.TUTORIAL_AUTO_MOVE_CHECK <= pos) {
                                    isAutoMove = true;
                                    OpenTutorialDialog(RaceTutorialStatus.RACE_AUTO_MOVE);
                                    return;
                                }
                            }
                            if(!IsMonsterSwitch){
                                float pos = CourseOverViewUI.Instance.GetDistanceMeter() * 100 - CourseOverViewUI.Instance.GetRemainingGoalDistance(GetUserPlayer().RunningPosition);
                                if (RaceConstants.TUTORIAL_MONSTER_SWITCH_CHECK <= pos) {
                                    IsMonsterSwitch = true;
                                    OpenTutorialDialog(RaceTutorialStatus.RACE_MONSTER_SWITCH);
                                    return;
                                }
                            }
                            if(!IsMonsterSkill){
                                float pos = CourseOverViewUI.Instance.GetDistanceMeter() * 100 - CourseOverViewUI.Instance.GetRemainingGoalDistance(GetUserPlayer().RunningPosition);
                                if (RaceConstants.TUTORIAL_SKILL_CHECK <= pos) {
                                    IsMonsterSkill = true;
                                    foreach( Monster m in GetUserPlayer().Monsters )
                                    {
                                        // Forces the own monsters' skill cooldown forward by 100
                                        // so the skill tutorial can be tried at once.
                                        m.ActionSkill.UpdateCoolTime(100.0f);
                                    }
                                    OpenTutorialDialog(RaceTutorialStatus.RACE_MONSTER_SKILL);
                                    return;
                                }
                            }
                        }

                        // Every play type adds the frame time to the lap clock; only network play
                        // also advances the snapshot timers.
                        switch (PlayType)
                        {
                            case PlayTypeCode.SINGLE:
                                AddRaceLapTime(GetDeltaTime());
                                break;
                            case PlayTypeCode.MULTI:
                            case PlayTypeCode.PARTY:
                                AddRaceLapTime(GetDeltaTime());
                                this.playerPositionSnapShotDurationTime += GetDeltaTime();
                                this.playerParamSnapShotDurationTime += GetDeltaTime();
                                break;
                        }

                        // Start dashes queued by OnMonsterStartDash are applied before players
                        // move this frame, so the speed boost counts from this frame.
                        while (startDashQueue.Count > 0)
                        {
                            StartDashEntity entity = startDashQueue.Dequeue();
                            ExecuteMonsterStartDash(entity.userId, entity.startDashTime);
                        }

                        Players.ForEach(delegate(Player p)
                        {
                            p.UpdateProc(GetDeltaTime());
                        });

                        // A snapshot kind is due when its timer exceeds raceSyncInterval. A new
                        // list is created and the timer reset before the per-player loop fills it
                        // below.
                        bool isPlayerPositionSnapShot = false;
                        if (RaceDesign.raceSyncInterval < this.playerPositionSnapShotDurationTime)
                        {
                            isPlayerPositionSnapShot = true;
                            this.playerPositionSnapShotList = new List<PlayerPositionSnapShot>();
                            this.playerPositionSnapShotDurationTime = 0.0f;
                        }

                        bool isPlayerParamSnapShot = false;
                        if (RaceDesign.raceSyncInterval < this.playerParamSnapShotDurationTime)
                        {
                            isPlayerParamSnapShot = true;
                            this.playerParamSnapShotList = new List<PlayerParamSnapShot>();
                            this.playerParamSnapShotDurationTime = 0.0f;
                        }

                        // Per-player step: course effects run first. Then a runner past the goal
                        // line is judged for its finish, an NPC that has not finished may switch
                        // or use a skill, and any due snapshot entries are collected.
                        Players.ForEach(delegate(Player p)
                        {
                            // 位置更新後に各コースギミックを反映する
                            course.UpdateForPlayer(p);

                            if (course.IsPassedGoalLine(p))
                            {
                                bool isComparisonGoalPlayer = true;
                                // When several runners pass the line on the same frame, this
                                // player finishes only if it beats every other Running player that
                                // has also passed. A player who loses stays Running and is judged
                                // again on the next frame.
                                if (p.Status != Player.PlayerStatus.RunningFinish)
                                {
                                    foreach (Player player in Players)
                                    {
                                        if (player.Status != Player.PlayerStatus.Running)
                                        {
                                            continue;
                                        }

                                        if (!course.IsPassedGoalLine(player))
                                        {
                                            continue;
                                        }

                                        if (player == p)
                                        {
                                            continue;
                                        }

                                        Player win = ComparisonGoalPlayer(p, player, GoalAttributeType);
                                        if (win != p)
                                        {
                                            isComparisonGoalPlayer = false;
                                            break;
                                        }
                                    }

                                    // ゴールした時にスキル・チェックポイントアイテムの効果時間を考慮しない
                                    p.Runner.skillEffect.RemoveAllActionSkill();
                                    p.Runner.skillEffect.RemoveAllCheckPointItem();
                                }

                                // A winning comparison gives the player RunningFinish and the next
                                // goal rank, and the result is announced. GoalRank counts up from
                                // 0, so the first finisher sends rank 0 with code
                                // (RaceResultCode)0 + 1.
                                if (isComparisonGoalPlayer)
                                {
                                    if (p.IsGoal == false)
                                    {
                                        p.SetStatus(Player.PlayerStatus.RunningFinish);

                                        if (p.IsPlayer)
                                        {
                                            // 自プレイヤーはカメラの追従を止める
                                            mainCamController.UpdateProc();
                                            // Camera following stops one update after the goal, so
                                            // the view holds at the line while the own runner
                                            // keeps moving.
                                            mainCamController.FollowPlayer = null;
                                            raceUI.GetMonsterUI(p.runnerIndex).SkillSetActive(false);
                                        }

                                        RaceResultCode code = ((RaceResultCode) GoalRank + 1);
                                        AnnouncePacketPlayerRaceResult packet = new AnnouncePacketPlayerRaceResult(p.PlayerId, GoalRank, code, RaceLapTime);
                                        gameController.Send(packet);

                                        GoalRank++;

                                        // スロー状態を解除
                                        IsPhotoFinish = false;
                                        this.RaceUI.EndSlowEffect();
                                        Players.ForEach(delegate(Player _p)
                                        {
                                            _p.StopPhotoFinishEffect();
                                        });
                                    }

                                    // The own finish animation and jingle wait for the host's
                                    // result packet for the own player. The music follows the
                                    // confirmed result: first place plays the victory jingle, time
                                    // over plays its animation, and any other place plays bgm05.
                                    if (goalEffect == false && p.IsPlayer && isReceivedFromHostPlayerRaceResultPacket)
                                    {
                                        goalEffect = true;
                                        raceUI.RaceFinishUI.PlayFinishAnimation(player.Rank);
                                        // 着順に応じたジングルを再生
                                        if ((int)p.RaceResult == (int)RaceResultCode.RANK_1)       // 1着
                                        {
                                            soundManager.StopBgm(0);
                                            soundManager.PlaySe("se54");
                                            soundManager.PlaySe("jg07");
                                            isGoalJinglePlaying = true;
                                        }
                                        else if ((int)p.RaceResult == (int)RaceResultCode.TIME_OVER)   // タイムオーバ
                                        {
                                            raceUI.RaceFinishUI.PlayTimeOverAnimation();
                                            raceUI.TimeOverInfo.Hide();
                                        }
                                        else                                                 // 2着以下
                                        {
                                            soundManager.LoadBgmData("bgm05", false, "bgm05");
                                            soundManager.PlayBgm("bgm05", 0.0f, 1.0f);
                                            soundManager.PlaySe("se55");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                /*
                                   N P C のスイッチ/スキルの発動判定処理
                                */
                                if (p.IsNPC)
                                {
                                    // An NPC switches runner when its switch rule picks a
                                    // different index than the current runner; otherwise it may
                                    // use the current runner's skill. It never does both on the
                                    // same frame.
                                    bool isSwitched = false;
                                    if (p.IsSwitchable)
                                    {
                                        int buttonIndex = p.CheckSwitchCondition(course, false);
                                        if (buttonIndex != p.runnerIndex)
                                        {
                                            OnMonsterSwitchButtonClick(p.Lane, buttonIndex, true);
                                            isSwitched = true;
                                        }
                                    }
                                    if (!isSwitched)
                                    {
                                        if (p.IsSkillExcutable)
                                        {
                                            if (p.CheckRunActionSkillCondition())
                                            {
                                                //スキル発動
                                                OnSkillButtonClick(p);
                                            }
                                        }
                                    }
                                }
                            }

                            // Snapshot entries record each player's lane runner, position and raw
                            // speed, and each monster's stamina and cooldown by index.
                            if (isPlayerPositionSnapShot)
                            {
                                PlayerPositionSnapShot entity = new PlayerPositionSnapShot(
                                    p.PlayerId,
                                    p.runnerIndex,
                                    p.RunningPosition,
                                    p.Runner.RawSpeed
                                    );
                                this.playerPositionSnapShotList.Add(entity);
                            }

                            if (isPlayerParamSnapShot)
                            {
                                List<MonsterParamSnapShot> mentityList = new List<MonsterParamSnapShot>();
                                List<Monster> monsters = p.Monsters;
                                for (int n = 0; n < monsters.Count; n++)
                                {
                                    Monster m = monsters[n];
                                    MonsterParamSnapShot mentity = new MonsterParamSnapShot(
                                        m.MuId,
                                        n,
                                        m.Stamina,
                                        m.ActionSkill.CoolTime
                                        );
                                    mentityList.Add(mentity);
                                }
                                PlayerParamSnapShot pentity = new PlayerParamSnapShot(
                                    p.PlayerId,
                                    mentityList
                                    );
                                this.playerParamSnapShotList.Add(pentity);
                            }
                        });

                        if (isPlayerPositionSnapShot)
                        {
                            // スナップショット送信
                            AnnouncePacketRacePlayerPositionSnapShot snapshotPacket = new AnnouncePacketRacePlayerPositionSnapShot(this.gameController.RacePositionSnapShotId + 1, OwnPlayerId, this.RaceLapTime, this.playerPositionSnapShotList);
                            // Snapshot ids are one past the controller's last id. The current lap
                            // time goes along so receivers can drop snapshots too far out of step
                            // with their own clock.
                            this.gameController.Send(snapshotPacket);
                        }

                        if (isPlayerParamSnapShot)
                        {
                            // スナップショット送信
                            AnnouncePacketRacePlayerParamSnapShot snapshotPacket = new AnnouncePacketRacePlayerParamSnapShot(this.gameController.RacePlayerParamSnapShotId + 1, OwnPlayerId, this.RaceLapTime, this.playerParamSnapShotList);
                            this.gameController.Send(snapshotPacket);
                        }

                        // Ranks for players still running are recalculated every frame until
                        // time-over. Players are sorted by position, rearmost first, so with four
                        // players the rearmost gets rank 3 and result code (RaceResultCode)4.
                        // Players whose rank a result packet has fixed are skipped.
                        if (IsTimeOver == false)
                        {
                            // 順位
                            List<Player> slidePlayers = new List<Player>(Players);
                            slidePlayers.Sort(delegate(Player a, Player b) { return (int)(a.RunningPosition - b.RunningPosition); });
                            for (int i = 0; i < slidePlayers.Count; i++)
                            {
                                if (slidePlayers[i].isRankDefined)
                                {
                                    continue;
                                }

                                Player.PlayerStatus preStatus = slidePlayers[i].Status;
                                if (preStatus == Player.PlayerStatus.Running || preStatus == Player.PlayerStatus.Breaking)
                                {
                                    int rank = (slidePlayers.Count - 1) - i;
                                    slidePlayers[i].Rank = rank;

                                    slidePlayers[i].RaceResult = (RaceResultCode)(rank + 1);
                                }
                            }
                        }

                        // フォトフィニッシュ判定
                        if (!isGoal && !IsPhotoFinish && IsSinglePlay)
                        {
                            // Photo finish is checked only in single play before any winner
                            // exists. It starts when the own runner is within photoFinishRange of
                            // the goal and, if it is leading, within photoFinishTimeRange of it by
                            // estimated time (distance over speed).
                            Vector3 raceFinishPos = course.GetGoalInstance().transform.position;
                            float distance = raceFinishPos.x - player.RunningPosition;
                            if (distance <= RaceDesign.photoFinishRange)
                            {
                                float eta = distance / player.Runner.Speed;
                                if (player.RaceResult != RaceResultCode.RANK_1 || eta <= RaceDesign.photoFinishTimeRange)
                                {
                                    Players.ForEach(delegate(Player p)
                                    {
                                        if (p.IsPlayer == false)
                                        {
                                            float otherDistance = course.GetGoalInstance().transform.position.x - p.RunningPosition;
                                            float otherEta = otherDistance / p.Runner.Speed;

                                            // フォトフィニッシュ判定
                                            if (Mathf.Abs(eta - otherEta) < RaceDesign.photoFinishGoalTimeRange)
                                            {
                                                // Slow motion starts when an opponent's estimated
                                                // arrival is within photoFinishGoalTimeRange of the
                                                // own runner's and the rank-1 runner of the two is
                                                // close enough in time. Example: own ETA 0.8 s and
                                                // rival 0.9 s are 0.1 apart.
                                                if ((player.RaceResult == RaceResultCode.RANK_1 && eta <= RaceDesign.photoFinishTimeRange)
                                                    || (p.RaceResult == RaceResultCode.RANK_1 && otherEta <= RaceDesign.photoFinishTimeRange))
                                                {
                                                    IsPhotoFinish = true;
                                                    this.RaceUI.StartSlowEffect();
                                                }
                                            }
                                        }
                                    });
                                }

                                // Effects are restarted every frame while the photo finish lasts,
                                // and stopped once the own player reaches RunningFinish or
                                // Finished.
                                if (IsPhotoFinish)
                                {
                                    Players.ForEach(delegate(Player p)
                                    {
                                        p.PlayPhotoFinishEffect();
                                    });
                                }
                            }
                        }
                        // フォトフィニッシュ判定終了
                        else if (IsPhotoFinish)
                        {
                            if (player.Status == Player.PlayerStatus.RunningFinish || player.Status == Player.PlayerStatus.Finished)
                            {
                                // スロー状態を解除
                                this.RaceUI.EndSlowEffect();
                                IsPhotoFinish = false;
                                Players.ForEach(delegate(Player p)
                                {
                                    p.StopPhotoFinishEffect();
                                });
                            }
                        }


                        // Background scroll follows the own runner only until its goal.
                        if (!player.IsGoal)
                        {
                            course.SetBackGroundPosition(player.transform.position.x);
                        }

                        // ズームを開始する距離
                        float cameraZoomMaxDist = CameraWidthSize / 2 * RaceConstants.CAMERA_ZOOM_START;
                        // The zoom target is the visible half width times CAMERA_ZOOM_START.
                        // InitRace sets CameraZoonMaxDist one above it, so this branch applies
                        // from the first Running frame.
                        if (CameraZoonMaxDist > cameraZoomMaxDist)
                        {
                            // The camera height scales with the width overshoot: (max distance +
                            // half width - threshold) * height / width. At the start this is (half
                            // width + 1) * H / W, for example 20 by 10 units gives (10 + 1) * 0.5
                            // = 5.5, capped at MAX_CAMERA_SIZE.
                            float cameraZoonDist = (CameraZoonMaxDist + ((CameraWidthSize / 2) - cameraZoomMaxDist)) * (CameraHeightSize / CameraWidthSize);
                            // ズーム距離からカメラの高さを決める
                            if (cameraZoonDist <= CameraMaxHeightSize)
                            { Camera.main.orthographicSize = cameraZoonDist; }
                            else
                            { Camera.main.orthographicSize = RaceConstants.MAX_CAMERA_SIZE; }

                            Vector3 raceFinishPos = course.GetGoalInstance().transform.position;

                            float distance = raceFinishPos.x - player.RunningPosition;
                            float eta = distance / player.Runner.Speed;
                            // Near the goal (by estimated arrival time), the extra distance
                            // shrinks toward the threshold by CAMERA_ZOOM_ZOOM_IN_RATE each frame,
                            // zooming in. Otherwise it grows by CAMERA_ZOOM_ZOOM_OUT_RATE per
                            // frame until the camera reaches its maximum size.
                            if (eta <= RaceConstants.CAMERA_ZOOM_START_GOAL_ATTAINMENT_TIME)
                            {
                                float subCameraZoomMaxDist = (CameraZoonMaxDist - cameraZoomMaxDist) * RaceConstants.CAMERA_ZOOM_ZOOM_IN_RATE;
                                CameraZoonMaxDist = Mathf.Max(cameraZoomMaxDist + subCameraZoomMaxDist, cameraZoomMaxDist);
                            }
                            else
                            {
                                //カメラをズームアウトさせるために距離を開けていく値を増やす
                                if (Camera.main.orthographicSize < RaceConstants.MAX_CAMERA_SIZE)
                                {
                                    CameraZoonMaxDist += 1 * RaceConstants.CAMERA_ZOOM_ZOOM_OUT_RATE;
                                }
                            }
                        }
                        else
                        {
                            //メインカメラの高さ変更
                            Camera.main.orthographicSize = RaceConstants.fOrthoGraphicSize;
                        }


                        if (!isGoalSePlay)
                        {
                            // The goal-approach SE follows the rank-0 runner, whoever it is, so it
                            // can play even while the own runner is behind.
                            Player leader = Players.Find(delegate(Player x) { return x.Rank == 0; });

                            Vector3 goalPos = course.GetGoalInstance().transform.position;

                            float distance = goalPos.x - leader.RunningPosition;
                            float eta = distance / leader.Runner.Speed;
                            if (eta <= RaceConstants.GOAL_SE_ATTAINMENT_TIME)
                            {
                                isGoalSePlay = true;
                                soundManager.PlaySe("se80");
                            }
                        }

                        // One transition per frame: fade, wait for silence, start the end track,
                        // then stay in Last. The Wait check compares the leader's remaining
                        // distance to the course length; for example, 300 m left of 3000 m gives
                        // 0.1, compared with RACE_LAST_BGM_CHANGE_COURSE_RATE.
                        switch (lastBgmChangeState)
                        {
                            case BgmState.Change:
                                lastBgmChangeState = BgmState.Last;
                                soundManager.PlayBgm(lastBgmName, 0.0f, 1.0f);
                                break;

                            case BgmState.Fade:
                                if (soundManager.GetNowBgmVolume() <= 0.0f)
                                {
                                    lastBgmChangeState = BgmState.Change;
                                }
                                break;

                            case BgmState.Wait:
                                if ((float)raceUI.GetCourseTopRemainingDistanceMeter() / (float)raceUI.GetCourseDistanceMeter() <= RaceConstants.RACE_LAST_BGM_CHANGE_COURSE_RATE)
                                {
                                    soundManager.StopBgm( RaceConstants.RACE_LAST_BGM_CHANGE_FADE_TIME );
                                    lastBgmChangeState = BgmState.Fade;

                                    soundManager.PlaySe("se62");
                                    raceUI.PlayLastSpurtEffect();
                                }
                                break;
                        }


                        // レース中モンスターSE再生
                        if (GetUserPlayer().Runner.GetAnimation().Equals(Player.RUNNER_ANIMATION_RUN1) ||
                            GetUserPlayer().Runner.GetAnimation().Equals(Player.RUNNER_ANIMATION_RUN2))
                        {
                            // Ground sounds follow the own runner only while it shows a running
                            // animation. Each landform and attribute SE is started only when it is
                            // not already playing, so a long stretch keeps one sound going instead
                            // of restarting it every frame.
                            if (Status == RaceStatus.Running)
                            {
                                Ground ground = Ground.GetGround( GetUserPlayer().transform.position );
                                if (ground != null)
                                {
                                    // 地形による効果音
                                    switch( ground.LandformEffectType )
                                    {
                                        case LandformEffectTypeCode.DAMAGE:
                                            if (!soundManager.CheckPlayingSe("se52"))
                                            {
                                                soundManager.PlaySe("se52");
                                            }
                                            break;

                                        case LandformEffectTypeCode.STAMINA_DOWN:
                                            if (!soundManager.CheckPlayingSe("se50"))
                                            {
                                                soundManager.PlaySe("se50");
                                            }
                                            break;
                                        case LandformEffectTypeCode.POWER:
                                            if (!soundManager.CheckPlayingSe("se53"))
                                            {
                                                soundManager.PlaySe("se53");
                                            }
                                            break;
                                        case LandformEffectTypeCode.SLIP:
                                            if (!soundManager.CheckPlayingSe("se51"))
                                            {
                                                soundManager.PlaySe("se51");
                                            }
                                            break;
                                    }

                                    //属性による効果音
                                    switch (ground.AttributeType)
                                    {
                                        case AttributeTypeCode.RIVAL:
                                            if (!soundManager.CheckPlayingSe("se40"))
                                            {
                                                soundManager.PlaySe("se40");
                                            }
                                            break;
                                        default:
                                            if (!soundManager.CheckPlayingSe("se39"))
                                            {
                                                soundManager.PlaySe("se39");
                                            }
                                            break;
                                    }
                                }
                            }

                        }

                        // レース勝敗が決定し、他全員もゴールしている
                        if (Players.FindAll(delegate(Player p) { return (p.Status != Player.PlayerStatus.Finished); }).Count == 0
                            && goalEffect)
                        {
                            // When every player is Finished and the own finish effect has played,
                            // the running-finish announcement goes out once, and the client waits
                            // for OnRaceRunningFinish.
                            raceUI.StopMeasureLapTime();
                            if (this.isSendRaceRunningFinishPacket == false)
                            {
                                Status = RaceStatus.WaitingForOtherPlayers;
                                AnnouncePacketRaceRunningFinish pkt = new AnnouncePacketRaceRunningFinish();
                                this.gameController.Send(pkt);
                                this.isSendRaceRunningFinishPacket = true;
                            }
                        }
                        //勝敗は決定しているが、時間切れとなる他プレイヤがいる
                        else if (isGoal)
                        {
                            // In network play, once every human has finished, the time limit
                            // becomes zero so the remaining NPCs time out on this frame's check.
                            if (IsNetworkPlay)
                            {
                                List<Player> notNpcList = Players.FindAll(delegate(Player p) { return (p.IsNPC==false && p.Status != Player.PlayerStatus.Finished); });
                                if (notNpcList.Count == 0)
                                {
                                    // プレイヤー全員のゴールが通知されたら、他の時間切れ処理をしない
                                    raceTimeOverTime = 0;
                                }
                            }

                            // Time-over fires once, when the lap clock passes the winner's goal
                            // time by raceTimeOverTime: a winner at 60.00 s with a 10 s limit
                            // times out at 70.00 s. Every player not yet at the goal is reported
                            // with TIME_OVER and keeps its current rank.
                            if (this.RaceLapTime - winnerGoalTime >= raceTimeOverTime && IsTimeOver==false)
                            {
                                // この場合は走者は時間切れになっているので、レース結果コード99を通知する。
                                this.IsTimeOver = true;
                                foreach(Player p in Players)
                                {
                                    if( p.IsGoal == false )
                                    {
                                        AnnouncePacketPlayerRaceResult packet = new AnnouncePacketPlayerRaceResult(p.PlayerId, p.Rank, RaceResultCode.TIME_OVER, RaceLapTime);
                                        gameController.Send(packet);
                                    }
                                }

                                // スロー状態を解除
                                IsPhotoFinish = false;
                                this.RaceUI.EndSlowEffect();
                                Players.ForEach(delegate(Player p)
                                {
                                    p.StopPhotoFinishEffect();
                                });
                            }

                            // After time-over, the running-finish packet waits until the own
                            // result has come back from the host, and is sent once.
                            if (IsTimeOver && this.isReceivedFromHostPlayerRaceResultPacket && this.isSendRaceRunningFinishPacket == false)
                            {
                                // タイムオーバ後に終了パケットを送る
                                Status = RaceStatus.WaitingForOtherPlayers;
                                AnnouncePacketRaceRunningFinish pkt = new AnnouncePacketRaceRunningFinish();
                                this.gameController.Send(pkt);
                                this.isSendRaceRunningFinishPacket = true;
                            }
                        }

                        // リタイアしたら終了
                        if (Retire)
                        {
                            raceUI.StopMeasureLapTime();

                            Status = RaceStatus.Retire;
                        }
                    }
                    break;

                case RaceStatus.RunningFinishPreparation:
                    {
                        // While the tutorial goal dialog is open, the race end is held; closing it
                        // advances the tutorial and lets this state continue.
                        if (this.TutorialStatus == RaceTutorialStatus.RACE_GOAL)
                        {
                            return;
                        }

                        Status = RaceStatus.WaitingRaceEndApi;
                    }
                    break;

                case RaceStatus.WaitingRaceEndApi:
                    {
                        // API実行権限を求める
                        this.SendAuthorityConfirm(OwnPlayerId, RaceConstants.AUTHORITY_TYPE.RaceEndApi);
                        // SendAuthorityConfirm repeats the request at most every
                        // AUTHORITY_CONFIRM_INTERVAL; the API runs only after the controller
                        // grants authority, so one client calls it for the group.
                        if (this.gameController.IsRaceEndApiAuthority)
                        {
                            Status = RaceStatus.ExecuteRaceEndApi;
                        }
                    }
                    break;

                case RaceStatus.ExecuteRaceEndApi:
                    {
                        switch (this.RaceEndApiStatus)
                        {
                            case RaceApiStatus.RaceStatusRest:
                                {
                                    this.RaceEndApiStatus = RaceApiStatus.RunRaceAPI;
                                }
                                break;
                            case RaceApiStatus.RunRaceAPI:
                                {
                                    // Results are sent for every player. Drop reward box ids are
                                    // sent only for players in the controller's entry list, keyed
                                    // by team player id; Dictionary.Add throws if two such players
                                    // share an id.
                                    List<RaceResultPacket> raceResultPacketList = new List<RaceResultPacket>();
                                    Dictionary<int, List<int>> dropRewardBoxIdList = new Dictionary<int, List<int>>();

                                    activePlayerIdList = gameController.GetEntryUserIdList();
                                    foreach (Player p in Players)
                                    {
                                        RaceResultPacket raceResultPacket = new RaceResultPacket()
                                        {
                                            playerId = p.PlayerId,
                                            timeRecord = p.GoalTimeRecord,
                                            raceResultCode = p.RaceResult,
                                            courseLaneCode = (CourseLaneCode)p.Lane,
                                        };
                                        raceResultPacketList.Add(raceResultPacket);
                                        if (activePlayerIdList.Contains(p.PlayerId))
                                        {
                                            dropRewardBoxIdList.Add(p.RaceTeamPacket.playerId, p.DropRewardBoxIdList);
                                        }
                                    }

                                    RaceEndApiManager.Instance.StartApi(RacePacket.rsuid, this.raceApiMultiToken.raceEnd,
                                        RacePacket.ruid, RacePacket.raceTeamPacketList, raceResultPacketList, dropRewardBoxIdList, activePlayerIdList);
                                    this.RaceEndApiStatus = RaceApiStatus.WaitResult;
                                }
                                break;
                            case RaceApiStatus.WaitResult:
                                {
                                    // A completed call still counts as an error when the response
                                    // has no detail for the own player, because later states read
                                    // that detail.
                                    if (RaceEndApiManager.Instance.IsApiComplete())
                                    {
                                        this.raceEndResultPacket = RaceEndApiManager.Instance.GetRaceEndResultPacket();
                                        RaceEndResultDetailPacket raceEndResultDetailPacket = this.raceEndResultPacket.GetRaceEndResultDetailPacket(OwnPlayerId);

                                        if (raceEndResultDetailPacket == null)
                                        {
                                            this.RaceEndApiStatus = RaceApiStatus.ApiError;
                                            break;
                                        }
                                        this.RaceEndApiStatus = RaceApiStatus.ApiComplete;
                                    }
                                    else if (RaceEndApiManager.Instance.IsApiError())
                                    {
                                        this.RaceEndApiStatus = RaceApiStatus.ApiError;
                                    }
                                }
                                break;
                            case RaceApiStatus.ApiError:
                                {
                                    // Retry goes back to waiting, assuming the API manager itself
                                    // re-issues the request; giving up leaves the race through
                                    // DoApiGiveUp, after which ApiGiveUp does nothing.
                                    if (RaceEndApiManager.Instance.Retry)
                                    {
                                        this.RaceEndApiStatus = RaceApiStatus.WaitResult;
                                    }
                                    else if (RaceEndApiManager.Instance.GiveUp)
                                    {
                                        DoApiGiveUp();
                                        this.RaceEndApiStatus = RaceApiStatus.ApiGiveUp;
                                    }
                                }
                                break;
                            case RaceApiStatus.ApiComplete:
                                {
                                    Status = RaceStatus.RunningFinishReady;
                                }
                                break;
                            case RaceApiStatus.ApiGiveUp:
                                {
                                }
                                break;
                        }
                    }
                    break;

                case RaceStatus.RunningFinishReady:
                {
                    // The end API result is broadcast to the group, and OnRaceEnd receives it,
                    // checks whether a continue is possible and decides between result and series
                    // end.
                    AnnouncePacketRaceEndResult packet = new AnnouncePacketRaceEndResult(this.raceEndResultPacket);
                    this.gameController.Send(packet);
                    Status = RaceStatus.WaitingForOtherPlayers;
                }
                break;

                case RaceStatus.Finished:
                    // The result screen opens after raceResultAutoTransitionTime or sooner when
                    // goResult is set by skipping or by closing the info dialog. The open dialog
                    // is closed only when the timeout triggered the move.
                    if (stateElapsedTime > raceResultAutoTransitionTime || goResult)
                    {
                        if (this.goResult == false)
                        {
                            this.commonDialogUIManager.OnCloseDialog();
                            this.goResult = true;
                        }

                        // Goal flags are cleared so the result screen starts from a clean race
                        // state; InitRace clears them again for the next race.
                        goalEffect = false;
                        isGoal = false;
                        raceUI.StartRaceResult();
                        Status = RaceStatus.RaceResult;
                    }
                    break;

                case RaceStatus.RaceResult:
                    // GoNextRace sets the flag; the result-end message then goes out every time
                    // this state is entered with it set, and the client waits again.
                    if (goNextRace)
                    {
                        MessagePacketRaceResultEnd packet = new MessagePacketRaceResultEnd(OwnPlayerId);
                        this.gameController.Send(packet);
                        Status = RaceStatus.WaitingForOtherPlayers;
                    }
                    break;

                case RaceStatus.ExecuteRaceContinueApi:
                    {
                        // Continue API, entered from RunContinueApi only when the race end
                        // reported a failed status. On success the new crystal balance is stored
                        // for the menu and the group is told the continue is complete.
                        switch (this.RaceContinueApiStatus)
                        {
                            case RaceApiStatus.RaceStatusRest:
                                {
                                    this.RaceContinueApiStatus = RaceApiStatus.RunRaceAPI;
                                }
                                break;
                            case RaceApiStatus.RunRaceAPI:
                                {
                                    RaceContinueApiManager.Instance.StartApi(RacePacket.rsuid, RacePacket.ruid, this.gameController.GetEntryUserIdList());
                                    this.RaceContinueApiStatus = RaceApiStatus.WaitResult;
                                }
                                break;
                            case RaceApiStatus.WaitResult:
                                {
                                    if (RaceContinueApiManager.Instance.IsApiComplete())
                                    {
                                        RaceContinueResultPacket racePacket = RaceContinueApiManager.Instance.RaceContinueResultPacket;
                                        this.raceDataCache.RaceContinueResult = racePacket;

                                        CrystalEntity crystalEntity = racePacket.crystalEntity;

                                        MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
                                        menuUIInfo.CrystalEntity = crystalEntity;

                                        this.RaceContinueApiStatus = RaceApiStatus.ApiComplete;
                                    }
                                    else if (RaceContinueApiManager.Instance.IsApiError())
                                    {
                                        this.RaceContinueApiStatus = RaceApiStatus.ApiError;
                                    }
                                }
                                break;
                            case RaceApiStatus.ApiError:
                                {
                                    if (RaceContinueApiManager.Instance.Retry)
                                    {
                                        this.RaceContinueApiStatus = RaceApiStatus.WaitResult;
                                    }
                                    else if (RaceContinueApiManager.Instance.GiveUp)
                                    {
                                        DoApiGiveUp();
                                        this.RaceContinueApiStatus = RaceApiStatus.ApiGiveUp;
                                    }
                                }
                                break;
                            case RaceApiStatus.ApiComplete:
                                {
                                    AnnouncePacketRaceContinueComplete packet = new AnnouncePacketRaceContinueComplete();
                                    this.gameController.Send(packet);
                                    Status = RaceStatus.WaitingForOtherPlayers;
                                }
                                break;
                            case RaceApiStatus.ApiGiveUp:
                                {
                                }
                                break;
                        }
                    }
                    break;

                case RaceStatus.Retire:
                    {
                        // Retire sub-machine: photo-finish slow motion ends first, then the retire
                        // API runs. On success the new player status is stored and the scene is
                        // left through DoApiGiveUp.
                        switch (this.RetireStatus)
                        {
                            case RaceRetireStatus.RaceStatusRest:
                                {
                                    // スロー状態を解除
                                    IsPhotoFinish = false;
                                    this.RaceUI.EndSlowEffect();
                                    Players.ForEach(delegate(Player p)
                                    {
                                        p.StopPhotoFinishEffect();
                                    });

                                    this.RetireStatus = RaceRetireStatus.RunRetireAPI;
                                }
                                break;
                            case RaceRetireStatus.RunRetireAPI:
                                {
                                    RaceRetireApiManager.Instance.StartApi(this.RacePacket.rsuid);
                                    this.RetireStatus = RaceRetireStatus.WaitResult;
                                }
                                break;
                            case RaceRetireStatus.WaitResult:
                                {
                                    if (RaceRetireApiManager.Instance.IsApiComplete())
                                    {
                                        PlayerStatusPacket statusPacket = RaceRetireApiManager.Instance.PlayerStatusPacket;
                                        PlayerObject.getInstance().PlayerStatus = statusPacket;
                                        this.RetireStatus = RaceRetireStatus.MoveHomeScene;
                                    }
                                    else if (RaceRetireApiManager.Instance.IsApiError())
                                    {
                                        this.RetireStatus = RaceRetireStatus.ApiError;
                                    }
                                }
                                break;
                            case RaceRetireStatus.ApiError:
                                {
                                    if (RaceRetireApiManager.Instance.Retry)
                                    {
                                        this.RetireStatus = RaceRetireStatus.WaitResult;
                                    }
                                    else if (RaceRetireApiManager.Instance.GiveUp)
                                    {
                                        // Unlike the other APIs, giving up on retire exits the
                                        // application.
                                        Application.Quit();
                                    }
                                }
                                break;
                            case RaceRetireStatus.MoveHomeScene:
                                {
                                    DoApiGiveUp();
                                    this.RetireStatus = RaceRetireStatus.Retired;
                                }
                                break;
                            case RaceRetireStatus.Retired:
                                {
                                    // なにもしない
                                }
                                break;
                            default:
                                {

                                }
                                break;
                        }
                    }
                    break;

                case RaceStatus.WaitingRaceStartApi:
                    {
                        // API実行権限を求める
                        this.SendAuthorityConfirm(OwnPlayerId, RaceConstants.AUTHORITY_TYPE.RaceStartApi);
                        // Series race start: after authority, the start API produces the next race
                        // packet, which is cached for NextInitialize and broadcast in
                        // NextRaceStartReady.
                        if (this.gameController.IsRaceStartApiAuthority)
                        {
                            Status = RaceStatus.ExecuteRaceStartApi;
                        }
                    }
                    break;

                case RaceStatus.ExecuteRaceStartApi:
                    {
                        switch (this.RaceStartApiStatus)
                        {
                            case RaceApiStatus.RaceStatusRest:
                                {
                                    this.RaceStartApiStatus = RaceApiStatus.RunRaceAPI;
                                }
                                break;
                            case RaceApiStatus.RunRaceAPI:
                                {
                                    activePlayerIdList = gameController.GetEntryUserIdList();

                                    RaceStartApiManager.Instance.StartApi(this.gameObject, this.raceSeriesStartResultPacket.rsuid, this.raceApiMultiToken.raceStart, activePlayerIdList);
                                    this.RaceStartApiStatus = RaceApiStatus.WaitResult;
                                }
                                break;
                            case RaceApiStatus.WaitResult:
                                {
                                    if (RaceStartApiManager.Instance.IsApiComplete())
                                    {
                                        // The new race packet is stored both here and in the
                                        // cache, because the NextInitialize Start step reads it
                                        // back from the cache.
                                        RacePacket = RaceStartApiManager.Instance.GetRacePacket();
                                        raceDataCache.Race = RacePacket;
                                        this.RaceStartApiStatus = RaceApiStatus.ApiComplete;
                                    }
                                    else if (RaceStartApiManager.Instance.IsApiError())
                                    {
                                        this.RaceStartApiStatus = RaceApiStatus.ApiError;
                                    }
                                }
                                break;
                            case RaceApiStatus.ApiError:
                                {
                                    if (RaceStartApiManager.Instance.Retry)
                                    {
                                        this.RaceStartApiStatus = RaceApiStatus.WaitResult;
                                    }
                                    else if (RaceStartApiManager.Instance.GiveUp)
                                    {
                                        DoApiGiveUp();
                                        this.RaceStartApiStatus = RaceApiStatus.ApiGiveUp;
                                    }
                                }
                                break;
                            case RaceApiStatus.ApiComplete:
                                {
                                    Status = RaceStatus.NextRaceStartReady;
                                }
                                break;
                            case RaceApiStatus.ApiGiveUp:
                                {
                                }
                                break;
                        }
                    }
                    break;

                case RaceStatus.NextRaceStartReady:
                    {
                        // Sends the series and race packets to the group; OnNextRaceStartReady
                        // with both packets, or OnRaceGetReady, moves each client to NextRace.
                        AnnouncePacketGetReady packet = new AnnouncePacketGetReady(this.raceSeriesStartResultPacket, this.RacePacket);
                        this.gameController.Send(packet);
                        Status = RaceStatus.WaitingForOtherPlayers;
                    }
                    break;

                case RaceStatus.NextRace:
                    {
                        // After a continue, every monster's stamina is raised by its full maximum,
                        // and cooldowns are fully restored for the own race group, before the next
                        // race is set up.
                        if (isContinued)
                        {
                            RaceGroupCode userRaceGroupCode = GetUserPlayer().RaceGroupCode;
                            Players.ForEach(delegate(Player p)
                            {
                                p.Monsters.ForEach(delegate(Monster m)
                                {
                                    m.AddStamina(m.MaxStamina);
                                    // レースグループが同じならクールタイムを回復(リタイアした分)
                                    if (p.RaceGroupCode == userRaceGroupCode)
                                    {
                                        m.ActionSkill.FullRecoveryCoolTime();
                                    }

                                });
                            });
                        }
                        Status = RaceStatus.NextInitialize;
                    }
                    break;

                case RaceStatus.WaitingRaceSeriesEndApi:
                    {
                        // API実行権限を求める
                        this.SendAuthorityConfirm(OwnPlayerId, RaceConstants.AUTHORITY_TYPE.RaceSeriesEndApi);
                        // Series end follows the same authority-then-API pattern; its result
                        // packet is broadcast in RaceSeriesEndReady and received by
                        // OnRaceSeriesEnd.
                        if (this.gameController.IsRaceSeriesEndApiAuthority)
                        {
                            Status = RaceStatus.ExecuteRaceSeriesEndApi;
                        }
                    }
                    break;

                case RaceStatus.ExecuteRaceSeriesEndApi:
                    {
                        switch (this.RaceSeriesEndApiStatus)
                        {
                            case RaceApiStatus.RaceStatusRest:
                                {
                                    this.RaceSeriesEndApiStatus = RaceApiStatus.RunRaceAPI;
                                }
                                break;
                            case RaceApiStatus.RunRaceAPI:
                                {
                                    activePlayerIdList = gameController.GetEntryUserIdList();
                                    RaceSeriesEndApiManager.Instance.StartApi(this.raceSeriesStartResultPacket.rsuid, this.raceApiMultiToken.raceSeriesEnd, activePlayerIdList);
                                    this.RaceSeriesEndApiStatus = RaceApiStatus.WaitResult;
                                }
                                break;
                            case RaceApiStatus.WaitResult:
                                {
                                    if (RaceSeriesEndApiManager.Instance.IsApiComplete())
                                    {
                                        this.raceSeriesEndResultPacket = RaceSeriesEndApiManager.Instance.GetRaceSeriesEndResultPacket();
                                        this.RaceSeriesEndApiStatus = RaceApiStatus.ApiComplete;
                                    }
                                    else if (RaceSeriesEndApiManager.Instance.IsApiError())
                                    {
                                        this.RaceSeriesEndApiStatus = RaceApiStatus.ApiError;
                                    }
                                }
                                break;
                            case RaceApiStatus.ApiError:
                                {
                                    if (RaceSeriesEndApiManager.Instance.Retry)
                                    {
                                        this.RaceSeriesEndApiStatus = RaceApiStatus.WaitResult;
                                    }
                                    else if (RaceSeriesEndApiManager.Instance.GiveUp)
                                    {
                                        DoApiGiveUp();
                                        this.RaceSeriesEndApiStatus = RaceApiStatus.ApiGiveUp;
                                    }
                                }
                                break;
                            case RaceApiStatus.ApiComplete:
                                {
                                    Status = RaceStatus.RaceSeriesEndReady;
                                }
                                break;
                            case RaceApiStatus.ApiGiveUp:
                                {
                                }
                                break;
                        }
                    }
                    break;

                case RaceStatus.RaceSeriesEndReady:
                {
                    AnnouncePacketRaceSeriesEndResult packet = new AnnouncePacketRaceSeriesEndResult(this.raceSeriesEndResultPacket);
                    this.gameController.Send(packet);
                    Status = RaceStatus.WaitingForOtherPlayers;
                }
                break;

                default:
                    // No case handles statuses such as Invalid; reaching one only logs an error.
                    Debug.LogError("### Unknown State -> " + Status);
                    break;
            }

            // カメラ移動
            if ( Status == RaceStatus.MoveStartLine || 
                 Status == RaceStatus.Running)
            {
                // The camera follows during the walk to the start line and while running, except
                // while the start-move tutorial holds the players in place.
                if (TutorialStatus != RaceTutorialStatus.RACE_START_MOVE)
                {
                    mainCamController.UpdateProc();
                }
            }
        }

        /// <summary>
        /// In network play, suspending the app while connected disconnects through the controller;
        /// on return, if that disconnect happened, the disconnect dialog opens.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                if (this.IsNetworkPlay && this.gameController != null && this.gameController.IsConnecting)
                {
                    this.gameController.PauseOrQuitDisconnect();
                }
            }
            else
            {
                if (this.IsNetworkPlay && this.gameController != null && this.gameController.IsPauseOrQuitDisconnect)
                {
                    this.OnShowDisconnectDialog();
                }
            }
        }
        /// <summary>
        /// Quitting during network play disconnects the same way as pausing.
        /// </summary>
        private void OnApplicationQuit()
        {
            if (this.IsNetworkPlay && this.gameController != null)
            {
                this.gameController.PauseOrQuitDisconnect();
            }
        }

        /// <summary>
        /// Both start at Invalid so the loading switches do nothing until the Status setter moves
        /// them to Start.
        /// </summary>
        private InitializeStatus initializeStatus = InitializeStatus.Invalid;
        private NextInitializeStatus nextInitializeStatus = NextInitializeStatus.Invalid;

        /// <summary>
        /// First-load sub-machine, one step per frame at most. It attaches the game controller and
        /// builds players, waits for monsters, loads the course (skipped when resuming a suspended
        /// race), waits for effects, then either starts a new race or jumps straight to the saved
        /// result.
        /// </summary>
        private void Initialize()
        {
            switch (initializeStatus)
            {
                case InitializeStatus.Start:
                    raceUI.Initialize();

                    ReturnRaceBackground();

                    commonDialogUIManager = CommonDialogUIManager.Instance;

                    switch (PlayType)
                    {
                        case PlayTypeCode.SINGLE:
                            raceTimeOverTime = RaceDesign.timeOver;
                            raceResultAutoTransitionTime = RaceDesign.multiSkipWaitTime;
                            // Single play attaches the singleton single-play controller here.
                            // Multi and party reuse the multi controller's singleton and take the
                            // API token saved in the race cache.
                            gameController = SingleGameController.Instace;
                            gameController.AttachGameController(GameController.Mode.Single, null, OwnPlayerId, 0, 0, 1.0f);
                            break;
                        case PlayTypeCode.MULTI:
                            raceTimeOverTime = RaceDesign.timeOver;
                            raceResultAutoTransitionTime = RaceDesign.multiSkipWaitTime;
                            gameController = MultiGameController.Instace;
                            this.raceApiMultiToken = this.raceDataCache.raceApiMultiToken;
                            break;
                        case PlayTypeCode.PARTY:
                            raceTimeOverTime = RaceDesign.timeOver;
                            raceResultAutoTransitionTime = RaceDesign.multiSkipWaitTime;
                            gameController = MultiGameController.Instace;
                            this.raceApiMultiToken = this.raceDataCache.raceApiMultiToken;
                            break;
                    }
                    // The action skill command wait timeout is global and comes from the chosen
                    // controller, so it must be set before any skill packet is sent.
                    ActionSkill.COMMAND_PACKET_WAIT_TIMEOUT_SEC = gameController.ActionSkillTimeoutPeriod;

                    List<RaceTeamPacket> raceTeamPacketList = RacePacket.raceTeamPacketList;
                    InitPlayers(raceTeamPacketList);
                    initializeStatus = InitializeStatus.Monster;
                    break;

                case InitializeStatus.Monster:
                    // モンスターロード処理
                    bool isMonsterLoad = false;
                    for (int i = 0; i < Players.Count; i++)
                    {
                        Player p = Players[i];
                        for (int j = 0; j < p.Monsters.Count; j++)
                        {
                            Monster m = p.Monsters[j];
                            if (!m.isLoad)
                            {
                                isMonsterLoad = true;
                                break;
                            }
                        }
                        if (isMonsterLoad)
                        {
                            break;
                        }
                    }

                    // モンスターロードが完了したら
                    if (!isMonsterLoad)
                    {
                        Players.ForEach(delegate(Player p)
                        {
                            p.SetStatus(Player.PlayerStatus.Staying);
                            p.Monsters.ForEach(delegate(Monster m)
                            {
                                m.SetAnimation(Player.RUNNER_ANIMATION_RUN1);
                                m.gameObject.SetActive(true);
                            });
                        });
                        initializeStatus = InitializeStatus.Course;
                        // When resuming a suspended race, the course is not loaded; the Course
                        // step then goes straight to loading effects.
                        if (!globalParam.isRaceSuspend)
                        {
                            // コースのロードを開始
                            CoursePacket coursePacket = RacePacket.coursePacket;
                            StartCoroutine(course.Load(coursePacket));
                        }
                    }
                    break;

                case InitializeStatus.Course:
                    if (!globalParam.isRaceSuspend)
                    {
                        if (course.isLoad)
                        {
                            GoalAttributeType = Ground.GetGround(GetGoal().transform.position).AttributeType;

                            Players.ForEach(delegate(Player p)
                            {
                                p.UpdateNiceTouchPosition(course.baseNiceTouchPositionList);
                                p.Monsters.ForEach(delegate(Monster m)
                                {
                                    m.LoadGroundEffect(GetCourseSummary().attributeTypeCodeList);
                                    m.SwitchGroundEffect((AttributeTypeCode)(-1));
                                });
                            });

                            StartCoroutine(EffectObjectCacheManager.Instance.initResource());
                            initializeStatus = InitializeStatus.Effect;
                        }
                    }
                    else
                    {
                        StartCoroutine(EffectObjectCacheManager.Instance.initResource());
                        initializeStatus = InitializeStatus.Effect;
                    }
                    break;

                case InitializeStatus.Effect:
                    if (EffectObjectCacheManager.Instance.isInit)
                    {
                        initializeStatus = InitializeStatus.End;
                    }
                    break;

                case InitializeStatus.End:
                    mainCamController.FollowPlayer = player;
                    // cameraPosY is the vertical offset between the UI's camera start marker and
                    // the UI origin, both converted to race coordinates, so the race camera starts
                    // where the UI layout expects.
                    cameraPosY = raceUI.CameraUIToRacePoint(raceUI.RaceCameraInitPosObject.transform.position).y;

                    float vec = raceUI.CameraUIToRacePoint( Vector3.zero ).y;

                    cameraPosY = vec - cameraPosY;
                    CameraController.SetPosition(Camera.main, new Vector3(Camera.main.transform.position.x, cameraPosY, RaceConstants.fCameraPosZ));

                    // Resuming a suspended race skips the run: the saved end result decides
                    // whether a continue is possible, the controller is told to resume, and the
                    // result screen opens directly.
                    if (globalParam.isRaceSuspend)
                    {
                        // レース中断明け
                        this.commonUIManager.IndicatorUI.Hide();
                        this.commonUIManager.TipsUI.Hide();

                        RaceEndResultDetailPacket raceEndResultDetailPacket = this.raceDataCache.RaceEndResult.GetRaceEndResultDetailPacket(this.player.RaceTeamPacket.playerId);
                        CheckRaceResultStatusCode(raceEndResultDetailPacket.raceStatusCode);

                        gameController.OnSingleRaceResume();

                        this.Status = RaceStatus.RaceResult;
                        this.raceUI.StartRaceResult();
                    }
                    else
                    {
                        // 以下、途中離脱処理追加に伴い、移動や不足分の記述あり
                        InitRace();

                        Players.ForEach(delegate(Player p)
                        {
                            p.UpdateNiceTouchPosition(course.baseNiceTouchPositionList);

                            // クールタイムを即時フル回復
                            p.Monsters.ForEach(delegate(Monster m)
                            {
                                // On a fresh first race, every monster's cooldown is reset using
                                // SkillRecovery, unlike NextInitialize, which resets only other
                                // groups.
                                m.ActionSkill.ResetCoolTime(m.skillEffect.SkillRecovery);
                            });

                            p.SetStatus(Player.PlayerStatus.Staying);
                        });

                        Status = RaceStatus.RaceReady;

                        soundManager.LoadBgmData("bgm02", false, "bgm02");
                        soundManager.PlayBgm("bgm02", 0.0f, 1.0f);
                        lastBgmChangeState = BgmState.Wait;
                        isGoalSePlay = false;
                        isGoalJinglePlaying = false;

                        raceUI.RaceStartUI.Init();
                        raceUI.RaceStartUI.FadeUI.FadeOut(RaceUI.FADE_TIME);
                        raceUI.RaceStartUI.FadeTitleUI.FadeOut(RaceUI.FADE_TIME);
                    }

                    break;
            }
        }

        /// <summary>
        /// Clears every per-race flag and counter, restarts the lap clock and UI timer, empties
        /// queues and suspend entries, resets all API sub-machines and controller authority, and
        /// rebuilds the race UI. Both Initialize and NextInitialize call it before players are
        /// placed.
        /// </summary>
        private void InitRace()
        {
            IsTimeOver = false;
            isSendRaceRunningFinishPacket = false;
            goalEffect = false;
            isGoal = false;
            IsPhotoFinish = false;
            goResult = false;
            goNextRace = false;
            continuable = false;

            // レース所要時間をリセット
            RaceLapTime = 0.0f;
            // RaceLapTime = 0 above also resets the UI time through its setter, but only while no
            // host result has been received, which is why the received flag is cleared further
            // down.
            raceUI.ResetMeasureLapTime();

            // The extra 1 in CameraZoonMaxDist puts it just over the zoom threshold, so the
            // Running zoom branch is active from the first frame.
            GoalRank = 0;
            // スパート状態に入ってから画面を広げる最大距離
            CameraZoonMaxDist = CameraWidthSize / 2 * RaceConstants.CAMERA_ZOOM_START + 1;

            // スナップショットカウンタリセット
            SendSnapShotSeconds = 0;

            //レーススタート遅延繰り越しフラグ
            isStartTiming = false;

            //NPCスタートダッシュ実施フラグ
            isNpcStartDash = false;

            //ダッシュキュー
            startDashQueue.Clear();
            firstRunnerQueue.Clear();

            // raceSuspendUserList is a public list, cleared in place, so outside references to it
            // stay valid.
            this.raceSuspendUserList.Clear();

            mainCamController.FollowPlayer = player;

            // Clearing this lets lap-time writes reach the UI again for the new race.
            isReceivedFromHostPlayerRaceResultPacket = false;

            // リトライ用
            RaceEndApiStatus = RaceApiStatus.RaceStatusRest;
            RaceStartApiStatus = RaceApiStatus.RaceStatusRest;
            RaceSeriesEndApiStatus = RaceApiStatus.RaceStatusRest;
            RaceContinueApiStatus = RaceApiStatus.RaceStatusRest;
            RetireStatus = RaceRetireStatus.RaceStatusRest;

            // 権限フラグを初期化
            if (gameController != null)
                gameController.ResetAuthority();

            // UI初期化
            InitUI();
        }

        /// <summary>
        /// Destroys any previous player set, then builds one GameObject per team in ascending lane
        /// order, with a child per monster loaded by coroutine. It registers players in Players,
        /// PlayerDictionary and RaceGroupDictionary, and marks NPC and own player.
        /// </summary>
        private void InitPlayers(List<RaceTeamPacket> raceTeamList, bool isNextInitialize = false)
        {
            // プレイヤー用オブジェクトがすでにあったら削除する
            if (PlayersObject != null)
            {
                Destroy(PlayersObject);
                PlayersObject = null;
            }

            // 新規に作成する
            PlayersObject = new GameObject("Players");

            Players = new List<Player>();
            PlayerDictionary = new Dictionary<int, Player>();
            RaceGroupDictionary = new Dictionary<RaceGroupCode, List<Player>>();
            // Sorting by lane makes the list index match the lane order;
            // OnMonsterSwitchButtonClick indexes Players by lane number. The caller's list is
            // sorted in place.
            raceTeamList.Sort(delegate(RaceTeamPacket a, RaceTeamPacket b) { return (int) (a.courseLaneCode - b.courseLaneCode); });
            foreach (RaceTeamPacket raceTeamPacket in raceTeamList)
            {
                // プレイヤーオブジェクト
                int lane = (int)raceTeamPacket.courseLaneCode;
                int playerId = raceTeamPacket.playerId;

                GameObject obj = new GameObject("Player_" + lane);
                Player p = obj.AddComponent<Player>();
                obj.transform.parent = PlayersObject.transform;
                p.Load( raceTeamPacket );

                // モンスターオブジェクト
                List<Monster> monsters = new List<Monster>();
                foreach (RaceMonsterPacket raceMonsterPacket in raceTeamPacket.raceMonsterPacketList)
                {
                    GameObject obj_m = new GameObject("Monster_" + raceMonsterPacket.monsterId);
                    Monster m = obj_m.AddComponent<Monster>();
                    obj_m.transform.parent = obj.transform;

                    // Monster assets load asynchronously; the Monster steps of Initialize and
                    // NextInitialize poll isLoad until all are done.
                    StartCoroutine(m.Load(p, raceMonsterPacket, isNextInitialize));

                    monsters.Add(m);

                    if (m.MonsterMasterPacket.seSetId != -1)
                    {
                        // Four voice clips per set are loaded, named with a five-digit id: set 12
                        // gives VOICE_PREFIX + "00012_1" through "_4". ExecuteMonsterStartDash
                        // plays the "_1" clip.
                        string clipName = RaceConstants.VOICE_PREFIX + m.MonsterMasterPacket.seSetId.ToString("D5");
                        for (int i = 0; i < 4; i++)
                        {
                            soundManager.LoadSeData(clipName + "_" + (i + 1), false, clipName + "_" + (i + 1));
                        }
                    }
                }

                p.Monsters = monsters;

                // Player calls back through delobj when a runner change finishes, which updates
                // the runner shown in the UI.
                p.delobj = ChangeRunnerFinish;

                // プレイヤーを画面外の上下に均等に配置する
                float posXOffs = RaceConstants.GETTING_READY_POS_OFFSET_X + (RaceConstants.GETTING_READY_POS_DIFF_X * (lane % 2));
                obj.transform.position = new Vector3(-posXOffs, RaceConstants.fLaneTop - RaceConstants.fLaneInterval * lane,
                    RaceConstants.fMonstersPosZ - RaceConstants.fRunnerPosZInterval * lane);

                // In single play every team other than the own player is an NPC. In network play
                // teams start human, and PickNPCFirstRunner or OnUserLeave turn them into NPCs
                // later.
                if (IsSinglePlay && playerId != OwnPlayerId)
                {
                    //シングルプレイ　かつ　自分以外はNPC
                    p.IsNPC = true;
                }
                if (playerId == OwnPlayerId)
                {
                    p.IsPlayer = true;
                }
                Players.Add(p);

                // A player id that fails validation is stored in the dictionary under its lane
                // number instead. GetPlayer still matches on PlayerId, so the two lookups can
                // differ for such players.
                if (!Validator.isValidId(playerId))
                {
                    playerId = lane;
                }
                PlayerDictionary.Add(playerId, p);

                List<Player> players = null;
                // Groups are kept as lists in lane order, since players are added in the sorted
                // order above.
                if (RaceGroupDictionary.ContainsKey(p.RaceGroupCode))
                {
                    players = RaceGroupDictionary[p.RaceGroupCode];
                }
                else
                {
                    players = new List<Player>();
                }
                players.Add(p);
                RaceGroupDictionary[p.RaceGroupCode] = players;
            }
            // Each player's leader skill, when it has one, is added to its applied list once the
            // whole roster exists.
            this.Players.ForEach(delegate(Player p)
            {
                if( p.Leader.LeaderSkill != null )
                {
                    // リーダースキルの適用
                    p.appliedLeaderSkills.Add(p.Leader.LeaderSkill);
                }
            });
            // The container sits at z 300, which puts all players behind objects with smaller z
            // relative to the camera.
            PlayersObject.transform.position = new Vector3(0, 0, 300);
        }

        private void InitUI()
        {
            raceUI.Initialize(player, Players, course);
        }

        private void SendPacket()
        {
        }

        void FixedUpdate()
        {
        }

        private float GetDeltaTime()
        {
            return Time.deltaTime;
        }

        /// <summary>レース所要時間のミリ秒未満の端数</summary>
        private float raceLapTimeFraction;

        /// <summary>
        /// Adds a frame to the lap clock without losing time to truncation. Whole milliseconds are
        /// stored and the leftover is kept in raceLapTimeFraction: 1000 ms plus 0.4 carried plus a
        /// 16.6 ms frame gives 1017.0, stored as 1017 with about 0 carried.
        /// </summary>
        private void AddRaceLapTime(float deltaTime)
        {
            float ms = (this.raceLapTime ^ MINO) + this.raceLapTimeFraction + deltaTime * 1000f;
            int whole = (int)ms;
            this.raceLapTimeFraction = ms - whole;
            this.raceLapTime = whole ^ MINO;
            // The UI value is set from the same whole milliseconds, so the display matches the
            // stored clock, and the write is ignored once a host result has arrived.
            RaceUiRaceLapTime = whole / 1000f;
        }

        /// <summary>
        /// Delegate shapes for UI callbacks into this manager: runner switch, switch finished,
        /// start dash and skill use.
        /// </summary>
        public delegate void ChangeRunner(int laneNum, int index, bool isNpc = false);

        public delegate void DelegateChangeRunnerFinish(int index);

        public delegate void DelegateStartDash();

        public delegate void UseMonsterSkill(Player skillPlayer);

        /// <summary>
        /// Sends a runner switch for the player at this lane index if that player can switch now.
        /// NPC switches are host-only, so only the host acts on them; OnMonsterSwitch applies the
        /// result.
        /// </summary>
        public void OnMonsterSwitchButtonClick(int laneNum, int buttonIndex, bool isNpc = false)
        {
            if (Players[laneNum].IsSwitchable)
            {
                Player p = Players[laneNum];

                AnnouncePacketMonsterSwitch switchPacket = new AnnouncePacketMonsterSwitch
                (
                    p.PlayerId, p.runnerIndex, buttonIndex, false
                );
                if (isNpc)
                {
                    switchPacket.IsHostOnly = true;
                }
                this.gameController.Send(switchPacket);
            }
        }

        /// <summary>
        /// The own player can switch only while it is in Running status during the Running phase,
        /// or at any time during Introduction; every other phase returns false.
        /// </summary>
        public bool IsRunnerSwitchable()
        {
            if (player.IsSwitchable)
            {
                if (Status == RaceStatus.Running)
                {//レース走行中
                    if (player.Status == Player.PlayerStatus.Running)
                    {//自分がランナー/及び　加速/及びスローの状態
                        return true;
                    }
                    return false;
                }
                else if (Status == RaceStatus.Introduction)
                {//レーススタート時の場合
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        public void ChangeRunnerFinish(int buttonIndex)
        {
            raceUI.SetRunner(buttonIndex);
        }

        /// <summary>
        /// Only the first tap while Running counts; later taps are ignored until InitRace clears
        /// isStartTiming. Tapping 0.08 s after the start sends 0.08 as the start-dash time.
        /// </summary>
        public void StartDash()
        {
            if (isStartTiming == false)
            {
                RaceStatus curStatus = Status;
                switch (curStatus)
                {
                    case RaceStatus.Running:
                        {
                            // 押した瞬間の時刻からレースが始まった時刻を引く
                            isStartTiming = true;
                            float startDc = Mathf.Abs( this.raceStartTime - Time.time);
                            AnnouncePacketStartDash startPacket = new AnnouncePacketStartDash(OwnPlayerId, startDc);
                            this.gameController.Send(startPacket);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Asks for a skill use instead of applying it. The runner's cooldown is marked as waiting
        /// for the response, so param snapshots do not overwrite it until OnMonsterSkill answers.
        /// </summary>
        public void OnSkillButtonClick(Player skillPlayer)
        {
            if (Status != RaceStatus.Running)
            {
                return;
            }

            if (!skillPlayer.IsSkillExcutable)
            {
                return;
            }

            bool isForced = false;
            AnnouncePacketMonsterSkillRequest packet = new AnnouncePacketMonsterSkillRequest(skillPlayer.PlayerId, skillPlayer.runnerIndex, isForced, !skillPlayer.IsPlayer);
            this.gameController.Send(packet);

            skillPlayer.Runner.ActionSkill.IsCommandPacketWait = true;
        }

        /// <summary>
        /// During Introduction the runner changes at once without animation; otherwise the normal
        /// switch runs and can be forced.
        /// </summary>
        private void SwitchRunner(Player p, int nextMonsterId, bool isForced)
        {
            Monster inactiveMonster = p.Runner;
            Monster activeMonster = p.Monsters[nextMonsterId];

            if (Status == RaceStatus.Introduction)
            {//レーススタート時
                p.SwitchRunnerImmediately(nextMonsterId, false);
            }
            else
            {
                p.SwitchRunner(nextMonsterId, isForced);
            }
        }

        /// <summary>
        /// ユーザープレイヤを返す
        /// </summary>
        /// <returns></returns>
        public Player GetUserPlayer()
        {
            return player;
        }

        /// <summary>
        /// プレイヤーリストを返す
        /// </summary>
        /// <returns></returns>
        public List<Player> GetAllRunners()
        {
            return Players;
        }

        /// <summary>
        /// 順位が入った配列を返す
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, float> getAllRunnersPosOrd()
        {
            // Maps each runner's rank to its position. Ranks must be distinct, because
            // Dictionary.Add throws on a repeated key.
            Dictionary<int, float> allRunnersPosOrd = new Dictionary<int, float>(Players.Count);

            foreach (Player pnl in Players)
            {
                allRunnersPosOrd.Add(pnl.Rank, pnl.RunningPosition);
            }

            return allRunnersPosOrd;
        }

        /// <summary>
        /// コースの概要を返す
        /// </summary>
        /// <returns></returns>
        public CourseSummary GetCourseSummary()
        {
            return course.GetSummary();
        }

        /// <summary>
        /// 地形マスター情報
        /// </summary>
        public Dictionary<int, LandformMasterPacket> LandformMasterPacketDictionary
        {
            get
            {
                return course.coursePacket.landformMasterPacketMap;
            }
        }

        /// <summary>
        /// チェックポイントアイテムマスタ情報
        /// </summary>
        public Dictionary<int, CheckPointItemPacket> CheckPointItemPacketDictionary
        {
            get
            {
                return course.coursePacket.checkPointItemPacketMap;
            }
        }

        /// <summary>
        /// ゴールラインのポジションを返す。
        /// </summary>
        /// <returns></returns>
        public GameObject GetGoal()
        {
            return course.GetGoalInstance();
        }


        /// <summary>
        /// Time spent in the current Running state, scaled by photo-finish slow motion; 0 in any
        /// other state.
        /// </summary>
        public float getRaceTime()
        {
            if (Status == RaceStatus.Running)
            {
                return stateElapsedTime;
            }
            return 0.0f;
        }

        /// <summary>
        /// Seconds left before time-over once a winner exists, computed as limit minus (lap time
        /// minus winner time): 10 s limit, winner at 60, now 65.5 gives 4.5. Clamped at 0, and -1
        /// means no winner yet.
        /// </summary>
        public float getTimeOverTime()
        {
            if (isGoal)
            {
                float timeOverTime = raceTimeOverTime - (RaceLapTime - winnerGoalTime);
                if( timeOverTime <= 0 )
                {
                    timeOverTime = 0;
                }
                return timeOverTime;
            }
            return -1;
        }

        private void OnClosedInformationDialog()
        {
            commonDialogUIManager.NotifyObj = this.gameObject;
        }

        private void OnOpenedInformationDialog()
        {
            commonDialogUIManager.NotifyObj = this.gameObject;
        }

        /// <summary>
        /// Dialog button handler. OK outside a tutorial lets the result screen open, and OK while
        /// disconnected marks the disconnect as acknowledged and returns to the title. Any button
        /// closes the dialog.
        /// </summary>
        public void OnTapDialogProc(ButtonName btnName)
        {
            if (btnName.button == ButtonNameDefine.BUTTON.OK)
            {
                switch (this.TutorialStatus)
                {
                    case RaceTutorialStatus.Invalid:
                        this.goResult = true;
                        break;
                }


                if (this.gameController.IsConnecting == false)
                {//切断されている場合
                    this.isDisconnectOk = true;
                    this.raceUI.StartTitle();
                }
            }
            this.commonDialogUIManager.OnCloseDialog();
        }

        /// <summary>
        /// Shows the tutorial dialog for a step and records it as the current step. The auto-move,
        /// switch and skill steps pause the race; closing the dialog moves to the next step in
        /// OnClosedTutorialDialog.
        /// </summary>
        public void OpenTutorialDialog(RaceTutorialStatus status)
        {
            var tuto = commonDialogUIManager.TutDialog;

            switch (status) {
                case RaceTutorialStatus.RACE_START_SELECT:
                    tuto.initBase("Race_Tutorial_Title1", "Race_Tutorial_Text1", "Tutorial/GuideImage01");
                    break;
                case RaceTutorialStatus.RACE_START_MOVE:
                    tuto.initBase("Race_Tutorial_Title2", "Race_Tutorial_Text2", "Tutorial/GuideImage02");
                    break;
                case RaceTutorialStatus.RACE_AUTO_MOVE:
                    tuto.initBase("Race_Tutorial_Title3", "Race_Tutorial_Text3", "Tutorial/GuideImage03");
                    Paused = true;
                    break;
                case RaceTutorialStatus.RACE_MONSTER_SWITCH:
                    tuto.initBase("Race_Tutorial_Title4", "Race_Tutorial_Text4", "Tutorial/GuideImage04");
                    Paused = true;
                    break;
                case RaceTutorialStatus.RACE_MONSTER_SKILL:
                    tuto.initBase("Race_Tutorial_Title5", "Race_Tutorial_Text5", "Tutorial/GuideImage05");
                    Paused = true;
                    break;
                case RaceTutorialStatus.RACE_GOAL:
                    tuto.initBase("Race_Tutorial_Title6", "Race_Tutorial_Text6", "Tutorial/GuideImage06");
                    break;
                case RaceTutorialStatus.RACE_CLEAR:
                    tuto.initBase("Race_Tutorial_Title7", "Race_Tutorial_Text7", "Tutorial/GuideImage07");
                    MetapsAnalyticsScript.TrackEvent("tutorial", "clear");
                    break;
                case RaceTutorialStatus.RACE_CONTINUE:
                    tuto.initBase("Race_Tutorial_Title8", "Race_Tutorial_Text8", "Tutorial/GuideImage08");
                    break;

            }

            commonDialogUIManager.NotifyObj = this.gameObject;
            commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.TUTORIAL, 2.0f, false);
            // TutorialStatus is set only after the dialog opens, which other code reads to see
            // which step is showing.
            this.TutorialStatus = status;
        }

        /// <summary>
        /// Advances the tutorial when its dialog closes. Mid-race hints resume at RACE_WAIT and
        /// unpause; the clear step ends the tutorial and goes home; the continue step resets the
        /// race locally.
        /// </summary>
        private void OnClosedTutorialDialog()
        {
            switch (this.TutorialStatus)
            {
                case RaceTutorialStatus.RACE_START_SELECT:
                    this.TutorialStatus = RaceTutorialStatus.RACE_START_MOVE;
                    break;
                case RaceTutorialStatus.RACE_START_MOVE:
                    this.TutorialStatus = RaceTutorialStatus.RACE_WAIT;
                    break;
                case RaceTutorialStatus.RACE_AUTO_MOVE:
                    this.TutorialStatus = RaceTutorialStatus.RACE_WAIT;
                    Paused = false;
                    break;
                case RaceTutorialStatus.RACE_MONSTER_SWITCH:
                    this.TutorialStatus = RaceTutorialStatus.RACE_WAIT;
                    Paused = false;
                    break;
                case RaceTutorialStatus.RACE_MONSTER_SKILL:
                    this.TutorialStatus = RaceTutorialStatus.RACE_WAIT;
                    Paused = false;
                    break;
                case RaceTutorialStatus.RACE_GOAL:
                    this.TutorialStatus = RaceTutorialStatus.RACE_CLEAR;
                    break;
                case RaceTutorialStatus.RACE_CLEAR:
                    this.TutorialStatus = RaceTutorialStatus.Invalid;
                    globalParam.isTutorial = false;
                    this.raceUI.StartHomeMenu();
                    break;
                case RaceTutorialStatus.RACE_CONTINUE:
                    // チュートリアルはコンティニュー不可なので、
                    // 本来リタイアを送信するが、クライアントだけでリトライさせる
                    this.Players.ForEach(delegate(Player p)
                    {
                        // A tutorial retry does not call the continue API. Each monster's stamina
                        // is raised by its maximum, cooldowns are reset, result effects are
                        // stopped, the tutorial rewinds to runner selection, and NextInitialize
                        // reruns with isContinued set, which keeps the current players.
                        p.Monsters.ForEach(delegate(Monster m)
                        {
                            m.AddStamina(m.MaxStamina);
                            m.ActionSkill.ResetCoolTime(m.skillEffect.SkillRecovery);
                        });
                    });

                    // リザルト演出を停止
                    this.raceUI.TimeOverInfo.Hide();
                    this.raceUI.RaceFinishUI.StopFinishAnimation();
                    this.raceUI.RaceFinishUI.StopTimeOverAnimation();
                    this.raceUI.FadeUI.FadeOut(0f);
                    this.TutorialStatus = RaceTutorialStatus.RACE_START_SELECT;
                    isAutoMove = false;
                    IsMonsterSwitch = false;
                    IsMonsterSkill = false;

                    isContinued = true;
                    // Progress tracking in the controller is reset so the next race's readiness is
                    // counted from scratch.
                    this.gameController.InitProgressUserIdList();

                    Status = RaceStatus.NextInitialize;
                    break;
            }
        }

        public void GoNextRace()
        {
            this.goNextRace = true;
        }

        /// <summary>
        /// Starts the continue API only when the last race end reported a failed status; otherwise
        /// the request is ignored.
        /// </summary>
        public void RunContinueApi()
        {
            if (continuable)
            {
                Status = RaceManager.RaceStatus.ExecuteRaceContinueApi;
            }
        }

        public void RunRetireApi()
        {
            Status = RaceStatus.Retire;
        }

        /// <summary>
        /// コンティニュー可能かどうかを判定する
        /// </summary>
        private void CheckRaceResultStatusCode(RaceStatusCode raceStatusCode)
        {
            // FAILED is the only status that allows a continue.
            if (raceStatusCode == RaceStatusCode.FAILED)
            {
                continuable = true;
            }
            else
            {
                continuable = false;
            }
        }

        /// <summary>
        /// Leaves the race after an API gives up: the connection is dropped and the scene goes to
        /// the title in the tutorial, or to the home menu otherwise.
        /// </summary>
        private void DoApiGiveUp()
        {
            Debug.Log("RaceManager.DoApiGiveUp() call.");
            if (this.gameController != null)
            {
                this.gameController.RetireDisconnect();
            }
            if (globalParam.isTutorial)
            {
                this.raceUI.StartTitle();
            }
            else
            {
                this.raceUI.StartHomeMenu();
            }
        }

        /// <summary>
        /// 権限確認パケット送信
        /// </summary>
        private void SendAuthorityConfirm(int playerId, RaceConstants.AUTHORITY_TYPE type)
        {
            // Rate-limits authority requests to one per AUTHORITY_CONFIRM_INTERVAL of scaled time.
            // Because stateDurationTime starts at that interval on a state change, the first
            // request goes out on the first frame.
            if (RaceConstants.AUTHORITY_CONFIRM_INTERVAL < this.stateDurationTime)
            {
                this.gameController.Send(new CommandPacketAuthorityConfirm(playerId, type));
                this.stateDurationTime = 0.0f;
            }
        }

        /// <summary>
        /// チェックポイントアイテムの演出終了通知
        /// </summary>
        /// <param name="player"></param>
        /// <param name="checkPointId"></param>
        /// <param name="slotId"></param>
        /// <param name="effectTargetPlayer"></param>
        /// <param name="targetPlayerList"></param>
        public void OnCheckBoxOpenEnd(Player player, int checkPointId, int slotId, Player effectTargetPlayer, List<Player> targetPlayerList)
        {
            // Forwards the end of a checkpoint box animation to the player so the item effect
            // applies after the animation.
            player.ActionCheckPointItem(checkPointId, slotId, effectTargetPlayer, targetPlayerList);
        }
        #region スキル関連

        /// <summary>
        /// ゴールの優劣判定
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        private Player ComparisonGoalPlayer(Player p1, Player p2, AttributeTypeCode attr)
        {
            //優先順位　根性　相性　スタミナ　スピード
            if (p1.Runner.skillEffect.Guts > p2.Runner.skillEffect.Guts)
            {
                // Goal tie-break order between two runners: higher Guts first, then the better
                // attribute match on the goal ground, then more stamina, then higher speed, and
                // finally the larger team player id.
                return p1;
            }
            else if (p1.Runner.skillEffect.Guts < p2.Runner.skillEffect.Guts)
            {
                return p2;
            }

            AttributeMatchCode match1 = p1.Runner.AttrMatch[attr];
            AttributeMatchCode match2 = p2.Runner.AttrMatch[attr];
            if (match1 > match2)
            {
                return p1;
            }
            else if (match1 < match2)
            {
                return p2;
            }

            if (p1.Runner.Stamina > p2.Runner.Stamina)
            {
                return p1;//p1が走者
            }
            else if (p1.Runner.Stamina < p2.Runner.Stamina)
            {
                return p2;//p2が走者
            }

            if (p1.Runner.Speed > p2.Runner.Speed)
            {
                return p1;//p1が走者
            }
            else if (p1.Runner.Speed < p2.Runner.Speed)
            {
                return p2;//p2が走者
            }

            if (p1.RaceTeamPacket.playerId > p2.RaceTeamPacket.playerId)
            {
                return p1;//p1が走者
            }
            else if (p1.RaceTeamPacket.playerId < p2.RaceTeamPacket.playerId)
            {
                return p2;//p2が走者
            }
            // Reached only when every criterion ties, including the player id; callers then treat
            // the first player as not having won.
            return null;
        }

        private void GoToResultDialog()
        {
        }

        /// <summary>
        /// 結果画面用背景
        /// </summary>
        public void SetResultBackground()
        {
            // Result screen view: players and course are hidden, and the camera stops following
            // and uses the result size and height. ReturnRaceBackground undoes only the hiding.
            PlayersObject.SetActive(false);

            course.gameObject.SetActive(false);

            mainCamController.FollowPlayer = null;

            Camera.main.orthographicSize = RaceConstants.RESULT_BG_CAMERA_SIZE;
            Vector3 cameraPos = Camera.main.transform.localPosition;
            cameraPos.y = RaceConstants.RESULT_BG_CAMERA_POS_Y;
            Camera.main.transform.localPosition = cameraPos;
        }

        /// <summary>
        /// レース背景に戻す
        /// </summary>
        public void ReturnRaceBackground()
        {
            // Both objects are null-checked, because this runs in Initialize before InitPlayers
            // has created the players container.
            if (PlayersObject != null)
            {
                PlayersObject.SetActive(true);
            }

            if (course != null)
            {
                course.gameObject.SetActive(true);
            }
        }

        #endregion

        #region スキップ関連

        /// <summary>
        /// リザルト画面スキップの実施
        /// </summary>
        public void SkipGoalEffect()
        {
            // Skip is accepted only after a winner exists. In single play, if the own runner has
            // already finished, the time limit drops to zero so the others time out on the next
            // Running frame.
            if (isGoal)
            {
                if (IsSinglePlay)
                {
                    if (player.Status == Player.PlayerStatus.RunningFinish || player.Status == Player.PlayerStatus.Finished)
                    {
                        // ゴール後は即時タイムオーバにする
                        raceTimeOverTime = 0;
                    }
                }
                goResult = true;
            }
        }

        /// <summary>
        /// Marks the own first-runner choice as confirmed; the RunnerSelect state reads it on its
        /// next frame.
        /// </summary>
        public void OnStartSelectOK()
        {
            this.raceStartSelectOkFlag = true;
        }
        #endregion

        public List<Player> GetAllyPlayerList(RaceGroupCode raceGroupCode)
        {
            // Returns the stored list itself, so callers share it; a group with no players throws
            // KeyNotFoundException.
            return RaceGroupDictionary[raceGroupCode];
        }

        /// <summary>
        /// Collects players of every other group into a new list, in dictionary key order.
        /// </summary>
        public List<Player> GetEnemyPlayerList(RaceGroupCode raceGroupCode)
        {
            List<Player> playerList = new List<Player>();
            foreach (RaceGroupCode code in RaceGroupDictionary.Keys)
            {
                if (code == raceGroupCode)
                {
                    continue;
                }
                playerList.AddRange(RaceGroupDictionary[code]);
            }
            return playerList;
        }

        public void SendPacket(Gallerex.Sdk.Net.Packet packet)
        {
            this.gameController.Send(packet);
        }

        public void OnRaceGetReady()
        {
            Status = RaceStatus.NextRace;
        }

        /// <summary>
        /// A departed user keeps its player, which becomes an NPC so the race can continue with it.
        /// </summary>
        public void OnUserLeave(int playerId)
        {
            // 離脱ユーザーをNPC化する
            Debug.Log("OnUserLeave:" + playerId);
            Player player = GetPlayer(playerId);
            player.IsNPC = true;
        }

        /// <summary>
        /// Host callback when all players are ready: the fade and first-runner selection sequence
        /// starts and the loading indicator hides.
        /// </summary>
        public void OnPickFirstRunner()
        {
            Debug.Log("OnPickFirstRunner");
            Status = RaceStatus.StartFadeOut;
            this.commonUIManager.IndicatorUI.Hide();
        }

        /// <summary>
        /// Records a first-runner choice. The runner change itself waits in the queue until
        /// OnRaceCountDown, so all players switch at the same moment.
        /// </summary>
        public void OnFirstRunner(int playerId, int index, bool isNpc=false)
        {
            Player player = GetPlayer(playerId);
            player.isPickedFirstRunner = true;
            if (isNpc)
            {
                player.IsNPC = true;
            }
            FirstRunnerEntity entity;
            entity.userId = playerId;
            entity.nextRunnerIndex = index;
            this.firstRunnerQueue.Enqueue(entity);
        }

        public struct FirstRunnerEntity
        {
            public int userId;
            public int nextRunnerIndex;
        }

        /// <summary>
        /// Countdown callback: queued first-runner choices are applied at once, everyone walks to
        /// the start line, and the race UI shows the top bar, ready animation and icons.
        /// </summary>
        public void OnRaceCountDown()
        {
            while (this.firstRunnerQueue.Count > 0)
            {
                FirstRunnerEntity entity = this.firstRunnerQueue.Dequeue();
                Player player = GetPlayer(entity.userId);
                player.SwitchRunnerImmediately(entity.nextRunnerIndex, false);
            }

            // レンダリング前にプレイヤー情報が正しくないと見栄えが悪いので、その前に入れて欲しい
            Players.ForEach(delegate(Player p)
            {
                p.SetStatus(Player.PlayerStatus.MoveStartLine);
            });

            Status = RaceStatus.MoveStartLine;

            raceUI.RaceStartUI.EndFirstRunnerSelect();
            raceUI.RaceUITopIn();
            raceUI.RaceStartUI.PlayReadyAnimation();
            raceUI.RaceIconUI.ShowPlayerIcon();

            // For the start-move tutorial step, the next dialog opens here; the MoveStartLine
            // state stays held until it is closed.
            if (this.TutorialStatus == RaceTutorialStatus.RACE_START_MOVE)
            {
                this.OpenTutorialDialog(RaceTutorialStatus.RACE_START_MOVE);
            }
        }

        /// <summary>
        /// Start signal from the host. RaceStart begins its three-second count, the timeout dialog
        /// opened in ReadyToRun is closed, and the course's normal and end BGM clips are loaded for
        /// later.
        /// </summary>
        public void OnRaceRunningStart()
        {
            Status = RaceStatus.RaceStart;

            this.commonDialogUIManager.OnCloseDialog();

            // BGM names use a two-digit id, so 3 becomes "bgm03".
            startBgmName = "bgm" + course.coursePacket.normalBgmId.ToString("00");
            lastBgmName = "bgm" + course.coursePacket.endBgmId.ToString("00");

            soundManager.LoadBgmData( startBgmName, false, startBgmName );
            soundManager.LoadBgmData( lastBgmName, false, lastBgmName );
            soundManager.StopBgm(0.0f);

            raceUI.RaceStartUI.PlayStartAnimation();
        }

        /// <summary>
        /// Sets the lap clock from an outside time source, which also updates the UI time unless it
        /// has been frozen by the host result.
        /// </summary>
        public void OnRaceTimeTick(float sec)
        {
            RaceLapTime = sec;
        }

        /// <summary>
        /// アクションスキルの対象プレイヤーIDリストを返す
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="runnerIndex"></param>
        public List<int> OnCalcActionSkillTarget(int userId, int runnerIndex)
        {
            // Asks the runner's action skill whom it targets and returns their player ids for the
            // skill response packet.
            Player player = GetPlayer(userId);

            List<int> targetPlayerIdList = new List<int>();
            Monster monster = player.Monsters[runnerIndex];

            List<Player> targetPlayerList = monster.ActionSkill.GetActionSkillTarget(player);
            targetPlayerList.ForEach(delegate(Player p)
            {
                targetPlayerIdList.Add(p.PlayerId);
            });
            return targetPlayerIdList;
        }

        /// <summary>
        /// ランダムスキルのパラメータ作成
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="runnerIndex"></param>
        private RandomSkillParameter OnCreateRandomSkillParameter(int userId, int runnerIndex)
        {
            Player player = GetPlayer(userId);
            Monster monster = player.Monsters[runnerIndex];
            return monster.ActionSkill.CreateRandomSkillParameter();
        }

        /// <summary>
        /// Answers a skill request. The request is accepted only if the named monster is still that
        /// player's runner; the own player and NPCs are then always allowed, others only if they
        /// can use a skill now. An accepted answer carries targets and random parameters; a refused
        /// one sends nulls.
        /// </summary>
        public void OnMonsterSkillRequest(int userId, int runnerIndex, bool isForced)
        {
            Player player = GetPlayer(userId);

            bool isAvailable = false;
            if (player.runnerIndex == runnerIndex)
            {
                if (player.IsPlayer || player.IsNPC)
                {
                    isAvailable = true;
                }
                else
                {
                    isAvailable = player.IsSkillExcutable;
                }
            }

            AnnouncePacketMonsterSkillResponse skill = null;
            if (isAvailable)
            {
                List<int> targetPlayerIdList = OnCalcActionSkillTarget(userId, runnerIndex);
                RandomSkillParameter randomSkillParameter = OnCreateRandomSkillParameter(userId, runnerIndex);
                skill = new AnnouncePacketMonsterSkillResponse(userId, runnerIndex, isAvailable, isForced, targetPlayerIdList, randomSkillParameter);
            }
            else
            {
                skill = new AnnouncePacketMonsterSkillResponse(userId, runnerIndex, isAvailable, isForced, null, null);
            }
            this.SendPacket(skill);
        }

        /// <summary>
        /// Applies a skill response. An accepted skill for the current runner runs against the
        /// target players that still exist, and any other response cancels that runner's pending
        /// skill.
        /// </summary>
        public void OnMonsterSkill(int userId, int runnerIndex, bool isAvailable, bool isForced, List<int> targetPlayerIdList, RandomSkillParameter randomSkillParameter)
        {
            Player player = GetPlayer(userId);
            if (isAvailable && player.runnerIndex == runnerIndex)
            {
                List<Player> targetPlayerList = new List<Player>();
                targetPlayerIdList.ForEach(delegate(int id)
                {
                    Player p = GetPlayer(id);
                    if (p != null)
                    {
                        targetPlayerList.Add(p);
                    }
                });
                player.ActionRunnerSkill(runnerIndex, targetPlayerList, randomSkillParameter, isForced);
            }
            else
            {
                player.ActionSkillCancel(runnerIndex);
            }
        }

        /// <summary>
        /// A switch applies only if the player's runner is still the monster being switched out. A
        /// duplicate or stale switch is ignored.
        /// </summary>
        public void OnMonsterSwitch(int userId, int outMonsterId, int inMonsterId, bool isForced)
        {
            Player player = GetPlayer(userId);
            if (player.runnerIndex == outMonsterId)
            {
                SwitchRunner(player, inMonsterId, isForced);
            }
        }

        public void OnMonsterStatus(int userId, int monsterId, object monsterStatus)
        {
            Debug.Log("OnMonsterStatus");
        }

        public struct StartDashEntity {
            public int userId;
            public float startDashTime;
        }

        /// <summary>
        /// Queued here and applied at the start of the next Running frame, before players move.
        /// </summary>
        public void OnMonsterStartDash(int userId, float startDashTime)
        {
            StartDashEntity entity;
            entity.userId = userId;
            entity.startDashTime = startDashTime;
            this.startDashQueue.Enqueue(entity);
        }

        /// <summary>
        /// The tap time is compared against two windows widened by the runner's
        /// StartDashRangeUpRate. With a best range of 0.1 and rate 1.2, up to 0.12 s is perfect;
        /// the good range is checked only after that, and anything later gets no boost.
        /// </summary>
        private void ExecuteMonsterStartDash(int userId, float startDashTime)
        {
            Player player = GetPlayer(userId);
            Monster runner = player.Runner;
            if (startDashTime <= RaceDesign.bestStartTimeRange * runner.skillEffect.StartDashRangeUpRate)
            {
                if (player.Runner.MonsterMasterPacket.seSetId != -1)
                {
                    // Start dash SE volume depends on GetRaceSeVolume: full for the own runner,
                    // reduced for others, and silent once the own runner has finished.
                    soundManager.PlaySe(RaceConstants.VOICE_PREFIX + runner.MonsterMasterPacket.seSetId.ToString("D5") + "_" + 1, false, Instance.GetRaceSeVolume(player));
                }

                // 完璧なスタートダッシュ
                SoundManager.Instance.PlaySe("se18",false, Instance.GetRaceSeVolume(player));
                // The boost adds a share of max speed to raw speed: MaxSpeed 10,
                // bestStartDashFactor 0.3 and effect rate 1 add 3.
                runner.RawSpeed += runner.MaxSpeed * (RaceDesign.bestStartDashFactor * runner.skillEffect.StartDashEffectUpRate);

                GameObject effect = EffectObjectCacheManager.Instance.GetEffectObj(RaceConstants.EFFECT_ID_PERFECT_DASH);
                if(effect != null){
                    effect.transform.parent = player.gameObject.transform;
                    effect.transform.localPosition = player.Runner.GetRightPos();
                }

                // The perfect or nice text and its SE are shown only when the dash belongs to the
                // own player.
                if (GetUserPlayer().PlayerId == userId)
                {
                    //Nice or Perfectのコールを表示
                    raceUI.PlayNiceTouchTextEffect(NiceTouchTextEffect.EffectType.PERFECT);
                    soundManager.PlaySe("se16", false, Instance.GetRaceSeVolume(player));
                }
            }
            else
            if (startDashTime <= RaceDesign.goodStartTimeRange * runner.skillEffect.StartDashRangeUpRate)
            {
                if (player.Runner.MonsterMasterPacket.seSetId != -1)
                {
                    soundManager.PlaySe(RaceConstants.VOICE_PREFIX + runner.MonsterMasterPacket.seSetId.ToString("D5") + "_" + 1, false, Instance.GetRaceSeVolume(player));
                }

                // ナイスなスタートダッシュ
                SoundManager.Instance.PlaySe("se18",false, Instance.GetRaceSeVolume(player));
                // Same boost as a perfect dash, but using goodStartDashFactor and the nice dash
                // effect.
                runner.RawSpeed += runner.MaxSpeed * (RaceDesign.goodStartDashFactor * runner.skillEffect.StartDashEffectUpRate);

                GameObject effect = EffectObjectCacheManager.Instance.GetEffectObj(RaceConstants.EFFECT_ID_NICE_DASH);
                if(effect != null){
                    effect.transform.parent = player.gameObject.transform;
                    effect.transform.localPosition = player.Runner.GetRightPos();
                }

                if (GetUserPlayer().PlayerId == userId)
                {
                    //Nice or Perfectのコールを表示
                    raceUI.PlayNiceTouchTextEffect(NiceTouchTextEffect.EffectType.NICE);
                    soundManager.PlaySe("se16",false, Instance.GetRaceSeVolume(player));
                }
            }
        }

        public void OnMonsterNiceTouch(int userId, float position)
        {
            Player player = GetPlayer(userId);
            // The player judges the touch position against its nice-touch points. A failed touch
            // does nothing, a success adds the good boost and a great success adds the best boost.
            RaceConstants.NiceTouchResult judge = player.JudgeNiceTouch(position);

            //ナイス判定
            if (judge != RaceConstants.NiceTouchResult.Failure)
            {
                Monster runner = player.Runner;

                if (judge == RaceConstants.NiceTouchResult.Success)
                {
                    // ナイスダッシュ
                    SoundManager.Instance.PlaySe("se18", false, Instance.GetRaceSeVolume(player));
                    // The boost is MaxSpeed times the touch factor times NiceTouchEffectUpRate,
                    // added to raw speed.
                    runner.RawSpeed += runner.MaxSpeed * RaceDesign.goodNiceTouchDashFactor * runner.skillEffect.NiceTouchEffectUpRate;

                    GameObject effect = EffectObjectCacheManager.Instance.GetEffectObj(RaceConstants.EFFECT_ID_NICE_DASH);
                    if(effect != null){
                        effect.transform.parent = player.gameObject.transform;
                        effect.transform.localPosition = player.Runner.GetRightPos();
                    }

                    if (GetUserPlayer().PlayerId == userId)
                    {
                        //Nice or Perfectのコールを表示
                        raceUI.PlayNiceTouchTextEffect(NiceTouchTextEffect.EffectType.NICE);
                    }
                }
                else
                if (judge == RaceConstants.NiceTouchResult.GreatSuccess)
                {
                    // パーフェクトダッシュ
                    SoundManager.Instance.PlaySe("se18", false, Instance.GetRaceSeVolume(player));
                    runner.RawSpeed += runner.MaxSpeed * RaceDesign.bestNiceTouchDashFactor * runner.skillEffect.NiceTouchEffectUpRate;

                    GameObject effect = EffectObjectCacheManager.Instance.GetEffectObj(RaceConstants.EFFECT_ID_PERFECT_DASH);
                    if(effect != null){
                        effect.transform.parent = player.gameObject.transform;
                        effect.transform.localPosition = player.Runner.GetRightPos();
                    }

                    if (GetUserPlayer().PlayerId == userId)
                    {
                        //Nice or Perfectのコールを表示
                        raceUI.PlayNiceTouchTextEffect(NiceTouchTextEffect.EffectType.PERFECT);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves player ids to players and hands the checkpoint item to the course's checkpoint
        /// manager. An empty or null target list is passed on as null.
        /// </summary>
        public void OnMonsterCheckPointItem(int userId, int checkPointIndex, int checkPointId, int slotId, int effectTargetPlayerId, List<int> targetPlayerIdList)
        {
            Player player = GetPlayer(userId);
            Player effectTargetPlayer = GetPlayer(effectTargetPlayerId);

            List<Player> targetPlayerList = null;
            if (targetPlayerIdList != null && targetPlayerIdList.Count > 0)
            {
                targetPlayerList = new List<Player>();
                targetPlayerIdList.ForEach(delegate(int id)
                {
                    targetPlayerList.Add(GetPlayer(id));
                });
            }

            course.GetCheckPointManager().RunCheckPointItem(player, checkPointIndex, checkPointId, slotId, effectTargetPlayer, targetPlayerList);
        }

        /// <summary>
        /// Applies a result from the host. The first result for a player fixes its rank and code;
        /// later ones are ignored. A first place starts the time-over countdown from that lap time,
        /// and results for the own player freeze the UI lap time.
        /// </summary>
        public void OnPlayerRaceResult(int userId, int raceRank, RaceResultCode raceResultCode, float raceLapTime)
        {
            Player player = GetPlayer(userId);
            if (player != null)
            {
                if (player.isRankDefined)
                {
                    return;
                }

                player.Rank = raceRank;
                player.RaceResult = raceResultCode;
                player.GoalTimeRecord = raceLapTime;
                // Timed-out players are recorded with a goal time of 0.
                if (raceResultCode == RaceResultCode.TIME_OVER )
                {
                    player.GoalTimeRecord = 0;
                }
                player.isRankDefined = true;

                // Any first-place result, whether first or repeated for another player, starts the
                // time limit from the reported lap time; if it belongs to someone else, the
                // time-over info is shown.
                if (raceResultCode == RaceResultCode.RANK_1)
                {
                    isGoal = true;
                    winnerGoalTime = raceLapTime;

                    // 自プレイヤー以外がゴールした場合はタイムオーバ情報を表示する
                    if (!player.IsPlayer)
                    {
                        switch (PlayType)
                        {
                            case PlayTypeCode.SINGLE:
                                raceUI.TimeOverInfo.Show();
                                break;
                            case PlayTypeCode.MULTI:
                            case PlayTypeCode.PARTY:
                                raceUI.TimeOverInfo.Show();
                                break;
                        }
                    }
                }

                switch (raceResultCode)
                {
                    case RaceResultCode.RANK_1:
                    case RaceResultCode.CONTINUE:
                    case RaceResultCode.RETIRE:
                    case RaceResultCode.REQUEST_CONTINUE:
                        // サーバで位置補正を行っているので、マスター側も完走プレイヤーの位置を補正する
                        // 例：完走順位 1位(2700m) 2位(2700m) 3位(2120m) の場合
                        // 1位(2700m) 2位(2700m) 3位(2700m)または(2120m) に変える
                        if (!player.IsGoal)
                        {
                            float goalPosition = GetGoal().transform.position.x;
                            // Runners given a completion code but still short of the goal are
                            // moved onto the goal line, matching the server's position correction.
                            // A runner already past the line keeps its position.
                            if (goalPosition > player.RunningPosition)
                            {
                                player.RunningPosition = goalPosition;
                            }
                        }
                        break;
                    case RaceResultCode.TIME_OVER:
                        // A timed-out own player gets the time-over animation once; goalEffect
                        // guards it against the Running state's finish effect.
                        if (player.IsPlayer)
                        {
                            if (!goalEffect)
                            {
                                raceUI.RaceFinishUI.PlayTimeOverAnimation();
                                goalEffect = true;
                            }
                            raceUI.TimeOverInfo.Hide();
                        }
                        break;
                }

                if (player.IsPlayer)
                {
                    RaceUiRaceLapTime = raceLapTime;
                    raceUI.StopMeasureLapTime();

                    this.isReceivedFromHostPlayerRaceResultPacket = true;
                }
            }
        }

        public void OnRaceSnapShot(RaceSnapShot raceSnapShot)
        {
            raceSnapShot.playerSnapShotList.ForEach(delegate(PlayerSnapShot p)
            {
                Player player = GetPlayer(p.playerId);
                // Applies a full snapshot to players not yet at the goal: drop reward ids, and
                // each monster's stamina and cooldown by list index. The snapshot must list
                // monsters in the same order as the player's monsters.
                if (!player.IsGoal)
                {
                    player.DropRewardBoxIdList = p.rewardIdList;

                    List<Monster> monsters = player.Monsters;
                    for (int index = 0; index < monsters.Count; index++)
                    {
                        Monster monster = monsters[index];
                        MonsterSnapShot monsterSnapShot = p.monsterSnapShotList[index];
                        monster.Stamina = monsterSnapShot.stamina;
                        monster.ActionSkill.CoolTime = monsterSnapShot.skillCoolTime;
                    }
                }
            });
        }

        /// <summary>
        /// レーン位置スナップショット受信
        /// </summary>
        /// <param name="list"></param>
        public void OnRacePlayerPositionSnapShot(float raceLapTime, List<PlayerPositionSnapShot> list)
        {
            // Position snapshots apply only while Running and only if their lap time is within
            // RACE_ALLOWANCE_SYNC_DELAY of the local clock. Finished players are never moved.
            if (this.Status == RaceStatus.Running)
            {
                float diff = Mathf.Abs(this.RaceLapTime - raceLapTime);
                if (diff <= RaceConstants.RACE_ALLOWANCE_SYNC_DELAY)
                {
                    list.ForEach(delegate(PlayerPositionSnapShot p)
                    {
                        Player player = GetPlayer(p.playerId);
                        if (!player.IsGoal)
                        {
                            if (player.Status == Player.PlayerStatus.Running)
                            {
                                // A different runner index means a missed switch; the runner is
                                // swapped immediately and its raw speed copied from the sender.
                                if (player.runnerIndex != p.runnerIndex)
                                {
                                    player.SwitchRunnerImmediately(p.runnerIndex, true);
                                    player.Runner.RawSpeed = p.runnerRawSpeed;
                                }
                            }

                            // Small drift is tolerated: the position is corrected only when the
                            // gap exceeds raceSyncThreshold. With a threshold of 0.5, a gap of 0.4
                            // keeps the local position and 0.6 is overwritten.
                            float diffRunningPosition = Mathf.Abs(player.RunningPosition - p.runningPosition);
                            if (diffRunningPosition > RaceDesign.raceSyncThreshold)
                            {
                                player.RunningPosition =  p.runningPosition;
                            }
                        }
                    });
                }
            }
        }

        public void OnRacePlayerParamSnapShot(float raceLapTime, List<PlayerParamSnapShot> list)
        {
            if (this.Status == RaceStatus.Running)
            {
                float diff = Mathf.Abs(this.RaceLapTime - raceLapTime);
                if (diff <= RaceConstants.RACE_ALLOWANCE_SYNC_DELAY)
                {
                    list.ForEach(delegate(PlayerParamSnapShot p)
                    {
                        Player player = GetPlayer(p.playerId);
                        List<Monster> monsters = player.Monsters;
                        List<MonsterParamSnapShot> monsterSnapShot = p.monsterParamSnapShotList;
                        for (int n = 0; n < monsterSnapShot.Count; n++)
                        {
                            MonsterParamSnapShot m = monsterSnapShot[n];
                            Monster monster = monsters[m.monsterIndex];
                            monster.Stamina = m.stamina;
                            // A cooldown waiting for a skill response is left alone, so the
                            // snapshot does not reset it before OnMonsterSkill arrives.
                            if (!monster.ActionSkill.IsCommandPacketWait)
                            {
                                monster.ActionSkill.CoolTime = m.skillCoolTime;
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Race finished for all. In the tutorial, a loss routes to the continue tutorial and a win
        /// shows the goal dialog before the end API; outside the tutorial the end API runs
        /// directly.
        /// </summary>
        public void OnRaceRunningFinish()
        {
            if (this.TutorialStatus == RaceManager.RaceTutorialStatus.RACE_WAIT)
            {
                if (this.GetUserPlayer().RaceResult != RaceResultCode.RANK_1)
                {
                    this.TutorialStatus = RaceManager.RaceTutorialStatus.RACE_CONTINUE_WAIT;
                    Status = RaceStatus.WaitingForOtherPlayers;
                }
                else
                {
                    this.OpenTutorialDialog(RaceManager.RaceTutorialStatus.RACE_GOAL);
                    Status = RaceStatus.RunningFinishPreparation;
                }
            }
            else
            {
                Status = RaceStatus.RunningFinishPreparation;
            }
        }

        /// <summary>
        /// Stores the end result and decides from the own detail whether a continue is possible. If
        /// the series is in its result phase, the series end API runs; otherwise the race result
        /// screen follows.
        /// </summary>
        public void OnRaceEnd(RaceEndResultPacket packet)
        {
            raceEndResultPacket = packet;

            RaceEndResultDetailPacket raceEndResultDetailPacket = packet.GetRaceEndResultDetailPacket(OwnPlayerId);

            CheckRaceResultStatusCode(raceEndResultDetailPacket.raceStatusCode);

            if (raceEndResultDetailPacket.raceSeriesStatusCode == RaceSeriesStatusCode.RESULT)
            {
                Status = RaceStatus.WaitingRaceSeriesEndApi;
            }
            else
            {
                GoToResultDialog();
                Status = RaceStatus.Finished;
            }
        }

        /// <summary>
        /// Marks that a player has left its result screen; the flag is cleared again in
        /// NextInitialize.
        /// </summary>
        public void OnRaceResultEnd(int userId)
        {
            Player player = GetPlayer(userId);
            player.isRaceResultEnd = true;
        }

        /// <summary>
        /// Plays the next-race transition and starts asking for authority to call the race start
        /// API.
        /// </summary>
        public void OnNextRaceStartReady()
        {
            raceUI.StartNextRace(false);
            Status = RaceStatus.WaitingRaceStartApi;
        }

        /// <summary>
        /// Receives the packets for the next race from the client that ran the start API and goes
        /// straight to NextRace, skipping the API on this client.
        /// </summary>
        public void OnNextRaceStartReady(RaceSeriesStartResultPacket raceSeriesStartResultPacket, RacePacket racePacket)
        {
            this.raceSeriesStartResultPacket = raceSeriesStartResultPacket;
            RacePacket = racePacket;

            Status = RaceStatus.NextRace;
        }

        /// <summary>
        /// Stores the series end result and opens the result screen through Finished.
        /// </summary>
        public void OnRaceSeriesEnd(RaceSeriesEndResultPacket packet)
        {
            raceSeriesEndResultPacket = packet;
            GoToResultDialog();
            Status = RaceStatus.Finished;
        }

        /// <summary>
        /// Records the suspended user with its countdown, shows the network dialog and suspends the
        /// race. Update then freezes most states until OnRaceResume.
        /// </summary>
        public void OnRaceSuspend(int userId, float suspendSec)
        {
            Player player = GetPlayer(userId);
            RaceSuspendUserEntity entity = new RaceSuspendUserEntity()
            {
                userId = userId,
                userName = player.RaceTeamPacket.playerName,
                suspendSec = suspendSec,
            };
            this.raceSuspendUserList.Add(entity);

            this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.NETWORK, 0.0f, true);
            this.gameController.IsRaceSuspend = true;
        }

        /// <summary>
        /// Clears all suspension entries and the network dialog, and lets Update continue.
        /// </summary>
        public void OnRaceResume()
        {
            this.raceSuspendUserList.Clear();

            this.commonDialogUIManager.OnCloseDialog();
            this.gameController.IsRaceSuspend = false;
        }

        public void OnShowDisconnectDialog()
        {
            StartCoroutine(this.ShowDisconnectDialog());
        }

        /// <summary>
        /// Suspends the race, closes any open dialog and waits frame by frame until it is closed,
        /// since a new dialog cannot open over it. Then tips and indicator are hidden and the
        /// disconnect info dialog is shown, whose OK leads through OnTapDialogProc to the title.
        /// </summary>
        private IEnumerator ShowDisconnectDialog()
        {
            this.gameController.IsRaceSuspend = true;

            this.commonDialogUIManager.OnCloseDialog();
            while (this.commonDialogUIManager.IsDialogClose == false)
            {
                yield return new WaitForEndOfFrame();
            }

            this.commonUIManager.TipsUI.Hide();
            this.commonUIManager.IndicatorUI.Hide();

            string title = ExLocalization.Get("Race_Multi_Disconnect_Title");
            string detail = ExLocalization.Get("Race_Multi_Disconnect_Detail");
            this.commonDialogUIManager.InfoDialog.initWithOKBtn(0, 600, 400, title, detail, ExLocalization.Get("Common_OK"));
            this.commonDialogUIManager.NotifyObj = this.gameObject;
            this.commonDialogUIManager.OnOpenDialog(CommonDialogUIManager.DIALOG_TYPE.INFO, 0.0f, true);
        }

        public void OnRaceGameOver()
        {
            raceUI.StartGameOver();
        }


        /// <summary>
        /// Continue accepted: non-owners update their UI here, the next race is flagged as
        /// continued, progress tracking restarts and the race start API is requested.
        /// </summary>
        public void OnRaceContinueComplete()
        {
            if (IsOwner == false)
            {
                raceUI.OnContinueComplete();
            }
            isContinued = true;
            this.gameController.InitProgressUserIdList();
            Status = RaceStatus.WaitingRaceStartApi;
        }

        /// <summary>
        /// Race SE volume: silent for everyone once the own runner has finished or is finishing,
        /// full voice volume for the own runner, and the reduced non-player volume for others.
        /// </summary>
        public float GetRaceSeVolume(Player checkPlayer)
        {
            if (player.Status == Player.PlayerStatus.Finished ||
                player.Status == Player.PlayerStatus.RunningFinish)
            {
                return 0.0f;
            }
            if (player.PlayerId == checkPlayer.PlayerId) {
                return 1.0f * RaceConstants.RACE_VOICE_VOLUME;
            }

            return RaceConstants.RACE_NOT_PLAYER_SE_VOLUME;

        }

        /// <summary>
        /// Drops the connection as a retire when a controller exists; nothing happens before
        /// Initialize has attached one.
        /// </summary>
        public void OnRaceRetireDisconnect()
        {
            if (this.gameController != null)
            {
                this.gameController.RetireDisconnect();
            }
        }
    }
}
