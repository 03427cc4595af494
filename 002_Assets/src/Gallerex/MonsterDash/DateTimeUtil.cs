using System;

namespace Gallerex.MonsterDash
{
    /// <summary>
    /// 日時ユーティリティ
    /// </summary>
    public class DateTimeUtil
    {
        private static readonly DateTimeUtil instance = new DateTimeUtil();

        public static DateTimeUtil Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 現在日時
        /// </summary>
        public DateTime NowDateTime
        {
            get { return DateTime.Now; }
        }
    }
}
