/*
 * Pairs a schedule with a banner and forwards the hook to both, schedule first; neither is
 * null-checked, so both must be present.
 */
namespace Gallerex.MonsterDash.Packet
{
	using Gallerex.Sdk.Api;

	/*
	 *  バナースケジュールパケット
	 */
	public sealed class BannerSchedulePacket : ApiPacket
	{
		/*
		 *  スケジュールパケット
		 */
		public SchedulePacket schedulePacket { get; set; }
		/*
		 *  バナーパケット
		 */
		public BannerPacket bannerPacket { get; set; }
	
		public override void OnDeserialized()
		{
			schedulePacket.OnDeserialized();
			bannerPacket.OnDeserialized();
		}
	}
}
