/*
 * Drives one stage button on the stage-select list. init takes a stage schedule and the player's
 * stage record, then fills in the stage name, button sprite, attribute icon and status sprites
 * (coming soon, new, clear, perfect clear, no continue). It also collects the rule lines that
 * apply (entry rule, special campaign, party size) into displayRuleTypes. After that, Update
 * refreshes the countdown and campaign text every frame and, when two or more rule lines apply,
 * cross-fades between them on a timer. The timer, crossFadeTargetNum and the tween finish callback
 * share state, so a new fade starts only after the last one reports finished. IsToggleEnabled and
 * IsHalfStamina expose what init decided to callers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Menu.Race.StageSelect
{
	/// <summary>
	/// ステージ選択画面 ステージボタン情報.
	/// </summary>
	public class StageSelectButtonInfo : BaseListItem
	{
        /// <summary>
        /// Rule lines that share one spot on the button. GetDisplayRuleWidget maps each to its own
        /// container widget, and displayRuleTypes holds the ones in use, in the order init added
        /// them.
        /// </summary>
        public enum DISPLAY_RULE_TYPE
        {
            EntryRule1,
            EntryRule2,
            PartyNum,
        }
        #region Constant Field

        /// <summary>「～日間無料開催中」の置換文字列タグ</summary>
        private const string AFTER_DATE_STR_TAG = "Menu_Race_DayOfTheWeekLimitedRace";

        /// <summary>属性アイコン名：不明</summary>
        private const string ATTRIBUTE_ICON_NAME_INVALID = "icon99";

		/// <summary>クエスト終了時刻差分閾値(日単位)</summary>
		private const double EVENT_RACE_AFTER_DAY_DISPLAY_DAYS = 10;

        /// <summary>
        /// Seconds a rule line stays shown before the next cross-fade starts. timer begins at this
        /// value and is reset to it each time a fade is started.
        /// </summary>
        private const float CROSS_FADE_INTERVAL_SECONDS = 2.0f;

        /// <summary>
        /// Tween group given to both cross-fade tweens in crossFadeRule.
        /// </summary>
        private const int EXECLUDE_TWEEN_GROUP = 300;

        #endregion //Constant Field

        #region UI Target

        /// <summary>アタッチするボタンのオブジェクト</summary>
        [SerializeField]
		private GameObject buttonAreaObj;

        /// <summary>アタッチするサブボタンのオブジェクト</summary>
        [SerializeField]
        private GameObject subStageScrollViewObj;

        /// <summary>アタッチするサブメニューのオブジェクト</summary>
        [SerializeField]
        private GameObject subMenuGridObj;

		/// <summary>特殊ボタン用 付加スプライト</summary>
		[SerializeField]
		private GameObject btnSpriteObj;

		/// <summary>特殊ボタン用 ステージ名ラベル</summary>
		[SerializeField]
		private UILabel stageNameLabel;
		
		/// <summary>「COMMING SOON」のスプライトオブジェクト</summary>
		[SerializeField]
		private GameObject commingSoonObj;
		
		/// <summary>「NEW」のスプライトオブジェクト</summary>
		[SerializeField]
		private GameObject newSpriteObj;
		
		/// <summary>「クリア」スプライトオブジェクト</summary>
		[SerializeField]
		private GameObject stageClearObj;
		
		/// <summary>「全クリア」スプライトオブジェクト</summary>
		[SerializeField]
		private GameObject stagePerfectClearObj;
		
		/// <summary>「コンティニュー不可(RUSH)」スプライトオブジェクト</summary>
		[SerializeField]
		private GameObject noContinueObj;

		/// <summary>ステージ状態項目出力テーブル</summary>
		[SerializeField]
		private UITable stageStatusTable;

		/// <summary>属性のスプライト</summary>
		[SerializeField]
		private UISprite attributeSprite;

        /// <summary>参加条件1のWidget</summary>
        [SerializeField]
        private UIWidget entryRule1ContainerWidget;

        /// <summary>参加条件2のWidget</summary>
        [SerializeField]
        private UIWidget entryRule2ContainerWidget;

        /// <summary>パーティー人数のWidget</summary>
        [SerializeField]
        private UIWidget partyNumContainerWidget;

        /// <summary>参加条件1のラベル</summary>
        [SerializeField]
        private UILabel entryRule1Label;

        /// <summary>参加条件2のラベル</summary>
        [SerializeField]
        private UILabel entryRule2Label;

        /// <summary>パーティー人数のラベル</summary>
        [SerializeField]
        private UILabel partyNumLabel;

        /// <summary>パーティー人数ラベル（固定文面）</summary>
        [SerializeField]
        private UILabel partyNumFixLabel;

        /// <summary>キャンペーン情報オブジェクト</summary>
        [SerializeField]
        private GameObject campaignInfoAreaObj;
		
		/// <summary>キャンペーン情報ラベル</summary>
		[SerializeField]
		private UILabel campaignLabel;
		
		/// <summary>「～日間無料開催中」ラベル</summary>
		[SerializeField]
		private UILabel afterDateLabel;

		/// <summary>ボタンTween用 拡縮オブジェクト</summary>
		[SerializeField]
		private GameObject tweenScaleObj;

        /// <summary>アタッチするサブメニューの背景</summary>
        [SerializeField]
        private UISprite subStageBackground;

        /// <summary>サブメニューの表示領域用スクロールバー</summary>
        [SerializeField]
        private UIScrollBar subStageScrollBar;

		#endregion //UI Target

		#region Private Field

        /// <summary>キャンペーン名</summary>
        private string campaignStr;

		/// <summary>キャンペーン終了時間</summary>
		private DateTime campaignEndTime;

        /// <summary>スケジュールパケット</summary>
        private SchedulePacket schedulePacket;

        /// <summary>エクストラ系</summary>
        private DateTime specialCampaignEndTime;

        /// <summary>
        /// Set by init or updateEntryRuleText when two or more rule lines are in use. Update only
        /// runs the fade timer while this is true.
        /// </summary>
        private bool isCrossFade;

        /// <summary>
        /// Index into displayRuleTypes of the rule line currently faded in. crossFadeRule advances
        /// it and wraps it to 0, and updateEntryRuleText clamps it after an entry is removed.
        /// </summary>
        private int crossFadeTargetNum;

        /// <summary>
        /// init appends entries in the order EntryRule1, EntryRule2, PartyNum as each applies. The
        /// list only shrinks when updateEntryRuleText drops an expired EntryRule2.
        /// </summary>
        private List<DISPLAY_RULE_TYPE> displayRuleTypes = new List<DISPLAY_RULE_TYPE>();

        /// <summary>
        /// Tweens of the running fade: this one raises the next widget to alpha 1, and
        /// previousTweenAlpha lowers the outgoing widget to 0.
        /// </summary>
        private TweenAlpha targetTweenAlpha;

        private TweenAlpha previousTweenAlpha;

        /// <summary>
        /// Goes false when a fade starts and back to true when a tween finish callback fires. While
        /// it is false, Update leaves the timer paused, so it never starts a new fade on top of a
        /// running one.
        /// </summary>
        private bool isFinishedTween = true;

        /// <summary>
        /// Counts down by Time.deltaTime in Update. The first fade starts once it has run down from
        /// its initial two seconds.
        /// </summary>
        private float timer = CROSS_FADE_INTERVAL_SECONDS;
		#endregion //Private Field

        #region プロパティアクセサ

        /// <summary>Button情報オブジェクト</summary>
        public GameObject ButtonInfoObj
		{
			get{ return gameObject; }
		}

        /// <summary>SubButtonを集約したオブジェクト</summary>
        public GameObject SubStageScrollViewObj
        {
            get
            {
                return this.subStageScrollViewObj;
            }
        }

        /// <summary>Sub Menu List Grid</summary>
        public GameObject SubMenuGridObj
        {
            get
            {
                return this.subMenuGridObj;
            }
        }

		/// <summary>装飾追加スプライトオブジェクト</summary>
		public GameObject BtnSpriteObj
		{
			get { return btnSpriteObj; }
		}

		/// <summary>「クリア」スプライトオブジェクト</summary>
		public GameObject StageClearObj
		{
			get { return stageClearObj; }
		}

		/// <summary>「全クリア」スプライトオブジェクト</summary>
		public GameObject StagePerfectClearObj
		{
			get { return stagePerfectClearObj; }
		}

		/// <summary>ボタンTween用 拡縮オブジェクト</summary>
		public GameObject TweenScaleObj
		{
			get { return tweenScaleObj; }
		}

        /// <summary>Sub Scroll Bar</summary>
        public UIScrollBar SubStageScrollBar
        {
            get { return subStageScrollBar; }
        }

        /// <summary>
        /// 「半スタミナコースかどうか」
        /// isHalfStamina == trueなら半スタミナ
        /// </summary>
        public bool IsHalfStamina
        {
            get;
            private set;
        }

		/// <summary>
		/// ステージID
		/// </summary>
		public int StageId
		{
			// -1 means no schedule has been assigned yet, for example before init runs.
			get{ return StageSchedule != null ? StageSchedule.stageId : -1; }
		}
        
        /// <summary>
        /// ステージスケジュール
        /// </summary>
        public StageSchedulePacket StageSchedule
        {
            get;
            private set;
        }

        /// <summary>
        /// ステージ・レーシングシリーズのリスト(やっぱり簡易的に)
        /// </summary>
        public List<RaceSeriesPacket> RaceSeriesList
        {
            get
            {
                // Null when init has not run or the schedule has no stage packet. Otherwise it
                // returns the stage's own list object.
                if(StageSchedule == null || StageSchedule.stagePacket == null)
                {
                    return null;
                }
                else
                {
                    return StageSchedule.stagePacket.raceSeriesPacketList;
                }
            }
        }
        
        /// <summary>
        /// ステージの記録パケット
        /// </summary>
        public PlayerStageRecordPacket StageRecord
        {
            get;
            private set;
        }

        /// <summary>
        /// 「ボタンが押せる一連の状態」であるかどうか。
        /// 
        /// 「オブジェクトのアクセス権」の事を指すわけではない。
        /// これが有効か有効でないかでUIの動きを変更する。(ToggleIfAvailable、現在の実装ではCommingSoonが右端に移動するだけ)
        /// この値はMenuUIInfoの値を更新しない。次の画面遷移への伝播にはStageSchedulePacket.entryFlagを変更すること。
        /// </summary>
        public bool IsToggleEnabled
        {
            get;
            private set;
        }

        #endregion //プロパティアクセサ

        #region Unityコールバック

        /// <summary>
        /// Campaign area and countdown label start hidden. updateAfterDateText later decides
        /// whether to show them.
        /// </summary>
        private void Awake()
        {
            this.campaignInfoAreaObj.SetActive(false);
            this.afterDateLabel.gameObject.SetActive(false);
        }

        private void Update()
        {
            // Both refreshers run every frame, so the countdown text and the special-campaign rule
            // follow the clock without another init. updateAfterDateText returns at once until
            // init has set StageSchedule.
            updateEntryRuleText();
            updateAfterDateText();

            // The timer runs only between fades. With a 2 s interval and 0.5 s tweens, a new rule
            // line comes in roughly every 2.5 s.
            if (this.isCrossFade && this.isFinishedTween)
            {
                this.timer -= Time.deltaTime;
                if(this.timer <= 0f)
                {
                    crossFadeRule();
                    timer = CROSS_FADE_INTERVAL_SECONDS;
                }
            }
        }

        #endregion //Unityコールバック

        #region パブリックメソッド

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="stageSchedule">ステージスケジュールパケット</param>
        /// <param name="stageRecord">ステージ記録パケット</param>
        public void init(StageSchedulePacket stageSchedule, PlayerStageRecordPacket stageRecord)
        {
            // stageSchedule must be non-null and carry a stage packet. stageRecord may be null,
            // which is treated as a stage never entered.
            this.StageSchedule = stageSchedule;
            this.StageRecord = stageRecord;

            StagePacket stage = stageSchedule.stagePacket;

            this.stageNameLabel.text = stage.stageName;

            // Every rule label is cleared first because updateEntryRuleText, updateAfterDateText
            // and the expiry checks treat an empty label as a line not in use.
            this.entryRule1Label.text = string.Empty;
            this.entryRule2Label.text = string.Empty;
            this.afterDateLabel.text = string.Empty;
            this.partyNumLabel.text = string.Empty;
            this.partyNumFixLabel.text = string.Empty;

            // ボタン装飾スプライト
            // HACK: アプリ内に直書きの値を参照している
            if (stage.stageTypeCode == StageTypeCode.NORMAL)
            {
                // Only NORMAL and EVENT stages change the decoration and background sprites. Other
                // stage types keep whatever the button already had.
                this.btnSpriteObj.GetComponent<UISprite>().spriteName = "StageSelectNormal";				// ボタン装飾スプライト
                this.btnSpriteObj.GetComponent<UIButton>().normalSprite = "StageSelectNormal";				// ボタン背景スプライト
            }
            else if (stage.stageTypeCode == StageTypeCode.EVENT)
            {
                this.btnSpriteObj.GetComponent<UISprite>().spriteName = "StageSelectEvent";					// ボタン装飾スプライト
                this.btnSpriteObj.GetComponent<UIButton>().normalSprite = "StageSelectEvent";				// ボタン背景スプライト
            }

            // スケジュールパケット
            this.schedulePacket = stageSchedule.schedulePacket;

            // 参加条件
            EntryRulePacket entryRule = stage.entryRulePacket;

            // A stage without an entry rule adds no EntryRule1 line, so entryRule1Label stays
            // empty.
            if(entryRule != null)
            {
                this.entryRule1Label.text = entryRule.entryRuleText;
                this.displayRuleTypes.Add(DISPLAY_RULE_TYPE.EntryRule1);
            }

            // キャンペーン
            List<CampaignPacket> campaignPackets = StageSchedule.campaignPackets;
            DateTimeUtil dateTimeUtil = DateTimeUtil.Instance;
            // The current time is read once here. It is used both to filter campaigns and for the
            // coming-soon test further down.
            DateTime nowTime = dateTimeUtil.NowDateTime;
            // Reset before the loop so a stage with no active half-stamina campaign reports false.
            this.IsHalfStamina = false;

            if(campaignPackets != null)
            {
                foreach (CampaignPacket campaignPacket in campaignPackets)
                {
                    // Campaigns outside their window are skipped. Both bounds are inclusive, so a
                    // campaign counts as live at exactly its start or end time.
                    if(nowTime.CompareTo(campaignPacket.schedulePacket.startDate) < 0
                        || nowTime.CompareTo(campaignPacket.schedulePacket.endDate) > 0)
                    {
                        continue;
                    }

                    // キャンペーンオブジェクト
                    switch(campaignPacket.campaignTypeCode)
                    {
                        // Each of these four cases overwrites campaignStr and campaignEndTime, so
                        // if several are active the last one in the list wins. IsHalfStamina stays
                        // true once any half-stamina campaign was seen.
                        case CampaignTypeCode.HALF_STAMINA:
                            this.IsHalfStamina = true; //フラグ立て(外から見える情報に変更)
                            this.campaignStr = ExLocalization.Get("Menu_Race_StaminaHalf");
                            this.campaignEndTime = campaignPacket.schedulePacket.endDate;
                            break;
                        case CampaignTypeCode.EXP_DOUBLE:
                            this.campaignStr = ExLocalization.Get("Menu_Race_ExpDouble");
                            this.campaignEndTime = campaignPacket.schedulePacket.endDate;
                            break;
                        case CampaignTypeCode.GOLD_DOUBLE:
                            this.campaignStr = ExLocalization.Get("Menu_Race_GoldDouble");
                            this.campaignEndTime = campaignPacket.schedulePacket.endDate;
                            break;
                        case CampaignTypeCode.MEDAL_DOUBLE:
                            this.campaignStr = ExLocalization.Get("Menu_Race_MedalDouble");
                            this.campaignEndTime = campaignPacket.schedulePacket.endDate;
                            break;
                        // A special campaign fills the second rule line instead of the campaign
                        // area. Its end time drives the expiry check in updateEntryRuleText.
                        case CampaignTypeCode.SPECIAL_CAMPAIGN:
                            entryRule2Label.text = campaignPacket.showText;
                            this.displayRuleTypes.Add(DISPLAY_RULE_TYPE.EntryRule2);
                            specialCampaignEndTime = campaignPacket.schedulePacket.endDate;
                            break;
                        default:
                            //他のキャンペーンは表示しない
                            break;
                    }
                }
            }

            // The party-size line appears only in party-play mode. For example, a capacity of 4
            // gives "4" followed by the localized person unit.
            if (MenuUIInfo.getInstance().RaceMode == MenuUIInfo.RACE_MODE.PARTY_PLAY)
            {
                partyNumLabel.text = MenuUtil.GetPartyCapacity(stage.partyTypeCode).ToString() + ExLocalization.Get("Common_Unit_Person");

                partyNumFixLabel.text = ExLocalization.Get("Menu_Race_PartyType_Stage_Fix");

                this.displayRuleTypes.Add(DISPLAY_RULE_TYPE.PartyNum);
            }

			// 属性
			if(stage.attributeTypeCode != AttributeTypeCode.INVALID)
			{
				// The attribute code's value is zero-padded to two digits, so a value of 3 yields
				// "icon03". INVALID uses the fixed unknown icon instead.
				attributeSprite.spriteName = string.Format("icon{0:00}", (int)stage.attributeTypeCode);
			}
			else
			{
				attributeSprite.spriteName = ATTRIBUTE_ICON_NAME_INVALID;
			}

			//==================================================================
			// 状態別ステージボタン切替
			//==================================================================

			// コンティニュー不可
			if(stage.noContinue == true)
			{
				noContinueObj.gameObject.SetActive( true );
			}
			else
			{
				noContinueObj.gameObject.SetActive( false );
			}
            
            //周知・事前告知中ステージ
            // “このステージの開催日時”と “現在の日付時刻”の比較によって	
            // ”開催前”/”開催中”を区別する。
            // この機能を無効にする場合は、StagePacket.announce == falseにしているステージを全て”StartDate < DateTime.Now”にすればよい。 
            // HACK: アプリ内に直書きの値を参照している
			if (stageSchedule.stagePacket.announce == true && stageSchedule.schedulePacket.startDate.CompareTo(nowTime) > 0)
            {
				// An announced stage whose start is still in the future shows only COMING SOON.
				// Its new and clear marks are hidden and IsToggleEnabled is false.
				commingSoonObj.SetActive(true);

                newSpriteObj.SetActive(false);

				stageClearObj.SetActive(false);
				stagePerfectClearObj.SetActive(false);

                this.IsToggleEnabled = false;
            }
            else
            {
                // Every other stage, including one not announced whose start is still ahead, is
                // toggle-enabled and shows its record state.
                this.IsToggleEnabled = true;

				// アナウンスあり かつ 開催前のとき以外は「COMMING SOON」スプライトは表示しない
				commingSoonObj.SetActive(false);

                // ステージの記録パケットがNULLでない場合
                if (stageRecord != null)
                {
                    // ステージ1度も入っていない場合
                    if (stageRecord.entryFlag == false)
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
                    if (stageRecord.clearFlag == true)
                    {
                        // クリアフラグが立っている場合、ステージに紐付いているレースシリーズが証完全者(トロフィー３)か確認する

                        bool isTrophy3 = true;
                        
                        // ステージに紐付いているレースの配列
                        List<RaceSeriesPacket> raceSeriesList = stage.raceSeriesPacketList;

                        // Perfect clear needs every race series of the stage to pass two checks.
                        // If the series has a key series (keyRaceSeriesId not -1), that series
                        // must have a record with clearFlag set. The series' own record must also
                        // exist with a PLATINUM trophy. The first failure stops the loop, and a
                        // stage with no race series keeps isTrophy3 true.
                        MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
                        
                        // レースの記録パケットリスト
                        Dictionary<int, PlayerRaceSeriesRecordPacket> raceSeriesRecordDictionary = menuUIInfo.PlayerRaceSeriesRecordDictionary;

                        // レース回数分ループ or 証完全者でないと分かったらループ終了
                        foreach (RaceSeriesPacket raceSeries in raceSeriesList)
                        {
                            // 敵との対戦結果存在確認（keyRaceSeriesIdの有無で判定）
                            if (raceSeries.keyRaceSeriesId != -1)
                            {
                                Debug.Log(raceSeries.raceSeriesId + ":keyRaceSeriesId [" + raceSeries.keyRaceSeriesId + "]");

                                if (!raceSeriesRecordDictionary.ContainsKey(raceSeries.keyRaceSeriesId))
                                {
                                    // 存在しない場合はクリアしていないので証完全者でない
                                    isTrophy3 = false;
                                    break;
                                }

                                PlayerRaceSeriesRecordPacket enemyAiResult = raceSeriesRecordDictionary[raceSeries.keyRaceSeriesId];

                                if (!enemyAiResult.clearFlag)
                                {
                                    // 対戦結果クリア状態存在確認
                                    // クリアしていないので証完全者でない
                                    isTrophy3 = false;
                                    break;
                                }
                            }

                            // A series with no record of its own counts as not perfect, so missing
                            // records never produce a perfect clear.
                            if (raceSeriesRecordDictionary.ContainsKey(raceSeries.raceSeriesId))
                            {
                                // 存在する場合はトロフィーを確認していく
                                PlayerRaceSeriesRecordPacket record = raceSeriesRecordDictionary[raceSeries.raceSeriesId];

                                if (record.raceSeriesTrophyCode != RaceSeriesTrophyCode.PLATINUM)
                                {
                                    isTrophy3 = false;
                                    break;
                                }
                            }
                            else
                            {
                                // 存在しなかった場合は終了、証完全者でないフラグを立てる
                                isTrophy3 = false;
                                break;
                            }
                        }

                        // Once clearFlag is set, exactly one of the clear and perfect-clear
                        // sprites is shown.
                        if (isTrophy3)
                        {
                            // 「全クリア」スプライト表示
                            stageClearObj.SetActive(false);
							stagePerfectClearObj.SetActive(true);
                        }
                        else
                        {
                            stageClearObj.SetActive(true);
							stagePerfectClearObj.SetActive(false);
                        }
                    }
                    else
                    {
                        // FALSEの場合は非表示
						stageClearObj.SetActive(false);
						stagePerfectClearObj.SetActive(false);
                    }
                }
                else
                {
                    // ステージ1度も入っていない場合…も「NEW」スプライト表示
                    this.newSpriteObj.SetActive(true);

					stageClearObj.SetActive(false);
					stagePerfectClearObj.SetActive(false);
                }
            }

            // Re-laid out after the status sprites are toggled, so the table arranges the items
            // that ended up active.
            this.stageStatusTable.Reposition();

            // Called once here so the first frame already shows the countdown and the rule lines
            // in their current state, without waiting for Update.
            this.updateAfterDateText();
            updateEntryRuleText();
            
            // Two or more lines start the cross-fade cycle. With exactly one, its widget is made
            // fully visible because no fade will raise it. With none, no rule widget is touched.
            if (displayRuleTypes.Count >= 2)
            {
                this.isCrossFade = true;
            }
            else if (displayRuleTypes.Count == 1)
            {
                this.GetDisplayRuleWidget(displayRuleTypes[0]).alpha = 1f;
            }
        }

        /// <summary>
        /// サブメニューの表示エリアの矩形情報更新
        /// </summary>
        public void UpdateSubMenuAreaRect()
        {
            // 該当するサブメニューのRectを取得
            UIRect targetPanelRect = this.subStageBackground.GetComponent<UIRect>();

            // ローカル座標を退避しておく
            Vector3 localPosition = targetPanelRect.transform.localPosition;

            // メニューの高さからスプライトの高さを引いてさらにオフセットを引く
            // ゲームオブジェクトの高さが取れなかったのでハードコートしました。
            float rectHeight = this.buttonAreaObj.GetComponent<UIWidget>().height - this.btnSpriteObj.GetComponent<UISprite>().height - 65;

            // サイズを立て直し
            // NGUIのRectやPanelの都合でこのようなややこしい事になっています
            targetPanelRect.SetRect(0
                , -(60 - 5)	// おそらくサブボタンの一番上のオフセットと同じだと思ったからこの値にしてるだけ
                , this.subStageBackground.width
                , rectHeight);

            // ローカル座標を戻す
            targetPanelRect.transform.localPosition = localPosition;
        }

        #endregion //パブリックメソッド

        #region プライベートメソッド

        /// <summary>
        /// 「～日間無料開催中」テキスト更新
        /// </summary>
        private void updateAfterDateText()
        {
            // Nothing can be computed before init has set the schedule.
            if(StageSchedule == null)
            {
                return;
            }

            DateTimeUtil dateTimeUtil = DateTimeUtil.Instance;
            DateTime nowTime = dateTimeUtil.NowDateTime;
            string afterDate = string.Empty;
            // campaignStr is captured before the branches. An empty value hides the campaign area
            // at the end of this method.
            string displayCampaignStr = campaignStr;

            // ステージがイベント用
            if (StageSchedule.stagePacket.stageTypeCode == StageTypeCode.EVENT)
            {
                 // スケジュールタイプ
                switch (schedulePacket.scheduleTypeCode)
                {
                    // Event stages with a DIRECT or DAILY schedule count down to the schedule's
                    // end and write the label right away. Other schedule types leave the label as
                    // it was.
                    case ScheduleTypeCode.DIRECT:    // 期間限定
                    case ScheduleTypeCode.DAILY:         // 終日開催
                        TimeSpan ts = schedulePacket.endDate - nowTime;
                        this.afterDateLabel.text = GetEventAfterTimeStr(ts);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // A non-event stage without a campaign list returns here, leaving the label and
                // campaign area as they are.
                if (StageSchedule.campaignPackets == null)
                {
                    return;
                }
                
                // The special campaign's end is used while its rule text is still shown; otherwise
                // the last active campaign's end is used. If no such campaign was active,
                // campaignEndTime is still default(DateTime). The span is then negative and the
                // campaign area is hidden.
                DateTime endTime = string.IsNullOrEmpty(entryRule2Label.text) ? this.campaignEndTime : specialCampaignEndTime;

                // キャンペーン終了時刻と現在時刻の差を計算
                TimeSpan timeSpan = endTime - nowTime;

                // キャンペーン非表示判定
                if(timeSpan.TotalMilliseconds < 0)
                {
                    campaignInfoAreaObj.SetActive(false);
                    if (string.IsNullOrEmpty(afterDateLabel.text))
                    {
                        afterDateLabel.gameObject.SetActive(false);
                    }
                }
                else if(timeSpan.TotalMilliseconds > 0 && timeSpan.TotalHours < 1)
                {
                    // 1時間以内：「あと○○分」
                    afterDate = ReplaceTagText.ReplaceKey("Menu_Race_AfterMinutes", "[Minute]", string.Format("{0}", (int)timeSpan.TotalMinutes));
                }
                else if(timeSpan.TotalDays < 1)
                {
                    // 24時間以内：「あと○○時間」
                    afterDate = ReplaceTagText.ReplaceKey("Menu_Race_AfterHours", "[Hour]", string.Format("{0}", (int)timeSpan.TotalHours));
                }
                else if(timeSpan.TotalDays <= EVENT_RACE_AFTER_DAY_DISPLAY_DAYS)
                {
                    // 10日以内：「あと○○日」
                    afterDate = ReplaceTagText.ReplaceKey("Menu_Race_AfterDays", "[Day]", string.Format("{0}", (int)timeSpan.TotalDays));
                }
            }

            // Only non-event stages take afterDate here. Under an hour gives whole minutes, under
            // a day whole hours, and up to ten days whole days. For example, 26 hours is 1.08 days
            // and shows 1 day. An ended campaign or one more than ten days away leaves the text
            // empty. A span of exactly zero misses the minutes band, which needs more than zero,
            // and shows 0 hours.
            if (StageSchedule.stagePacket.stageTypeCode != StageTypeCode.EVENT)
            {
                this.afterDateLabel.text = afterDate;
            }
            // The label object is switched on whenever this point is reached, so its text alone
            // decides what appears.
            afterDateLabel.gameObject.SetActive(true);

            // 指定エリアに該当するキャンペーンが存在しない場合は処理終了
            if(string.IsNullOrEmpty(displayCampaignStr))
            {
                // Here the campaign area's visibility depends only on whether campaignStr has
                // text.
                campaignInfoAreaObj.SetActive(false);
                return;
            }
            else
            {
                campaignInfoAreaObj.SetActive(true);
            }
            
            // キャンペーン名
            this.campaignLabel.text = displayCampaignStr;
        }

        /// <summary>
        /// 残り時間文言の取得
        /// </summary>
        private string GetEventAfterTimeStr(TimeSpan ts)
        {
            // キャンペーン終了時刻と現在時刻の差を計算
            string afterDateStr = string.Empty;

            // Uses the same bands as the campaign countdown, except that a past end time shows 0
            // minutes instead of nothing. For example, 3.5 days left gives 3 days, and more than
            // ten days gives an empty string.
            if (ts.TotalMilliseconds < 0)
            {
                afterDateStr = ReplaceTagText.ReplaceKey("Menu_Race_AfterMinutes", "[Minute]", string.Format("{0}", 0));
            }
            else if (ts.TotalHours < 1)
            {
                // 1時間以内：「あと○○分」
                afterDateStr = ReplaceTagText.ReplaceKey("Menu_Race_AfterMinutes", "[Minute]", string.Format("{0}", (int)ts.TotalMinutes));
            }
            else if (ts.TotalDays < 1)
            {
                // 24時間以内：「あと○○時間」
                afterDateStr = ReplaceTagText.ReplaceKey("Menu_Race_AfterHours", "[Hour]", string.Format("{0}", (int)ts.TotalHours));
            }
            else if (ts.TotalDays <= EVENT_RACE_AFTER_DAY_DISPLAY_DAYS)
            {
                // 10日以内：「あと○○日」
                afterDateStr = ReplaceTagText.ReplaceKey("Menu_Race_AfterDays", "[Day]", string.Format("{0}", (int)ts.TotalDays));
            }
            return afterDateStr;
        }

        /// <summary>
        /// Drops the special-campaign line once specialCampaignEndTime has passed and rebuilds the
        /// cross-fade setup from the lines that remain. Does nothing while both entry rule labels
        /// are empty.
        /// </summary>
        private void updateEntryRuleText()
        {
            if (string.IsNullOrEmpty(entryRule1Label.text) && string.IsNullOrEmpty(entryRule2Label.text))
            {
                return;
            }

            if (!string.IsNullOrEmpty(entryRule2Label.text))
            {
                DateTimeUtil dateTimeUtil = DateTimeUtil.Instance;
                DateTime nowTime = dateTimeUtil.NowDateTime;
                // Once expired, the label is emptied, so on later frames this branch is skipped.
                if ((specialCampaignEndTime - nowTime).TotalMilliseconds < 0)
                {
                    entryRule2Label.text = string.Empty;
                    displayRuleTypes.Remove(DISPLAY_RULE_TYPE.EntryRule2);
                    isCrossFade = false;
                    // The index is clamped after removal. With [EntryRule1, EntryRule2, PartyNum]
                    // and index 2, two items remain and the index goes back to 0.
                    if (this.crossFadeTargetNum >= displayRuleTypes.Count)
                    {
                        this.crossFadeTargetNum = 0;
                    }

                    // Cross-fading resumes only if at least two lines remain. A single remaining
                    // line is forced to alpha 1 so it stays visible.
                    if (displayRuleTypes.Count >= 2)
                    {
                        this.isCrossFade = true;
                    }
                    else if (displayRuleTypes.Count == 1)
                    {
                        this.GetDisplayRuleWidget(displayRuleTypes[0]).alpha = 1f;
                    }
                }
            }
        }

        /// <summary>
        /// 参加条件差し替え
        /// </summary>
        private void crossFadeRule()
        {
            // Pauses the timer in Update until a tween finish callback sets this back to true.
            this.isFinishedTween = false;
            
            // The index advances with wraparound. With three lines and index 2, tmpNum is 2 and
            // the new index is 0, so widget 0 fades in over 0.5 s while widget 2 fades out.
            var tmpNum = this.crossFadeTargetNum;
            this.crossFadeTargetNum++;
            if (this.displayRuleTypes.Count <= this.crossFadeTargetNum)
            {
                this.crossFadeTargetNum = 0;
            }

            this.targetTweenAlpha = TweenAlpha.Begin(this.GetDisplayRuleWidget(this.displayRuleTypes[this.crossFadeTargetNum]).gameObject, 0.5f, 1f);
            this.targetTweenAlpha.SetOnFinished(new EventDelegate.Callback(OnFinishedTween));
            // シーン選択の背景スクロールとTweenを同時起動してる際は、TweenGroupを分けておかないとアニメーションが実行されなくなるので、専用のTweenGroupを割り振る(EXECLUDE_TWEEN_GROUP)
            this.targetTweenAlpha.tweenGroup = EXECLUDE_TWEEN_GROUP;

            this.previousTweenAlpha = TweenAlpha.Begin(this.GetDisplayRuleWidget(this.displayRuleTypes[tmpNum]).gameObject, 0.5f, 0f);
            this.previousTweenAlpha.SetOnFinished(new EventDelegate.Callback(OnFinishedTween));
            this.previousTweenAlpha.tweenGroup = EXECLUDE_TWEEN_GROUP;

            return;
        }

        /// <summary>
        /// Both tweens register this callback. Whichever finishes first re-enables the timer.
        /// </summary>
        private void OnFinishedTween()
        {
            this.isFinishedTween = true;
        }

        /// <summary>
        /// Maps a rule type to its container widget. Returns null for any value outside the three
        /// enum members.
        /// </summary>
        private UIWidget GetDisplayRuleWidget(DISPLAY_RULE_TYPE displayRuleType)
        {
            switch(displayRuleType)
            {
                case DISPLAY_RULE_TYPE.EntryRule1:
                    return this.entryRule1ContainerWidget;
                case DISPLAY_RULE_TYPE.EntryRule2:
                    return this.entryRule2ContainerWidget;
                case DISPLAY_RULE_TYPE.PartyNum:
                    return this.partyNumContainerWidget;
            }

            return null;
        }

        #endregion //プライベートメソッド
    }
}
