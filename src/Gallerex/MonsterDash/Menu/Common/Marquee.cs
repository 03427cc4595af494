/*
 * Builds the message list for a scrolling ticker and scrolls it right to left forever. At Awake it
 * keeps only the scheduled messages whose period covers the current time, whose weekday matches
 * when the schedule is weekly, and whose display location equals this component's code. Start
 * shows the first message and records the label's home position and width. Update moves the label
 * left each frame; once the label is fully past the left edge, it returns the label to its home
 * position and shows the next message, wrapping to the first. Awake must run before Start, because
 * Start reads the list that Awake fills.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Menu.Common
{
    /// <summary>
    /// ﾏﾘｰｹｯｸｽｵﾌﾞｼﾞｪｸﾄ｡
    /// </summary>
    public class Marquee : MonoBehaviour
    {
        /// <summary>
        /// Only schedule entries whose marquee packet carries exactly this location code are kept,
        /// so one scene can hold several tickers with different content.
        /// </summary>
        public DisplayLocationCode displayLocationCode;

        public GameObject scrollViewObj;
        public GameObject marqueeLabelObj;

        /// <summary>
        /// Horizontal speed in local units per second, because Update multiplies it by
        /// Time.deltaTime.
        /// </summary>
        public float speed;
        /// <summary>
        /// Panel view size, read once in Start; only half its width enters the reset threshold.
        /// </summary>
        private Vector2 scrollSize;
        /// <summary>
        /// Home position that the label returns to each time a message finishes scrolling off.
        /// </summary>
        private Vector3 labelStartPosition;
        /// <summary>
        /// Widget width of the message now shown; it is re-read after every text change because the
        /// reset threshold depends on it.
        /// </summary>
        private int textLength;

        private List<string> marqueeMessageList;
        /// <summary>
        /// Position in marqueeMessageList of the message on screen; it cycles back to 0 after the
        /// last one.
        /// </summary>
        private int marqueeIndex = 0;

        /// <summary>
        /// ｷｬｯｼｭ処理｡
        /// </summary>
        private void Awake()
        {
            SetupMarquee();
        }

        /// <summary>
        /// Use this for initialization
        /// </summary>
        void Start()
        {
            scrollSize = scrollViewObj.GetComponent<UIPanel>().GetViewSize();

            // With no messages the label is blanked, and Update never moves it because it checks
            // the same condition.
            if (marqueeMessageList != null && marqueeMessageList.Count > 0)
                marqueeLabelObj.GetComponent<UILabel>().text = marqueeMessageList[0];
            else
                marqueeLabelObj.GetComponent<UILabel>().text = string.Empty;

            // Captured after the first text is set and before any scrolling, so every later reset
            // lands on the same spot.
            labelStartPosition = marqueeLabelObj.transform.localPosition;
            textLength = marqueeLabelObj.GetComponent<UIWidget>().width;
        }

        /// <summary>
        /// Update is called once per frame
        /// </summary>
        void Update()
        {
            if (marqueeMessageList != null && marqueeMessageList.Count > 0)
            {
                marqueeLabelObj.transform.Translate(-speed * Time.deltaTime, 0f, 0f);
                // The label resets only once its x is below minus (text width + 100 + half the
                // view width); for example, width 300 and view width 640 give a threshold of -720.
                if (marqueeLabelObj.transform.localPosition.x < -(textLength + 100 + scrollSize.x / 2f))
                {
                    marqueeLabelObj.transform.localPosition = labelStartPosition;
                    marqueeIndex++;
                    // With three messages the index goes 0, 1, 2 and then wraps to 0; a single
                    // message simply repeats.
                    if (marqueeIndex >= marqueeMessageList.Count)
                    {
                        marqueeIndex = 0;
                    }

                    marqueeLabelObj.GetComponent<UILabel>().text = marqueeMessageList[marqueeIndex];
                    // The width is re-measured for the new text so that a short message does not
                    // wait through a long one's threshold.
                    textLength = marqueeLabelObj.GetComponent<UIWidget>().width;
                }
            }
        }
        /// <summary>
        /// ｽｹｼﾞｭｰﾙ情報を取得し､表示対象を作成します｡
        /// </summary>
        private void SetupMarquee()
        {
            var nowDateTime = DateTimeUtil.Instance.NowDateTime;

            var menuUIInfo = MenuUIInfo.getInstance();

            var marqueeScheduleList = menuUIInfo.MarqueeScheduleList;

            //ﾏﾘｰ一覧を作成
            marqueeMessageList = new List<string>();

            if (marqueeScheduleList != null)
            {
                //ﾏﾘｰ候補から対象を精査
                foreach (var marqueeSchedule in marqueeScheduleList)
                {
                    var schedule = marqueeSchedule.schedulePacket;

                    //取得日(JST)がｽｹｼﾞｭｰﾙ(JST)の期間内か確認｡
                    if (nowDateTime.CompareTo(schedule.startDate) < 0 || nowDateTime.CompareTo(schedule.endDate) > 0)
                        continue;

                    //ｽｹｼﾞｭｰﾙ指定が曜日オブジェクトが含まれている場合に当日の曜日を算出し、ｽｹｼﾞｭｰﾙ曜日と比較します｡
                    if (schedule.scheduleTypeCode == ScheduleTypeCode.WEEKLY && DayOfWeekUtil.GetDayOfWeekCode(nowDateTime.DayOfWeek) != schedule.dayOfWeekCode)
                        continue;

                    //ﾏﾘｰ以外は終了
                    var marquee = marqueeSchedule.marqueePacket;

                    // Schedule entries that carry no marquee packet are skipped here.
                    if (marquee == null)
                        continue;

                    if (marquee.displayLocationCode != displayLocationCode)
                        continue;
                   

                    //メッセージをPUSH
                    var bannerId = marquee.bannerId;
                    var message = marquee.message;

                    // Messages keep the order of the schedule list, and identical texts are not
                    // merged.
                    marqueeMessageList.Add(message);
                }
            }

            // Logs the number of messages kept, which is 0 when the schedule list is null or
            // nothing matched.
            Debug.Log("Marquee.SetupMarquee() : marqueeMessageList.Count [" + marqueeMessageList.Count + "]");
        }
    }
}
