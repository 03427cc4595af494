/*
 * Drives the race scene's on-screen layer: the in-race HUD, the chain of result screens, pause
 * handling, and effects that must line up with runners on the race camera. Screen changes use a
 * two-step handshake. A public Start* method stores the target in nextMode and usually begins a
 * fade-out. Update applies the target only once fadeUI reports no fade running: it switches
 * panels, initializes the new screen, fades back in, then copies the target into mode and clears
 * nextMode to Wait. Initialize must run before the button handlers or result scrolling, because
 * those read the RaceManager reference it captures.
 */
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Network;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Manager;
using UnityEngine;
using System.Collections.Generic;
using Gallerex.Coffee.UI;

namespace Gallerex.MonsterDash.Race
{
    public class RaceUI : MonoBehaviour
    {
        /// <summary>
        /// Fade duration in seconds, used by every Start* fade-out and every fade-in in Update; the
        /// field is static and not readonly, so it is shared by all instances and can be
        /// reassigned.
        /// </summary>
        public static float FADE_TIME = 0.5f;

        [SerializeField]
        private GameObject raceObject;
        [SerializeField]
        private Animator raceUITopAnimator = null;

        [SerializeField]
        private GetBonusParts getBonusParts;
        [SerializeField]
        private RaceResultUI raceResultUI;

        [SerializeField]
        private SingleResultUI singleResultUI;

        [SerializeField]
        private MultiResultUI multiResultUI;

        [SerializeField]
        private PartyResultUI partyResultUI;

        [SerializeField]
        private GameOverUI gameOverUI;

        [SerializeField]
        private PauseUI pauseUI;

        [SerializeField]
        private BonusResultUI bonusResultUI;

        [SerializeField]
        private ResultUpUI resultUpUI;

        [SerializeField]
        private FriendRequestUI friendRequestUI;

        [SerializeField]
        private MonsterUIArea monsterUIArea;

        [SerializeField]
        private LapTime lapTime;

        [SerializeField]
        private RankSpeedArea rankSpeedArea;

        [SerializeField]
        private CourseOverViewUI courseOverViewUI;

        [SerializeField]
        private RaceIconUI raceIconUI;

        [SerializeField]
        private RaceStartUI raceStartUI;

        [SerializeField]
        private RaceFinishUI raceFinishUI;

        [SerializeField]
        private TimeOverInfo      timeOverInfo;

        [SerializeField]
        private Camera raceCamera;

        [SerializeField]
        private GameObject raceCameraInitPosObject;

        [SerializeField]
        private Camera uiCamera;

        [SerializeField]
        private ChangeLineEffect changeLineEffect;

        [SerializeField]
        private ParticleSystem changeEffectSave;

        [SerializeField]
        private ChangeLineEffect forcedChangeLineEffect;

        [SerializeField]
        private GameObject slowEffectObject;

        [SerializeField]
        private Animation slowEffectAnimation;

        [SerializeField]
        private ParticleAnimationEvent slowEffectAnimationEvent;

        [SerializeField]
        private GameObject startStaminaRecoveryEffectObject;

        /// <summary>
        /// スキル発動テキストエフェクト
        /// </summary>
        [SerializeField]
        private SkillTextEffect skillTextEffect;

        /// <summary>
        /// 状態変化テキストエフェクト
        /// </summary>
        [SerializeField]
        private NiceTouchTextEffect niceTouchTextEffect;

        /// <summary>
        /// ラスト数メートルエフェクト
        /// </summary>
        [SerializeField]
        private LastSpurtEffect lastSpurtEffect;

        [SerializeField]
        private GameObject pauseButtonObject;

        /// <summary>
        /// Whether the monster panel shows attribute matching; OnSwitchButton flips it, and
        /// Initialize resets it to false.
        /// </summary>
        private bool isMonsterAttributeMatchUI = false;
        /// <summary>
        /// Null until one of the Initialize overloads runs; only OnApplicationPause checks for null
        /// before using it.
        /// </summary>
        private RaceManager raceManager;

        public GameObject RaceObject { get { return raceObject; } }

