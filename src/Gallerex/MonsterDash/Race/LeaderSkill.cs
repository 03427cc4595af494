/*
 * Holds a leader skill's master packet with a monster attribute code; isSameAttribute compares a
 * given code with it, and Update has an empty body.
 */
using UnityEngine;

using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Race {
	public class LeaderSkill {
		public LeaderSkillMasterPacket Packet { get; private set; }
		public AttributeTypeCode monsterAttributeTypeCode { get; private set; }

		public LeaderSkill(LeaderSkillMasterPacket packet, AttributeTypeCode attributeTypeCode) {
			this.Packet = packet;
			this.monsterAttributeTypeCode = attributeTypeCode;
		}

		public void Update() {
		
		}
		
		public bool isSameAttribute(AttributeTypeCode code) {
			return monsterAttributeTypeCode == code;
		}
	}
}
