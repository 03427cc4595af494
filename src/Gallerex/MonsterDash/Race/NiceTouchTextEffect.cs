/*
 * Shows a touch-rating text. PlayNiceTouchEffectText enables the shared parent and one of the NICE
 * or PERFECT children, then starts that child's animator state by name.
 * OnFinishNiceTouchEffectText hides the parent and both children, which is also the hidden state
 * Start leaves the parent in.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// タッチの成功度エフェクト
    /// </summary>
    public class NiceTouchTextEffect : MonoBehaviour
    {
        /// <summary>
        /// エフェクトテキストオブジェクト
        /// </summary>
        [SerializeField]
        private GameObject touchTextEffectObject;
        /// <summary>
        /// ナイスタッチエフェクトオブジェクト
        /// </summary>
        [SerializeField]
        private GameObject niceTouchTextEffectObject;
        /// <summary>
        /// ナイスタッチのエフェクトアニメーター
        /// </summary>
        [SerializeField]
        private Animator niceTouchTextEffectAnimator;
        /// <summary>
        /// パーフェクトタッチエフェクトオブジェクト
        /// </summary>
        [SerializeField]
        private GameObject perfectTouchTextEffectObject;
        /// <summary>
        /// パーフェクトタッチのエフェクトアニメータ
        /// </summary>
        [SerializeField]
        private Animator perfectTouchTextEffectAnimator;

        /// <summary>
        /// Start this instance.
        /// </summary>
        void Start()
        {
            touchTextEffectObject.SetActive(false);
        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        void Update()
        {
        }

        /// <summary>
        /// エフェクトタイプ
        /// </summary>
        public enum EffectType
        {
            NICE,
            PERFECT,
        }
        
        /// <summary>
        /// タッチの成功度エフェクトを再生します.
        /// </summary>
        /// <param name="type">Type.</param>
        public void PlayNiceTouchEffectText(EffectType type)
        {
            // Both children are hidden first, so a new call replaces the previous rating and never
            // leaves both visible.
            niceTouchTextEffectObject.SetActive(false);
            perfectTouchTextEffectObject.SetActive(false);
            touchTextEffectObject.SetActive(true);
            switch (type)
            {
                case EffectType.NICE:
                    niceTouchTextEffectObject.SetActive(true);
                    // Animator.Play selects the state by name, so TouchNice and TouchPerfect must
                    // match state names in the assigned animators.
                    niceTouchTextEffectAnimator.Play("TouchNice");
                    break;
                case EffectType.PERFECT:
                    perfectTouchTextEffectObject.SetActive(true);
                    perfectTouchTextEffectAnimator.Play("TouchPerfect");
                    break;
            }
        }

        /// <summary>
        /// ナイスタッチエフェクト再生終了
        /// </summary>
        public void OnFinishNiceTouchEffectText()
        {
            // Hiding the children as well leaves both off for the next call, which turns on only
            // the chosen one.
            touchTextEffectObject.SetActive(false);
            niceTouchTextEffectObject.SetActive(false);
            perfectTouchTextEffectObject.SetActive(false);
        }
    }
}
