/*
 * Holds an inclusive start-to-end window and builds the daily window, whose day rolls over at
 * 04:00.
 */
using System;

namespace Gallerex.MonsterDash.Schedule
{
    /// <summary>ミッションスケジュール</summary>
    public sealed class ScheduleDate
    {
        /// <summary>開始日時</summary>
        public DateTime StartDateTime;

        /// <summary>終了日時</summary>
        public DateTime EndDateTime;

        /// <summary>コンストラクタ</summary>
        /// <param name="startDateTime">開始日時</param>
        /// <param name="endDateTime">終了日時</param>
        public ScheduleDate(DateTime startDateTime, DateTime endDateTime)
        {
            StartDateTime = startDateTime;
            EndDateTime = endDateTime;
        }

        /// <summary>引数の値がスケージュールの範囲内にあるか</summary>
        /// <param name="dateTime">DateTime</param>
        /// <returns>true : 範囲内、 false : 範囲外</returns>
        public bool isWithin(DateTime dateTime)
        {
            // Both ends are inclusive, so a value equal to EndDateTime still counts as within.
            return StartDateTime <= dateTime && dateTime <= EndDateTime;
        }

        /// <summary>デイリータスクのスケジュール範囲を返す<br/>
        /// 詳しくは<see cref="getDailyScheduleDate(DateTime)"/>を参照
        /// </summary>
        /// <returns>デイリータスクのスケジュール範囲</returns>
        public static ScheduleDate getDailyScheduleDate()
        {
            // Uses local DateTime.Now, so the window follows the host clock's time zone.
            return getDailyScheduleDate(DateTime.Now);
        }

        /// <summary>デイリータスクのスケジュール範囲を返す<br/>
        /// 現在のサーバ日時が午前4時より後の場合、当日の午前4時から翌日の午前3時59分59秒の範囲を返す。<br/>
        /// 現在のサーバ日時が午前4時より前の場合、1日前の日時で同様の動作をする。
        /// </summary>
        /// <param name="dateTime">DateTime</param>
        /// <returns>デイリータスクのスケジュール範囲</returns>
        public static ScheduleDate getDailyScheduleDate(DateTime dateTime)
        {
            // Hours 0 to 3 belong to the previous day's window: 02:30 is moved back one day, which
            // gives a start of 04:00 on that earlier day and an end of 03:59:59 on the original
            // day.
            if (dateTime.Hour < 4){
                dateTime = dateTime.AddDays(-1);
            }
            // Keeps only the date part and fixes the time at 04:00:00.000.
            var start = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 4, 0, 0, 0);
            var end = new DateTime(start.Ticks);
            end = end.AddDays(1.0);
            // Ending one second before the next 04:00 keeps consecutive windows from both
            // containing 04:00 under the inclusive check.
            end = end.AddSeconds(-1.0);
            return new ScheduleDate(start, end);
        }
    }
}
