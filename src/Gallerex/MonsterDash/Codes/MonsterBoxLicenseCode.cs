using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// 拡張モンスターボックス保有コード
    /// </summary>
    public enum MonsterBoxLicenseCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,

        /// <summary>
        /// 借り出し中
        /// </summary>
        LEASE = 0,
        /// <summary>
        /// 所持中
        /// </summary>
        NORMAL = 1,
    }
}
