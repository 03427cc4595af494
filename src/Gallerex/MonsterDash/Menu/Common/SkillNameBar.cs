/*
 * Holds the skill-name label assigned in the Inspector and exposes it through a read-only
 * property, so other code can set its text but cannot replace the reference.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Common
{
    /// <summary>
    /// スキル名表示バー
    /// </summary>
    public class SkillNameBar : MonoBehaviour
    {
        /// <summary>
        /// スキル名
        /// </summary>
        [SerializeField]
        private UILabel skillNameLabel;

        //---------------------------------------------
        // 設定・ゲッター
        //---------------------------------------------

        /// <summary>
        /// スキル名ラベルの取得.
        /// </summary>
        /// <value>名前ラベル</value>
        public UILabel SkillNameLabel
        {
            get
            {
                return this.skillNameLabel;
            }
        }
    }
}
