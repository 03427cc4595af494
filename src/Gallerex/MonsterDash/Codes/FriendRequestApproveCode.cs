using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// フレンドリクエスト承認コード
    /// </summary>
    public enum FriendRequestApproveCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,

        /// <summary>
        /// 承認
        /// </summary>
        APPROVE = 0,
        /// <summary>
        /// 拒否
        /// </summary>
        DENY = 1,
        /// <summary>
        /// キャンセル
        /// </summary>
        CANCEL = 2,
     }
}
