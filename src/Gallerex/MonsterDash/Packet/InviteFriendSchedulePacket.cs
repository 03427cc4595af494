/*
 * Pairs a schedule with a friend-invite packet and forwards the hook to both, schedule first;
 * neither is checked, so both must be non-null.
 */
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using Gallerex.Sdk.Core.Utility;

namespace Gallerex.MonsterDash.Packet
{
    public sealed class InviteFriendSchedulePacket: ApiPacket
    {
	    //スケジュールパケット
	    public SchedulePacket schedulePacket { get; set; }

	    //友達招待パケット
	    public InviteFriendPacket inviteFriendPacket { get; set; }

		public override void OnDeserialized()
		{
			schedulePacket.OnDeserialized();
			inviteFriendPacket.OnDeserialized();
		}
    }
}
