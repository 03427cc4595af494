/*
 * Drives the serialized list of MonsterDragUI cards for the team. Initialize shows one card per
 * monster, in list order, and hides the unused ones. SetRunner then puts the visible cards into
 * runner or refrain mode. The remaining methods toggle the attribute-match display on every card
 * or return a card by index.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// レース中の自分のモンスターのカード(MonsterDragUI)をまとめる
    /// </summary>
    public class MonsterUIArea : MonoBehaviour
    {
        [SerializeField]
        private List<MonsterDragUI> monsterDragUIList;

        /// <summary>
        /// モンスターの数だけカードを出す
        /// </summary>
        public void Initialize(List<Monster> monsters)
        {
            for (int i = 0; i < monsterDragUIList.Count; i++)
            {
                // With 5 cards and 3 monsters, cards 0 to 2 are initialized and cards 3 and 4 are
                // hidden. Monsters beyond the card count get no card.
                bool isUse = i < monsters.Count;
                monsterDragUIList[i].gameObject.SetActive(isUse);
                if (isUse)
                {
                    monsterDragUIList[i].Initialize(monsters[i]);
                }
            }
        }

        /// <summary>
        /// 走者のカードを走者用、他を待機用の表示にする
        /// </summary>
        public MonsterUIArea SetRunner(int index)
        {
            for (int i = 0; i < monsterDragUIList.Count; i++)
            {
                // Cards hidden by Initialize are left in whatever mode they had.
                if (!monsterDragUIList[i].gameObject.activeSelf)
                {
                    continue;
                }
                if (i == index)
                {
                    monsterDragUIList[i].ChangeRunnerMode();
                }
                else
                {
                    monsterDragUIList[i].ChangeRefrainMode();
                }
            }
            // Returns this so calls can be chained.
            return this;
        }

        /// <summary>
        /// 属性相性の表示を切り替える
        /// </summary>
        public void ChangeShowAttributeMacth(bool isShow)
        {
            monsterDragUIList.ForEach(ui => ui.ChangeAttributeMatchMode(isShow));
        }

        public MonsterDragUI GetMonsterDrag(int index)
        {
            return monsterDragUIList[index];
        }
    }
}
