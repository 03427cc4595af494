/*
 * Fills one time-attack list button from a master packet and passes its taps and long presses to
 * the TimeAttackTopUIManager instance fetched in Awake. SetInformation sets the icon and name. An
 * open entry then shows the NEW mark and the remaining-time text; a closed entry is greyed out and
 * shows the closed explanation. The frame is tinted by the monster's attribute and darkened when
 * the entry is closed. GetAfterDateStr turns the time left before viewEndDate into a localized
 * minutes, hours or days text.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Menu.Common.Data;
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.TimeAttack
{
    public class TimeAttackBtnInfo : MonoBehaviour
    {
        // モンスター画像
        [SerializeField]
        private MonsterIcon monsterIcon;

        // NEWアイコン
        [SerializeField]
        private GameObject newIcon;

        // タイムアタック名テキスト
        [SerializeField]
        private UILabel timeAttackStageNameLabel;

        // 残り時間テキスト
        [SerializeField]
        private UILabel afterDateLabel;

        // 説明テキスト
        [SerializeField]
        private UILabel explainLabel;

        // 枠用スプライト
        [SerializeField]
        private UISprite btnFrameSprite;

        // レース説明テキスト
        [SerializeField]
        private UILabel closeExplainLabel;

        // ボタンオブジェクト
        [SerializeField]
        private UIButton timeAttackButton;

        // タイムアタック画面UIマネージャ
        private TimeAttackTopUIManager timeAttackTopUIManager;

        // タイムアタック情報（マスタ）
        public TimeAttackMasterPacket timeAttackMasterPacket;

        // ボタン枠の色（属性からそのまま取得できないので”作小変蔵”)
        // 0:火 1:水 2:無 3:光 4:闇 5:土 6:風
        private static List<Color> AttributeToMapList = new List<Color>
        {
            new Color32(255, 122, 122, 255),
            new Color32(122, 255, 249, 255),
            new Color32(181, 255, 158, 255),
            new Color32(255, 173, 99, 255),
            new Color32(255, 255, 255, 255),
            new Color32(255, 240, 112, 255),
            new Color32(255, 161, 245, 255)
        };

        // Use this for initialization
        private void Awake()
        {
            // The manager is fetched here so that the tap and hold handlers below have a target.
            this.timeAttackTopUIManager = TimeAttackTopUIManager.Instance;
        }

        /// <summary>
        /// タイムアタック情報を設定
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="isOpen"></param>
        public void SetInformation(TimeAttackMasterPacket packet, bool isOpen = true)
        {
            // The packet is stored in a public field, so the top manager can read which entry was
            // tapped when this component passes itself to OnTapTimeAttackBtn.
            this.timeAttackMasterPacket = packet;

            this.monsterIcon.InitializeFromMonsterId(packet.monsterId);
            this.monsterIcon.SetObjectActiveInfo(false);

            this.timeAttackStageNameLabel.text = packet.timeAttackName;
            this.explainLabel.text = string.Empty;

            if (isOpen)
            {
                // 通常時
                var playerStageDictionary = MenuUIInfo.getInstance().PlayerStageRecordDictionary;
                // NEW is shown while the player has no stage record for the entry's raceSeriesId.
                this.newIcon.SetActive(!playerStageDictionary.ContainsKey(packet.raceSeriesId));

                this.afterDateLabel.text = GetAfterDateStr(packet);
            }
            else
            {
                // 閉鎖時
                this.monsterIcon.SetColor(MenuConstants.MONSTER_BOX_MONSTER_ICON_INACTIVE_COLOR);
                this.timeAttackStageNameLabel.color = Color.gray;
                // All three button states are set to gray, so a closed button does not change tint
                // on hover or press.
                this.timeAttackButton.defaultColor = Color.gray;
                this.timeAttackButton.hover = Color.gray;
                this.timeAttackButton.pressed = Color.gray;
                this.explainLabel.gameObject.SetActive(false);
                this.afterDateLabel.gameObject.SetActive(false);
                this.closeExplainLabel.text =
                    ExLocalization.Get("Menu_Home_Time_Attack_Top_Close_Explain");
                this.closeExplainLabel.gameObject.SetActive(true);
                this.newIcon.SetActive(false);
            }

            // A monster id of -1, or an id not found in the master data, leaves the frame's
            // existing color unchanged.
            if (packet.monsterId != -1)
            {
                var monsterMasterDictionary = MasterDataContainer.GetInstance().MonsterMasterDictionary;
                if (monsterMasterDictionary.ContainsKey(packet.monsterId))
                {
                    var monsterMasterPacket = monsterMasterDictionary[packet.monsterId];
                    // The attribute code is cast to int and used as the list index, so it must be
                    // between 0 and 6.
                    this.btnFrameSprite.color = AttributeToMapList[(int)monsterMasterPacket.attributeTypeCode];
                    if (!isOpen)
                    {
                        // Colors multiply channel by channel, and Color.gray is 0.5 with alpha 1.
                        // A fire frame at (255,122,122) therefore becomes about (128,61,61), still
                        // fully opaque.
                        this.btnFrameSprite.color *= Color.gray;
                    }
                }
            }
        }

        /// <summary>
        /// タイムアタックボタンをタップ
        /// </summary>
        public void OnTapTimeAttackButton()
        {
            // The tap handler passes this component itself, so the manager can read its
            // timeAttackMasterPacket.
            this.timeAttackTopUIManager.OnTapTimeAttackBtn(this);
        }

        /// <summary>
        /// モンスターアイコン長押し
        /// </summary>
        public void OnHoldMonsterIcon()
        {
            // A long press only forwards the monster id. It is -1 when the entry has no monster.
            this.timeAttackTopUIManager.OnHoldMonsterIcon(this.timeAttackMasterPacket.monsterId);
        }

        /// <summary>
        /// バトルに残された時間を「残り時間～」の文言に変換して返却
        /// </summary>
        /// <param name="packet">タイムアタック情報マスタ</param>
        /// <returns></returns>
        private static string GetAfterDateStr(TimeAttackMasterPacket packet)
        {
            // The text stays empty when the end time has already passed.
            var afterDataStr = string.Empty;

            // 現在時間（サーバ）
            var nowDateTime = DateTimeUtil.Instance.NowDateTime;

            // 終了時間
            var endDateTime = packet.viewEndDate;

            // The subtraction gives a TimeSpan, and each branch cuts off the fraction with an int
            // cast. For example, 45 minutes left gives "45" minutes, 90 minutes gives "1" hour,
            // and 2.5 days gives "2" days.
            var afterDate = endDateTime - nowDateTime;
            // If exactly zero time is left, both of the first two tests fail, so the hours branch
            // runs and gives 0 hours.
            if (afterDate.TotalMilliseconds < 0)
            {
                // バグレポードNo.391でこの処理は通らない想定と判断した
            }
            else if (afterDate.TotalMilliseconds > 0 && afterDate.TotalHours < 1)
            {
                // 残り1時間未満
                afterDataStr = ReplaceTagText.ReplaceKey(
                    "Menu_Race_AfterMinutes",
                    "[Minute]",
                    string.Format("{0}", (int)afterDate.TotalMinutes));
            }
            else if (afterDate.TotalDays < 1)
            {
                // 残り1日未満
                afterDataStr = ReplaceTagText.ReplaceKey(
                    "Menu_Race_AfterHours",
                    "[Hour]",
                    string.Format("{0}", (int)afterDate.TotalHours));
            }
            else
            {
                // 上記以上
                afterDataStr = ReplaceTagText.ReplaceKey(
                    "Menu_Race_AfterDays",
                    "[Day]",
                    string.Format("{0}", (int)afterDate.TotalDays));
            }

            return afterDataStr;
        }
    }
}
