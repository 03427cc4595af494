/*
 * One player monster as received from JSON, plus three properties that JSON never fills. The two
 * code fields go to and from JSON as enum names, and the hook does nothing.
 */
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{
    public sealed class PlayerMonsterPacket : ApiPacket
    {
        #region プロパティ

        public int slotId { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public MonsterBoxLicenseCode monsterBoxLicenseCode { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public MonsterStatusCode monsterStatusCode { get; set; }

        /// <summary>
        /// Same long type as the muid lists in the evolution, fusion and sell requests.
        /// </summary>
        public long muid { get; set; }
        public int monsterId { get; set; }
        public int exp { get; set; }
        public int level { get; set; }
        public float speedPowerUp { get; set; }
        public float staminaPowerUp { get; set; }
        public int actionSkillLevel { get; set; }
        public int dash { get; set; }
        public int dashLevel { get; set; }
        public bool newBeastiary { get; set; }
        public bool block { get; set; }

        /// <summary>
        /// This and the next two properties are skipped by JSON in both directions, so after
        /// deserialization they hold default values until other code sets them.
        /// </summary>
        [JsonIgnore]
        public AttributeTypeCode attributeTypeCode { get; set; }

        [JsonIgnore]
        public bool deactive { get; set; }

        [JsonIgnore]
        public int skillId { get; set; }

        #endregion

        public override void OnDeserialized()
        {
        }

    }
}
