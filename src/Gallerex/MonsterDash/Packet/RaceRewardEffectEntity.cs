using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * レース報酬演出エンティティ
	 */
	public class RaceRewardEffectEntity
	{
		/*
		 * ゴールド
		 */
		public float gold { get; set;}

		/*
		 * 経験値
		 */
		public float exp { get; set;}

		/*
		 * メダル
		 */
		public float medal { get; set;}

		/*
		 * 名誉ポイント
		 */
		public float honorPoint { get; set;}
	}
}
