/*
 * Describes a stage: IDs, play and stage type codes as enum names, an optional entry rule, key
 * stage and key item, name and text, its race series list, and flags. announce, oneTime,
 * notification and partyTypeCode are public fields rather than properties. Newtonsoft handles
 * public fields too, and the three flags stay false when the JSON omits them.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Gallerex.Sdk.Api;
using Gallerex.Sdk.Core.Utility;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{
    public class StagePacket : ApiPacket
    {
	    //ステージID
	    public int stageId { get; set; }

	    //プレイタイプコード
	    [JsonConverter(typeof(StringEnumConverter))]
	    public PlayTypeCode playTypeCode { get; set; }

	    //ステージタイプコード
	    [JsonConverter(typeof(StringEnumConverter))]
	    public StageTypeCode stageTypeCode { get; set; }

	    //ステージ入場ルール
	    public EntryRulePacket entryRulePacket { get; set; }

	    //キーステージID
	    public int keyStageId { get; set; }

	    //キーアイテムID
	    public int keyItemId { get; set; }

	    //ステージ名
	    public string stageName { get; set; }

	    //ステージ説明文
	    public string stageText { get; set; }

	    //レースシリーズ一覧
	    public List<RaceSeriesPacket> raceSeriesPacketList { get; set; }

		//ステージ演出変更フラグ
		public bool announce = false 	;

		//一度きりのチュートリアルフラグ
		public bool oneTime = false;

		//プレイヤー通知ステージかどうか．(一度限り参加)
		public bool notification = false;

		//チュートリアルステージフラグ
		public bool tutorialStage { get; set; }

		//パーティータイプ
		[JsonConverter(typeof(StringEnumConverter))]
		public PartyTypeCode partyTypeCode;

		//全ラウンドの属性．
		[JsonConverter(typeof(StringEnumConverter))]
		public AttributeTypeCode attributeTypeCode { get; set;}

		/*
		 * フレンドフラグ
		 */
		public bool isFriend {get; set;}

		/*
		 * 強制クリアフラグ
		 */
		public bool noContinue { get; set; }

		public override void OnDeserialized()
		{
			// The entry rule is optional and skipped when absent.
			if( entryRulePacket != null )
			{
				entryRulePacket.OnDeserialized();
			}

			// The series list is not null-checked, so every stage must carry one, even if it is
			// empty.
			raceSeriesPacketList.ForEach( delegate( RaceSeriesPacket raceSeriesPacket ){
				raceSeriesPacket.OnDeserialized();
			} );
		}
    }
}
