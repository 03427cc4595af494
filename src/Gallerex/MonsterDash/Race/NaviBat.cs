/*
 * Drives a navigation marker: Awake caches the child sprite and text, chained setters pick its
 * cube sprite and target position, UpdateProc shows the remaining distance, and PlayTween runs the
 * configured iTween paths in order, destroying the object after the last.
 */
using UnityEngine;
using Gallerex.MonsterDash.Codes;
namespace Gallerex.MonsterDash.Race {
	public class NaviBat : MonoBehaviour {		
		[System.Serializable]
		public class TweenParam{
			public string tweenPathName;
			public float time = 1;
			public iTween.EaseType easeType = iTween.EaseType.linear;
			public int switchNo = 3;
		}		
		public TweenParam[] param ;
		[SerializeField]public readonly Vector3 GENERATE_POS = new Vector3 ( 2.5f , 0.45f , 0.0f );
		public Sprite[] cubes ;
		int paramIndex = 0;		
		SpriteRenderer render;
		float targetPos = 0;
		TextMesh text;		
		void Awake(){
			render = transform.GetComponentInChildren<SpriteRenderer>();
			text = transform.GetComponentInChildren<TextMesh>();
		}		
		public void UpdateProc( Player player ){
			if( player != null ){
				// Compares magnitudes only; e.g. target 120.7 and player x 30.2 give 90.5, shown
				// as 90M, and a player past the target shows 0M.
				float dist = Mathf.Abs( targetPos ) - Mathf.Abs(player.transform.position.x);
				if( dist < 0 ){
					dist = 0;
				}
				text.text = (int)dist + "M";
			}else{
				text.text = string.Empty;
			}
		}
		public NaviBat SetGroundCube ( AttributeTypeCode attr ) {
			// The attribute code's integer value is the index into cubes, which also needs entries
			// 5 and 6 for the checkpoint and goal sprites.
			Sprite cube = cubes[ (int)attr ];
			render.sprite = cube;
			return this;
		}	
		public NaviBat SetCheckPointCube () {
			render.sprite = cubes[ 5 ];
			return this;
		}
		
		public NaviBat SetGoalCube () {
			render.sprite = cubes[ 6 ];
			return this;
		}
		
		public NaviBat SetTartgetPos ( float pos ) {
			targetPos = pos;
			return this;
		}
		public void PlayTween () {
			PlayTween ( param [ paramIndex ] );
		}
		void PlayTween ( TweenParam p ) {
			Vector3 [ ] path = iTweenPath.GetPath ( p.tweenPathName );
			// When each path ends, iTween calls CompleteHandler by name on this object, passing
			// the string Complete.
			iTween.MoveTo ( gameObject , iTween.Hash ( 
				   "path" , path , 
				   "time" , p.time  ,
				   "easetype" , p.easeType ,
				   "oncomplete" , "CompleteHandler",
				   "oncompleteparams" , "Complete"
				   ) );
		}		
		void CompleteHandler ( string message ) {			
			// paramIndex is never reset, so the sequence plays once per instance.
			paramIndex++;
			if ( paramIndex >= param.Length ) {
				Destroy ( gameObject , 0.5f );
			} else {
				PlayTween ( param [ paramIndex ] );
			}
		}		
		[ContextMenu("TestTween")]
		void TestTween () {
			PlayTween ( param [ paramIndex ] );
		}
		[ContextMenu("TestGoalCube")]
		void TestGoalCube () {
			SetGoalCube ();
		}
		[ContextMenu("TestCheckPointCube")]
		void TestCheckPointCube () {
			SetCheckPointCube ();
		}		
	}
}
