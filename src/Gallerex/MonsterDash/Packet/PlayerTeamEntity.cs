using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Key;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// プレイヤーチームパケット
    /// </summary>
    public class PlayerTeamEntity
    {
        /// <summary>
        /// プレイヤーモンスターチームパケットリスト
        /// </summary>
        /// <value>The player monster team list packet.</value>
        public List<PlayerTeamMonsterSnapshot> playerMonsterTeamSnapshotList;
    }

}
