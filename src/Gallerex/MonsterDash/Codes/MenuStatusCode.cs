using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// メニュー使用状態
    /// </summary>
    public enum MenuStatusCode
    {
        /// <summary>無効値</summary>
        INVALID = -1,

        /// <summary>使用可能</summary>
        ENABLE = 0,

        /// <summary>使用不可</summary>
        DISABLE = 1,

        /// <summary>中断中</summary>
        SUSPEND = 2,
    }
}
