/*
 * Plain copy of a subset of PlayerMonsterPacket's fields. It leaves out slot, exp, the codes and
 * the flags, and it is not an ApiPacket, so it has no hook.
 */
namespace Gallerex.MonsterDash.Packet
{

    public class PlayerMonsterSnapshot
    {

        public long muid { get; set; }
        public int monsterId { get; set; }
        public int level { get; set; }
        public float speedPowerUp { get; set; }
        public float staminaPowerUp { get; set; }
        public int actionSkillLevel { get; set; }
        public int dash { get; set; }
        public int dashLevel { get; set; }

    }
}
