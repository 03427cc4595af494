using System;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// 曜日ユーティリティ
    /// </summary>
    public static class DayOfWeekUtil
    {
        /// <summary>
        /// 曜日から曜日コードを得る(SUNDAY = 0 から SATURDAY = 6 まで同じ並び)
        /// </summary>
        public static DayOfWeekCode GetDayOfWeekCode(DayOfWeek dayOfWeek)
        {
            // A plain numeric cast. DayOfWeekCode must keep DayOfWeek's values, or every day
            // shifts.
            return (DayOfWeekCode)(int)dayOfWeek;
        }
    }
}
