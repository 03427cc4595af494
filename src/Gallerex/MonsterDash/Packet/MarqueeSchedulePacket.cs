/*
 * Pairs a schedule with a marquee message and forwards the hook to both, schedule first; neither
 * is null-checked.
 */
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    public sealed class MarqueeSchedulePacket: ApiPacket
    {
		//スケジュールパケット
        public SchedulePacket schedulePacket { get; set; }
		//流すパケットパケット
        public MarqueePacket marqueePacket { get; set; }
	
		public override void OnDeserialized()
		{
			schedulePacket.OnDeserialized();
			marqueePacket.OnDeserialized();
		}
    }
}
