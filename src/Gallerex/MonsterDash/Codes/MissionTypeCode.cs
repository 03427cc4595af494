using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>ミッションタイプコード</summary>
    public enum MissionTypeCode
    {
        /// <summary>無効</summary>
        INVALID = -1,

        /// <summary>通常</summary>
        NORMAL = 0,

        /// <summary>イベント</summary>
        EVENT = 1,

        /// <summary>デイリー</summary>
        DAILY = 2,

        /// <summary>ウイークリー</summary>
        WEEKLY = 3,

        /// <summary>シーズン</summary>
        SEASON = 4
    }
}
