using System;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// プレイヤー期間ミッションパケット
    /// </summary>
    public class PlayerTermMissionPacket : PlayerMissionPacket
    {
        /// <summary>
        /// 日付ＩＤ
        /// </summary>
        /// <value>The date identifier.</value>
        public int dateId { get; set; }
        /// <summary>
        /// 開始日時
        /// </summary>
        /// <value>The start date.</value>
        public DateTime startDate { get; set; }
        /// <summary>
        /// 終了日時
        /// </summary>
        /// <value>The end date.</value>
        public DateTime endDate { get; set; }

        /// <summary>
        /// スコア
        /// </summary>
        /// <value>The score.</value>
        public int score { get; set; }
        /// <summary>
        /// ノルマ
        /// </summary>
        /// <value>The norm.</value>
        public int norm { get; set; }

        /// <summary>
        /// 締切日時
        /// </summary>
        /// <value>The deadline date.</value>
        public DateTime deadlineDate { get; set; }

        /// <summary>
        /// 現在開催中有効フラグ
        /// </summary>
        /// <value><c>true</c> if this instance is available now; otherwise, <c>false</c>.</value>
        public bool isAvailableNow {
            // The clock is read once per access, so two reads around a boundary can disagree.
            get {
                DateTime now = DateTimeUtil.Instance.NowDateTime;
                // A mission is unavailable strictly before startDate; at exactly startDate it
                // already counts.
                if (now.CompareTo (startDate) < 0) {
                    return false;
                }
                // Once achieved, the mission stays open until deadlineDate instead of endDate,
                // matching sortDate. With start 10:00, end 12:00 and deadline 14:00, at 13:00 an
                // achieved mission is available and an unachieved one is not.
                if (isAchieved) {
                    if (deadlineDate.CompareTo (now) < 0) {
                        return false;
                    }
                }
                if (!isAchieved) {
                    if (endDate.CompareTo (now) < 0) {
                        return false;
                    }
                }
                // Both end bounds are inclusive: at exactly endDate or deadlineDate the mission
                // still counts.
                return true;
            }
        }
        /// <summary>
        /// 日付
        /// </summary>
        public override DateTime sortDate {
            get {
                return isAchieved ? deadlineDate : endDate;
            }
        }
        /// <summary>
        /// シリアライズ完了
        /// </summary>
        public override void OnDeserialized ()
        {
            base.OnDeserialized ();
        }
    }
}
