/*
 * Runs the pre-race screen. Init fills the stage and round labels, the course overview and one
 * StartSelectPlayerInfo per race player, and it assigns raceManager, so it must run before the
 * other methods. Callers toggle the ready, stamina-recovery and start animations, and fade
 * completions are forwarded to NotifyObj by SendMessage. First-runner selection runs in this
 * order: StartFirstRunnerSelect plays the in animation. OnFirstRunnerSelectInFished then shows the
 * timer and OK button and sets isFirstRunnerSelect, and while that flag is set Update refreshes
 * the timer and marks players who have picked. OnStartSelectOK handles the user's confirmation,
 * EndFirstRunnerSelect plays the out animation, and OnFirstRunnerSelectOutFished hides the panel.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Manager;
using UnityEngine;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// レーススタート用UI
    /// </summary>
    public class RaceStartUI : MonoBehaviour
    {
        [SerializeField]
        private FadeUI fadeUI;

        [SerializeField]
        private FadeUI fadeTitleUI;

        [SerializeField]
        private GameObject notifyObj;

        [SerializeField]
        private UILabel stageNameParam;

        [SerializeField]
        private UILabel roundNameParam1;

        [SerializeField]
        private UILabel roundNameParam2;

        [SerializeField]
        private Animator readyAnimator;

        [SerializeField]
        private GameObject readyObject;

        [SerializeField]
        private Animator staminaRecoveryAnimator;

        [SerializeField]
        private GameObject staminaRecoveryObject;

        [SerializeField]
        private Animation startAnimation;

        [SerializeField]
        private GameObject firstRunnerSelectObject;

        [SerializeField]
        private Animator firstRunnerSelectAnimator;

        [SerializeField]
        private CourseOverViewUI courseOverViewUI;

        [SerializeField]
        private UILabel selectTimerParam;

        /// <summary>
        /// Indexed in parallel with raceManager.Players and also by the user's Lane, so the code
        /// treats a player's list index and lane as the same slot.
        /// </summary>
        [SerializeField]
        private List<StartSelectPlayerInfo> playerList;

        [SerializeField]
        private GameObject selectTimerObject;

        [SerializeField]
        private GameObject selectLabelObject;

        [SerializeField]
        private GameObject multiWaitLabelObject;

        [SerializeField]
        private GameObject selectOkButtonObject;

        /// <summary>
        /// Set only between OnFirstRunnerSelectInFished and EndFirstRunnerSelect; it gates the
        /// per-frame timer and pick-status refresh.
        /// </summary>
        private bool isFirstRunnerSelect = false;

        private RaceManager raceManager;

        public FadeUI FadeUI
        {
            get { return this.fadeUI; }
        }

        public FadeUI FadeTitleUI
        {
            get { return this.fadeTitleUI; }
        }

        /// <summary>
        /// Receiver of the fade-finished messages; when null, the notifications are skipped.
        /// </summary>
        public GameObject NotifyObj
        {
            get { return this.notifyObj; }
            set { this.notifyObj = value; }
        }

        public bool IsFirstRunnerSelect
        {
            get { return this.isFirstRunnerSelect; }
        }

        private void Start()
        {
        }

        void Update()
        {
            if (isFirstRunnerSelect)
            {
                // The timer is formatted with no decimals, so 4.6 seconds shows as "5".
                selectTimerParam.text = raceManager.RaceStartSelectTimer.ToString("0");

                // Only multi and party play reflect other players' picks. An entry is switched to
                // OK once its player has picked and is never switched back here.
                switch (RaceManager.Instance.PlayType)
                {
                    case PlayTypeCode.MULTI:
                    case PlayTypeCode.PARTY:
                        for (int i = 0; i < raceManager.Players.Count; i++)
                        {
                            if (raceManager.Players[i].isPickedFirstRunner)
                            {
                                playerList[i].SetSelectOk(true);
                                playerList[i].SetSelectWait(false);
                            }
                        }
                        break;

                    default:
                        break;

                }
            }
        }

        public void Init()
        {
            Gallerex.MonsterDash.Packet.RaceSeriesStartResultPacket p = RaceDataCache.GetInstance().RaceSeriesStartResult;
            Gallerex.MonsterDash.Packet.RacePacket race = RaceDataCache.GetInstance().Race;
            this.stageNameParam.text = p.stageName;
            // Round ids are zero-based, so roundId 0 shows as round 1, followed by "/" and the
            // total round count.
            this.roundNameParam1.text = ExLocalization.Get("Race_Result_Round") + (race.roundId + 1);
            this.roundNameParam2.text = "/" + p.allRoundNum;
            raceManager = RaceManager.Instance;

            this.courseOverViewUI.InitOverview(raceManager.Course);
            for (int i = 0; i < raceManager.Players.Count; i++)
            {
                // The second argument is true only for the entry of the user's own player.
                this.playerList[i].Initialize(raceManager.Players[i], raceManager.GetUserPlayer().PlayerId == raceManager.Players[i].PlayerId);

                // In single play only the user picks, so every other entry has its waiting
                // indicator cleared straight away.
                if (RaceManager.Instance.PlayType == PlayTypeCode.SINGLE && raceManager.GetUserPlayer().PlayerId != raceManager.Players[i].PlayerId)
                {
                    playerList[i].SetSelectWait(false);
                }
            }

            // The selection animator is put back in its wait state and the panel hidden, ready for
            // StartFirstRunnerSelect.
            this.firstRunnerSelectAnimator.Play("raceStartSelectWait");
            this.firstRunnerSelectObject.SetActive(false);
            isFirstRunnerSelect = false;

            this.readyObject.SetActive(false);
            var commonUIMng = Singleton<CommonUIManager>.Instance;
            commonUIMng.IndicatorUI.Hide();
            commonUIMng.TipsUI.Hide();
        }

        public void PlayReadyAnimation()
        {
            this.readyObject.SetActive(true);
            this.readyAnimator.Play("ready");
        }

        public void StopReadyAnimation()
        {
            this.readyObject.SetActive(false);
        }

        public void PlayStaminaRecoveryAnimation()
        {
            this.staminaRecoveryObject.SetActive(true);
            this.staminaRecoveryAnimator.Play("staminaRecovery");
        }

        public void StopStaminaRecoveryAnimation()
        {
            this.staminaRecoveryObject.SetActive(false);
        }

        public void PlayStartAnimation()
        {
            this.startAnimation.Play();
        }

        public void OnFinishedFadeOut()
        {
            if (this.NotifyObj != null)
            {
                // DontRequireReceiver means a receiver without the handler method raises no error.
                this.NotifyObj.SendMessage(
                    "OnFinishedRaceStartFadeOut", SendMessageOptions.DontRequireReceiver);
            }
        }

        public void OnFinishedFadeIn()
        {
            if (this.NotifyObj != null)
            {
                this.NotifyObj.SendMessage("OnFinishedStartFadeIn", SendMessageOptions.DontRequireReceiver);
            }
        }

        public void StartFirstRunnerSelect()
        {
            // Refreshes the stamina shown on the user's own entry before the selection panel
            // appears.
            for (int i = 0; i < raceManager.Players.Count; i++)
            {
                if (raceManager.GetUserPlayer().PlayerId == raceManager.Players[i].PlayerId)
                {
                    playerList[i].StaminaUpdate(raceManager.GetUserPlayer());
                }
            }

            // The panel opens with only the prompt label shown; the timer and OK button wait for
            // OnFirstRunnerSelectInFished.
            selectTimerObject.SetActive(false);
            multiWaitLabelObject.SetActive(false);
            selectLabelObject.SetActive(true);
            selectOkButtonObject.SetActive(false);
            firstRunnerSelectObject.SetActive(true);

            this.firstRunnerSelectAnimator.Play("raceStartSelectIn");
        }

        public void OnFirstRunnerSelectInFished()
        {
            selectTimerParam.text = raceManager.RaceStartSelectTimer.ToString("0");
            selectTimerObject.SetActive(true);
            this.isFirstRunnerSelect = true;
            selectOkButtonObject.SetActive(true);
        }

        public void OnFirstRunnerSelectOutFished()
        {
            this.firstRunnerSelectObject.SetActive(false);
        }

        public void EndFirstRunnerSelect()
        {
            // Marks the user's entry as picked by lane, then plays the OK effect on every entry,
            // whether or not that player picked.
            playerList[raceManager.GetUserPlayer().Lane].SetSelectOk(true);
            playerList[raceManager.GetUserPlayer().Lane].SetSelectWait(false);
            multiWaitLabelObject.SetActive(false);
            selectOkButtonObject.SetActive(false);

            this.firstRunnerSelectAnimator.Play("raceStartSelectOut");
            // Clearing the flag stops Update from refreshing the timer and pick states.
            this.isFirstRunnerSelect = false;

            foreach (var info in playerList)
            {
                info.PlaySelectOKEffect();
            }
        }

        public void OnStartSelectOK()
        {
            selectTimerObject.SetActive(false);
            // After confirming, the prompt and timer give way to the waiting label until
            // EndFirstRunnerSelect.
            multiWaitLabelObject.SetActive(true);
            selectLabelObject.SetActive(false);
            // RaceManager is told of the user's pick before the OK button is hidden and the user's
            // entry marked.
            raceManager.OnStartSelectOK();
            selectOkButtonObject.SetActive(false);
            playerList[raceManager.GetUserPlayer().Lane].SetSelectOk(true);
            playerList[raceManager.GetUserPlayer().Lane].SetSelectWait(false);
            Singleton<SoundManager>.Instance.PlaySe("se00");
        }
    }
}
