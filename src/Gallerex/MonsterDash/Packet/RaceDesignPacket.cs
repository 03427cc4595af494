/*
 * Race tuning parameters received under short JSON keys, p0 to p46 for scalars and l0 to l5 for
 * lists. OnDeserialized turns each list into a dictionary keyed by list position, so callers can
 * look values up by an enum code or a one-based index. The maps are excluded from JSON and stay
 * null until the hook runs. All six lists must be present, or the hook fails at the first missing
 * one.
 */
using Gallerex.Sdk.Api;
using System.Collections.Generic;
using Newtonsoft.Json;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{

    public class RaceDesignPacket : ApiPacket
    {
        #region パラメータ

        /// <summary>
        /// Only the short key appears in JSON. Renaming a C# property leaves the wire format
        /// unchanged, but changing a key means the property no longer gets its value.
        /// </summary>
        [JsonProperty("p0")]
        public float speedFactor { get; set; }

        [JsonProperty("p1")]
        public float baseFixTiredSpeedFactor { get; set; }

        [JsonProperty("p2")]
        public float specialFixTiredSpeedFactor { get; set; }

        [JsonProperty("p3")]
        public float baseSwingTiredSpeedFactor { get; set; }

        [JsonProperty("p4")]
        public float specialSwingTiredSpeedFactor { get; set; }

        [JsonProperty("p5")]
        public float accelerateTypeAccelerate { get; set; }

        [JsonProperty("p6")]
        public float highSpeedTypeaccelerate { get; set; }

        /// <summary>
        /// One of the few int parameters, with p9, p21, p22 and p29. The rest of the scalars are
        /// floats.
        /// </summary>
        [JsonProperty("p7")]
        public int accelerateDashFactor { get; set; }

        [JsonProperty("p8")]
        public float deaccelerate { get; set; }

        [JsonProperty("p9")]
        public int deaccelerateCalmFactor { get; set; }

        /// <summary>
        /// Start timing comes in two tiers, best and good, each with a range (p10, p11) and a dash
        /// factor (p12, p13). The nice-touch group p14 to p17 follows the same pattern.
        /// </summary>
        [JsonProperty("p10")]
        public float bestStartTimeRange { get; set; }

        [JsonProperty("p11")]
        public float goodStartTimeRange { get; set; }

        [JsonProperty("p12")]
        public float bestStartDashFactor { get; set; }

        [JsonProperty("p13")]
        public float goodStartDashFactor { get; set; }

        [JsonProperty("p14")]
        public float bestNiceTouchRange { get; set; }

        [JsonProperty("p15")]
        public float goodNiceTouchRange { get; set; }

        [JsonProperty("p16")]
        public float bestNiceTouchDashFactor { get; set; }

        [JsonProperty("p17")]
        public float goodNiceTouchDashFactor { get; set; }

        [JsonProperty("p18")]
        public float staminaRecoveryRate { get; set; }

        [JsonProperty("p19")]
        public float timeOver { get; set; }

        [JsonProperty("p20")]
        public float multiSkipWaitTime { get; set; }

        [JsonProperty("p21")]
        public int aiSwitchDistanceFactor { get; set; }

        [JsonProperty("p22")]
        public int aiSwitchMaxDistance { get; set; }

        [JsonProperty("p23")]
        public float aiSwitchMinStamina { get; set; }

        /// <summary>
        /// The switch group, p24 to p28, has one factor each for running, start dash, power,
        /// stamina loss and floor damage. Its cool-down time is p39.
        /// </summary>
        [JsonProperty("p24")]
        public float switchRunningFactor { get; set; }

        [JsonProperty("p25")]
        public float switchStartDashFactor { get; set; }

        [JsonProperty("p26")]
        public float switchPowerFactor { get; set; }

        [JsonProperty("p27")]
        public float switchStaminaDownFactor { get; set; }

        [JsonProperty("p28")]
        public float switchDamageFloorFactor { get; set; }

        [JsonProperty("p29")]
        public int baseGuts { get; set; }

        [JsonProperty("p30")]
        public float accelerateTypeAccelerateCurve { get; set; }

        [JsonProperty("p31")]
        public float highSpeedTypeAccelerateCurve { get; set; }

        [JsonProperty("p32")]
        public float speedLimit { get; set; }

        [JsonProperty("p33")]
        public float slipAnimePlayRate { get; set; }

        /// <summary>
        /// The photo-finish settings are split across p34 to p37: an animation play rate and three
        /// ranges.
        /// </summary>
        [JsonProperty("p34")]
        public float photoFinishAnimePlayRate { get; set; }

        [JsonProperty("p35")]
        public float photoFinishRange { get; set; }

        [JsonProperty("p36")]
        public float photoFinishGoalTimeRange { get; set; }

        [JsonProperty("p37")]
        public float photoFinishTimeRange { get; set; }

        [JsonProperty("p38")]
        public float niceTouchCharacterRange { get; set; }

        [JsonProperty("p39")]
        public float switchCoolDownTime { get; set; }

        [JsonProperty("p40")]
        public float gutsEffectPlusTime { get; set; }

        [JsonProperty("p41")]
        public float skillApproachDistanceFactor { get; set; }

        [JsonProperty("p42")]
        public float accelerateSpeedFactor { get; set; }

        [JsonProperty("p43")]
        public float deaccelerateSpeedFactor { get; set; }

        [JsonProperty("p44")]
        public float speedAdjustFactor { get; set; }

        [JsonProperty("p45")]
        public float raceSyncThreshold { get; set; }

        [JsonProperty("p46")]
        public float raceSyncInterval { get; set; }

        /// <summary>
        /// The l-keyed lists are the raw inputs for the maps below. Their order matters, because
        /// each element's position becomes its map key.
        /// </summary>
        [JsonProperty("l0")]
        public List<float> attributeSpeedRateList { get; set; }

        [JsonProperty("l1")]
        public List<float> rankingGutsRateList { get; set; }

        [JsonProperty("l2")]
        public List<float> superStartDashRateList { get; set; }

        [JsonProperty("l3")]
        public List<float> startDashRateList { get; set; }

        [JsonProperty("l4")]
        public List<float> niceTouchPlusList { get; set; }

        [JsonProperty("l5")]
        public List<float> dashLevelSpeedFactorList { get; set; }

        /// <summary>
        /// Built from attributeSpeedRateList, with keys starting at enum value 0.
        /// </summary>
        [JsonIgnore]
        public Dictionary<AttributeMatchCode, float> attributeSpeedRateMap { get; set; }

        /// <summary>
        /// Built from rankingGutsRateList, with keys starting at enum value 1.
        /// </summary>
        [JsonIgnore]
        public Dictionary<RaceResultCode, float> rankingGutsRateMap { get; set; }

        /// <summary>
        /// This map and the next three use one-based int keys, so list index 0 becomes key 1.
        /// </summary>
        [JsonIgnore]
        public Dictionary<int, float> superStartDashRateMap { get; set; }

        [JsonIgnore]
        public Dictionary<int, float> startDashRateMap { get; set; }

        [JsonIgnore]
        public Dictionary<int, float> niceTouchPlusMap { get; set; }

        [JsonIgnore]
        public Dictionary<int, float> dashLevelSpeedFactorMap { get; set; }

        #endregion

        /// <summary>
        /// Creates each map anew, so a second call replaces earlier contents rather than merging
        /// into them. Add cannot collide, because every key comes from a distinct list index.
        /// </summary>
        public override void OnDeserialized()
        {
            this.attributeSpeedRateMap = new Dictionary<AttributeMatchCode, float>();
            for (int i = 0; i < this.attributeSpeedRateList.Count; i++)
            {
                // Each position maps straight to the enum's underlying value: index 0 gives value
                // 0 and index 2 gives value 2. An index with no named member still casts,
                // producing an unnamed enum value.
                var key = (AttributeMatchCode)(0 + i);
                var val = this.attributeSpeedRateList[i];
                this.attributeSpeedRateMap.Add(key, val);
            }
            this.rankingGutsRateMap = new Dictionary<RaceResultCode, float>();
            for (int i = 0; i < this.rankingGutsRateList.Count; i++)
            {
                // Offset by one: index 0 becomes RaceResultCode value 1 and index 2 becomes value
                // 3, so the enum's value 0 is never a key.
                var key = (RaceResultCode)(1 + i);
                var val = this.rankingGutsRateList[i];
                this.rankingGutsRateMap.Add(key, val);
            }
            this.superStartDashRateMap = new Dictionary<int, float>();
            for (int i = 0; i < this.superStartDashRateList.Count; i++)
            {
                // One-based keys: a list [a, b, c] yields keys 1, 2 and 3 mapped to a, b and c, so
                // a lookup with key 0 finds nothing.
                var key = i + 1;
                var val = this.superStartDashRateList[i];
                this.superStartDashRateMap.Add(key, val);
            }
            this.startDashRateMap = new Dictionary<int, float>();
            for (int i = 0; i < this.startDashRateList.Count; i++)
            {
                // Same one-based scheme as superStartDashRateMap. The two start-dash lists are
                // kept separate even though their keys line up.
                var key = i + 1;
                var val = this.startDashRateList[i];
                this.startDashRateMap.Add(key, val);
            }
            this.niceTouchPlusMap = new Dictionary<int, float>();
            for (int i = 0; i < this.niceTouchPlusList.Count; i++)
            {
                var key = i + 1;
                var val = this.niceTouchPlusList[i];
                this.niceTouchPlusMap.Add(key, val);
            }
            // A dash level n reads dashLevelSpeedFactorList[n - 1] through this map. For example,
            // with a two-element list, level 2 gives the second value and level 3 has no entry.
            this.dashLevelSpeedFactorMap = new Dictionary<int, float>();
            for (int i = 0; i < this.dashLevelSpeedFactorList.Count; i++)
            {
                var key = i + 1;
                var val = this.dashLevelSpeedFactorList[i];
                this.dashLevelSpeedFactorMap.Add(key, val);
            }
        }
    }
}
