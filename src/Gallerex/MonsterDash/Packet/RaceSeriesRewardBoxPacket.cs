/*
 * One reward from a race series box: the box type and reward type as enum names through
 * StringEnumConverter, a monster ID, an evolution goods ID, a new-monster flag and an amount.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * レースシリーズ報酬パケット
	 */
	public class RaceSeriesRewardBoxPacket: ApiPacket
	{
		/*
		 * 報酬箱コード
		 */
		[JsonConverter(typeof(StringEnumConverter))]
		public RewardBoxTypeCode rewardBoxTypeCode {get; set;}

		/*
		 * 報酬タイプコード
		 */
		[JsonConverter(typeof(StringEnumConverter))]
		public RewardTypeCode rewardTypeCode {get; set;}

		/*
		 * モンスターID
		 */
		public int monsterId {get; set;}

		/*
		 * 進化素材ID
		 */
		public int evolutionGoodsId {get; set;}

		/*
		 * 新規モンスターフラグ
		 */
		public bool newMonster {get; set;}

		/*
		 * 数量
		 */
		public int amount {get; set;}

		public override void OnDeserialized(){}
	}
}
