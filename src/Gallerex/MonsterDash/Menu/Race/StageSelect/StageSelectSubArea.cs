/*
 * Passes a tween-finished event received by this sub-menu area on to the serialized
 * TableMenuActivation.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Race.StageSelect
{
    /// <summary>
    /// ステージ選択画面サブメニュー領域クラス
    /// </summary>
    public class StageSelectSubArea : MonoBehaviour
    {
        #region Private Field

        [SerializeField]
        private TableMenuActivation tableMenuActivation;

        #endregion //Private Field

        #region パブリックメソッド

        /// <summary>
        /// Tween終了時操作
        /// </summary>
        public void OnFinishedTween()
        {
            this.tableMenuActivation.OnFinishedTween();
        }

        #endregion //パブリックメソッド
    }
}
