using System.Collections.Generic;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// コースの情報
    /// </summary>
    public class CourseLayout
    {

        /// <summary>
        /// 地形の情報
        /// </summary>
        public class Landform
        {
            /// <summary>
            /// 地形ID
            /// </summary>
            public int landformId { get; set; }
            /// <summary>
            /// 地形の数
            /// </summary>
            public int numlandform { get; set; }
        }

        /// <summary>
        /// チェックポイントの情報
        /// </summary>
        public class CheckPoint
        {
            /// <summary>
            /// 位置
            /// </summary>
            public float position { get; set; }
            /// <summary>
            /// チェックポイントのID
            /// </summary>
            public int checkPointId { get; set; }
        }

        /// <summary>
        /// 地形のリスト
        /// </summary>
        public List<Landform> landformList { get; set; }
        /// <summary>
        /// スタート位置
        /// </summary>
        public float startPosition { get; set; }
        /// <summary>
        /// ゴール位置
        /// </summary>
        public float goalPosition { get; set; }
        /// <summary>
        /// チェックポイントのリスト
        /// </summary>
        public List<CheckPoint> checkPointList { get; set; }
        /// <summary>
        /// 空白の地形の数
        /// </summary>
        public int numBlankLandform { get; set; }

    }
}
