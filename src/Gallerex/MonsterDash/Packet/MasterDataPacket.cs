/*
 * Holds the full set of master tables read from one JSON payload, each under a short key from m0
 * to m14. Most tables are lists, and two are single design objects. After parsing, OnDeserialized
 * passes the post-parse hook down to every table entry, so entries that derive state, such as the
 * monster attribute maps, are ready before use.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;

namespace Gallerex.MonsterDash.Packet {
	/// <summary>
	/// マスターデータAPIパケット
	/// </summary>
	public class MasterDataPacket : ApiPacket {

		/// <summary>
		/// Entries here do real work in their hook: each builds attributeMatchCodeMap from its l2
		/// list. A repeated attribute code within one monster makes Dictionary.Add throw
		/// ArgumentException.
		/// </summary>
		[JsonProperty("m0")]
		public List<MonsterMasterPacket> monsterMasterPacketList { get; set; }

		[JsonProperty("m1")]
		public List<LeaderSkillMasterPacket> leaderSkillMasterPacketList { get; set; }

		[JsonProperty("m2")]
		public List<PassiveSkillMasterPacket> passiveSkillMasterPacketList { get; set; }

		[JsonProperty("m3")]
		public List<ActionSkillMasterPacket> actionSkillMasterPacketList { get; set; }

		[JsonProperty("m4")]
		public List<ExpTableLevelPacket> expTableLevelPacketList { get; set; }

		[JsonProperty("m5")]
		public List<ItemMasterPacket> itemMasterPacketList { get; set; }

		[JsonProperty("m6")]
		public List<EvolutionGoodsMasterPacket> evolutionGoodsMasterPacketList { get; set; }

		[JsonProperty("m7")]
		public List<AiTableMasterPacket> aiTableMasterPacketList { get; set; }

		/// <summary>
		/// Unlike the lists, m8 and m9 are single objects, so their hooks are called directly
		/// rather than through ForEach.
		/// </summary>
		[JsonProperty("m8")]
		public GameDesignPacket gameDesignPacket { get; set; }

		[JsonProperty("m9")]
		public RaceDesignPacket raceDesignPacket { get; set; }

		[JsonProperty("m10")]
		public List<MedalShopPacket> medalShopPacketList { get; set; }

		[JsonProperty("m11")]
		public List<OtherMenuMasterPacket> otherMenuCaptureSiteMasterPacketList { get; set; }

		[JsonProperty("m12")]
		public List<PopUpMasterPacket> popUpMasterPacketList { get; set; }
		[JsonProperty("m13")]
		public List<MissionMasterPacket> missionMasterPacketList { get; set; }
		[JsonProperty("m14")]
		public List<TimeAttackMasterPacket> timeAttackMasterPacketList { get; set; }

		/// <summary>
		/// パース完了後の処理
		/// </summary>
		public override void OnDeserialized()
		{
			// Tables are handled in declaration order, and each list in element order. Every list,
			// every element and both design objects must be non-null, because each is dereferenced
			// without a check. A null throws NullReferenceException and stops the remaining hooks.
			this.monsterMasterPacketList   .ForEach(monsterMasterPacket   => monsterMasterPacket.   OnDeserialized());
			this.leaderSkillMasterPacketList.ForEach(leaderSkillMasterPacket => leaderSkillMasterPacket.OnDeserialized());
			this.passiveSkillMasterPacketList.ForEach(passiveSkillMasterPacket => passiveSkillMasterPacket.OnDeserialized());
			this.actionSkillMasterPacketList.ForEach(actionSkillMasterPacket => actionSkillMasterPacket.OnDeserialized());
			this.expTableLevelPacketList   .ForEach(expTableLevelPacket   => expTableLevelPacket.   OnDeserialized());
			this.itemMasterPacketList     .ForEach(itemMasterPacket     => itemMasterPacket.     OnDeserialized());
			this.evolutionGoodsMasterPacketList.ForEach(evolutionMasterPacket => evolutionMasterPacket.OnDeserialized());
			this.aiTableMasterPacketList   .ForEach(aiTableMasterPacket   => aiTableMasterPacket.   OnDeserialized());
			this.gameDesignPacket.OnDeserialized();
			this.raceDesignPacket.OnDeserialized();
			// MedalShopPacket's hook in turn runs the hooks of its own item list, so shop items
			// are processed two levels down.
			this.medalShopPacketList.ForEach(medalShopPacket => medalShopPacket.OnDeserialized());
            // OtherMenuMasterPacket's hook is empty, but the call still requires the m11 list and
            // its entries to be non-null.
            this.otherMenuCaptureSiteMasterPacketList.ForEach(otherMenuMasterPacket => otherMenuMasterPacket.           OnDeserialized());
            this.popUpMasterPacketList.ForEach(popUpMasterPacket => popUpMasterPacket.OnDeserialized());
			this.missionMasterPacketList.ForEach(missionMasterPacket => missionMasterPacket.OnDeserialized());
			this.timeAttackMasterPacketList.ForEach(timeAttackMasterPacket => timeAttackMasterPacket.OnDeserialized());
        }
	}
}
