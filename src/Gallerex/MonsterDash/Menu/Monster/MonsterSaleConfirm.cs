/*
 * Fills the sale confirmation dialog for a list of owned monster IDs. It first removes any icons
 * already under the container, then creates one icon per ID and adds each monster's base price to
 * a running total. While looping it raises three flags from the master data: rarity at or above
 * RARE_4, the training category, and either power-up category. After the loop, the icon grid is
 * laid out again, the total is written into a localized message, and each raised flag switches on
 * its warning object in warningObjList by enum index.
 */
using System;
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Monster.Data;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.NguiEx;
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Monster
{
    ///
    /// モンスター売却：確認ダイアログ
    ///
    public class MonsterSaleConfirm : MonoBehaviour
    {
        /// <summary> ウィンドウ背景スプライト </summary>
        [SerializeField]
        private UISprite background;

        /// <summary> モンスターアイコンPrefab </summary>
        [SerializeField]
        private UnityEngine.Object monsterIconPrefab;

        /// <summary> 売却モンスター格納親 </summary>
        [SerializeField]
        private GameObject materialParent;

        /// <summary> 確認メッセージ </summary>
        [SerializeField]
        private UILabel detailLabel;

        /// <summary> 対象モンスター属性警告テキスト配置グリッド </summary>
        [SerializeField]
        private UIGrid warningGrid;

        /// <summary> 対象モンスター属性警告テキストオブジェクト配置リスト </summary>
        /// <para> 順番は、SALE_WARNING_TYPEに準ずる。 </para>
        [SerializeField]
        private List<GameObject> warningObjList;

        /// <summary> 対象モンスター属性警告テキストオブジェクト種別 </summary>
        private enum SALE_WARNING_TYPE
        {
            /// <summary> 無効 </summary>
            INVALID = -1,
            /// <summary> ハイレアリティ </summary>
            HIGH_RARE,
            /// <summary> 育成中 </summary>
            TRAINING,
            /// <summary> パワーアップ下限 </summary>
            POWER_UP,
        }

        public UISprite Background
        {
            get { return this.background; }
        }

        /// <summary>
        /// Returns the serialized list itself, not a copy, so a caller that changes it also changes
        /// which objects Initialize hides and shows.
        /// </summary>
        public List<GameObject> WarningObjList
        {
            get { return this.warningObjList; }
        }


        public void Initialize(List<long> saleMuIdList)
        {
            // Every ID in saleMuIdList must be a key in the player's monster dictionary, and its
            // monsterId must be a key in the master dictionary, or the indexers below throw. An
            // empty list shows no icons, a total of 0 and no warnings.
            MonsterDataCache mdc = MonsterDataCache.getInstance();
            Dictionary<long, PlayerMonsterPacket> playerMonsterPacketDic = PlayerObject.getInstance().PlayerMonsterDictionary;
            Dictionary<int, MonsterMasterPacket> monsterMasterPacketDic = Gallerex.MonsterDash.Common.Data.MasterDataContainer.GetInstance().MonsterMasterDictionary;

            //materialParent配下の子を全て削除
            foreach (Transform child in this.materialParent.transform)
            {
                // Clears icons left by an earlier call before the new set is added.
                Destroy(child.gameObject);
            }

            // Adds up basePrice from master data, e.g. two monsters priced 300 and 500 give 800,
            // which is formatted for display at the label step.
            int totalPrice = 0;
            bool hasHighRareMonster = false;
            bool hasTrainingMonster = false;
            bool hasPowerUpMonster = false;
            //売却対象を追加する
            foreach (long saleMuId in saleMuIdList)
            {
                //プレイヤーのモンスター保有情報を取得
                PlayerMonsterPacket playerMonsterPacket = playerMonsterPacketDic[saleMuId];

                //プレイヤーが所持しているモンスター一覧からモンスター情報を取得する
                MonsterMasterPacket monster = monsterMasterPacketDic[playerMonsterPacket.monsterId];

                // The "as" cast gives null unless monsterIconPrefab is a GameObject, and that
                // object must carry a MonsterIcon component.
                GameObject icon = Instantiate(this.monsterIconPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                MonsterIcon monsterIcon = icon.GetComponent<MonsterIcon>();
                monsterIcon.Initialize(playerMonsterPacket);   //アイコン作成情報
                monsterIcon.SetObjectActiveLock(false);        //鍵画像を非表示にする
                monsterIcon.SetObjectActiveNew(false);         //newiamgeを非表示にする
                monsterIcon.SetObjectActiveTarget(false);      //ターゲット画像を非表示にする
                monsterIcon.SetObjectActiveUse(false);         //利用中画像を非表示にする
                // Parents the icon under the container and resets its scale and position. The real
                // layout is left to the grid reposition after the loop.
                icon.transform.parent = this.materialParent.transform;
                icon.transform.localScale = Vector3.one;
                icon.transform.localPosition = Vector3.zero;

                //合計の値段を計算
                totalPrice = totalPrice + monster.basePrice;

                Debug.Log("saleMuId [" + saleMuId + "], rareCode [" + monster.rareCode + "]");

                //ハイレアのフラグを立てる
                if (monster.rareCode >= RareCode.RARE_4)
                {
                    // The flags are only ever set, never cleared, so one matching monster is
                    // enough to show its warning. The comparison relies on the numeric order of
                    // RareCode values.
                    hasHighRareMonster = true;
                }
                //育成中のフラグを立てる
                if (monster.monsterCategoryCode == MonsterCategoryCode.LEVEL_UP)
                {
                    hasTrainingMonster = true;
                }
                //パワーアップ下限のフラグを立てる
                if (monster.monsterCategoryCode == MonsterCategoryCode.PARAM_POWER_UP || monster.monsterCategoryCode == MonsterCategoryCode.ACTION_SKILL_LEVEL_UP)
                {
                    // Either power-up category raises the same single flag.
                    hasPowerUpMonster = true;
                }
            } // foreach (long saleMuId in saleMuIdList)

            // materialParent must also carry a UIGrid. Reposition arranges the newly added icons.
            UIGrid grid = materialParent.GetComponent<UIGrid>();
            grid.repositionNow = true;
            grid.Reposition();

            //合計のゴールドを表記
            string text = ExLocalization.Get("Menu_Monster_Sale_ConfirmDialogDetail");
            // Replaces the "[TotalSaleGold]" tag in the localized template with the readable form
            // of the total.
            text = ReplaceTagText.ReplaceText(text, "[TotalSaleGold]", MenuUtil.GetReadableNumberText(totalPrice));
            this.detailLabel.text = text;

            //対象モンスター属性警告テキストを非表示にする
            this.warningObjList.ForEach((obj) => { obj.SetActive(false); });

            //警告を表示
            if (hasHighRareMonster)
            {
                // The enum values map to list indices HIGH_RARE=0, TRAINING=1 and POWER_UP=2, so
                // warningObjList needs at least three entries in that order. More than one warning
                // can be shown at once.
                this.warningObjList[(int)SALE_WARNING_TYPE.HIGH_RARE].SetActive(true);
            }
            if (hasTrainingMonster)
            {
                this.warningObjList[(int)SALE_WARNING_TYPE.TRAINING].SetActive(true);
            }
            if (hasPowerUpMonster)
            {
                this.warningObjList[(int)SALE_WARNING_TYPE.POWER_UP].SetActive(true);
            }
            // Lays out the warning grid again after the visibility changes above.
            this.warningGrid.repositionNow = true;
            this.warningGrid.Reposition();
        }

    }
}
