using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    /*
     * レースプレイリクエスト
     */
    public class RaceStatusPacket
    {
        /*
	 * プレイヤーID
	 */
        public int playerId {get; set;}

        /*
	 * レースタイム
	 */
        public float raceRecord {get; set;}

        /*
	 * 獲得した報酬箱コードリスト
	 */
        public List<RewardBoxTypeCode> rewardBoxTypeCodeList {get; set;}
    }
}
