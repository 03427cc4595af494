/*
 * Fills one race-series button shown under a stage. init stores the schedule, series, the player's
 * record and the half-stamina flag. It then sets the name, stamina cost, round count, new and
 * clear marks, trophy icon and background, best time, attribute icons and a layout that depends on
 * play type. Cost is computed from the stored series and the current race mode, so init must store
 * its fields before reading it. initFromClass rebuilds this button from another instance's data,
 * taps go to RaceStageSelectUIManager, and Update applies a one-shot position and scale reset.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Codes;
using System.Collections.Generic;
using UnityEngine;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Race;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.Race.StageSelect
{
    /// <summary>
    /// ステージ選択画面 サブボタン情報
    /// </summary>
    public class StageSelectSubButtonInfo : MonoBehaviour
    {
        #region Constant Field

        /// <summary>トロフィーアイコン名:プラチナ</summary>
        private const string TROPHY_ICON_PLATINUM_SPRITE_NAME         = "TrophyIconPlatinum";

        /// <summary>トロフィーアイコン名:ゴールド</summary>
        private const string TROPHY_ICON_GOLD_SPRITE_NAME         = "TrophyIconGold";

        /// <summary>トロフィーアイコン名:シルバー</summary>
        private const string TROPHY_ICON_SILVER_SPRITE_NAME       = "TrophyIconSilver";

        /// <summary>トロフィーアイコン名：ブロンズ</summary>
        private const string TROPHY_ICON_BRONZE_SPRITE_NAME     = "TrophyIconBronze";

        /// <summary>トロフィーアイコン名：無し</summary>
        private const string TROPHY_ICON_NONE_SPRITE_NAME     = "TrophyIconNone";
        #endregion //Constant Field

        #region UI Field

        ///== サブボタンエリアUI部品 ==//

        ///<summary> ボタン用オブジェクト </summary>
        [SerializeField]
        private GameObject stageSelectSubButtonObj;

        /// <summary>大会名を表示する</summary>
        [SerializeField]
        private UILabel tournamentNameLabel;

        /// <summary>シングルプレイ時の背景に使うオブジェクトのリスト</summary>
        [SerializeField]
        private List<GameObject> backGroundObjListForSinglePlay;

        /// <summary>マルチプレイ時の背景に使うオブジェクトのリスト</summary>
        [SerializeField]
        private List<GameObject> backGroundObjListForMultiPlay;

        /// <summary>最速レコードを表示する(周回トライアルの場合のみ）</summary>
        [SerializeField]
        private UILabel recordLabel;

        /// <summary>参加費を表示する</summary>
        [SerializeField]
        private UILabel costLabel;

        /// <summary>New表示オブジェクト</summary>
        [SerializeField]
        private GameObject newSpriteObj;

        /// <summary>コースクリアオブジェクト</summary>
        [SerializeField]
        private GameObject courceClearObj;

        /// <summary>実績（トロフィー表示）</summary>
        [SerializeField]
        private GameObject achievementObj;

        ///== 属性表示系 ==//

        /// <summary>属性一覧</summary>
        [SerializeField]
        private GameObject[] attributeTypeList;

        /// <summary>属性一覧を表示する領域</summary>
        [SerializeField]
        private UIGrid attributeAreaGrid;

        /// <summary>Race回数</summary>
        [SerializeField]
        private UILabel raceNumLabel;

        /// <summary>暫定タイム情報領域</summary>
        [SerializeField]
        private GameObject standardTimeInfoAreaObj;

        /// <summary>UIマネージャー</summary>
        [SerializeField]
        private RaceStageSelectUIManager uiManager;

        #endregion  //UI Field

        #region Private Field

        /// <summary>参加費の定義</summary>
        const string COST_ID = "Menu_Race_Cost";

        /// <summary>ステージスケジュールパケット</summary>
        private StageSchedulePacket stageSchedulePacket;

        /// <summary>レーシングシリーズパケット</summary>
        private RaceSeriesPacket raceSeriesPacket;

        /// <summary>レーシングシリーズパケット」結果記録パケット</summary>
        private PlayerRaceSeriesRecordPacket playerRaceSeriesRecordPacket;

        /// <summary>半スタミナかどうか</summary>
        private bool isHalfStamina;

        /// <summary>
        /// ボタン表示位置
        /// </summary>
        private readonly Vector3 BUTTON_POSITION = new Vector3(0, -10, 0);
        
        #endregion //Private Field

        #region プロパティアクセサ

        /// <summary>
        /// StageSchedule
        /// </summary>
        public StageSchedulePacket StageSchedule
        {
            get { return this.stageSchedulePacket; }
            set { this.stageSchedulePacket = value; }
        }

        /// <summary>
        /// RaceSeries
        /// </summary>
        public RaceSeriesPacket RaceSeries
        {
            get { return this.raceSeriesPacket; }
            set { this.raceSeriesPacket = value; }
        }

        /// <summary>
        /// PlayerRaceRecord
        /// </summary>
        public PlayerRaceSeriesRecordPacket RaceSeriesRecord
        {
            get { return this.playerRaceSeriesRecordPacket; }
            set { this.playerRaceSeriesRecordPacket = value; }
        }

        /// <summary>
        /// 大会ID
        /// </summary>
        public int TournamentId
        {
            get
            {
                // -1 when no series has been assigned.
                return this.RaceSeries != null ? this.RaceSeries.raceSeriesId : -1;
            }
        }

        /// <summary>
        /// 参加費
        /// </summary>
        public int Cost
        {
            get
            {
                MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
                // Guests in party play always show a cost of 0, whatever the series or campaign.
                if(menuUIInfo.RaceMode == MenuUIInfo.RACE_MODE.PARTY_PLAY &&
                    menuUIInfo.RaceOwnerGuest == MenuUIInfo.RACE_OWNER_GUEST.GUEST)
                {
                    // ゲスト側の場合はスタミナコストは0固定
                    return 0;
                }
                // Half stamina uses integer division, so a cost of 15 becomes 7. Without a series
                // the result is -1.
                return this.RaceSeries != null ? isHalfStamina ? this.RaceSeries.staminaCost / 2 : this.RaceSeries.staminaCost : -1;
            }
        }

        /// <summary>
        /// サブボタンの位置情報と拡大率を更新するかどうか
        /// </summary>
        public bool IsUpdateSubButtonPositionScale { private get; set; }

        #endregion //プロパティアクセサ

        #region Unityコールバック

        /// <summary>
        /// 1フレーム毎の更新処理
        /// </summary>
        private void Update()
        {
            // One-shot flag: it is cleared before the reset is applied, so the reset runs on the
            // next frame after the flag is set and not again until it is set anew.
            if (this.IsUpdateSubButtonPositionScale)
            {
                this.IsUpdateSubButtonPositionScale = false;
                
                this.stageSelectSubButtonObj.transform.localPosition = BUTTON_POSITION;
                this.stageSelectSubButtonObj.transform.localScale = Vector3.one;
            }
        }

        #endregion //Unityコールバック

        #region パブリックメソッド

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="stageSchedule">ステージスケジュールパケット</param>
        /// <param name="raceSeries">レーシングシリーズパケット</param>
        /// <param name="raceSeriesRecord">レーシングシリーズ記録パケット</param>
        /// <param name="isHalfStamina">半スタミナかどうか</param>
        public void init(StageSchedulePacket stageSchedule, RaceSeriesPacket raceSeries, PlayerRaceSeriesRecordPacket raceSeriesRecord, bool isHalfStamina)
        {
            // Fields are stored first because Cost, read below, depends on RaceSeries and
            // isHalfStamina. raceSeries must be non-null. raceSeriesRecord may be null, meaning
            // the series was never entered.
            this.StageSchedule = stageSchedule;
            this.RaceSeries = raceSeries;
            this.RaceSeriesRecord = raceSeriesRecord;
            this.isHalfStamina = isHalfStamina;

            // ボタンの内容
            this.tournamentNameLabel.text = RaceSeries.raceSeriesName;

            // 参加コスト
            string costText = ExLocalization.Get(COST_ID);
            // The label is the localized prefix, a space, then the cost as a whole number. A cost
            // of 7 gives the prefix followed by " 7".
            this.costLabel.text = costText + " " + string.Format("{0:D}", Cost);

            // レース回数
            raceNumLabel.text = raceSeries.allRoundNum + "R";

            // The trophy icon sprite is set on every path below, whether or not a record exists.
            UISprite achievementUiSprite = achievementObj.GetComponent<UISprite>();
            
            // レーシングシリーズの記録パケットがnullでない場合
            if (raceSeriesRecord != null)
            {
                // レーシングシリーズ1度も入っていない場合
                if (raceSeriesRecord.entryFlag == false)
                {
                    // 「NEW」スプライト表示
                    newSpriteObj.SetActive(true);
                }
                else
                {
                    // 非表示
                    newSpriteObj.SetActive(false);
                }

                // クリアフラグがonの場合
                if (raceSeriesRecord.clearFlag == true)
                {
                    // 「クリア」スプライト表示
                    courceClearObj.SetActive(true);
                }
                else
                {
                    // FALSEの場合は非表示
                    courceClearObj.SetActive(false);
                }

                // All backgrounds are hidden before one is chosen for a single, multi or party
                // series.
                backGroundObjListForSinglePlay.ForEach(obj => obj.SetActive(false));
                backGroundObjListForMultiPlay.ForEach(obj => obj.SetActive(false));

                // 周回トロフィー
                if(raceSeries.playTypeCode == PlayTypeCode.SINGLE || raceSeries.playTypeCode == PlayTypeCode.MULTI)
                {
                    // Single and multi series show the icon one rank below the trophy code.
                    // PLATINUM shows the gold icon, GOLD silver, SILVER bronze, and any other code
                    // the empty icon.
                    switch (raceSeriesRecord.raceSeriesTrophyCode)
                    {
                        case RaceSeriesTrophyCode.PLATINUM:
                            //  レース達成記録ﾌﾟﾗﾁﾅ
                            achievementUiSprite.spriteName = TROPHY_ICON_GOLD_SPRITE_NAME;
                            break;
                        case RaceSeriesTrophyCode.GOLD:
                            //  レース達成記録金
                            achievementUiSprite.spriteName = TROPHY_ICON_SILVER_SPRITE_NAME;
                            break;
                        case RaceSeriesTrophyCode.SILVER:
                            //  レース達成記録銀
                            achievementUiSprite.spriteName = TROPHY_ICON_BRONZE_SPRITE_NAME;
                            break;
                        default:
                            //  それ以外背景ノーマル
                            achievementUiSprite.spriteName = TROPHY_ICON_NONE_SPRITE_NAME;
                            break;
                    }

                    // The background index is the trophy code's integer value, and INVALID uses
                    // index 0. The list therefore needs an entry for every code value that can
                    // appear.
                    if (raceSeriesRecord.raceSeriesTrophyCode != RaceSeriesTrophyCode.INVALID)
                    {
                        // トロフィー
                        backGroundObjListForSinglePlay[(int)raceSeriesRecord.raceSeriesTrophyCode].SetActive(true);
                    }
                    else
                    {
                        // トロフィーが存在しない場合
                        backGroundObjListForSinglePlay[0].SetActive(true);
                    }
                }
                // パーティーレースのトロフィー
                else if(raceSeries.playTypeCode == PlayTypeCode.PARTY)
                {
                    // Party series show the icon matching the code. Any other code, including
                    // none, shows bronze.
                    switch (raceSeriesRecord.raceSeriesTrophyCode)
                    {
                        case RaceSeriesTrophyCode.PLATINUM:
                            //  レース達成記録ﾌﾟﾗﾁﾅ
                            achievementUiSprite.spriteName = TROPHY_ICON_PLATINUM_SPRITE_NAME;
                            break;
                        case RaceSeriesTrophyCode.GOLD:
                            //  レース達成記録金
                            achievementUiSprite.spriteName = TROPHY_ICON_GOLD_SPRITE_NAME;
                            break;
                        case RaceSeriesTrophyCode.SILVER:
                            //  レース達成記録銀
                            achievementUiSprite.spriteName = TROPHY_ICON_SILVER_SPRITE_NAME;
                            break;
                        default:
                            //  それ以外背景ノーマル
                            achievementUiSprite.spriteName = TROPHY_ICON_BRONZE_SPRITE_NAME;
                            break;
                    }

                    // Party backgrounds are offset by one: the index is the code's value plus 1,
                    // and INVALID uses index 1. Index 0 is used only when there is no record at
                    // all.
                    if (raceSeriesRecord.raceSeriesTrophyCode != RaceSeriesTrophyCode.INVALID)
                    {
                        // トロフィー
                        backGroundObjListForMultiPlay[(int)raceSeriesRecord.raceSeriesTrophyCode + 1].SetActive(true);
                    }
                    else
                    {
                        // トロフィーが存在しない場合
                        backGroundObjListForMultiPlay[1].SetActive(true);
                    }
                }

                // 暫定表示
                float raceRecord = raceSeriesRecord.raceRecord;
                
                Debug.Log("raceRecord [" + raceRecord + "], trophyCode [" + raceSeriesRecord.raceSeriesTrophyCode + "]");
                // Only a positive record counts as a best time. It is converted with
                // LapTime.ConverLapTime and inserted into the localized template; otherwise the
                // label is emptied.
                if (raceRecord > 0)
                {
                    string recordText = ReplaceTagText.ReplaceKey("Menu_Race_BestTime", "[RaceBestTime]", LapTime.ConverLapTime(raceRecord));
                    this.recordLabel.text = recordText;
                }
                else
                {
                    // レコード表示してない時は空文字を代入
                    this.recordLabel.text = string.Empty;
                }
            }
            else
            {
                // トロフィー非表示
                achievementUiSprite.spriteName = TROPHY_ICON_NONE_SPRITE_NAME;

                // 「NEW」スプライト表示
                newSpriteObj.SetActive(true);
            
                // 「クリア」スプライト非表示
                courceClearObj.SetActive(false);

                this.recordLabel.text = string.Empty;

                // 背景設定
                if (raceSeries.playTypeCode == PlayTypeCode.SINGLE || raceSeries.playTypeCode == PlayTypeCode.MULTI)
                {
                    // Without a record, both play-type groups use the background at index 0 of
                    // their list.
                    backGroundObjListForSinglePlay[0].SetActive(true);
                }
                else if (raceSeries.playTypeCode == PlayTypeCode.PARTY)
                {
                    backGroundObjListForMultiPlay[0].SetActive(true);
                }
            }

            // 属性
            foreach (GameObject go in attributeTypeList)
            {
                // All attribute icons are hidden first so that only the series' own codes stay
                // visible.
                go.SetActive(false);
            }

            List<AttributeTypeCode> attributeTypeCodeList = raceSeries.attributeTypeCodeList;
            foreach (AttributeTypeCode attributeTypeCode in attributeTypeCodeList)
            {
                // Each code's integer value indexes attributeTypeList directly, so the array must
                // cover every code a series can carry.
                attributeTypeList[((int)attributeTypeCode)].SetActive(true);
            }

            // Asks the grid to re-lay out the icons that are now active.
            attributeAreaGrid.repositionNow = true;
            //シングル、周回ではRaceｓの前に表示される属性の位置を少しずらしてるので表示位置を警戒しておく
            //パーティーだとcostとRaceｓの前に表示される属性の位置を少しずらしてるので表示位置を警戒しておく
            if (raceSeries.playTypeCode == PlayTypeCode.SINGLE || raceSeries.playTypeCode == PlayTypeCode.MULTI)
            {
                // Single and multi series shift the attribute grid left and show the standard time
                // area. Party series shift it right and hide that area.
                attributeAreaGrid.gameObject.transform.localPosition = new Vector3(-20, 0, 0);
                standardTimeInfoAreaObj.SetActive(true);
            }
            else if (raceSeries.playTypeCode == PlayTypeCode.PARTY)
            {
                attributeAreaGrid.gameObject.transform.localPosition = new Vector3(20, 0, 0);
                standardTimeInfoAreaObj.SetActive(false);
            }
        }

        /// <summary>
        /// 初期化処理(クラスコピー用)
        /// </summary>
        /// <param name="subBtnInfo">サブボタン情報</param>
        public void initFromClass(StageSelectSubButtonInfo subBtnInfo)
        {
            // Passes the source's private isHalfStamina, which is allowed because both objects are
            // the same class, so the copy halves its cost the same way.
            this.init(subBtnInfo.StageSchedule, subBtnInfo.RaceSeries, subBtnInfo.RaceSeriesRecord, subBtnInfo.isHalfStamina);
        }

        /// <summary>
        /// 大会選択ボタンタップ時の処理
        /// </summary>
        public void OnTapProc()
        {
            // The tap is forwarded with this button as the argument. If no UI manager is assigned,
            // the tap does nothing.
            if (this.uiManager != null)
            {
                this.uiManager.OnTapStageSelectSubBtn(this);
            }
        }

        /// <summary>
        /// 大会情報ボタンタップ時の処理
        /// </summary>
        public void OnTapInformation()
        {
            // Same forwarding as OnTapProc, but for the information button.
            if (this.uiManager != null)
            {
                this.uiManager.OnTapStageSelectSubInformationBtn(this);
            }
        }

        #endregion //パブリックメソッド
    }
}
