/*
 * On Start, places each listed LWF object at an effect position on the parent Player's Monster,
 * offset by the Spine object's horizontal position, and can match its scale to the Spine object.
 */
using UnityEngine ;
using System.Collections.Generic ;
using Gallerex.MonsterDash.Race;
namespace Gallerex.MonsterDash.Race {
	public class LwfGroupPosition : MonoBehaviour {
		[System.Serializable]class PositionFrom {
			public GameObject lwf ;
			public MonsterBounds.EffectPos pos = MonsterBounds.EffectPos.CENTER;
			public bool fixScale;
		}		
		[SerializeField]List<PositionFrom> listPos = new List<PositionFrom>();		
		void Start () {
			Player runner = transform.parent.gameObject.GetComponent<Player>();
			SpineAnimControll spine = runner.GetComponentInChildren<SpineAnimControll>();
			listPos.ForEach ( lp => {		
				Vector3 pos = MonsterBounds.GetSpineObjectPos ( runner.GetComponentInChildren<Monster>() , 0.0f , lp.pos ) ;			
				pos.x -= spine.transform.localPosition.x;
				lp.lwf.transform.localPosition = pos;
				if(lp.fixScale == true){
					// Divides by 100, so the default Spine scale of 64 set by SpineAnimControll
					// yields 0.64.
					float scaleX = spine.transform.localScale.x / 100.0f;
					float scaleY = spine.transform.localScale.y / 100.0f;
					lp.lwf.transform.localScale = new Vector3(scaleX, scaleY, 1);
				}
			});
		}
	}
}
