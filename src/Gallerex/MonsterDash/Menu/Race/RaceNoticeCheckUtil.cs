/*
 * Decides whether any race schedule with notification turned on is running at a given time for one
 * play mode, and when that answer should next be rechecked. The mode first filters the packets.
 * Each notifying packet's schedule is then tested against the time: DIRECT by date window, WEEKLY
 * by date window plus weekday, and any other schedule type counts at once. Meanwhile the recheck
 * time is pulled down to the nearest upcoming start or to the end of a running window, and both
 * answers come back in a RaceNoticeResult.
 */
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Race
{
    public class RaceNoticeCheckUtil
    {

        /// <summary>
        /// An empty list returns false with a recheck time one day after now. The loop never stops
        /// at the first hit, so every packet can still lower the recheck time.
        /// </summary>
        public static RaceNoticeResult IsRaceNoticeIncluded(List<StageSchedulePacket> stageSchedulePacketList, DateTime chkDate, RACE_NOTICE_CHECK_MODE noticeRaceCheckMode)
        {
            var dateTimeUtil = DateTimeUtil.Instance;

            // Starts one day ahead of DateTimeUtil's current time, not of chkDate, as the latest
            // possible recheck time.
            var nextCancheckDateTime = dateTimeUtil.NowDateTime.AddDays(1);



            bool isRaceNotice = false;

            foreach (var stageSchedulePacket in stageSchedulePacketList)
            {
                // SINGLE, MULTI_ALL and PARTY filter on playTypeCode; the two friend modes filter
                // only on isFriend.
                switch (noticeRaceCheckMode)
                {
                    case RACE_NOTICE_CHECK_MODE.SINGLE:
                        if (stageSchedulePacket.stagePacket.playTypeCode != PlayTypeCode.SINGLE)
                        {
                            continue;
                        }
                        break;
                    case RACE_NOTICE_CHECK_MODE.MULTI_ALL:
                        if (stageSchedulePacket.stagePacket.playTypeCode != PlayTypeCode.MULTI)
                        {
                            continue;
                        }
                        break;
                    case RACE_NOTICE_CHECK_MODE.PARTY:
                        if (stageSchedulePacket.stagePacket.playTypeCode != PlayTypeCode.PARTY)
                        {
                            continue;
                        }
                        break;
                    case RACE_NOTICE_CHECK_MODE.MULTI_FRIEND_ONLY:
                        if (!stageSchedulePacket.stagePacket.isFriend)
                        {
                            continue;
                        }
                        break;
                    case RACE_NOTICE_CHECK_MODE.MULTI_WITHOUT_FRIEND:
                        if (stageSchedulePacket.stagePacket.isFriend)
                        {
                            continue;
                        }
                        break;

                }

                // Packets without notification are skipped and do not affect the recheck time.
                if (stageSchedulePacket.stagePacket.notification)
                {
                    var schedulePacket = stageSchedulePacket.schedulePacket;

                    if (schedulePacket.scheduleTypeCode == ScheduleTypeCode.DIRECT)
                    {
                        // The bounds are inclusive: a chkDate equal to startDate or endDate counts
                        // as inside the window.
                        if (chkDate.CompareTo(schedulePacket.startDate) < 0 || chkDate.CompareTo(schedulePacket.endDate) > 0)
                        {
                            // Example: at 10:00, a 12:00–18:00 window gives no notice and a
                            // recheck at 12:00; at 13:00 it gives a notice and a recheck at 18:00.
                            // A window that has already ended changes nothing.
                            if (chkDate.CompareTo(schedulePacket.startDate) < 0 && nextCancheckDateTime.CompareTo(schedulePacket.startDate) >= 0)
                            {
                                nextCancheckDateTime = schedulePacket.startDate;
                            }

                            continue;
                        }
                        else
                        {
                            if (nextCancheckDateTime.CompareTo(schedulePacket.endDate) >= 0)
                            {
                                nextCancheckDateTime = schedulePacket.endDate;
                            }
                        }


                    }
                    else if (schedulePacket.scheduleTypeCode == ScheduleTypeCode.WEEKLY)
                    {
                        if (chkDate.CompareTo(schedulePacket.startDate) < 0 || chkDate.CompareTo(schedulePacket.endDate) > 0)
                        {
                            if (chkDate.CompareTo(schedulePacket.startDate) < 0 && nextCancheckDateTime.CompareTo(schedulePacket.startDate) >= 0)
                            {
                                nextCancheckDateTime = schedulePacket.startDate;
                            }

                            continue;
                        }
                        else
                        {
                            if (nextCancheckDateTime.CompareTo(schedulePacket.endDate) >= 0)
                            {
                                nextCancheckDateTime = schedulePacket.endDate;
                            }
                        }

                        // The weekday test runs after the end date has already lowered the recheck
                        // time. A window on the wrong weekday but inside its date range still sets
                        // the recheck to its end.
                        if (DayOfWeekUtil.GetDayOfWeekCode(chkDate.DayOfWeek) != schedulePacket.dayOfWeekCode)
                        {
                            continue;
                        }
                    }

                    // Reached for DIRECT and WEEKLY only when in range, and for any other schedule
                    // type with no date test at all.
                    isRaceNotice = true;
                }
            }

            return new RaceNoticeResult(isRaceNotice, nextCancheckDateTime);
        }

        public enum RACE_NOTICE_CHECK_MODE
        {
            SINGLE,
            MULTI_ALL,
            MULTI_WITHOUT_FRIEND,
            MULTI_FRIEND_ONLY,
            PARTY,
        }

        /// <summary>
        /// Pairs the notice flag with the next time the caller should check again.
        /// </summary>
        public struct RaceNoticeResult
        {
            public bool Notice;
            public DateTime NextCheckDateTime;

            public RaceNoticeResult(bool notice, DateTime nextCheckDateTime)
            {
                Notice = notice;
                NextCheckDateTime = nextCheckDateTime;
            }

        }
    }
}
