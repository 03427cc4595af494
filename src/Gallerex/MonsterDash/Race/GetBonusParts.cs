/*
 * Holds four box counts for a reward counter display. The parameterized Show stores the counts,
 * calls the parameterless Show to activate the object and write each count into its label, and
 * then starts an Animator state looked up from the StartType. PlayBoxAnimation replays a named
 * state from its start. Hide only deactivates the object.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// レース中に獲得した報酬箱の数の表示
    /// </summary>
    public class GetBonusParts : MonoBehaviour
    {
        /// <summary>
        /// 表示開始時のアニメーション
        /// </summary>
        public enum StartType
        {
            /// <summary>
            /// Its integer value indexes START_STATE_NAME, so each new member needs a state name at
            /// the same position in that array.
            /// </summary>
            WAIT,
        }

        /// <summary>StartType順の開始ステート名</summary>
        private static readonly string[] START_STATE_NAME = { "Wait" };

        [SerializeField] private UILabel platinumBoxNumLabel;
        [SerializeField] private UILabel goldBoxNumLabel;
        [SerializeField] private UILabel silverBoxNumLabel;
        [SerializeField] private UILabel bronzeBoxNumLabel;
        [SerializeField] private Animator animator;

        /// <summary>
        /// These are kept between calls so the parameterless Show can redisplay the last counts.
        /// All four are zero until the parameterized Show runs.
        /// </summary>
        private int platinumBoxNum;
        private int goldBoxNum;
        private int silverBoxNum;
        private int bronzeBoxNum;

        /// <summary>
        /// 最後に設定した箱の数で表示する
        /// </summary>
        public void Show()
        {
            gameObject.SetActive(true);
            platinumBoxNumLabel.text = platinumBoxNum.ToString();
            goldBoxNumLabel.text = goldBoxNum.ToString();
            silverBoxNumLabel.text = silverBoxNum.ToString();
            bronzeBoxNumLabel.text = bronzeBoxNum.ToString();
        }

        /// <summary>
        /// 箱の数を設定して表示する
        /// </summary>
        /// <param name="isRestart">開始アニメーションを最初から再生するか</param>
        public void Show(bool isRestart, int platinumBoxNum, int goldBoxNum, int silverBoxNum, int bronzeBoxNum, StartType startType)
        {
            this.platinumBoxNum = platinumBoxNum;
            this.goldBoxNum = goldBoxNum;
            this.silverBoxNum = silverBoxNum;
            this.bronzeBoxNum = bronzeBoxNum;
            // The labels are filled and the object is activated before the Animator call below.
            Show();

            string stateName = START_STATE_NAME[(int)startType];
            if (isRestart)
            {
                // Layer -1 with normalized time 0 restarts the state from its first frame even if
                // it is already playing. The one-argument call below leaves an already playing
                // state where it is.
                animator.Play(stateName, -1, 0);
            }
            else
            {
                animator.Play(stateName);
            }
        }

        /// <summary>
        /// 箱のアニメーションを再生する ("GetGold" など)
        /// </summary>
        public void PlayBoxAnimation(string animationName)
        {
            animator.Play(animationName, -1, 0);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
