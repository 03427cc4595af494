/*
 * Master data for one time attack: its id, race series, stage, name, view start and end dates, and
 * a monster id. The hook does nothing.
 */
using System;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{

    public class TimeAttackMasterPacket : ApiPacket
    {

        public int timeAttackId { get; set; }
        public int raceSeriesId { get; set; }
        public int stageId { get; set; }
        public string timeAttackName { get; set; }
        public DateTime viewStartDate { get; set; }
        public DateTime viewEndDate { get; set; }
        public int monsterId { get; set; }

        public override void OnDeserialized()
        {
        }

    }
}
