/*
 * Moves this object through a chain of iTween paths, each segment's progress shaped by its own
 * curve and duration. The first node of the first path starts at the shooter and the last node of
 * the final path tracks the target every frame, so the shot homes in. Create starts the run;
 * CompleteHandler advances segments until none remain.
 */
using UnityEngine;
using Gallerex.MonsterDash.Race;
namespace Gallerex.MonsterDash.Race {
public class HomingShoot : MonoBehaviour {
	[SerializeField]Player startPlayer ;
	[SerializeField]Player endPlayer ;
	int pathIndex = 0;
	[SerializeField]iTweenPath [ ] paths ;
	Vector3 [ ] currentPath = null;
	[SerializeField]float [ ] time ;
	float totalTime ;	
	[SerializeField]AnimationCurve [ ] curve ;
	void Update () {
		if ( currentPath != null ) {
			if ( pathIndex == paths.Length - 1  ) {
				currentPath [ currentPath.Length - 1 ] = endPlayer.transform.position;
			}
			totalTime += Time.deltaTime;			
			// E.g. time[0]=0.5 with 0.25 s elapsed: curve[0] is evaluated at 0.5 to pick the point
			// along the path.
			this.transform.position = iTween.PointOnPath ( currentPath , curve [ pathIndex ].Evaluate ( totalTime / time [ pathIndex ] ) );
			if ( time [ pathIndex ] <= totalTime ) {
				CompleteHandler ();
			}
		}
	}
	void Create ( Player shooter , Player pointer , float [ ] t ) {
		this.startPlayer = shooter;
		this.endPlayer = pointer;
		this.pathIndex = 0;
		this.currentPath = paths [ pathIndex ].nodes.ToArray ();
		this.currentPath [ 0 ] = startPlayer.transform.position;	
		this.time = t;	
		totalTime = 0;
	}
	void CompleteHandler ( ) {
		pathIndex++;
		if ( pathIndex < paths.Length ) {
			currentPath = paths [ pathIndex ].nodes.ToArray ();
		} else {
			currentPath = null;
		}

		totalTime = 0;
	}
	/** テストように置いてる **/ 
	[ContextMenu("testTween")]
	void testTween () {
		Create ( startPlayer , endPlayer , time );
	}
}
}
