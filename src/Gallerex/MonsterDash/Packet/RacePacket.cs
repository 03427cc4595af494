using Gallerex.Sdk.Api;
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// レースパケット
    /// </summary>
    public class RacePacket : ApiPacket
    {
        /// <summary>
        /// レースＩＤ
        /// </summary>
        /// <value>The race identifier.</value>
        public int raceId { get; set; }
        /// <summary>
        /// ラウンドＩＤ
        /// </summary>
        /// <value>The round identifier.</value>
        public int roundId { get; set; }
        /// <summary>
        /// レース戦歴ＩＤ
        /// </summary>
        /// <value>The rase series unique identifier.</value>
        public string rsuid { get; set; }
        /// <summary>
        /// レースユニークＩＤ
        /// </summary>
        /// <value>The race unique identifier.</value>
        public long ruid { get; set; }
        /// <summary>
        /// レースシリーズＩＤ
        /// </summary>
        /// <value>The race series identifier.</value>
        public int raceSeriesId { get; set; }
        /// <summary>
        /// プレイタイプコード
        /// </summary>
        /// <value>The play type code.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public PlayTypeCode playTypeCode { get; set; }
        /// <summary>
        /// レースチームパケットリスト
        /// </summary>
        /// <value>The race team packet list.</value>
        public List<RaceTeamPacket> raceTeamPacketList { get; set; }
        /// <summary>
        /// コースパケット
        /// </summary>
        /// <value>The course packet.</value>
        public CoursePacket coursePacket { get; set; }
        /// <summary>
        /// レースステータスパケットリスト
        /// </summary>
        /// <value>The race status packet list.</value>
        public List<RaceStatusPacket> raceStatusPacketList{ get; set; }

        /// <summary>
        /// Stays false when the JSON omits it.
        /// </summary>
        public bool tutorialStage{ get; set; }

        /// <summary>
        /// Only the course needs a follow-up hook; the team and status lists are used as sent.
        /// </summary>
        public override void OnDeserialized ()
        {
            // A race without a course is accepted. Its landform and checkpoint maps then do not
            // exist, so readers must check coursePacket first.
            if (coursePacket != null) {
                coursePacket.OnDeserialized ();
            }
        }
    }
}
