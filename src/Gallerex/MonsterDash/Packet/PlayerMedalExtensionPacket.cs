/*
 * Receives medal extension levels as a list from JSON. After deserialization it builds a map from
 * item type to level for direct lookups.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{
    public class PlayerMedalExtensionPacket : ApiPacket
    {

        public List<PlayerMedalExtensionLevelPacket> playerMedalExtensionPacketList { get; set; }

        /// <summary>
        /// Not part of JSON, so it stays null until OnDeserialized runs.
        /// </summary>
        [JsonIgnore]
        public Dictionary<MedalShopItemTypeCode, int> playerMedalExtensionLevelMap { get; set; }

        public override void OnDeserialized()
        {
            var map = new Dictionary<MedalShopItemTypeCode, int>();
            foreach (var each in this.playerMedalExtensionPacketList)
            {
                // Add throws if two entries share an item type, so each type may appear only once
                // in the list.
                map.Add(each.medalShopItemTypeCode, each.extensionLevel);
            }
            this.playerMedalExtensionLevelMap = map;
        }
    }
}
