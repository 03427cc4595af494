/*
 * Pairs a course x position with a checkpoint ID; Course builds these from the layout's checkpoint
 * list and passes them to CheckPointManager.SetPath.
 */
namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// コース上のチェックポイント
    /// </summary>
    public class CheckPoint
    {
        /// <summary>
        /// 位置(X座標)
        /// </summary>
        public float position;

        /// <summary>
        /// チェックポイントID
        /// </summary>
        public int checkPointId;

        public CheckPoint(float position, int checkPointId)
        {
            this.position = position;
            this.checkPointId = checkPointId;
        }
    }
}
