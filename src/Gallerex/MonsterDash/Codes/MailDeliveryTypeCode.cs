using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>メール配送タイプコード</summary>
    public enum MailDeliveryTypeCode
    {
        /// <summary>無効</summary>
        INVALID = -1,

        /// <summary>1回</summary>
        ONCE = 0,

        /// <summary>毎日1回</summary>
        DAILY = 1
    }
}
