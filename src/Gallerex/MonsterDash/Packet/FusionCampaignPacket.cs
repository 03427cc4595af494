/*
 * Wraps one campaign packet and forwards the deserialization hook to it, so the campaign must not
 * be null.
 */
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using Gallerex.Sdk.Core.Utility;

namespace Gallerex.MonsterDash.Packet
{
    public sealed class FusionCampaignPacket: ApiPacket
    {
	    //キャンペーンパケット
	    public CampaignPacket campaignPacket { get; set; }


		public override void OnDeserialized()
		{
			campaignPacket.OnDeserialized();
		}
    }
}
