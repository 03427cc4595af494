namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// スケジュール種別コード
    /// </summary>
    public enum ScheduleTypeCode
    {
        /// <summary>
        /// Despite sharing its summary with ScheduleKindCode, this picks the period pattern.
        /// </summary>
        INVALID = -1,
        DIRECT = 0, // 指定期間
        REPEAT = 1, // 繰り返し指定
        DAILY = 2, // 毎日
        WEEKLY = 3, // 毎週
        SEASON = 4, // 毎月指定
    }
}
