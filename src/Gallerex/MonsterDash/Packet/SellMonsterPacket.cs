/*
 * Sale request that lists the monsters to sell by muid.
 */
using Gallerex.Sdk.Api;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Packet
{

    public class SellMonsterPacket : RequestPacket
    {

        public List<long> sellMonsterMuidList { get; set; }

    }
}
