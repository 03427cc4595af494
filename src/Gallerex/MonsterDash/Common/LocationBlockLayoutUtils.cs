namespace Gallerex.MonsterDash.Common
{
    /// <summary>
    /// ブロックの配置
    /// </summary>
    public static class LocationBlockLayoutUtils
    {
        /// <summary>
        /// 縦位置 (ダイアログの位置Y)
        /// </summary>
        public enum Location
        {
            /// <summary>
            /// This is the only value, and 0 is the enum default, so an unset Location means
            /// Center.
            /// </summary>
            Center = 0,
        }
    }
}
