/*
 * Drives the single-play series result screen: it builds one time row per race from the user's
 * cached result, then steps through a chain of animations before the user can tap on. Initialize
 * fills the rows, total time, title and new-record marker and sets mode Start.
 * OnStartEffectEndEvent switches to TimeList, where Update reveals one row every
 * raceClearTimeShowTime seconds and plays the total animation after the last one. The total, bonus
 * and win end handlers chain the remaining animations by trophy code. The win handler sets Wait,
 * and TapNextProc in Wait passes control to RaceUI.StartBonusResult.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Race
{
    using Gallerex.MonsterDash.Codes;
    using Gallerex.MonsterDash.Common.Data;
    using Gallerex.MonsterDash.Manager;
    using Gallerex.MonsterDash.Menu.Race;
    using Gallerex.MonsterDash.Packet;
    using Gallerex.Sdk.NguiEx;

    /// <summary>
    /// リザルト画面UI画面.
    /// </summary>
    public class SingleResultUI : MonoBehaviour 
    {
        public enum Mode
        {
            Invalid = -1,
            Wait,
            Start,
            TimeList,
            Effect
        }
        #region SerializeField
        [SerializeField]
        private RaceUI raceUI;

        [SerializeField]
        private RaceSeriesTrophyCode raceSeriesTrophyCode = RaceSeriesTrophyCode.NONE;

        [SerializeField]
        private UILabel tournamentTitleParam; // トーナメント名ラベル.
        [SerializeField]
        private GameObject newRecordObject; // ニューレコードオブジェクト.
            
        [SerializeField]
        private UILabel totalTimeParam; // トータルタイムラベル.
            
        [SerializeField]
        private Animator startAnimator; // スタートアニメーター.
        [SerializeField]
        private Animator totalAnimator; // トータルアニメーター.
        [SerializeField]
        private Animator bonusAnimator; // ボーナスアニメーター.
        [SerializeField]
        private Animator winAnimator; // ウィンアニメーター.

        [SerializeField]
        private GameObject raceTimeListParentObject; // レースタイムリスト親オブジェクト.
        [SerializeField]
        private UIGrid raceTimeListGrid; // レースタイムリスト:グリッド.

        [SerializeField]
        private GameObject partsRaceTimeObject; // リザルト:レースタイム部品.
        [SerializeField]
        private GameObject tapNextObject; // 次へパーツ.
        /// <summary>
        /// Seconds between row reveals, and also the delay before the first row appears.
        /// </summary>
        [SerializeField]
        private float raceClearTimeShowTime = 0.5f; // クリアタイム表示時間.
        #endregion
        #region Member
        private Mode mode = Mode.Invalid;
        List<ResultRaceTime> raceTimeList;
        private float raceClearTimer;
        /// <summary>
        /// Number of rows already revealed; once it equals the row count, the list phase ends.
        /// </summary>
        private int raceClearListCount;  // 表示するリザルト数
        #endregion
        #region MonoBehaviour Functions
        /// <summary>
        /// 開始前の初期化.
        /// </summary>
        void Awake()
        {
            mode = Mode.Invalid;
        }

        /// <summary>
        /// 開始.
        /// </summary>
        void Start()
        {
        }

        /// <summary>
        /// 更新.
        /// </summary>
        void Update()
        {
            switch (mode)
            {
                case Mode.Invalid:
                    break;
				
                case Mode.Wait:
                    break;
				
                case Mode.TimeList:
                    {
                        // With 3 rows and a 0.5 s interval, rows appear about 0.5, 1.0 and 1.5 s
                        // into TimeList, and the next frame sees a count of 3 and moves to Effect.
                        // With no rows, Effect starts on the first frame.
                        if (raceClearListCount == raceTimeList.Count)
                        {
                            mode = Mode.Effect;
                            totalAnimator.Play("singleResultTotal");
                        }
                        else
                        {
                            raceClearTimer -= Time.deltaTime;
                            if (raceClearTimer <= 0.0f)
                            {
                                // The timer is reset to the full interval rather than added to, so
                                // any time left over in the frame is dropped.
                                raceClearTimer = raceClearTimeShowTime;
                                raceTimeList[raceClearListCount].gameObject.SetActive(true);
                                ++raceClearListCount;
                            }
                        }
                    }
                    break;
			
                default:
                    break;
            }
        }
        #endregion
        #region UserFunctions
        /// <summary>
        /// リザルト画面UI初期化.
        /// </summary>
        public void Initialize()
        {
            RaceManager raceManager = RaceManager.Instance;
            tapNextObject.SetActive(false);

            RaceSeriesEndResultDetailPacket detailPacket = null;
            RaceSeriesResultEntity entity = null;
            List<RaceSeriesEndResultDetailPacket> list = RaceDataCache.GetInstance().RaceSeriesEndResult.raceSeriesEndResultDetailPacketList;
            // There is no break, so if several entries match the user the last one is kept. A
            // match must exist, since its status and entity are used below.
            foreach (RaceSeriesEndResultDetailPacket packet in list)
            {
                if (packet.playerId == PlayerObject.getInstance().PlayerId)
                {
                    detailPacket = packet;
                    entity = packet.raceSeriesResultEntity;
                }
            }

            // The player's stored status is replaced with the one from the series result.
            PlayerObject.getInstance().PlayerStatus = detailPacket.playerStatusPacket;

            // トーナメント名.
            tournamentTitleParam.text = RaceDataCache.GetInstance().RaceSeriesStartResult.raceSeriesName;

            // 各レースタイム作成.
            raceTimeList = new List<ResultRaceTime>();
            for (int i = 0; i < entity.raceResultPacketList.Count; ++i)
            {
                GameObject raceTimeObject = NGUITools.AddChild(raceTimeListParentObject, partsRaceTimeObject);
                raceTimeObject.transform.localPosition = Vector3.zero;
                // Rows are named from the loop index: ResultRaceTime00, ResultRaceTime01 and so
                // on.
                raceTimeObject.name = "ResultRaceTime" + string.Format("{0:D2}", i);
                ResultRaceTime resultRaceTime = raceTimeObject.GetComponent<ResultRaceTime>();
                raceTimeList.Add(resultRaceTime);

                // データセット.
                string roundName = ExLocalization.Get("Race_Result_Round") + (i + 1);
                // Each row is filled in single-play mode, so no player name is shown on it.
                resultRaceTime.Initialize(PlayTypeCode.SINGLE, roundName, entity.raceResultPacketList[i]);
            }
            
            // 称号.
            raceSeriesTrophyCode = entity.raceSeriesTrophyCode;

            // トータルタイム.
            totalTimeParam.text = LapTime.ConverLapTime(entity.totalClearTime);

            // NewRecord表示.
            if (detailPacket.isNewRecord)
            {
                newRecordObject.SetActive(true);
            }
            else
            {
                newRecordObject.SetActive(false);
            }

            // 全体表示.
            base.gameObject.SetActive(true);

            // The grid is laid out while the rows are still active; they are hidden right after so
            // the TimeList phase can reveal them one at a time.
            raceTimeListGrid.repositionNow = true;
            raceTimeListGrid.Reposition();

            // レースタイムリスト非表示.
            foreach (ResultRaceTime resultRaceTime in raceTimeList)
            {
                resultRaceTime.gameObject.SetActive(false);
            }

            raceClearTimer = raceClearTimeShowTime;
            raceClearListCount = 0;

            // アニメーション開始.
            startAnimator.Play("singleResultStart");
            // The other three animators are set to Wait so they play nothing until their handlers
            // start them.
            totalAnimator.Play("Wait");
            bonusAnimator.Play("Wait");
            winAnimator.Play("Wait");

            // 処理中へ.
            mode = Mode.Start;
        }

        /// <summary>
        /// スタートエフェクト再生終了ハンドラ.
        /// </summary>
        public void OnStartEffectEndEvent()
        {
            mode = Mode.TimeList;
        }

        /// <summary>
        /// Totalエフェクト終了ハンドラ.
        /// </summary>
        public void OnTotalEffectEndEvent()
        {
            // A code above zero plays its bonus animation, e.g. 2 gives singleResultBonus2. Zero
            // or below skips straight to the win animation.
            if ((int)raceSeriesTrophyCode > 0)
            {
                bonusAnimator.Play("singleResultBonus" + (int)raceSeriesTrophyCode);
            }
            else
            {
                // 称号なしの場合は順位へ.
                OnBonusEffectEndEvent();
            }
        }

        /// <summary>
        /// ボーナスエフェクト終了ハンドラ.
        /// </summary>
        public void OnBonusEffectEndEvent()
        {
            // This is also reached directly for a trophy code of 0, which plays singleResultWin0.
            winAnimator.Play("singleResultWin" + (int)raceSeriesTrophyCode);
        }

        /// <summary>
        /// 勝利エフェクト終了ハンドラ.
        /// </summary>
        public void OnWinEffectEndEvent()
        {
            // リザルト見て進むパネルを有効に.
            tapNextObject.SetActive(true);
            // Setting Wait is what lets TapNextProc act.
            mode = Mode.Wait;
        }

        /// <summary>
        /// NEXTボタンタップ.
        /// </summary>
        public void TapNextProc()
        {
            // Acts only after the win animation has ended; the mode then returns to Invalid so
            // further taps are ignored.
            if (mode == Mode.Wait)
            {
                // SE再生.
                SoundManager.Instance.PlaySe("se00");

                // 次のシーケンスに変更.
                raceUI.StartBonusResult();

                // nextSeqモードを終了.
                mode = Mode.Invalid;
            }
        }
        #endregion
    }
}
