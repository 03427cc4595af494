using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// 助っ人メンバーのタイプコード
    /// </summary>
    public enum ExtraMemberTypeCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,

        /// <summary>
        /// 一般プレイヤー
        /// </summary>
        NORMAL_PLAYER = 0,
        /// <summary>
        /// フレンド
        /// </summary>
        FRIEND = 1,
     }
}
