using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// スキル発動時のエフェクト
    /// </summary>
    public class SkillTextEffect : MonoBehaviour
    {
        /// <summary>
        /// スキルテキスト効果オブジェクト
        /// </summary>
        [SerializeField]
        private GameObject skillTextEffectObject;
        /// <summary>
        /// スキル発動時エフェクトアニメーター
        /// </summary>
        [SerializeField]
        private Animator skillTextEffectAnimator;
        /// <summary>
        /// スキル名テキストラベル
        /// </summary>
        [SerializeField]
        private UILabel skillTextEffectLabel;

        /// <summary>
        /// Start this instance.
        /// </summary>
        void Start()
        {
            skillTextEffectObject.SetActive(false);
        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        void Update()
        {
        }
        
        /// <summary>
        /// スキル名エフェクトの再生.
        /// </summary>
        public void PlaySkillEffectText(string skillName)
        {
            // The name is set before activation so the first shown frame already has the new text.
            skillTextEffectLabel.text = skillName;
            skillTextEffectObject.SetActive(true);
            skillTextEffectAnimator.Play("skillTextEffect");
        }

        /// <summary>
        /// スキル名エフェクト再生終了
        /// </summary>
        public void OnFinishSkillEffectText()
        {
            // Hides the effect until the next PlaySkillEffectText.
            skillTextEffectObject.SetActive(false);
        }
    }
}
