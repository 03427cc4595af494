/*
 * Top-level game data response that gathers URLs, stage, gacha, shop, mission, banner, marquee,
 * invite, menu, fusion-campaign and time-attack schedules, and notice dates. After deserialization
 * it passes the call to every nested packet and list entry.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    public class GameDataPacket : ApiPacket
    {
        public GameDataPacket()
        {
        }

        public UrlPacket urlPacket { get; set; }
        public AllStageSchedulePacket allStageSchedulePacket { get; set; }
        public AllGachaSchedulePacket allGachaSchedulePacket { get; set; }
        public List<ItemShopSchedulePacket> itemShopSchedulePacketList { get; set; }
        public List<MissionSchedulePacket> missionSchedulePacketList { get; set; }
        public List<BannerSchedulePacket> bannerSchedulePacketList { get; set; }
        public List<MarqueeSchedulePacket> marqueeSchedulePacketList { get; set; }
        public List<InviteFriendSchedulePacket> inviteFriendSchedulePacketList { get; set; }
        public List<MenuPacket> menuPacketList { get; set; }
        public List<FusionCampaignPacket> fusionCampaignPacketList { get; set; }
        public NoticeUpdateDatePacket noticeUpdateDatePacket { get; set; }
        public List<TimeAttackSchedulePacket> timeAttackSchedulePacketList { get; set; }


        /// <summary>
        /// No member is null-checked here, so every packet and list must be present in the data; an
        /// empty list is fine, but a missing one throws a NullReferenceException and stops the rest
        /// of the calls.
        /// </summary>
        public override void OnDeserialized()
        {
            // The calls run in declaration order, so a throw partway leaves later members
            // unprocessed.
            urlPacket.OnDeserialized();
            allStageSchedulePacket.OnDeserialized();
            allGachaSchedulePacket.OnDeserialized();

            itemShopSchedulePacketList.ForEach(itemShopSchedulePacket => itemShopSchedulePacket.OnDeserialized());
            missionSchedulePacketList.ForEach(missionSchedulePacket => missionSchedulePacket.OnDeserialized());
            bannerSchedulePacketList.ForEach(bannerSchedulePacket => bannerSchedulePacket.OnDeserialized());
            marqueeSchedulePacketList.ForEach(marqueeSchedulePacket => marqueeSchedulePacket.OnDeserialized());
            inviteFriendSchedulePacketList.ForEach(inviteFriendSchedulePacket => inviteFriendSchedulePacket.OnDeserialized());
            menuPacketList.ForEach(menuPacket => menuPacket.OnDeserialized());
            fusionCampaignPacketList.ForEach(fusionCampaignPacket => fusionCampaignPacket.OnDeserialized());
            noticeUpdateDatePacket.OnDeserialized();
            timeAttackSchedulePacketList.ForEach(timeAttackSchedulePacket => timeAttackSchedulePacket.OnDeserialized());
        }
    }
}
