using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// プレイヤー登録結果パケット
    /// </summary>
    public class PlayerRegistResultPacket : ApiPacket
    {
        /// <summary>
        /// プレイヤープロフィールパケット
        /// </summary>
        /// <value>The player profile packet.</value>
        public PlayerProfilePacket playerProfilePacket{ get; set; }
        /// <summary>
        /// プレイヤーパケット
        /// </summary>
        /// <value>The player packet.</value>
        public PlayerPacket playerPacket { get; set; }

        /// <summary>
        /// The profile hook runs before the player hook. Both packets must be present, since
        /// neither is null-checked.
        /// </summary>
        public override void OnDeserialized ()
        {
            playerProfilePacket.OnDeserialized();
            playerPacket.OnDeserialized();
        }
    }
}
