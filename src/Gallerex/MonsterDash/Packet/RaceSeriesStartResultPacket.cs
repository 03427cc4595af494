/*
 * Server answer to a series start. It carries the series unique ID that RaceStartPacket and
 * RaceSeriesEndPacket send back as rsuid, plus stage and series names, round count, friend and
 * no-continue flags, and the play type as an enum name.
 */
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * レースシリーズ開始結果パケット
	 */
	public class RaceSeriesStartResultPacket : ApiPacket
	{
		/*
		 * シリーズ開始一意ID
		 */
		public string rsuid {get; set;}

		/*
		 * レースシリーズID
		 */
		public int raceSeriesId {get; set;}

		/*
		 * ステージ名
		 */
		public string stageName {get; set;}

		/*
		 * レースシリーズ名
		 */
		public string raceSeriesName {get; set;}

		/*
		 * シリーズの総ラウンド数
		 */
		public int allRoundNum {get; set;}

		/*
		 * フレンドフラグ
		 */
		public bool isFriend {get; set;}

		/*
		 * 再挑戦の可否フラグ
		 * trueの場合、再挑戦を押した時点でマルチシリーズス誰か諦めたと判定される
		 */
		public bool noContinue {get; set;}

		/*
		 * レースシリーズのタイプがどのプレイタイプかを表します
		 * シリーズAがメインでシリーズBがメインでの場合、今回はBがメインになるはず
		 * レースシリーズAのRaceSeriesPacket.PlayTypeCodeを設定する
		 */
		[JsonConverter(typeof(StringEnumConverter))]
		public PlayTypeCode playTypeCode {get; set;}


		/// <summary>
		/// No nested packets, so the hook is empty.
		/// </summary>
		public override void OnDeserialized(){}
	}
}
