using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// アカウント状態
    /// </summary>
    public enum AccountStatusCode
    {
         /// <summary>無効値</summary>
        INVALID = -1,

        /// <summary>有効</summary>
        ACTIVE = 0,

        /// <summary>凍結中</summary>
        STOP = 1,
    }
}
