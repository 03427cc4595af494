using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// 協力プレイの公開種別コード
    /// </summary>
    public enum PartyMatchOpenTypeCode
    {
        /// <summary>無効</summary>
        INVALID = -1,

        /// <summary>友達のみ</summary>
        MATCH_CODE = 0,

        /// <summary>全員</summary>
        ANYBODY = 1,
     }
}
