/*
 * One invite reward: the invited friend's ID and the mailbox ID where the reward is received; its
 * hook is empty.
 */
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    public sealed class InviteFriendRewardPacket: ApiPacket
    {
		//召喚友達
		public int inviteFriendId { get; set;}
		//受取メールボックスID
		public int mailId { get; set;}


		public override void OnDeserialized(){}
    }
}
