using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// ミッションステータスコード
    /// </summary>
    public enum MissionStatusCode
    {
        /// <summary>無効</summary>
        INVALID = -1,

        /// <summary>未クリア</summary>
        NONE = 0,

        /// <summary>クリア済み(未受取)</summary>
        CLEAR = 1,

        /// <summary>受け取り済み</summary>
        RECIEVED = 2
    }
}
