/*
 * Refreshes the bottom bar of the sale screen from values passed in by the caller. It shows the
 * gold total, the selected count against a fixed limit of 10, and the owned count against the cap.
 * It then turns the reset and OK buttons on or off together, depending on whether anything is
 * selected.
 */
using UnityEngine;
using Gallerex.MonsterDash.Menu.Common;

namespace Gallerex.MonsterDash.Menu.Monster
{
    /// <summary>
    /// モンスター売却画面の下部ボタン制御クラス.
    /// </summary>
    public class SaleButtonAreaInfo : MonoBehaviour
    {
        /// <summary> 合計金額ラベル </summary>
        [SerializeField]
        private UILabel totalSellingValueLabel;

        /// <summary> モンスター選択数ラベル </summary>
        [SerializeField]
        private UILabel selectCountValueLabel;

        /// <summary> 所持数ラベル </summary>
        [SerializeField]
        private UILabel possessionValueLabel;

        /// <summary> リセットボタン </summary>
        [SerializeField]
        private ButtonName resetButtonName;

        /// <summary> OKボタン </summary>
        [SerializeField]
        private ButtonName okButtonName;

        /// <summary> テキスト更新・ボタン設定. </summary>
        /// <param name="total">合計ゴールド値.</param>
        /// <param name="select">選択数.</param>
        /// <param name="nowPossession">合計保有限.</param>
        /// <param name="maxPossession">最大保有限.</param>
        public void updateInfo(int total, int select, int nowPossession, int maxPossession)
        {
            // 合計金額ラベル
            this.totalSellingValueLabel.text = MenuUtil.GetReadableNumberText(total);

            // 選択数（最大数は固定） (10/10)
            this.selectCountValueLabel.text = string.Format("{0}/{1}", select, 10);

            // 所持数
            if (nowPossession > maxPossession)
            {
                // NGUI color tags wrap only the current count in red when it exceeds the cap, e.g.
                // 105 against 100 shows a red 105/100, while 100 against 100 falls to the plain
                // format.
                this.possessionValueLabel.text = string.Format("[ff0000]{0}[-]/{1}", nowPossession, maxPossession);
            }
            else
            {
                this.possessionValueLabel.text = string.Format("{0}/{1}", nowPossession, maxPossession);
            }

            // Both buttons share one state. A select of zero or less disables both, so there is
            // nothing to reset or confirm.
            if (select > 0)
            {
                this.resetButtonName.SetState(ButtonName.BUTTON_STATE.ENABLE);
                this.okButtonName.SetState(ButtonName.BUTTON_STATE.ENABLE);
            }
            else
            {
                this.resetButtonName.SetState(ButtonName.BUTTON_STATE.DISABLE);
                this.okButtonName.SetState(ButtonName.BUTTON_STATE.DISABLE);
            }
        }
    }
}
