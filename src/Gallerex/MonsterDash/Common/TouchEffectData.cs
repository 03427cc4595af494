/*
 * Counts down countDown each frame while the object is active and deactivates the object when it
 * reaches zero.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Common
{
	public class TouchEffectData : MonoBehaviour {

        public float countDown;
	
		// Update is called once per frame
		void Update () {
            if(gameObject.activeSelf == true && countDown > 0f){
                countDown -= Time.deltaTime;
                if(countDown <= 0f){
                    gameObject.SetActive(false);
                }
            }
		}
	}
}
