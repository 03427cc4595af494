namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// フレンドリクエスト結果コード(エラーパケットのエラーコード)
    /// </summary>
    public enum PlayerFriendRequestResultCode
    {
        /// <summary>
        /// 自分自身へのリクエスト
        /// </summary>
        PLAYER_MY_SELF = 310,
        /// <summary>
        /// フレンドの上限をこえる
        /// </summary>
        PLAYER_FRIEND_MAX_OVER = 311,
        /// <summary>
        /// すでに確認中
        /// </summary>
        ALREADY_CONFIRMING = 312,
    }
}
