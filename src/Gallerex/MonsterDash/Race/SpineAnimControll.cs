/*
 * Sets the Spine object's scale on Awake, subscribes its Event method to Spine animation events on
 * Start, and offers static helpers that switch a Player's Spine child to the idle, run1, run2 or
 * win animation.
 */
using UnityEngine;
using Gallerex.MonsterDash.Race;
namespace Gallerex.MonsterDash.Race {
	public class SpineAnimControll : MonoBehaviour {		
		int animIndex = 0;
		[SerializeField]private Vector3 localScale = new Vector3 ( 64.0f , 64.0f , 1.0f );
		float totalDelta;		
		void Awake () {
			transform.localScale = localScale;
		}
		void Start () {
			var state_ = GetComponent< SkeletonAnimation >();
			state_.state.Event += Event ;
		}		
		public void Event ( Spine.AnimationState state , int trackIndex , Spine.Event e ) {
		}		
		void ChangeAnimation ( string name ) {
			var state_ = GetComponent< SkeletonAnimation >();
			// Uses track 0 with looping on, replacing whatever plays there, so even win repeats
			// until changed.
			state_.state.SetAnimation( 0, name , true);	
		}
		
		public static void Idle ( Player p ) {
			p.gameObject.GetComponentInChildren<SpineAnimControll>().ChangeAnimation ( "idle" );
		}
		
		public static void Run1 ( Player p ) {
			p.gameObject.GetComponentInChildren<SpineAnimControll>().ChangeAnimation ( "run1" );
		}
		
		public static void Run2 ( Player p ) {
			p.gameObject.GetComponentInChildren<SpineAnimControll>().ChangeAnimation ( "run2" );
		}	
		public static void Win ( Player p ) {
			p.gameObject.GetComponentInChildren<SpineAnimControll>().ChangeAnimation ( "win" );
		}	

	}
}
