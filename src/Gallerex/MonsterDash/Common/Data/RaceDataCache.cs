/*
 * Holds the packets of the race in progress in one shared instance, so one screen can store a
 * result and a later screen can read it. Nothing here clears or checks the values; each property
 * keeps whatever was last assigned.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Common.Data
{
	/// <summary>
	/// 進行中のレースの情報を画面間で保持する
	/// </summary>
	public class RaceDataCache
	{
		//----- Fields
		private static readonly RaceDataCache instance = new RaceDataCache();

		//----- Properties
		public RacePacket Race { get; set; }
		public RaceSeriesStartResultPacket RaceSeriesStartResult { get; set; }
		public RaceSeriesEndResultPacket RaceSeriesEndResult { get; set; }
		public RaceEndResultPacket RaceEndResult { get; set; }
		public RaceContinueResultPacket RaceContinueResult { get; set; }
		public RaceApiMultiToken raceApiMultiToken { get; set; }

		//----- Methods
		public static RaceDataCache GetInstance()
		{
			return instance;
		}
	}
}
