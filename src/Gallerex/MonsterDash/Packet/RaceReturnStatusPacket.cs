/*
 * Status of an interrupted race: a status code, the series and race unique IDs (string rsuid, long
 * ruid), deposited honor points, sub-rank before and after, and stage and series names. Only the
 * status code carries StringEnumConverter; the two rank codes use Newtonsoft's default enum
 * handling.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * レース中断ステータスパケット
	 */
	public class RaceReturnStatusPacket : ApiPacket
	{
		/*
		 * レース中断ステータスコード
		 */
		[JsonConverter(typeof(StringEnumConverter))]
		public RaceReturnStatusCode raceReturnStatusCode { get; set; }

		/*
		 * レースシリーズ開始通知パケットに設定されたレースシリーズ一意ID
		 */
		public string rsuid { get; set; }

		/*
		 * レース開始通知パケットに設定されたレース一意ID
		 */
		public long ruid { get; set; }

		//名誉ポイント預け入れ値
		public int depositHonnerPoint { get; set; }

		//レース中断前のプレイヤーランク
		public PlayerSubRankCode beforePlayerSubRankCode { get; set; }
		//レース中断後のプレイヤーランク
		public PlayerSubRankCode afterPlayerSubRankCode { get; set; }

		//ステージ名
		public string stageName { get; set; }
		//ラウンド名
		public string raceSeriesName { get; set; }


		/// <summary>
		/// There are no nested packets, so the hook is empty.
		/// </summary>
		public override void OnDeserialized(){}
	}
}
