/*
 * One cell of the monster box grid: it takes a MonsterBoxItemData record, builds its child
 * MonsterIcon from it when OnAddPrefab runs, and passes taps and holds on to the shared
 * MonsterBoxUIManager. The number badge, collection-team badge, lock and new marks, and tint are
 * redrawn later in Update, and only while isUpdatable is true. The Data setter, taps, beastiary
 * setup and a shrinking selection list all set that flag. The manager's Status picks the box mode,
 * and the mode decides which selection list is read and which parts are drawn. Data must be set
 * before OnAddPrefab, because OnAddPrefab reads it and is also the only place monsterIcon is
 * looked up.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Common;


namespace Gallerex.MonsterDash.Menu.Monster
{
    /// <summary>
    /// モンスターボックスアイテム
    /// </summary>
    public class MonsterBoxItem : MonoBehaviour
    {
        /// <summary>
        /// モンスターデータ
        /// </summary>
        MonsterBoxItemData data;
		/// <summary>
		/// Asks for a redraw on the first assignment or when muId changes. Reassigning the same
		/// muId sets isUpdatable to false, which also drops any redraw that was still pending. For
		/// example, a cell showing muId 42 that gets muId 42 again is not redrawn.
		/// </summary>
		public MonsterBoxItemData Data {
			set {
                if (data == null) {
                    isUpdatable = true;
                } else if (data.muId == value.muId) {
                    isUpdatable = false;
                } else {
                    isUpdatable = true;
                }
                data = value;
			}
		}
		/// <summary>
		/// 更新判定
		/// </summary>
		/// <value><c>true</c> if this instance is updatable; otherwise, <c>false</c>.</value>
		public bool isUpdatable { private get; set; }

        /// <summary>
        /// 図鑑パケット
        /// </summary>
        PlayerBeastiaryPacket playerBeastiaryPacket = null;

        /// <summary>
        /// モンスターアイコン
        /// </summary>
        MonsterIcon monsterIcon;

        /// <summary>
        /// ロック判定
        /// </summary>
        bool isLock;

        /// <summary>
        /// モンスターボックスの状態
        /// </summary>
        MenuConstants.MONSTER_BOX_STATUS monsterBoxStatus
        {
            // With no manager cached, the cell acts as if no box mode is active, so every mode
            // check below fails.
            get {
                if (monsterBoxUIManager == null) {
                    return MenuConstants.MONSTER_BOX_STATUS.NONE;
                }
                return monsterBoxUIManager.Status;
            }
        }

        /// <summary>
        /// モンスターアイコンが複数選択可能かどうか判定
        /// </summary>
        bool isMultiSelectable
        {
            get {
                // These are the four modes in which the manager keeps a list of chosen muIds,
                // which Update watches for changes.
                if (monsterBoxStatus == MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MATERIAL_MONSTER
                    || monsterBoxStatus == MenuConstants.MONSTER_BOX_STATUS.EVOLUTION_SELECT_MATERIAL_MONSTER
                    || monsterBoxStatus == MenuConstants.MONSTER_BOX_STATUS.SALE
                    || monsterBoxStatus == MenuConstants.MONSTER_BOX_STATUS.COLLECT_TEAM_EDIT) {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// モンスターボックスのUIマネージャー
        /// </summary>
        MonsterBoxUIManager monsterBoxUIManager;

        /// <summary>
        /// プレイヤーオブジェクト
        /// </summary>
        PlayerObject playerObject;

        /// <summary>
        /// 閉じるタグ
        /// </summary>
        [SerializeField]
        GameObject closeObj;

        /// <summary>
        /// 番号スプライト
        /// </summary>
        [SerializeField]
        UISprite numberSprite;

        /// <summary>
        /// コレクションチーム編集スプライト
        /// </summary>
        [SerializeField]
        UISprite collectTeamEditSprite;

        /// <summary>
        /// TweenScaleコンポーネント
        /// </summary>
        [SerializeField]
        TweenScale tweenScale;

        /// <summary>
        /// 最後に選択していたアイテム数
        /// </summary>
        int lastSelectedItemCount = 0;

        void Awake()
        {
            // Both singletons are cached once, and every later call on this cell uses these
            // references.
            monsterBoxUIManager = MonsterBoxUIManager.Instance;
            playerObject = PlayerObject.getInstance();
            // Starts true so the first Update after creation draws the cell.
            isUpdatable = true;
        }

        void Update()
        {
            // Runs only when no redraw is queued yet. A change to the selection list made through
            // another cell can change this cell's badge number, so the count is tracked here.
            if (!isUpdatable && isMultiSelectable) {
                List<long> selectedItems = new List<long>();
                switch (monsterBoxStatus) {
                    case MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MATERIAL_MONSTER:
                        selectedItems = monsterBoxUIManager.MonsterFusionMaterialMuIdList;
                        break;
                    case MenuConstants.MONSTER_BOX_STATUS.EVOLUTION_SELECT_MATERIAL_MONSTER:
                        selectedItems = monsterBoxUIManager.MonsterEvolutionMaterialMuIdList;
                        break;
                    case MenuConstants.MONSTER_BOX_STATUS.SALE:
                        selectedItems = monsterBoxUIManager.MonsterSaleMuIdList;
                        break;
                    case MenuConstants.MONSTER_BOX_STATUS.COLLECT_TEAM_EDIT:
                        // Empty team slots hold -1, so they are filtered out and only filled slots
                        // are counted.
                        selectedItems = monsterBoxUIManager.MonsterCollectTeamEditorMuIdList.FindAll(
                            delegate (long val) {
                                return val != -1L;
                            }
                        );
                        break;
                    default:
                        break;
                }
                int selectedItemCount = selectedItems.Count;
                // Only a drop in the count forces a redraw, for example from 3 selected to 2, or
                // from 3 to 0. A rise, such as 3 to 4, or a count that was already 0 does not.
                if (lastSelectedItemCount > 0) {
                    if (selectedItemCount == 0) {
                        isUpdatable = true;
                    } else if (lastSelectedItemCount > selectedItemCount) {
                        isUpdatable = true;
                    }
                }
                // The stored count only advances while this branch runs, so it can go stale during
                // frames that redraw anyway.
                lastSelectedItemCount = selectedItemCount;
            }

            if (isUpdatable) {
                // The beastiary shows no selection badges or lock and new marks, so only the tint
                // and closed state are refreshed.
                if (monsterBoxStatus != MenuConstants.MONSTER_BOX_STATUS.BEASTIARY) {
                    UpdateNumberIcon();
                    UpdateCollectTeamEditIcon();
                    UpdateMonsterStatus();
                }
                // Runs after UpdateMonsterStatus so the isLock value it reads is current. In the
                // beastiary, isLock keeps whatever value it had last.
                UpdateMonsterAttribute();
                // Cleared after drawing, so the same redraw does not repeat every frame.
                isUpdatable = false;
            }
        }

        public void OnAddPrefab()
        {
            var obj = this.gameObject;
            // The row deactivates cells it has no data for, and those cells are skipped entirely
            // here.
            if (!obj.activeSelf) return;
            monsterIcon = obj.GetComponentInChildren<MonsterIcon>();

            closeObj.SetActive(false);
            // The box-extension and release entries replace the icon with a button. They return
            // early, so the icon is never initialized and no beastiary lookup is made.
            if (data.status == MenuConstants.MONSTER_ICON_STATUS.EXTENSION_MONSTER_BOX) {
                monsterIcon.backgroundObj.SetActive(false);
                monsterIcon.extensionMonsterBoxBtnObj.SetActive(true);
                monsterIcon.releaseBtnObj.SetActive(false);
                return;
            } else if (data.status == MenuConstants.MONSTER_ICON_STATUS.TEAM_EDIT_REMOVE) {
                monsterIcon.backgroundObj.SetActive(false);
                monsterIcon.extensionMonsterBoxBtnObj.SetActive(false);
                monsterIcon.releaseBtnObj.SetActive(true);
                return;
            } else {
                monsterIcon.backgroundObj.SetActive(true);
                monsterIcon.extensionMonsterBoxBtnObj.SetActive(false);
                monsterIcon.releaseBtnObj.SetActive(false);
            }

            // Cells are reused for different data, so an entry from a previous record must not
            // carry over.
            playerBeastiaryPacket = null;
            if (monsterBoxStatus == MenuConstants.MONSTER_BOX_STATUS.BEASTIARY) {
                var menuUIInfo = MenuUIInfo.getInstance();
                Dictionary<int, PlayerBeastiaryPacket> playerBeastiaryDictionary = menuUIInfo.PlayerBeastiaryDictionary;
                // A monster missing from the player's beastiary shows the closed cover and keeps
                // the packet null, which later makes tap and hold ignore the cell.
                if (playerBeastiaryDictionary.ContainsKey(data.monsterId)) {
                    playerBeastiaryPacket = playerBeastiaryDictionary[data.monsterId];
                } else {
                    closeObj.SetActive(true);
                }
                // A redraw is forced here because the Data setter clears the flag whenever muId is
                // unchanged, for example when both the old and the new entry have muId -1.
                isUpdatable = true;

            }
            UpdateMonsterIconConstructor();
        }

        /// <summary>
        /// モンスターアイコンのコンストラクタを更新
        /// </summary>
        void UpdateMonsterIconConstructor()
        {
            PlayerMonsterPacket playerMonsterPacket = null;
            // A muId of -1 means the cell has no owned monster. The icon is then built from
            // monsterId alone, and both badges are hidden. An owned muId missing from the player
            // dictionary passes null to Initialize.
            if (data.muId != -1) {
                if (playerObject.PlayerMonsterDictionary.ContainsKey(data.muId)) {
                    playerMonsterPacket = playerObject.PlayerMonsterDictionary[data.muId];
                }
                monsterIcon.Initialize(playerMonsterPacket);
                
            } else {
                if (monsterBoxStatus == MenuConstants.MONSTER_BOX_STATUS.BEASTIARY) {
                    monsterIcon.InitializeForBeastiary(data.monsterId);
                } else {
                    monsterIcon.InitializeFromMonsterId(data.monsterId);
                }
                numberSprite.enabled = false;
                collectTeamEditSprite.enabled = false;
                return;
            }

            // The in-use mark follows the USING status. It is set before the TARGET check so that
            // check can turn it back on during team edit.
            if (data.status == MenuConstants.MONSTER_ICON_STATUS.USING) {
                monsterIcon.SetObjectActiveUse(true);
            } else {
                monsterIcon.SetObjectActiveUse(false);
            }

            // A target cell is highlighted and pulses through the tween. During team edit it also
            // shows the in-use mark.
            if (data.status == MenuConstants.MONSTER_ICON_STATUS.TARGET) {
                monsterIcon.SetObjectActiveTarget(true);
                if (monsterBoxUIManager.Status == MenuConstants.MONSTER_BOX_STATUS.TEAM_EDIT) {
                    monsterIcon.SetObjectActiveUse(true);
                }
                tweenScale.enabled = true;
            } else {
                monsterIcon.SetObjectActiveTarget(false);
                tweenScale.enabled = false;
            }

        }

        public void OnTapMonster()
        {
            // In the beastiary, only monsters whose status code is APPEAR or EXTRA_MEMBER respond
            // to input. Unknown or missing entries are ignored.
            if (monsterBoxStatus == MenuConstants.MONSTER_BOX_STATUS.BEASTIARY) {
                if (playerBeastiaryPacket == null ||
                    (playerBeastiaryPacket.monsterBeastiaryStatusCode != MonsterBeastiaryStatusCode.APPEAR
                    && playerBeastiaryPacket.monsterBeastiaryStatusCode != MonsterBeastiaryStatusCode.EXTRA_MEMBER)) {
                    return;
                }
            }

            // Set before the manager is called, so the next Update redraws this cell with whatever
            // selection the manager ends up with.
            isUpdatable = true;
            if (data.status == MenuConstants.MONSTER_ICON_STATUS.EXTENSION_MONSTER_BOX) {
                monsterBoxUIManager.OnTapExtensionMonsterBox();
            } else if (data.status == MenuConstants.MONSTER_ICON_STATUS.TEAM_EDIT_REMOVE) {
                monsterBoxUIManager.OnTapRelease();
            } else {
                Debug.Log("Tap icon : muid [" + data.muId + "], monsterId [" + data.monsterId + "]");
                // The owned muId is tried first and monsterId second. When both are -1, the tap
                // does nothing beyond the log.
                if (data.muId != -1) {
                    monsterBoxUIManager.OnTapMonster(data.muId, this);
                } else if(data.monsterId != -1) {
                    monsterBoxUIManager.OnTapMonsterForMonsterId(data.monsterId);
                }
            }
        }

        public void OnHoldMonster()
        {
            // Uses the same beastiary gate as a tap. A hold never queues a redraw, and it is
            // ignored on the extension and release entries.
            if (monsterBoxStatus == MenuConstants.MONSTER_BOX_STATUS.BEASTIARY) {
                if (playerBeastiaryPacket == null ||
                    (playerBeastiaryPacket.monsterBeastiaryStatusCode != MonsterBeastiaryStatusCode.APPEAR
                    && playerBeastiaryPacket.monsterBeastiaryStatusCode != MonsterBeastiaryStatusCode.EXTRA_MEMBER)) {
                    return;
                }
            }

            if (data.status != MenuConstants.MONSTER_ICON_STATUS.EXTENSION_MONSTER_BOX
                && data.status != MenuConstants.MONSTER_ICON_STATUS.TEAM_EDIT_REMOVE) {
                Debug.Log("Hold icon : muid [" + data.muId + "], monsterId [" + data.monsterId + "]");
                if (data.muId != -1) {
                    monsterBoxUIManager.OnHoldMonster(data.muId, this);
                } else if (data.monsterId != -1) {
                    monsterBoxUIManager.OnHoldMonsterForMonsterId(data.monsterId);
                }
            }
        }

        /// <summary>
        /// 番号アイコンを更新
        /// </summary>
        void UpdateNumberIcon()
        {
            // The badge shows this monster's 1-based position in the active selection list,
            // skipping -1 entries. For example, in [7, -1, 9, 12] with muId 12, the count goes 1
            // for 7, stays at 1 for -1, goes to 2 for 9, goes to 3 when it reaches 12, and then
            // stops, so the badge shows 3.
            if (data == null) return;
            List<long> items = null;
            if (monsterBoxStatus == MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MATERIAL_MONSTER) {
                items = monsterBoxUIManager.MonsterFusionMaterialMuIdList;
            } else if (monsterBoxStatus == MenuConstants.MONSTER_BOX_STATUS.EVOLUTION_SELECT_MATERIAL_MONSTER) {
                items = monsterBoxUIManager.MonsterEvolutionMaterialMuIdList;
            } else if (monsterBoxStatus == MenuConstants.MONSTER_BOX_STATUS.SALE) {
                items = monsterBoxUIManager.MonsterSaleMuIdList;
            }

            // In any other mode, or with an empty list, or when this monster is not selected, the
            // badge is hidden and its label cleared.
            if (items != null && items.Count > 0) {
                if (data.muId != -1 && items.Contains(data.muId)) {
                    int num = 1;
                    foreach (long item in items) {
                        if (item == -1) continue;
                        if (item == data.muId) break;
                        num++;
                    }

                    if (!numberSprite.enabled) {
                        numberSprite.enabled = true;
                    }
                    numberSprite.GetComponentInChildren<UILabel>().text = "" + num;
                } else {
                    numberSprite.enabled = false;
                    numberSprite.GetComponentInChildren<UILabel>().text = string.Empty;
                }
            } else {
                numberSprite.enabled = false;
                numberSprite.GetComponentInChildren<UILabel>().text = string.Empty;
            }
        }

        /// <summary>
        /// コレクションチーム編集アイコンを更新
        /// </summary>
        void UpdateCollectTeamEditIcon()
        {
            // Shows which collection-team slot holds this monster. Cells with no data or no owned
            // monster never show it.
            if (data == null) {
                collectTeamEditSprite.enabled = false;
                return;
            }

            if (data.muId == -1) {
                collectTeamEditSprite.enabled = false;
                return;
            }

            List<long> items = null;
            switch (monsterBoxStatus) {
                case MenuConstants.MONSTER_BOX_STATUS.COLLECT_TEAM_EDIT:
                    items = monsterBoxUIManager.MonsterCollectTeamEditorMuIdList;
                    break;
                default:
                    items = null;
                    break;
            }

            if (items != null && items.Count > 0) {
                // Hidden first, so a monster that is not in the list ends up with no badge.
                collectTeamEditSprite.enabled = false;
                for (int i = 0; i < items.Count; i++) {
                    // The index is taken from the unfiltered list, so -1 slots keep their places.
                    // Index 0 is the leader and indices 1 to 3 are the sub slots.
                    if (items[i] == data.muId) {
                        switch (i) {
                            case 0:
                                collectTeamEditSprite.spriteName = "Edit_Leader";
                                break;
                            case 1:
                                collectTeamEditSprite.spriteName = "Edit_Sub1";
                                break;
                            case 2:
                                collectTeamEditSprite.spriteName = "Edit_Sub2";
                                break;
                            case 3:
                                collectTeamEditSprite.spriteName = "Edit_Sub3";
                                break;
                        }
                        collectTeamEditSprite.enabled = true;
                        break;
                    }
                }
            } else {
                collectTeamEditSprite.enabled = false;
            }
        }

        /// <summary>
        /// モンスターの状態を更新
        /// </summary>
        void UpdateMonsterStatus()
        {
            if (data == null) return;
            // All three persisted lists are read fresh on every redraw, so changes saved elsewhere
            // show up on the next one.
            var playerPrefsUtil = new PlayerPrefsUtil();
            List<long> lockList = playerPrefsUtil.LockMonsterMuIdList;
            List<long> newList = playerPrefsUtil.NewMonsterMuIdList;
            List<long> detailList = playerPrefsUtil.ShowDetailMonsterMuIdList;

            //ロック判定更新
            isLock = false;
            // The lock mark appears in every mode. isLock is only set during material selection
            // and sale, and it is what grays the icon in UpdateMonsterAttribute.
            if (lockList != null && lockList.Contains(data.muId)) {
                monsterIcon.SetObjectActiveLock(true);

                //ロック判定は、特定の状態のみ有効です。
                if (monsterBoxStatus == MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MATERIAL_MONSTER
                    || monsterBoxStatus == MenuConstants.MONSTER_BOX_STATUS.EVOLUTION_SELECT_MATERIAL_MONSTER
                    || monsterBoxStatus == MenuConstants.MONSTER_BOX_STATUS.SALE) {
                    isLock = true;
                }
            } else {
                monsterIcon.SetObjectActiveLock(false);
            }
            //new判定更新
            if (data.status != MenuConstants.MONSTER_ICON_STATUS.USING) {//使用中は着色しない
                // The new mark needs the monster to be in the new list and a detail list that does
                // not contain it. If the detail list is null, no mark is shown.
                if (newList != null && newList.Contains(data.muId)) {
                    if (detailList != null && !detailList.Contains(data.muId)) {
                        monsterIcon.SetObjectActiveNew(true);
                    } else {
                        monsterIcon.SetObjectActiveNew(false);
                    }
                } else {
                    monsterIcon.SetObjectActiveNew(false);
                }
            } else {
                monsterIcon.SetObjectActiveNew(false);
            }
        }

        /// <summary>
        /// 図鑑と通常で異なるデータの更新
        /// </summary>
        void UpdateMonsterAttribute()
        {
            // Decides the tint and closed cover. Gray-out or lock wins over the beastiary status,
            // and in the beastiary the cover itself is tinted as well.
            if (data == null) return;
            UISprite spr = null;
            if (data.isGrayOut || isLock) {
                if (monsterBoxStatus == MenuConstants.MONSTER_BOX_STATUS.BEASTIARY) {
                    monsterIcon.SetColor(MenuConstants.BEASTIARY_CLOSE_INACTIVE_COLOR);
                    if (closeObj.activeSelf) {
                        spr = closeObj.GetComponent<UISprite>();
                    }
                    
                    if (spr != null) {
                        spr.color = MenuConstants.BEASTIARY_CLOSE_INACTIVE_COLOR;
                    }
                } else {
                    // Outside the beastiary, a grayed cell with no owned monster keeps the normal
                    // white tint.
                    if (data.muId == -1) {
                        monsterIcon.SetColor(Color.white);
                    } else {
                        monsterIcon.SetColor(MenuConstants.MONSTER_BOX_MONSTER_ICON_INACTIVE_COLOR);
                    }
                }
            } else {
                // For beastiary entries, APPEAR shows the normal icon, EXTRA_MEMBER shows it with
                // a special tint, and any other code covers the icon and resets the frame sprite.
                if (playerBeastiaryPacket != null) {
                    switch(playerBeastiaryPacket.monsterBeastiaryStatusCode) {
                    case MonsterBeastiaryStatusCode.APPEAR:
                        closeObj.SetActive(false);
                        monsterIcon.SetColor(Color.white);
                        break;
                    case MonsterBeastiaryStatusCode.EXTRA_MEMBER:
                        closeObj.SetActive(false);
                            monsterIcon.SetColor(MenuConstants.BEASTIARY_MONSTER_ICON_EXTRA_MEMBER_COLOR);
                        break;
                    default:
                        closeObj.SetActive(true);
                        monsterIcon.attributeFrameSprite.spriteName = "Ficon_bg00";
                        break;
                    }
                } else {
                    // With no beastiary entry, the icon is white. In the beastiary, such a monster
                    // is shown covered.
                    monsterIcon.SetColor(Color.white);
                    if (monsterBoxStatus == MenuConstants.MONSTER_BOX_STATUS.BEASTIARY) {
                        closeObj.SetActive(true);
                        monsterIcon.attributeFrameSprite.spriteName = "Ficon_bg00";
                    }
                }

                // A visible cover is reset to white, undoing an inactive tint left over from
                // earlier data shown in this reused cell.
                if (closeObj.activeSelf) {
                    spr = closeObj.GetComponent<UISprite>();
                }
                if (spr != null) {
                    spr.color = Color.white;
                }
            }
        }
    }

    /// <summary>
    /// モンスターボックスアイテムデータ
    /// </summary>
    public class MonsterBoxItemData
    {
        /// <summary>
        /// A value of -1 means the monster is not owned, and the cell then works from monsterId. A
        /// monsterId of -1 means there is nothing to tap.
        /// </summary>
        public long muId;
        public int monsterId;
        public MenuConstants.MONSTER_ICON_STATUS status;
        public bool isGrayOut;
        public bool isBeastiary;
    }
}
