/*
 * Evolution request that names a branch, the main monster and the material monsters, each monster
 * given by its long muid.
 */
using Gallerex.Sdk.Api;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Packet
{

    public class MonsterEvolutionPacket : RequestPacket
    {

        public int branchId { get; set; }
        public long mainMonsterMuid { get; set; }
        public List<long> materialMonsterMuidList { get; set; }

    }
}
