/*
 * Tweens the color of a Spine skeleton under this object: each tween step blends from toward to by
 * the factor and writes the result into the skeleton's R, G, B and A. The skeleton is searched for
 * again on every read and write.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// Spineモデルのカラーのトゥイーン
    /// </summary>
    public class SpineColorTween : UITweener
    {
        public Color from = Color.white;
        public Color to = Color.white;

        /// <summary>
        /// Spineモデルのカラー
        /// </summary>
        public Color value
        {
            get
            {
                SkeletonAnimation spine = GetComponentInChildren<SkeletonAnimation>();
                if (spine == null) return Color.white;
                return new Color(spine.Skeleton.R, spine.Skeleton.G, spine.Skeleton.B, spine.Skeleton.A);
            }
            set
            {
                SkeletonAnimation spine = GetComponentInChildren<SkeletonAnimation>();
                if (spine == null) return;
                spine.Skeleton.R = value.r;
                spine.Skeleton.G = value.g;
                spine.Skeleton.B = value.b;
                spine.Skeleton.A = value.a;
            }
        }

        protected override void OnUpdate(float factor)
        {
            // Straight linear blend, e.g. from white toward (1,1,1,0) at factor 0.25 gives alpha
            // 0.75.
            value = from + (to - from) * factor;
        }

        /// <summary>
        /// トゥイーン終了時: トゥイーンを破棄する
        /// </summary>
        public void OnFinishDestroy()
        {
            // Removes only this component; the GameObject and the skeleton stay.
            Destroy(this);
        }
    }
}
