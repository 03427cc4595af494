/*
 * Request packet that carries a player name for a name change. With no access modifier, the class
 * is internal to its assembly.
 */
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{

    class PlayerNameChangePacket : RequestPacket
    {

        public string playerName { get; set; }
    }
}
