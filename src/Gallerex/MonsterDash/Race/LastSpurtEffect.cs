using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// ラストスパート時のエフェクト
    /// </summary>
    public class LastSpurtEffect : MonoBehaviour
    {
        /// <summary>
        /// ラストスパートのエフェクトオブジェクト
        /// </summary>
        [SerializeField]
        private GameObject lastSpurtEffectObject;
        /// <summary>
        /// ラストスパートのエフェクトアニメーター
        /// </summary>
        [SerializeField]
        private Animator lastSpurtEffectAnimator;

        /// <summary>
        /// Start this instance.
        /// </summary>
        void Start()
        {
            lastSpurtEffectObject.SetActive(false);
        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        void Update()
        {
        }

        /// <summary>
        /// ラストスパートエフェクトの再生.
        /// </summary>
        public void PlayLastSpurtEffect()
        {
            // Shown before Play. The state name must exist in the animator's controller.
            lastSpurtEffectObject.SetActive(true);
            lastSpurtEffectAnimator.Play("lastSpurtEffect");
        }

        /// <summary>
        /// ラストスパートエフェクトの終了.
        /// </summary>
        public void OnFinishLastSpurtEffect()
        {
            // Hides the effect until the next PlayLastSpurtEffect.
            lastSpurtEffectObject.SetActive(false);
        }
    }
}
