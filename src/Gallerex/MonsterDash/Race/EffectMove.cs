/*
 * Drives a world-space TweenPosition from one point to another. Optionally, it rotates a child
 * object to face the direction of travel.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// 移動エフェクト用移動コントロール
    /// </summary>
    public class EffectMove : MonoBehaviour
    {
        [SerializeField]
        TweenPosition tweenPosition;

        [SerializeField]
        float offsetAngle;

        [SerializeField]
        GameObject rotateObject;

        void Start()
        {
        }

        void Update()
        {
        }

        public void SetMove(Vector3 from, Vector3 to)
        {
            tweenPosition.worldSpace = true;
            tweenPosition.from = from;
            tweenPosition.to = to;
            // The tween is rewound before being enabled, so it always starts again from the new
            // from point.
            tweenPosition.ResetToBeginning();

            if (rotateObject != null)
            {
                var subVec = tweenPosition.to - tweenPosition.from;
                // For example, moving from (0,0) to (1,1) gives Atan2(1,1) = 45 degrees.
                // offsetAngle is added before rotating about the z axis.
                float tilt = Mathf.Atan2(subVec.y, subVec.x) * Mathf.Rad2Deg;
                rotateObject.transform.localRotation = Quaternion.AngleAxis(tilt + offsetAngle, Vector3.forward);
            }


            tweenPosition.enabled = true;
        }

        public void SetTo(Vector3 to)
        {
            // Only the end point changes. The rotation set in SetMove is not recomputed.
            tweenPosition.to = to;
        }
    }
}
