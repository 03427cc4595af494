/*
 * A schedule window with a type, start and end dates and a weekday code. isAvailableNow checks it
 * against server time.
 */
using UnityEngine;
using System;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Packet
{
    public class SchedulePacket : ApiPacket
    {
        public SchedulePacket()
        {
        }

        [JsonConverter(typeof(StringEnumConverter))]
        public ScheduleTypeCode scheduleTypeCode { get; set; }
        public DateTime startDate { get; set; }
        public DateTime endDate { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public DayOfWeekCode dayOfWeekCode { get; set; }

        /// <summary>
        /// Both ends are inclusive. With start 10:00, end 18:00 and a server time of 18:00, neither
        /// CompareTo is below zero, so the check passes. For a WEEKLY schedule it also needs the
        /// current weekday's code to equal dayOfWeekCode: set to Monday and checked on a Tuesday,
        /// it returns false even inside the date range.
        /// </summary>
        public bool isAvailableNow
        {
            get
            {
                // サーバー時刻
                DateTime nowDate = DateTimeUtil.Instance.NowDateTime;

                if(nowDate.CompareTo(startDate) < 0 || endDate.CompareTo(nowDate) < 0)
                {
                    return false;
                }

                // dayOfWeekCode matters only for WEEKLY schedules; other types ignore it.
                if(scheduleTypeCode == ScheduleTypeCode.WEEKLY && DayOfWeekUtil.GetDayOfWeekCode(nowDate.DayOfWeek) != dayOfWeekCode)
                {
                    return false;
                }

                return true;
            }
        }

        public override void OnDeserialized()
        {

        }
    }
}
