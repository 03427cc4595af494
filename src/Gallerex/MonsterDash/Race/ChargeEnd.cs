/*
 * Finish passes the stored skill delegate to a new SkillBurst effect, plays the skill sound on the
 * grandparent's BaseAnimationScript and destroys its own parent after 2 seconds.
 */
using UnityEngine ;
namespace Gallerex.MonsterDash.Race {
	public class ChargeEnd : MonoBehaviour {
		public SkillBurst.delegateRunSkill delegateRunSkill ;
		public void Finish () {
			GameObject obj = SkillBurst.CreateObject ( transform.parent );
			SkillBurst script = SkillBurst.GetScript ( obj );
			script.runSkill = delegateRunSkill;
			BaseAnimationScript anim = transform.parent.parent.gameObject.GetComponent <  BaseAnimationScript>();	
			if(anim != null){
				anim.Play(BaseAnimationScript.SE_TYPE.SKILL);
			}
			if( transform.parent.parent != null ){
				// The burst is created at the parent's position with no parent of its own;
				// attaching it to the grandparent makes it follow that object.
				obj.transform.parent = transform.parent.parent;	
			}			
			Destroy ( transform.parent.gameObject , 2.0f );
		}
	}
}
