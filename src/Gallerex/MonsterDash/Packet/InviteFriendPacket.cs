/*
 * Friend-invite entry with its reward list. The list is a private property that Newtonsoft still
 * reads and writes because of JsonProperty, so outside code cannot reach it. OnDeserialized
 * forwards the hook to every reward, which requires the list to be present.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    public sealed class InviteFriendPacket: ApiPacket
    {
		public int inviteFriendId { get; set;}

		// Serializeをしないようにする別法がないため、privateで回避
		[Newtonsoft.Json.JsonProperty]
		private List<InviteFriendRewardPacket> inviteFriendRewardPacketList { get; set;}

		public override void OnDeserialized()
		{
			inviteFriendRewardPacketList.ForEach( delegate( InviteFriendRewardPacket inviteFriendRewardPacket ){
				inviteFriendRewardPacket.OnDeserialized();
			} );
		}
    }
}
