/*
 * Fusion request that names the main monster and the material monsters, each by muid.
 */
using Gallerex.Sdk.Api;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Packet
{
    public class MonsterFusionPacket : RequestPacket
    {

        public long mainMonsterMuid { get; set; }
        public List<long> materialMonsterMuidList { get; set; }

    }
}
