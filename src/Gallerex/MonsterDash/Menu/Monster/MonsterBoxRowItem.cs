/*
 * A list row of the monster box that shows either a skill-name bar or a grid of MonsterBoxItem
 * cells. OnSetItemData picks one of the two by dataKind. For a monster row, it pairs each cell
 * with a data entry, activating the cell, assigning Data and then calling OnAddPrefab, and hides
 * the cells left over.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Menu.Monster
{
    /// <summary>
    /// モンスターボックス行アイテム
    /// </summary>
    public class MonsterBoxRowItem : BaseListItem
    {
        /// <summary>
        /// 技属性名バー
        /// </summary>
        public GameObject skillNameBarObj;

        /// <summary>
        /// モンスタグリッド
        /// </summary>
        public GameObject monsterBoxItemGridObj;

        /// <summary>
        /// モンスターボックスアイテム
        /// </summary>
        public List<MonsterBoxItem> monsterBoxItemList;

        MonsterBoxRowItemData data;


        public override void OnSetItemData(int index, object obj)
        {
            base.OnSetItemData(index, obj);
            // The object is expected to be a MonsterBoxRowItemData, and any other type gives null
            // here.
            data = obj as MonsterBoxRowItemData;

            if (data.dataKind == MonsterBoxRowItemData.DATA_KIND.MONSTER) {
                skillNameBarObj.SetActive(false);
                monsterBoxItemGridObj.SetActive(true);

                int idx = 0;
                // Cells are filled in order. For example, 3 entries and 5 cells leave the last two
                // hidden. Each cell is activated before OnAddPrefab, which returns early on
                // inactive objects, and Data is assigned before it because OnAddPrefab reads it.
                foreach (MonsterBoxItem item in monsterBoxItemList) {
                    if (idx < data.itemDataList.Count) {
                        item.gameObject.SetActive(true);
                        item.Data = data.itemDataList[idx];
                        item.OnAddPrefab();
                    }
                    else {
                        item.gameObject.SetActive(false);
                    }
                    idx++;
                }
            } else {
                // Every kind other than MONSTER, including INVALID, is shown as a skill-name bar.
                skillNameBarObj.SetActive(true);
                skillNameBarObj.GetComponentInChildren<UILabel>().text = data.skillName;
                monsterBoxItemGridObj.SetActive(false);
            }
        }

        /// <summary>
        /// リストが停止した時
        /// </summary>
        public override void OnStoppedList()
        {
            base.OnStoppedList();
        }
    }

    /// <summary>
    /// モンスタボックス行アイテムデータ
    /// </summary>
    public class MonsterBoxRowItemData
    {
        public enum DATA_KIND
        {
            INVALID,        //不正
            SKILL_NAME_BAR, //技属性名バー
            MONSTER,        //モンスター
        }
        public DATA_KIND dataKind;
        public const int MAX_ITEM_DATA = 5;

        public List<MonsterBoxItemData> itemDataList;
        public string skillName;

    }
}
