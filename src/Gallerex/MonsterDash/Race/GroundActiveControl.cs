/*
 * Shows or hides all children of this object as its position enters or leaves a horizontal range
 * of the main camera's viewport, from -0.5 to 2 screen widths.
 */
using UnityEngine;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Race
{
    public class GroundActiveControl : MonoBehaviour
    {
        public readonly float outRangeLeftSide = -0.5f;
        public readonly float outRangeRightSide = 2;

        private bool isActive = true;

        private void Update()
        {
            Vector3 p = Camera.main.WorldToViewportPoint(this.transform.position);
            bool isOutRangeX = p.x < this.outRangeLeftSide || this.outRangeRightSide < p.x;

            // Children are toggled only when the state changes, not every frame; e.g. a viewport X
            // of 2.3 hides them and a later 1.5 shows them again.
            if (isOutRangeX && this.isActive)
            {
                this.isActive = false;
                foreach (Transform child in this.transform)
                {
                    child.gameObject.SetActive(isActive);
                }
            }
            else if (!isOutRangeX && !this.isActive)
            {
                this.isActive = true;
                foreach (Transform child in this.transform)
                {
                    child.gameObject.SetActive(isActive);
                }
            }
            return;
        }
    }
}
