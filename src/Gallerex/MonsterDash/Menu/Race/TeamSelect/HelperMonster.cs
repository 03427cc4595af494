/*
 * Builds a monster icon for a helper player's monster under this object and passes long presses on
 * it to the team select UI manager. Initialize keeps the snapshot in a field for the hold handler
 * to use later. It then creates the icon from a prefab, switches off the icon's overlay markers
 * and writes the level label.
 */
using UnityEngine;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Monster;

namespace Gallerex.MonsterDash.Menu.Race.TeamSelect
{
    class HelperMonster : MonoBehaviour
    {
        [SerializeField]
        private GameObject monsterIconPrefab;

        [SerializeField]
        private RaceTeamSelectUIManager uiManager;

        private PlayerSnapshotPacket helper;

        /// <summary>
        /// 初期化処理
        /// </summary>
        public void Initialize(PlayerSnapshotPacket helper)
        {
            this.helper = helper;
            var iconInstance = Instantiate(
                monsterIconPrefab,
                Vector3.zero,
                Quaternion.identity) as GameObject;
            var monsterIcon = iconInstance.GetComponent<MonsterIcon>();

            monsterIcon.InitializeFromHelper(helper);

            // アイコン上のボタンを無効化する
            monsterIcon.SetObjectActiveLock(false);
            monsterIcon.SetObjectActiveNew(false);
            monsterIcon.SetObjectActiveUse(false);
            monsterIcon.SetObjectActiveTarget(false);

            // レベル表示の処理
            if (helper != null)
            {
                var monsterMasterDictionary = MasterDataContainer.GetInstance().MonsterMasterDictionary;
                var monsterMaster = monsterMasterDictionary[helper.playerMonsterSnapshot.monsterId];
                // The level counts as maximum when it equals the number of per-level speed entries
                // in the monster's master data; for example, level 30 with 30 entries shows MAX,
                // while level 29 shows Lv.29.
                if (helper.playerMonsterSnapshot.level == monsterMaster.speedEachLevelList.Count)
                {
                    // The bracketed tags are NGUI label colour markup around MAX, closed by [-].
                    monsterIcon.levelLabel.text = "Lv." + "[ffff00]" + "MAX" + "[-]";
                }
                else
                {
                    monsterIcon.levelLabel.text = string.Format("Lv.{0}", helper.playerMonsterSnapshot.level);
                }
            }
            else // helperが見つからなかった場合
            {
                monsterIcon.levelLabel.text = string.Empty;
            }


            // プレハブ親を設定
            iconInstance.transform.parent = this.transform;
            // Assigning transform.parent keeps the world transform, so scale and position are
            // reset afterwards to place the icon exactly on this object.
            iconInstance.transform.localScale = Vector3.one;
            iconInstance.transform.localPosition = Vector3.zero;
        }

        /// <summary>
        /// アイコンタップ時の処理
        /// </summary>
        public void OnTapMonster()
        {

        }

        /// <summary>
        /// アイコン長押し時の処理
        /// </summary>
        public void OnHoldMonster()
        {
            if (helper != null)
            {
                // A muid of -1 is not passed on to the UI manager.
                if (helper.playerMonsterSnapshot.muid != -1)
                {
                    uiManager.OnHoldHelperMonster(helper);
                }
            }
        }
    }
}
