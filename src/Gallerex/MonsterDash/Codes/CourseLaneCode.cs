using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// コースレーンコード
    /// </summary>
    public enum CourseLaneCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,

        /// <summary>
        /// レーン１
        /// </summary>
        LANE_1 = 0,
        /// <summary>
        /// レーン２
        /// </summary>
        LANE_2 = 1,
        /// <summary>
        /// レーン３
        /// </summary>
        LANE_3 = 2,
        /// <summary>
        /// レーン４
        /// </summary>
        LANE_4 = 3,
     }
}
