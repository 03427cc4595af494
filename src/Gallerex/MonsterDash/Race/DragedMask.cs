/*
 * Shows a mask with a looping alpha tween while a lock hit is in effect, then fades it out.
 * PlayLoop shows the mask and starts the loop, and PlayEnd switches to the end tween.
 * OnDragedTweenEnd hides the mask and disables both tweens, the same state Init sets up.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// ロック被弾時の効果.
    /// </summary>
    public class DragedMask : MonoBehaviour
    {
        /// <summary>
        /// マスクのオブジェクト.
        /// </summary>
        [SerializeField]
        private GameObject dragedMaskObject;
        /// <summary>
        /// ループさせるアニメ.
        /// </summary>
        [SerializeField]
        private TweenAlpha dragedLoopTween;
        /// <summary>
        /// エフェクト終了時のアニメ.
        /// </summary>
        [SerializeField]
        private TweenAlpha dragedEndTween;

        /// <summary>
        /// Start this instance.
        /// </summary>
        void Start()
        {
            Init();
        }
        
        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
            dragedMaskObject.SetActive(false);
            dragedLoopTween.enabled = false;
            dragedEndTween.enabled = false;
        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        void Update()
        {
        }

        /// <summary>
        /// ループ開始.
        /// </summary>
        public void PlayLoop()
        {
            // Only a hidden mask restarts the loop. The mask is still active during the end tween,
            // so PlayLoop does nothing until OnDragedTweenEnd has run.
            if (!dragedMaskObject.activeSelf)
            {
                dragedMaskObject.SetActive(true);
                dragedLoopTween.ResetToBeginning();
                dragedLoopTween.enabled = true;
                dragedEndTween.enabled = false;
            }
        }

        /// <summary>
        /// ループ終了.
        /// </summary>
        public void PlayEnd()
        {       
            // There is no visibility check: the end tween restarts on every call, and the mask
            // stays as it is until OnDragedTweenEnd hides it.
            dragedEndTween.ResetToBeginning();
            dragedEndTween.enabled = true;
            dragedLoopTween.enabled = false;
        }

        /// <summary>
        /// 終了アニメ終了時に呼ばれます.
        /// </summary>
        public void OnDragedTweenEnd()
        {
            dragedMaskObject.SetActive(false);
            dragedEndTween.enabled = false;
            dragedLoopTween.enabled = false;
        }
    }
}
