/*
 * Schedule entry for a stage: stage ID, stage packet, schedule, campaign list and sort order.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using Gallerex.Sdk.Core.Utility;

namespace Gallerex.MonsterDash.Packet
{
    public class StageSchedulePacket: ApiPacket
    {
	    //ステージID
	    public int stageId {get; set;}

	    //ステージパケット
	    public StagePacket stagePacket {get; set;}

	    //スケジュールパケット
	    public SchedulePacket schedulePacket {get; set;}

	    //キャンペーンパケット一覧(設定されている場合のみ配列長1以上)
	    public List<CampaignPacket> campaignPackets {get; set;}

	    // ステージソート順
	    public int stageOrder {get; set;}


		/// <summary>
		/// Only the schedule and the campaigns get the hook; stagePacket is not visited here, so
		/// its entry rule and series are not processed by this method.
		/// </summary>
		public override void OnDeserialized()
		{
			schedulePacket.OnDeserialized();
			// campaignPackets must be non-null, so it is an empty list when no campaign is set.
			campaignPackets.ForEach( delegate( CampaignPacket campaignPacket ){
				campaignPacket.OnDeserialized();
			} );
		}
    }
}