        public RaceIconUI RaceIconUI { get { return raceIconUI; } }

        public RaceStartUI RaceStartUI { get { return raceStartUI; } }

        public RaceFinishUI RaceFinishUI { get { return raceFinishUI; } }

        public TimeOverInfo TimeOverInfo { get { return timeOverInfo; } }

        public GameObject RaceCameraInitPosObject { get { return raceCameraInitPosObject; } }

        //---------------------
        // UI復元用データ
        //---------------------
        public Camera UICamera { get { return uiCamera; } }
        public ChangeLineEffect ChangeLineEffect { get { return changeLineEffect; } }
        public ParticleSystem ChangeEffectSave { get { return changeEffectSave; } }
        public ChangeLineEffect ForcedChangeLineEffect { get { return forcedChangeLineEffect; } }
        /// <summary>
        /// fadeUI is taken from CommonUIManager in Awake, so this getter returns null if it is read
        /// before Awake.
        /// </summary>
        public FadeUI FadeUI { get { return fadeUI; } }

        /// <summary>
        /// Screens that Update can switch to. In nextMode, Wait means "nothing pending"; in mode,
        /// it means no screen has been applied since Start.
        /// </summary>
        private enum Mode
        {
            Invalid = -1,
            Wait,
            Race,
            Result,
            SingleResult,
            MultiResult,
            PartyResult,
            BonusResult,
            ResultUp,
            FriendRequest,
            HomeMenu,
            Title,

        }
        /// <summary>
        /// Screen that is currently applied. It is written only by Update, after a transition
        /// finishes. It decides whether the result background scrolls, and StartNextRace uses it to
        /// reject duplicate requests.
        /// </summary>
        private Mode mode;
        /// <summary>
        /// Pending screen request. Start* methods set it, Update consumes it after the fade, and
        /// Update then resets it to Wait so each request runs once.
        /// </summary>
        private Mode nextMode;
        /// <summary>
        /// Carried from StartNextRace to the Race case in Update; when true, Update calls
        /// GoNextRace once and clears the flag.
        /// </summary>
        private bool isNextRace;


        private CommonUIManager commonUI;
        private FadeUI fadeUI;


        /// <summary>
        /// Player status captured in Initialize before the race starts, exposed read-only so the
        /// result screens can compare it with the status after the race.
        /// </summary>
        private float oldExpGaugeValue;
        private int oldLevel;
        private int oldSubRankCode;
        private int oldMaxStamina;
        private int oldMaxFriend;

        public float OldExpGaugeValue { get { return oldExpGaugeValue; } }
        public int OldLevel { get { return oldLevel; } }
        public int OldSubRankCode { get { return oldSubRankCode; } }
        public int OldMaxStamina { get { return oldMaxStamina; } }
        public int OldMaxFriend { get { return oldMaxFriend; } }

        private SoundManager soundManager;
        /// <summary>
        /// Horizontal offset of the result background. It grows every frame on a result screen and
        /// is never reset in this class, so it keeps accumulating across result screens.
        /// </summary>
        private float resultBackgroundPosX;
        /// <summary>
        /// Global settings; only isTutorial is read here, to block pausing and to hide the pause
        /// button.
        /// </summary>
        private GlobalParameter grobalParameter;

        private RaceManager.RaceStatus oldRaceStatus = RaceManager.RaceStatus.Invalid;

        /// <summary>
        /// Awake runs before Start and before other objects' Start, so the singletons and fadeUI
        /// are cached before any Start* call can reach fadeUI.
        /// </summary>
        void Awake()
        {
            commonUI      = Singleton<CommonUIManager>.Instance;
            soundManager  = Singleton<SoundManager>.Instance;
            grobalParameter = Singleton<GlobalParameter>.Instance;

            fadeUI = commonUI.FadeUI;

            // The scene opens fully black; a later FadeIn (for example OnFinishedRaceStartFadeOut)
            // reveals it.
            fadeUI.BlackOut();
        }

