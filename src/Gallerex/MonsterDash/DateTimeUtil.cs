/*
 * Keeps one process-wide clock aligned with the server and tracks when the server's next day
 * boundary falls. Initialize is called at login: it stores the server-minus-device offset and
 * computes the first boundary after the server's current time. InitializeForResume only refreshes
 * the offset. NowDateTime and IsDateChange both work in server-adjusted time.
 */
using System;

namespace Gallerex.MonsterDash
{
    /// <summary>
    /// 日時ユーティリティ。サーバーの日時に合わせた現在日時と日付変更を扱う
    /// </summary>
    public class DateTimeUtil
    {
        private static readonly DateTimeUtil instance = new DateTimeUtil();

        /// <summary>
        /// サーバーの日時と端末の日時の差
        /// </summary>
        private TimeSpan serverOffset = TimeSpan.Zero;

        /// <summary>
        /// 日付が変わる時刻
        /// </summary>
        private TimeSpan daySeparateTime = TimeSpan.Zero;

        /// <summary>
        /// 次に日付が変わる日時(ログインするまでは来ない)
        /// </summary>
        private DateTime dateChangeDateTime = DateTime.MaxValue;

        public static DateTimeUtil Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 現在日時(サーバーの日時に合わせたもの)
        /// </summary>
        public DateTime NowDateTime
        {
            get { return DateTime.Now + serverOffset; }
        }

        /// <summary>
        /// ログイン時の初期化。サーバーの日時と日付が変わる時刻(daySeparateDateの時刻)を覚える
        /// </summary>
        public static void Initialize(DateTime nowDate, DateTime daySeparateDate)
        {
            instance.daySeparateTime = daySeparateDate.TimeOfDay;
            InitializeForResume(nowDate);
            DateTime dateChange = nowDate.Date + instance.daySeparateTime;
            // The boundary must lie strictly after now. Example: server time 10:00 with a 04:00
            // day separation gives today at 04:00, which has already passed, so the boundary
            // becomes tomorrow at 04:00. At exactly 04:00 it also moves to tomorrow.
            instance.dateChangeDateTime = dateChange > nowDate ? dateChange : dateChange.AddDays(1);
        }

        /// <summary>
        /// 復帰時などにサーバーの日時に合わせ直す
        /// </summary>
        public static DateTimeUtil InitializeForResume(DateTime nowDate)
        {
            instance.serverOffset = nowDate - DateTime.Now;
            return instance;
        }

        /// <summary>
        /// ログインしてから日付が変わったか
        /// </summary>
        public bool IsDateChange()
        {
            return NowDateTime >= dateChangeDateTime;
        }
    }
}
