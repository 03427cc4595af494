/*
 * Burst runs the skill delegate set by ChargeEnd, if any; CreateObject spawns the burst prefab at
 * a position without parenting it, and Finish destroys the object two levels up after 2 seconds.
 */
using UnityEngine ;

public class SkillBurst : MonoBehaviour {
	public delegate void delegateRunSkill ();
	public delegateRunSkill runSkill ;
	public void Burst () {
		if ( runSkill != null ) {
			runSkill ();
		}						
	}
	public void Finish () {
		Destroy( transform.parent.parent.gameObject , 2.0f  );
	}
	public static GameObject CreateObject ( Transform parent ) {			
		GameObject effectBase  = ( GameObject ) Instantiate (Resources.Load("Effect/Data/effect_skill_hatudou/pEffect_skill_hatudou" )  , parent.position , Quaternion.identity );
		return effectBase;
	}
	public static SkillBurst GetScript ( GameObject go ) {
		return go.GetComponentInChildren<SkillBurst>();
	}
}
