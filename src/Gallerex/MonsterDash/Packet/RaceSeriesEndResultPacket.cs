/*
 * Wraps the list of per-player series end details and forwards the hook to each entry.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using Gallerex.Sdk.Core.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * レースシリーズ終了結果パケット
	 */
	public class RaceSeriesEndResultPacket: ApiPacket
	{
		/*
		 * レースシリーズ終了結果パケットリスト
		 */
		public List<RaceSeriesEndResultDetailPacket> raceSeriesEndResultDetailPacketList {get; set;}

		public override void OnDeserialized()
		{
			// Unlike the detail packet's own lists, this list is not null-checked, so the payload
			// must include it.
			raceSeriesEndResultDetailPacketList.ForEach( delegate( RaceSeriesEndResultDetailPacket raceSeriesEndResultDetailPacket ){
				raceSeriesEndResultDetailPacket.OnDeserialized();
			} );
		}
	}
}
