/*
 * Plain holder for two crystal counts, free and charged; it is not an ApiPacket and has no hook.
 */
namespace Gallerex.MonsterDash.Packet
{

    public class CrystalEntity
    {

        public int freeCrystal { get; set; }
        public int chargeCrystal { get; set; }

    }
}
