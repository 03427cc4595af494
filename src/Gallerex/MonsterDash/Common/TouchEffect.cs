/*
 * Shows a touch effect at each left mouse press by cycling through a fixed pool of ten pre-made
 * effect objects parented to the camera; each object hides itself through TouchEffectData.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Common
{
	public class TouchEffect : MonoBehaviour {

        public const int MAX_EFFECT_OBJECT_NUM = 10;

        [SerializeField]
        private Camera camera;

        [SerializeField]
        private Object effect;

        private List<GameObject> effectList;

        public float lifeTime = 1f;

        private int effectIdx;

        private void Awake()
        {
            effectList = new List<GameObject>();
            // The pool is created once and reused for every press.
            for(int i = 0 ; i < MAX_EFFECT_OBJECT_NUM ; i++){
                GameObject effectObj = 
                (GameObject)Instantiate(effect, Vector3.zero, Quaternion.identity);
                effectObj.SetActive(false);
                effectObj.transform.parent      = this.camera.transform;
                effectObj.transform.localScale  = new Vector3(1f,1f,1f);
                effectList.Add(effectObj);
            }
            effectIdx = 0;
        }

		// Use this for initialization
		void Start () {
		}

		// Update is called once per frame
		void Update () {

            //PC
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 touchWorldPoint = camera.ScreenToWorldPoint( new Vector3(Input.mousePosition.x,Input.mousePosition.y,0f) );
                effectList[effectIdx].transform.position = touchWorldPoint;
                // TouchEffectData counts this lifetime down and deactivates the object.
                effectList[effectIdx].GetComponent<TouchEffectData>().countDown = lifeTime;
                effectList[effectIdx].SetActive(true);

                // Round robin: the eleventh press reuses the first object even if it is still
                // visible, moving it and restarting its countdown.
                effectIdx ++;
                if(effectIdx == MAX_EFFECT_OBJECT_NUM){
                    effectIdx = 0;
                }
            }

        }
	}
}
