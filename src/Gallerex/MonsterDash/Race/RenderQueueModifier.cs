/*
 * Each frame, puts every child renderer's material one render queue above the target NGUI widget's
 * draw call, so those renderers draw after it; it waits while no target or draw call exists.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// 子のレンダラーをNGUIウィジェットの手前に描画させる
    /// </summary>
    public class RenderQueueModifier : MonoBehaviour
    {
        /// <summary>手前に出す対象のウィジェット</summary>
        public UIWidget Target { get; set; }

        private void Update()
        {
            if (Target == null || Target.drawCall == null)
            {
                return;
            }

            int renderQueue = Target.drawCall.renderQueue + 1;
            foreach (Renderer render in GetComponentsInChildren<Renderer>())
            {
                // Reading material gives each renderer its own material instance, so shared
                // materials stay unchanged.
                render.material.renderQueue = renderQueue;
            }
        }
    }
}
