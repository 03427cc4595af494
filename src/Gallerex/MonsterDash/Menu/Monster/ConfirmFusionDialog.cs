/*
 * Shows the confirmation dialog for a monster fusion: the icons of the chosen materials and up to
 * four warning rows. Initialize reads the material ids from MonsterDataCache, rebuilds the icon
 * grid, and turns on only the warning rows whose flags are set. OnOpenDialog then shrinks the
 * dialog by warningHeight for every hidden row. CompleteCloseHandler restores the saved height and
 * notifies NotifyObj. Initialize must run before OnOpenDialog, because the height is worked out
 * from which rows are active.
 */
using System;
using System.Collections.Generic;
using Gallerex.MonsterDash;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Monster.Data;
using Gallerex.MonsterDash.Packet;
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Monster
{
    public class ConfirmFusionDialog : CommonDialog
    {
        /// <summary>
        /// The values 0 to 3 follow the same order as the literal indexes Initialize uses into
        /// warningObjList.
        /// </summary>
        private enum FUSION_WARNING_TYPE
        {
            INVALID = -1,
            MAIN_MONSTER_LEVEL_MAX = 0,
            INCLUDE_HIGH_RARE_MONSTER = 1,
            POWER_UP_LIMIT_OVER = 2,
            ACTION_SKILL_LEVEL_MAX = 3
        }

        /// <summary>
        /// Equals the number of warning kinds in FUSION_WARNING_TYPE other than INVALID.
        /// </summary>
        private int MAX_FUSION_WARNING = 4;

        [SerializeField]
        private GameObject notifyObj;

        [SerializeField]
        private UIGrid uiGrid;

        [SerializeField]
        private UnityEngine.Object monsterIconPref;

        [SerializeField]
        private GameObject materialParent;

        [SerializeField]
        private UIGrid warningGrid;

        /// <summary>
        /// Height taken off the dialog in OnOpenDialog for each warning row that is not active.
        /// </summary>
        [SerializeField]
        private int warningHeight = 30;

        /// <summary>
        /// Initialize indexes entries 0 to 3 directly, so the list needs at least four rows, in the
        /// FUSION_WARNING_TYPE order.
        /// </summary>
        [SerializeField]
        private List<GameObject> warningObjList;

        private List<long> monsterFusionMaterialMuIdList;

        /// <summary>
        /// Saved in OnOpenDialog and put back in CompleteCloseHandler, so each opening shrinks from
        /// the full height and not from the previous reduced one.
        /// </summary>
        private int orgDialogHeight;

        public GameObject NotifyObj
        {
            get
            {
                return this.notifyObj;
            }
            set
            {
                this.notifyObj = value;
            }
        }

        public void Initialize(bool isMainMonsterLevelMax, bool isIncludeRareMonster, bool isPowerUpLimitOver, bool isActionSkillLevelMax)
        {
            // Collapses the dialog to zero scale while its content is rebuilt.
            base.gameObject.transform.localScale = UnityEngine.Vector3.zero;
            MonsterDataCache monsterDataCache = MonsterDataCache.getInstance();
            long monsterFusionMainMuId = monsterDataCache.MonsterFusionMainMuId;
            // The dictionary indexers throw if the main monster id or its master id is not
            // present.
            PlayerMonsterPacket playerMonsterPacket = PlayerObject.getInstance().PlayerMonsterDictionary[monsterFusionMainMuId];
            MasterDataContainer masterDataContainer = MasterDataContainer.GetInstance();
            MonsterMasterPacket monsterMasterPacket = masterDataContainer.MonsterMasterDictionary[playerMonsterPacket.monsterId];
            this.monsterFusionMaterialMuIdList = monsterDataCache.MonsterFusionMaterialMuIdList;
            // Clears icons left from an earlier call so the materials are not shown twice.
            foreach (UnityEngine.Transform transform in this.materialParent.transform)
            {
                UnityEngine.Object.Destroy(transform.gameObject);
            }
            // Each material id must be in the player's monster dictionary. Its icon has the lock,
            // new, target and use markers turned off.
            foreach (long materialMuId in this.monsterFusionMaterialMuIdList)
            {
                PlayerMonsterPacket materialMonsterPacket = PlayerObject.getInstance().PlayerMonsterDictionary[materialMuId];
                UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate(this.monsterIconPref, Vector3.zero, Quaternion.identity) as UnityEngine.GameObject;
                MonsterIcon component = gameObject.GetComponent<MonsterIcon>();
                component.Initialize(materialMonsterPacket);
                component.SetObjectActiveLock(false);
                component.SetObjectActiveNew(false);
                component.SetObjectActiveTarget(false);
                component.SetObjectActiveUse(false);
                // The parent is set first so that the scale and position that follow are local to
                // materialParent.
                gameObject.transform.parent = this.materialParent.transform;
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.localPosition = Vector3.zero;
            }
            this.uiGrid.repositionNow = true;
            this.uiGrid.Reposition();
            // Hides every row first, so warnings from an earlier call do not stay visible when
            // their flag is now false.
            this.warningObjList.ForEach(delegate (GameObject obj)
            {
                obj.SetActive(false);
            });
            if (isMainMonsterLevelMax)
            {
                this.warningObjList[0].SetActive(true);
            }
            if (isIncludeRareMonster)
            {
                this.warningObjList[1].SetActive(true);
            }
            if (isPowerUpLimitOver)
            {
                this.warningObjList[2].SetActive(true);
            }
            if (isActionSkillLevelMax)
            {
                this.warningObjList[3].SetActive(true);
            }
            this.warningGrid.repositionNow = true;
            this.warningGrid.Reposition();
        }

        /// <summary>
        /// Example: height 400, warningHeight 30, and one of four rows active gives 400 - 3*30 =
        /// 310. Only activeSelf is checked, so a row hidden through a parent still counts as shown.
        /// </summary>
        public override void OnOpenDialog()
        {
            this.orgDialogHeight = base.Height;
            foreach (GameObject current in this.warningObjList)
            {
                if (!current.activeSelf)
                {
                    base.Height -= this.warningHeight;
                }
            }
            base.OnOpenDialog();
        }

        public void CompleteOpenHandler()
        {
            MenuUIInfo instance = MenuUIInfo.getInstance();
            instance.IsButtonTapEnabled = true;
        }

        /// <summary>
        /// The height is restored before notifying. SendMessage calls a method named
        /// OnClosedConfirmFusionDialog on the components of NotifyObj.
        /// </summary>
        public void CompleteCloseHandler()
        {
            base.Height = this.orgDialogHeight;
            if (this.NotifyObj != null)
            {
                this.NotifyObj.SendMessage("OnClosedConfirmFusionDialog");
            }
        }
    }
}
