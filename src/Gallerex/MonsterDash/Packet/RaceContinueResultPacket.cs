using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// レースコンティニューパケット
    /// </summary>
    public class RaceContinueResultPacket : ApiPacket
    {
        /// <summary>
        /// レース戦歴ＩＤ
        /// </summary>
        /// <value>The rsuid.</value>
        public string rsuid { get; set; }
        /// <summary>
        /// クリスタルエンティティ
        /// </summary>
        /// <value>The crystal entity.</value>
        public CrystalEntity crystalEntity { get; set; }

        /// <summary>
        /// Nothing to derive. crystalEntity is a plain entity and gets no hook call.
        /// </summary>
        public override void OnDeserialized ()
        {
        }
    }
}
