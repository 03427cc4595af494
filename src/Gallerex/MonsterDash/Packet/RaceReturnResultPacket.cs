/*
 * Outcome of returning to an interrupted race: a return code plus optional series-start, race and
 * race-end result packets.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * レース中断結果パケット
	 */
	public class RaceReturnResultPacket : ApiPacket
	{
		//リターンコード
		public RaceReturnCode raceReturnCode { get; set; }

		//レースシリーズ開始結果パケット
		public RaceSeriesStartResultPacket raceSeriesStartPacket{get;set;}

		//複数レース中断したら複数のレースパケットが返ってくる可能性アリ
		public RacePacket racePacket{get;set;}

		//レース中断結果パケット
		public RaceEndResultPacket raceEndResultPacket{get;set;}


		public override void OnDeserialized()
		{
			// Each nested packet is optional and checked separately, so any combination may
			// arrive; hooks run in series-start, race, race-end order.
			if( raceSeriesStartPacket != null )
				raceSeriesStartPacket.OnDeserialized();
			if( racePacket != null )
				racePacket.OnDeserialized();
			if( raceEndResultPacket != null )
				raceEndResultPacket.OnDeserialized();
		}
	}
}
