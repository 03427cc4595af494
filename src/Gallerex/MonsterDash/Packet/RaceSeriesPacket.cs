/*
 * Static description of one race series: IDs, stage, play type, stamina cost, name and text, an
 * attribute list, a tutorial flag, round position and trophy time limits.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using Gallerex.Sdk.Core.Utility;
using Gallerex.Sdk.Core.Primitives;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * レースシリーズ情報
	 */
	public class RaceSeriesPacket : ApiPacket
	{
		/*
		 * レースシリーズID
		 */
		public int raceSeriesId {get; set;}

		/*
		 * レースシリーズキーID
		 */
		public int keyRaceSeriesId {get; set;}

		/*
		 * ステージID
		 */
		public int stageId {get; set;}

		/*
		 * プレイタイプコード
		 */
		[JsonConverter(typeof(StringEnumConverter))]
		public PlayTypeCode playTypeCode {get; set;}

		/*
		 * スタミナ消費
		 */
		public int staminaCost {get; set;}

		/*
		 * レースシリーズ名
		 */
		public string raceSeriesName {get; set;}

		/*
		 * レースシリーズ説明文
		 */
		public string raceSeriesText {get; set;}

		/*
		 * 属性タイプコードリスト
		 */
		public List<AttributeTypeCode> attributeTypeCodeList {get; set;}

		/*
		 * チュートリアルステージフラグ
		 */
		public bool tutorialStage {get; set;}

		/*
		 * 全ラウンド数
		 * マルチの場合は前のシリーズも足して
		 */
		public int allRoundNum {get; set;}

		/*
		 * 何ラウンド目
		 */
		public int round {get; set;}

		/*
		 * 金トロフィーを獲得できるレース所要時間
		 */
		public float goldTropyTime {get; set;}

		/*
		 * シルバートロフィーを獲得できるレース所要時間
		 */
		public float silverTropyTime {get; set;}

		/*
		 * ブロンズトロフィーを獲得できるレース所要時間
		 */
		public float bronzeTropyTime {get; set;}


		/// <summary>
		/// The hook is empty because there are no nested packets. attributeTypeCodeList has no
		/// converter, so its elements use Newtonsoft's default enum handling, unlike playTypeCode,
		/// which travels as a name.
		/// </summary>
		public override void OnDeserialized(){}
	}
}
