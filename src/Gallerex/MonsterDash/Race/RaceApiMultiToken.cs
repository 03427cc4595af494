/*
 * Value type holding four strings, one each for series start, race start, race end and series end.
 * The host shares them through AnnouncePacketShareMultiToken. A default instance has all four
 * null.
 */
namespace Gallerex.MonsterDash.Race{
    public struct RaceApiMultiToken{
        public string raceSeriesStart{
            get; set;
        }
        public string raceStart{
            get; set;
        }
        public string raceEnd{
            get; set;
        }
        public string raceSeriesEnd{
            get; set;
        }
        /// <summary>
        /// Chaining to this() zero-initializes the struct first. Older C# requires that before
        /// auto-property setters can run in a struct constructor.
        /// </summary>
        public RaceApiMultiToken(string raceSeriesStart, string raceStart, string raceEnd, string raceSeriesEnd) : this(){
            this.raceSeriesStart = raceSeriesStart;
            this.raceStart = raceStart;
            this.raceEnd = raceEnd;
            this.raceSeriesEnd = raceSeriesEnd;
        }
    }
}
