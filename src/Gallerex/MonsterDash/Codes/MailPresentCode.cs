using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>メールプレゼントコード</summary>
    public enum MailPresentCode
    {
        /// <summary>無効</summary>
        INVALID = -1,

        /// <summary>なし</summary>
        NONE = 0,

        /// <summary>添付あり</summary>
        ATTACHED = 1
    }
}
