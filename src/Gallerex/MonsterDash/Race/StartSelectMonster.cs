/*
 * Shows one monster in the opening runner choice. Initialize fills the icon, tints the frame with
 * the lane's color and sets up the stamina gauge. Entry shows or hides the selected marker, and
 * StaminaUpdate refreshes the gauge from the monster's current values.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// 最初の走者選びでの1体分の表示(アイコン、スタミナ、選択中の印)
    /// </summary>
    public class StartSelectMonster : MonoBehaviour
    {
        [SerializeField]
        private MonsterIconUI monsterIcon;

        [SerializeField]
        private StaminaGauge staminaGauge;

        [SerializeField]
        private UISprite frameSprite;

        [SerializeField]
        private GameObject entryObject;

        /// <param name="monster">モンスター</param>
        /// <param name="lane">レーン(枠の色)</param>
        /// <param name="index">チームの何体目か</param>
        public void Initialize(Monster monster, int lane, int index)
        {
            monsterIcon.Initialize(monster.MonsterMasterPacket);
            // lane indexes LANE_COLOR directly, so it must fall within that table.
            frameSprite.color = RaceConstants.LANE_COLOR[lane];
            staminaGauge.Init();
            staminaGauge.SetStamina(monster.Stamina, monster.MaxStamina, monster.SpeedDownRate, false);
        }

        /// <summary>
        /// 走者に選ばれているかを表示する
        /// </summary>
        public void Entry(bool isEntry)
        {
            entryObject.SetActive(isEntry);
        }

        public void StaminaUpdate(Monster monster)
        {
            // Same values as in Initialize, but with the last flag true instead of false.
            staminaGauge.SetStamina(monster.Stamina, monster.MaxStamina, monster.SpeedDownRate, true);
        }
    }
}
