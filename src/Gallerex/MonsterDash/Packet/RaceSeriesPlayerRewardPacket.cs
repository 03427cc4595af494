/*
 * Totals a player earns from a race series: gold, gacha points, experience, levels gained, gauge
 * rate increase, honor points and medals, all as integers. RaceRewardEffectEntity holds similar
 * values as floats. The hook is empty.
 */
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * レースシリーズ報酬
	 */
	public class RaceSeriesPlayerRewardPacket: ApiPacket
	{
		/*
		 * 獲得ゴールド
		 */
		public int gold { get; set;}

		/*
		 * 獲得プレミアムゴールド
		 */
		public int gachaPoint { get; set;}

		/*
		 * 獲得経験値
		 */
		public int exp { get; set;}

		/*
		 * 獲得レベル
		 */
		public int addLevel { get; set;}

		/*
		 * 経験値ゲージ増加率
		 */
		public int addExpGaugeRate { get; set;}

		/*
		 * 獲得名誉ポイント
		 */
		public int honorPoint { get; set;}

		/*
		 * 獲得メダル
		 */
		public int medal { get; set;}

		public override void OnDeserialized(){}
	}
}