        // Use this for initialization
        void Start()
        {
            // Shows the race view and start UI and hides every result panel, including the
            // game-over panel, which the three-argument Initialize leaves alone.
            raceObject.SetActive(true);
            raceStartUI.gameObject.SetActive(true);
            raceResultUI.gameObject.SetActive(false);
            singleResultUI.gameObject.SetActive(false);
            multiResultUI.gameObject.SetActive(false);
            partyResultUI.gameObject.SetActive(false);
            gameOverUI.gameObject.SetActive(false);
            bonusResultUI.gameObject.SetActive(false);
            friendRequestUI.gameObject.SetActive(false);
            resultUpUI.gameObject.SetActive(false);

            pauseUI.Hide();
            changeEffectSave.Stop();

            // Holds the top HUD in its waiting pose until RaceUITopIn plays "topUIIn".
            raceUITopAnimator.Play("topUIWait");

            startStaminaRecoveryEffectObject.SetActive(false);

            // Both fields start at Wait, so Update applies nothing until a Start* method queues a
            // screen.
            nextMode = Mode.Wait;
            mode = Mode.Wait;
        }

        // Update is called once per frame
        void Update()
        {
            // Pending transitions are deferred while a fade is in progress. The panels therefore
            // swap behind a finished fade-out. Example: StartSingleResult at time 0 starts a 0.5 s
            // fade-out; while that fade runs, every frame skips this block; after it ends,
            // SingleResult is initialized and faded in.
            if (!fadeUI.IsFade())
            {
                switch (nextMode)
                {
                    case Mode.Wait:
                        break;
                    // Re-shows the race view and hides the overall result panel and bonus parts.
                    // This case does not fade in, so the screen stays as the fade-out left it
                    // until some other code fades in.
                    case Mode.Race:
                        raceObject.SetActive(true);
                        raceStartUI.gameObject.SetActive(true);
                        raceResultUI.gameObject.SetActive(false);
                        getBonusParts.Hide();
                        // Only a StartNextRace(true) request advances RaceManager to the following
                        // race; false just returns to the race view.
                        if (isNextRace)
                        {
							
                            isNextRace = false;
                            raceManager.GoNextRace();
                        }
                        // Every case that applies a screen ends with these two assignments;
                        // without the reset, the same transition would run again on each frame.
                        mode = nextMode;
                        nextMode = Mode.Wait;
                        break;
                    // The result panel and background are set up before the race object is
                    // disabled, and the finish and time-over animations are stopped so they do not
                    // carry on under the result screen.
                    case Mode.Result:
                        raceResultUI.Initialize();
                        raceManager.SetResultBackground();
                        raceObject.SetActive(false);
                        raceStartUI.gameObject.SetActive(false);
                        raceFinishUI.StopFinishAnimation();
                        raceFinishUI.StopTimeOverAnimation();
                        fadeUI.FadeIn(FADE_TIME);
                        mode = nextMode;
                        nextMode = Mode.Wait;
                        break;
                    // The single, party and multi cases all hide the overall result panel and
                    // bonus parts, because each follows the Result screen.
                    case Mode.SingleResult:
                        singleResultUI.Initialize();
                        raceResultUI.gameObject.SetActive(false);
                        getBonusParts.Hide();
                        fadeUI.FadeIn(FADE_TIME);
                        mode = nextMode;
                        nextMode = Mode.Wait;
                        break;
                    // This case has no FadeIn, and StartMultiResult starts no fade-out, so the
                    // switch happens on the first frame with no fade running.
                    case Mode.MultiResult:
                        multiResultUI.Initialize();
                        raceResultUI.gameObject.SetActive(false);
                        getBonusParts.Hide();
                        mode = nextMode;
                        nextMode = Mode.Wait;
                        break;
                    case Mode.PartyResult:
                        partyResultUI.Initialize();
                        raceResultUI.gameObject.SetActive(false);
                        getBonusParts.Hide();
                        fadeUI.FadeIn(FADE_TIME);
                        mode = nextMode;
                        nextMode = Mode.Wait;
                        break;
                    // Hides all three per-mode result panels, because any one of them may be the
                    // screen before the bonus screen.
                    case Mode.BonusResult:
                        bonusResultUI.Initialize();
                        multiResultUI.gameObject.SetActive(false);
                        singleResultUI.gameObject.SetActive(false);
                        partyResultUI.gameObject.SetActive(false);
                        fadeUI.FadeIn(FADE_TIME);
                        mode = nextMode;
                        nextMode = Mode.Wait;
                        break;
                    case Mode.ResultUp:
                        resultUpUI.Initialize();
                        bonusResultUI.gameObject.SetActive(false);
                        fadeUI.FadeIn(FADE_TIME);
                        mode = nextMode;
                        nextMode = Mode.Wait;
                        break;
                    // Hides both the result-up and bonus panels, because either may be the screen
                    // shown before this one.
                    case Mode.FriendRequest:
                        friendRequestUI.Initialize();
                        resultUpUI.gameObject.SetActive(false);
                        bonusResultUI.gameObject.SetActive(false);
                        fadeUI.FadeIn(FADE_TIME);
                        mode = nextMode;
                        nextMode = Mode.Wait;
                        break;
                    // Starts a scene load. mode is still updated afterwards in the current frame.
                    case Mode.HomeMenu:
                        LoadMenu();
                        mode = nextMode;
                        nextMode = Mode.Wait;
                        break;
                    case Mode.Title:
                        LoadTitle();
                        mode = nextMode;
                        nextMode = Mode.Wait;
                        break;
                    default:
                        break;
                }
            }

            // Runs every frame, even during fades. The offset grows by a fixed amount per frame,
            // not scaled by frame time: after 10 frames it is 10 × RESULT_BG_SCROLL_SPEED. This
            // requires raceManager and its Course to be set.
            switch (mode)
            {
                case Mode.Result:
                case Mode.SingleResult:
                case Mode.MultiResult:
                case Mode.PartyResult:
                case Mode.BonusResult:
                    resultBackgroundPosX += RaceConstants.RESULT_BG_SCROLL_SPEED;
                    raceManager.Course.SetBackGroundPosition(resultBackgroundPosX);
                    break;
            }
        }

