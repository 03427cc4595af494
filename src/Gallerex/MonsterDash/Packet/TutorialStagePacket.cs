using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{
	/*
		チュートリアルのステージ情報パケット
		このパケットは送るだけなので OnDeserialized がないです。
	 */
	public class TutorialStagePacket
	{
		// レースの属性
		[JsonConverter(typeof(StringEnumConverter))]
		public AttributeTypeCode attributeTypeCode {get; set;}

		// ステージパケット
		public StagePacket stagePacket {get; set;}
	}
}
