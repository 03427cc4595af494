/*
 * Spawns the skill casting effect under a Player at the runner's center and lets callers pass the
 * skill delegate down to its child ChargeEnd, which later hands it on to SkillBurst.
 */
using UnityEngine ;
namespace Gallerex.MonsterDash.Race {
	public class SkillCasting : MonoBehaviour {
		public void SetDelegateRunSkill ( SkillBurst.delegateRunSkill runSkill ) {
			ChargeEnd chargeEnd = GetComponentInChildren<ChargeEnd>();
			chargeEnd.delegateRunSkill = runSkill;
		}
		
		public static GameObject CreateSkillCastingEffect ( Player player ) {
			if ( player != null ) {			
				GameObject effectStand  = Instantiate ( Resources.Load ( "Effect/Data/effect_skill_b/pEffect_skill_b" ) , Vector3.zero , Quaternion.identity ) as GameObject;
				effectStand.name = "SkillCasting";
				effectStand.transform.parent = player.transform;
				effectStand.transform.localPosition = player.Runner.GetCenterPos ();
				return effectStand;				
			}
			// A null player yields null with nothing spawned.
			return null;
		}
		public static SkillCasting GetScript ( GameObject obj ) {
			return obj.GetComponent<SkillCasting>();
		}
	}
}