        /// <summary>
        /// Called by Unity when the app loses or regains focus; only the losing case (pauseStatus
        /// true) does anything.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                // Pausing is limited to a running, non-tutorial race; the pause UI opens only in
                // single play and only if the race is not already paused.
                if (raceManager != null && raceManager.Status == RaceManager.RaceStatus.Running && grobalParameter.isTutorial == false)
                {
                    if (raceManager.PlayType == PlayTypeCode.SINGLE)
                    {
                        if (raceManager.Paused == false)
                        {
                            pauseUI.Show();
                        }
                    }
                    else if (raceManager.PlayType == PlayTypeCode.MULTI)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Captures only the RaceManager, without the HUD setup done by the three-argument
        /// overload.
        /// </summary>
        public void Initialize()
        {
            raceManager = RaceManager.Instance;
        }
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="player">プレイヤー</param>
        /// <param name="players">プレイヤー配列</param>
        /// <param name="course">コース</param>
        public void Initialize(Player player, List<Player> players, Course course)
        {
            // Each HUD part below is null-checked, so a scene may omit any of them; the result
            // panels, effects and pause UI that follow are used without checks.
            raceManager = RaceManager.Instance;

            if (monsterUIArea != null)
            {
                monsterUIArea.Initialize(player.Monsters);
                monsterUIArea.SetRunner(player.runnerIndex);
            }
            if (rankSpeedArea != null)
            {
                rankSpeedArea.SetRunnerObject(player);
            }
            if (courseOverViewUI != null)
            {
                courseOverViewUI.InitOverview(course);
                courseOverViewUI.setRunners(players);
            }
            if (raceIconUI != null)
            {
                raceIconUI.Initialize(players);
            }
            // Resets state left over from a previous race so each race starts with result panels
            // hidden and attribute matching off.
            isMonsterAttributeMatchUI = false;
            raceResultUI.gameObject.SetActive(false);
            singleResultUI.gameObject.SetActive(false);
            multiResultUI.gameObject.SetActive(false);
            partyResultUI.gameObject.SetActive(false);
            bonusResultUI.gameObject.SetActive(false);
            friendRequestUI.gameObject.SetActive(false);
            pauseUI.Initialize();

            // Snapshot taken before the race, for comparison by the result screens.
            PlayerStatusPacket status = PlayerObject.getInstance().PlayerStatus;
            // Fraction of the current level already earned. Example: levelStartExp 100, levelUpExp
            // 200, totalExp 150 gives 50 / 100 = 0.5. This is float division, so equal start and
            // level-up values give Infinity or NaN instead of throwing.
            oldExpGaugeValue = (float)(status.totalExp - status.levelStartExp) / (float)(status.levelUpExp - status.levelStartExp);
            oldLevel = status.level;
            oldSubRankCode = (int)status.PlayerSubRankCode;
            oldMaxStamina = status.maxStamina;
            oldMaxFriend = status.maxFriend;
            // Stops the change-line and slow effects and hides the time-over counter, in case they
            // were left running by a previous race.
            changeLineEffect.Stop();
            changeEffectSave.Stop();
            forcedChangeLineEffect.Stop();
            EndSlowEffect();
            timeOverInfo.Hide();

            // Returns the top HUD to its waiting pose; RaceUITopIn later plays it in.
            raceUITopAnimator.Play("topUIWait");

            // チュートリアルやエンドレスではポーズボタンを非表示にしておく
            if (grobalParameter.isTutorial == true || raceManager.PlayType == PlayTypeCode.MULTI || raceManager.PlayType == PlayTypeCode.PARTY)
            {
                // Only deactivated here; this method never reactivates the button.
                pauseButtonObject.SetActive(false);
            }
        }

        /// <summary>
        /// レースUIインアニメーション再生
        /// </summary>
        public void RaceUITopIn()
        {
            // Counterpart to the "topUIWait" state set in Start and Initialize.
            raceUITopAnimator.Play("topUIIn");
        }

        /// <summary>
        /// Passes the request to the monster panel and returns its result.
        /// </summary>
        public MonsterUIArea SetRunner(int index)
        {
            return monsterUIArea.SetRunner(index);
        }

        public void StartMeasureLapTime()
        {
            lapTime.StartMeasure();
        }

        public void StopMeasureLapTime()
        {
            lapTime.StopMeasure();
        }

        public void ResetMeasureLapTime()
        {
            lapTime.ResetMeasure();
        }

        /// <summary>
        /// Toggles attribute display from the lobby states through running. In any other status the
        /// tap is ignored and no sound plays.
        /// </summary>
        public void OnSwitchButton()
        {
            switch (raceManager.Status)
            {
                case RaceManager.RaceStatus.WaitingForOtherPlayers:
                case RaceManager.RaceStatus.Introduction:
                case RaceManager.RaceStatus.RunnerSelect:
                case RaceManager.RaceStatus.MoveStartLine:
                case RaceManager.RaceStatus.ReadyToRun:
                case RaceManager.RaceStatus.Running:
                    soundManager.PlaySe("se00");

                    // The new value is pushed to the monster panel right away, so the flag and the
                    // panel stay in step.
                    isMonsterAttributeMatchUI = !isMonsterAttributeMatchUI;
                    monsterUIArea.ChangeShowAttributeMacth(isMonsterAttributeMatchUI);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Uses the same conditions as OnApplicationPause, except that it does not check whether
        /// the race is already paused.
        /// </summary>
        public void OnMenuButton()
        {
            // ゲーム中のみ有効
            if (raceManager.Status == RaceManager.RaceStatus.Running && grobalParameter.isTutorial == false && raceManager.PlayType == PlayTypeCode.SINGLE)
            {
                soundManager.PlaySe("se00");

                // ポーズする
                pauseUI.Show();
            }
        }

        public void OnFinishSkip()
        {
            soundManager.PlaySe("se00");
            raceManager.SkipGoalEffect();
        }

        /// <summary>
        /// The result music switches immediately, while the race view is still fading out; the
        /// screen itself changes later in Update.
        /// </summary>
        public void StartRaceResult()
        {
            nextMode = Mode.Result;
            fadeUI.FadeOut(FADE_TIME);
            soundManager.LoadBgmData("bgm27", false, "bgm27");
            soundManager.PlayBgm("bgm27", 0f);
        }

        /// <summary>
        /// Returns early if a race screen is already shown or already queued, so repeated calls
        /// during the fade cannot queue GoNextRace twice.
        /// </summary>
        public void StartNextRace(bool isNextRace = false)
        {
            // The early return also leaves any previously stored isNextRace untouched.
            if (this.mode == Mode.Race || this.nextMode == Mode.Race)
            {
                return;
            }
            nextMode = Mode.Race;
            // Stored for Update, which acts on it only once the fade-out completes.
            this.isNextRace = isNextRace;
            fadeUI.FadeOut(FADE_TIME);
        }

        public void StartSingleResult()
        {
            nextMode = Mode.SingleResult;
            fadeUI.FadeOut(FADE_TIME);
            soundManager.LoadBgmData("bgm06", false, "bgm06");
            soundManager.PlayBgm("bgm06", 0f);
        }

        /// <summary>
        /// Only the music and the pending mode change; this method starts no fade.
        /// </summary>
        public void StartMultiResult()
        {
            nextMode = Mode.MultiResult;
            soundManager.LoadBgmData("bgm06", false, "bgm06");
            soundManager.PlayBgm("bgm06", 0f);
        }

        public void StartPartyResult()
        {
            nextMode = Mode.PartyResult;
            fadeUI.FadeOut(FADE_TIME);
            soundManager.LoadBgmData("bgm06", false, "bgm06");
            soundManager.PlayBgm("bgm06", 0f);
        }
        /// <summary>
        /// Bypasses the mode machine: the game-over panel is initialized at once, with no fade and
        /// no change to mode or nextMode.
        /// </summary>
        public void StartGameOver()
        {
            raceResultUI.OnHideIndicator();
            gameOverUI.Initialize();
        }

        public void OnContinueComplete()
        {
            gameOverUI.OnContinueComplete();
        }

        public void StartBonusResult()
        {
            nextMode = Mode.BonusResult;
            fadeUI.FadeOut(FADE_TIME);
        }

        public void StartResultUp()
        {
            nextMode = Mode.ResultUp;
            fadeUI.FadeOut(FADE_TIME);
        }

        public void StartFriendRequest()
        {
            nextMode = Mode.FriendRequest;
            fadeUI.FadeOut(FADE_TIME);
        }


        public void StartHomeMenu()
        {
            nextMode = Mode.HomeMenu;
            fadeUI.FadeOut(FADE_TIME);
        }

        public void StartTitle()
        {
            nextMode = Mode.Title;
            fadeUI.FadeOut(FADE_TIME);
        }

        /// <summary>
        /// Maps a race-world point to the UI world via viewport space, so a UI effect can sit over
        /// a runner. The viewport depth from the race camera is passed to the UI camera's
        /// ViewportToWorldPoint, and the result's z is then set to 0.
        /// </summary>
        public Vector3 CameraRaceToUIPoint(Vector3 pos)
        {
            Vector3 v = raceCamera.WorldToViewportPoint(pos);
            v = uiCamera.ViewportToWorldPoint(v);
            // Puts the result on the UI plane whatever depth the conversion produced.
            v.z = 0f;
            return v;
        }

        /// <summary>
        /// UIカメラのワールド座標をレースカメラのワールド座標に変換する
        /// </summary>
        public Vector3 CameraUIToRacePoint(Vector3 pos)
        {
            Vector3 v = uiCamera.WorldToViewportPoint(pos);
            v = raceCamera.ViewportToWorldPoint(v);
            v.z = 0f;
            return v;
        }

        /// <summary>
        /// Both ends of the change line are computed in the UI camera's local space: the start at
        /// the dragged icon, the end at the current runner's centre (centre offset plus position).
        /// </summary>
        public void OnChangeRunner(MonsterDragUI monsterDragUI)
        {
            Monster runner = raceManager.GetUserPlayer().Runner;

            // Local to the UI camera, like the end point, so both ends share one coordinate
            // system.
            Vector3 startPos = uiCamera.transform.InverseTransformPoint(monsterDragUI.IconObject.transform.position);

            // Cameraの移動の影響をキャンセルするため親座標系へ変換しておく。
            Vector3 convertedEndPos = uiCamera.transform.InverseTransformPoint(CameraRaceToUIPoint(
                 runner.GetCenterPos() + runner.transform.position));


            // 予約中のタッチ操作に対し交換エフェクト再生開始タイミングを再予約する
            if (changeLineEffect.IsPlaying)
            {
                // Runs only while the effect already reports itself as playing, so this call
                // restarts it with the new endpoints, and the sound plays with it.
                changeLineEffect.Play(startPos, convertedEndPos);
                soundManager.PlaySe("se14");
            }

            // チュートリアル中
            if (raceManager.TutorialStatus == RaceManager.RaceTutorialStatus.RACE_WAIT && raceManager.IsMonsterSwitch == false)
            {
                // モンスター交換チュートリアル確認のカウントを進める
                raceManager.IsMonsterSwitch = true;
                // モンスター交換のチュートリアル
                raceManager.OpenTutorialDialog(RaceManager.RaceTutorialStatus.RACE_MONSTER_SWITCH);
            }

        }

        /// <summary>
        /// Same path calculation as OnChangeRunner, but the start is the icon at the given index.
        /// The forced effect and its sound always play, with no playing-state check and no tutorial
        /// step.
        /// </summary>
        public void OnForceChangeRunner(int index)
        {
            Monster runner = raceManager.GetUserPlayer().Runner;

            Vector3 startPos = uiCamera.transform.InverseTransformPoint(GetMonsterUI(index).IconObject.transform.position);
            Vector3 convertedCameraPos = uiCamera.transform.InverseTransformPoint(CameraRaceToUIPoint(
                 runner.GetCenterPos() + runner.transform.position));
            // Uses the forced effect object, which is separate from the one OnChangeRunner checks.
            forcedChangeLineEffect.Play(startPos, convertedCameraPos);
            soundManager.PlaySe("se14");
        }

        /// <summary>
        /// コースの総距離を取得する
        /// </summary>
        /// <returns>コースの総距離</returns>
        public int GetCourseDistanceMeter()
        {
            return courseOverViewUI.GetDistanceMeter();
        }

        /// <summary>
        /// コースの残り距離を取得する
        /// </summary>
        /// <returns>コースの残り距離</returns>
        public int GetCourseRemainingDistanceMeter()
        {
            return courseOverViewUI.GetRemainingDistanceMeter();
        }

        /// <summary>
        /// 現在のトップの残り距離を取得する
        /// </summary>
        /// <returns>現在のトップの残り距離</returns>
        public int GetCourseTopRemainingDistanceMeter()
        {
            return courseOverViewUI.GetTopRemainingDistanceMeter();
        }

        /// <summary>
        /// Passes through to the monster panel; no range check on index is done here.
        /// </summary>
        public MonsterDragUI GetMonsterUI(int index)
        {
            return monsterUIArea.GetMonsterDrag(index);
        }

        /// <summary>
        /// A zero-second fade-in, so the race view appears at once.
        /// </summary>
        public void OnFinishedRaceStartFadeOut()
        {
            fadeUI.FadeIn(0f);
        }

        /// <summary>
        /// Tells the loading scene what to fetch, then loads it; the loading scene's target is set
        /// to the menu.
        /// </summary>
        private void LoadMenu()
        {
            Debug.Log("RaceUI.LoadMenu() call.");

            Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo menuUIInfo = Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo.getInstance();

            // The list is cleared first so entries from an earlier visit do not pile up.
            menuUIInfo.LoadingModeList.Clear();
            RacePacket race = RaceDataCache.GetInstance().Race;
            // A tutorial stage queues the tutorial-complete and login steps; any other race queues
            // the player info and extra member steps, in that order.
            if (race.tutorialStage == true)
            {
                menuUIInfo.LoadingModeList.Add(Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo.LOADING_MODE.TUTORIAL_COMPLETE);
                menuUIInfo.LoadingModeList.Add(Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo.LOADING_MODE.LOGIN);
            }
            else
            {
                menuUIInfo.LoadingModeList.Add(Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo.LOADING_MODE.PLAYER_INFO);
                menuUIInfo.LoadingModeList.Add(Gallerex.MonsterDash.Menu.Common.Data.MenuUIInfo.LOADING_MODE.PLAYER_EXTRA_MEMBER);
            }
            menuUIInfo.NextSceneAfterLoading = SceneNameDefine.SCENE.MENU;

            // Loads the "Loading" scene, which then continues to NextSceneAfterLoading.
            Application.LoadLevel("Loading");
        }

        // タイトルへ遷移する
        private void LoadTitle()
        {
            // ここでは特に何もAPIを発行しない
            Debug.Log("RaceUI.LoadTitle() call.");

            // 遷移処理。
            Application.LoadLevel("Title");
        }

        /// <summary>
        /// スローエフェクトの開始処理
        /// </summary>
        public void StartSlowEffect()
        {
            // Activates the slow-effect object before playing its animation.
            slowEffectObject.SetActive(true);
            slowEffectAnimation.Play();
        }
        /// <summary>
        /// スローエフェクトの終了処理
        /// </summary>
        public void EndSlowEffect()
        {
            // Stops all particles before deactivating the object. Initialize calls this too, so a
            // new race never starts with the slow effect left on.
            slowEffectAnimationEvent.ParticleAllStop();
            slowEffectObject.SetActive(false);
        }

        /// <summary>
        /// スタミナ回復処理
        /// </summary>
        public void StartStaminaRecovery()
        {
            // エフェクトを表示させる位置を取得するためモンスターUIを取得する
            for (var i = 0; i < raceManager.GetUserPlayer().Monsters.Count; i++)
            {
                // One pass per monster the user player owns; the monster panel must have a drag
                // entry at each of these indices.
                MonsterDragUI dragUI = monsterUIArea.GetMonsterDrag(i);

                // Clones the effect template. Start deactivates the template itself, which is why
                // each copy is explicitly activated below.
                GameObject startStaminaRecoveryEffect =
                (GameObject)Instantiate(startStaminaRecoveryEffectObject, Vector3.zero, Quaternion.identity);
                // Each copy is parented to this object, placed on the monster's icon and given
                // unit scale; this method does not destroy the copies.
                startStaminaRecoveryEffect.transform.parent = this.gameObject.transform;
                startStaminaRecoveryEffect.transform.position = dragUI.IconObject.transform.position;
                startStaminaRecoveryEffect.transform.localScale = new Vector3(1, 1, 1);
                startStaminaRecoveryEffect.SetActive(true);

                // スタミナ回復アニメーションを再生する
                dragUI.StaminaRecoveryEffect();
            }

            // SEを再生
            soundManager.PlaySe("se83");

            // ランキングの状態のスタミナディスプレイの回復アニメーションの開始
            rankSpeedArea.StaminaRecoveryEffect();

            // 出走前の状態のスタミナの回復アニメーションを再生する
            raceStartUI.PlayStaminaRecoveryAnimation();
        }

        /// <summary>
        /// スキル発動エフェクトテキストの開始
        /// </summary>
        /// <param name="skillText">発動したスキルのテキスト</param>
        public void PlaySkillTextEffect(string skillText)
        {
            skillTextEffect.PlaySkillEffectText(skillText);
        }

        /// <summary>
        /// 状態変化のエフェクトテキストを開始
        /// </summary>
        public void PlayNiceTouchTextEffect(NiceTouchTextEffect.EffectType type)
        {
            niceTouchTextEffect.PlayNiceTouchEffectText(type);
        }

        /// <summary>
        /// ラストスパート
        /// </summary>
        public void PlayLastSpurtEffect()
        {
            lastSpurtEffect.PlayLastSpurtEffect();
        }
    }
}
