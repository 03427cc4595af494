/*
 * Wraps a passive skill master packet in a public field; Update does nothing.
 */
using UnityEngine;

using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Race {
	[System.Serializable]
	public class PassiveSkill {
		public PassiveSkillMasterPacket Packet;
	
		public PassiveSkill(PassiveSkillMasterPacket packet) {
			this.Packet = packet;
		}

		public void Update() {
		
		}
	}
}
