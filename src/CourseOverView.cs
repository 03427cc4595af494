/*
 * Draws a horizontal course map for the race UI. InitOverview turns the course summary into one
 * gauge sprite per landform segment, with joint markers between them, and places checkpoint icons;
 * setRunners then adds one pin per runner. Every frame, Update moves each pin and the player
 * cursor by mapping running positions through CalculateSummaryPos. While the race is running, it
 * also slides a next-navi panel in and out as the user player nears a boundary where the landform
 * attribute or effect changes. InitOverview has to run before setRunners, because it destroys the
 * pins and Update does nothing while pins is null.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.MonsterDash.Race;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Codes.DefineEvent;
using Gallerex.MonsterDash.TalkEvent;
using Gallerex.Coffee.Event;
using Gallerex.Coffee.Sound;
using Gallerex.Sdk.NguiEx;

/// <summary>
/// コースビュー.
/// 各レース開始、終了時に呼び出す
/// </summary>
public class CourseOverViewUI : MonoBehaviour
{
    /// <summary>
    /// インスタンス
    /// </summary>
    private static CourseOverViewUI instance = null;
    /// <summary>
    /// インスタンスを取得します.
    /// </summary>
    /// <value>インスタンス.</value>
    public static CourseOverViewUI Instance
    {
        get { return instance; }
    }
    /// <summary>
    /// ゲージフレーム
    /// </summary>
    [SerializeField]
    private GameObject gaugeFrame;
    /// <summary>
    /// ゲージオブジェクトのプレハブ
    /// </summary>
    [SerializeField]
    private Object gaugePrefab;
    /// <summary>
    /// チェックポイントを表すプレハブ
    /// </summary>
    [SerializeField]
    private Object checkpointPrefab;
    /// <summary>
    /// プレーヤーまたは、対戦相手を表すプレハブ
    /// </summary>
    [SerializeField]
    private Object pinPrefab;
    /// <summary>
    /// ゲージ分割フレームのプレハブ
    /// </summary>
    [SerializeField]
    private Object jointPrefab;
    /// <summary>
    /// カーソル
    /// </summary>
    [SerializeField]
    private GameObject playerCursor;
    /// <summary>
    /// ナビの親オブジェクト
    /// </summary>
    [SerializeField]
    private GameObject nextNaviObject;
    /// <summary>
    /// 次のナビの距離
    /// </summary>
    [SerializeField]
    private UILabel nextNaviParam;
    /// <summary>
    /// 次のナビ未披露矢印アイコン
    /// </summary>
    [SerializeField]
    private UISprite nextNaviSprite;
    /// <summary>
    /// 次のナビ披露矢印アイコン（エフェクト付き）
    /// </summary>
    [SerializeField]
    private UISprite nextNaviSpSprite;
    /// <summary>
    /// 次のナビ拡大縮小アニメ
    /// </summary>
    [SerializeField]
    private UITweener nextNaviPingPongTween;
    /// <summary>
    /// 現在何周目
    /// </summary>
    [SerializeField]
    private UILabel raceRoundParam;
    /// <summary>
    /// ゲージ表示のオフセット
    /// </summary>
    private static int defaultOffset;

#region simple course param
    /// <summary>
    /// コース全体の長さ（float）
    /// </summary>
    private float totalValue;
    #endregion

    #region courseView MetaData
    /// <summary>
    /// フレームの横幅
    /// </summary>
    private int frameWidth;
    /// <summary>
    /// スタート位置
    /// </summary>
    private float startPos;
    /// <summary>
    /// ゴール位置
    /// </summary>
    private float goalPos;
    /// <summary>
    /// スタートからゴールまでの距離
    /// </summary>
    private float range;
    #endregion

    /// <summary>
    /// レースマネージャー
    /// </summary>
    private RaceManager raceManager;
    /// <summary>
    /// コース
    /// </summary>
    private Course course;

    /// <summary>
    /// ゲージリスト
    /// </summary>
    private List<GameObject> gaugeList;
    /// <summary>
    /// ゲージを区切っているジョイントのリスト
    /// </summary>
    private List<GameObject> jointList;
    /// <summary>
    /// チェックポイントのリスト
    /// </summary>
    private List<GameObject> checkPointList;
    /// <summary>
    /// プレーヤーと、対戦相手のインジケーター
    /// </summary>
    private List<GameObject> pins;
    /// <summary>
    /// ナビインのフラグ
    /// </summary>
    private bool isNaviIn;
    /// <summary>
    /// ナビアウトのフラグ
    /// </summary>
    private bool isNaviOut;
    /// <summary>
    /// 全ナビに突入しているかのフラグ
    /// </summary>
    private bool isNaviEnd;
    /// <summary>
    /// ナビインの時間（秒）
    /// </summary>
    private float naviInTime;
    /// <summary>
    /// ナビアウトの時間（秒）
    /// </summary>
    private float naviOutTime;

    /// <summary>
    /// プレーヤーと、対戦相手のリスト
    /// </summary>
    private List<Player> runners = new List<Player>();
    /// <summary>
    /// ナビ情報のリスト
    /// </summary>
    private List<NaviCourseInfo> naviCourseList = new List<NaviCourseInfo>();

    /// <summary>
    /// 現在のナビアウトインデックス
    /// </summary>
    private int naviOutIndex = -1;

    /// <summary>
    /// ナビの画像名
    /// </summary>
    private const string NAVI_SPRITE_NAME = "icon";
    /// <summary>
    /// ナビの画像名（有効化したヤツ）
    /// </summary>
    private const string NAVI_SP_SPRITE_NAME = "land_sp";
    /// <summary>
    /// ゲージの画像名
    /// </summary>
    private const string GAUGE_SPRITE_NAME = "map_landform";
    /// <summary>
    /// ピンの画像名規則
    /// </summary>
    private const string PIN_SPRITE_NAME = "map_player";

    /// <summary>
    /// Awake.
    /// </summary>
    private void Awake()
    {
        // A later-awakened instance replaces an earlier one, and Instance stays null until this
        // runs.
        instance = this;
    }

    /// <summary>
    /// コース全体の長さを取得します.
    /// </summary>
    public float GetTotalValue()
    {
        // The value is the sum of the clipped segment lengths from the last initCourseSummary, and
        // the remaining-distance methods subtract RunningPosition from it; it is 0 before the
        // first InitOverview.
        return totalValue;
    }

#region public methods

    /// <summary>
    /// Inits the overview.
    /// プレーヤーとCourseViewの初期化
    /// </summary>
    /// <param name="course">コース情報</param>
    public void InitOverview(Course course)
    {
        raceManager = RaceManager.Instance;
        this.course = course;
        CourseSummary courseSummary = course.GetSummary();
        GameObject startObj = course.GetStartInstance();
        GameObject goalObj = course.GetGoalInstance();
        CheckPointManager cpManager = course.GetCheckPointManager();
        // Both early returns leave the previous gauges, pins and layout values as they were, and
        // they skip the round label.
        if (courseSummary == null)
        {
            return;
        }
        if (gaugePrefab == null)
        {
            return;
        }

        UIWidget widget = gaugeFrame.GetComponent<UIWidget>();

        // This is the usable gauge width in widget pixels; defaultOffset is taken off here and
        // used again as the first left margin in initCourseSummary and in CalculateSummaryPos.
        frameWidth = (int)widget.localSize.x - defaultOffset;
        // Start and goal are shifted right by numBlankLandform map chips. For example, start at x
        // 0, goal at x 10000, chip width 100 and 3 blank chips give startPos 300, goalPos 10300
        // and range 10000.
        startPos = startObj.transform.position.x + (course.fWIDTH_MAPCHIP * (float)course.coursePacket.courseLayout.numBlankLandform);
        goalPos = goalObj.transform.position.x + (course.fWIDTH_MAPCHIP * (float)course.coursePacket.courseLayout.numBlankLandform);
        range = goalPos - startPos;

        // 過去オブジェクトの破棄
        if (pins != null)
        {
            // Pins are destroyed and left null here, so setRunners has to be called again after
            // every InitOverview before Update moves anything.
            foreach (var item in pins)
            {
                Destroy(item);
            }
            pins = null;
        }
        if (gaugeList != null)
        {
            foreach (var item in gaugeList)
            {
                Destroy(item);
            }
            gaugeList = null;
        }
        if (jointList != null)
        {
            foreach (var item in jointList)
            {
                Destroy(item);
            }
            jointList = null;
        }
        if (checkPointList != null)
        {
            foreach (var item in checkPointList)
            {
                Destroy(item);
            }
            checkPointList = null;
        }
        // Summaryの内容の表示
        initCourseSummary(courseSummary, startPos, goalPos, range, frameWidth);
        // checkPointList was nulled above and stays null if the checkpoint manager returns no
        // path.
        initCheckPointSummary(cpManager, frameWidth, startPos, goalPos, range);

        RaceSeriesStartResultPacket raceSeriesStartResult = RaceDataCache.GetInstance().RaceSeriesStartResult;
        RacePacket race = RaceDataCache.GetInstance().Race;
        // roundId is zero-based, so roundId 0 in a 3-round series shows the localized prefix
        // followed by 1/3.
        raceRoundParam.text = Gallerex.Sdk.NguiEx.ExLocalization.Get("Race_Result_Round") + (race.roundId + 1) + "/" + raceSeriesStartResult.allRoundNum;
        // Only isNaviEnd is reset here; initCourseSummary resets naviOutIndex, and Update clears
        // isNaviIn and isNaviOut whenever the race is not running.
        isNaviEnd = false;
    }

    /// <summary>
    /// Initializes the course summary.
    /// </summary>
    /// <param name="courseSummary">Course summary.</param>
    /// <param name="startPos">Start position.</param>
    /// <param name="goalPos">Goal position.</param>
    /// <param name="range">Range.</param>
    /// <param name="frameWidth">フレーム幅.</param>
    private void initCourseSummary(CourseSummary courseSummary, float startPos, float goalPos, float range, int frameWidth)
    {
        List<CourseSummary.CourseSummaryUnit> summaryUnits = courseSummary.GetAttrbuteSummary();
        // naviCourseList is rebuilt alongside the gauges, one entry per summary unit, and it is
        // the list Update walks to find the next landform boundary.
        naviCourseList.Clear();
        Debug.Log("range:" + range);
        // summaryOffset is the left edge, in frame pixels, of the next gauge; it starts at the
        // margin and ends at the right edge of the last gauge drawn.
        int summaryOffset = defaultOffset;
        gaugeList = new List<GameObject>();
        jointList = new List<GameObject>();
        totalValue = 0;
        // ゲージ表示作成
        for (int i = 0; i < summaryUnits.Count; i++)
        {
            CourseSummary.CourseSummaryUnit item = summaryUnits[i];
            float itemSize = item.value;
            Vector3 itemPosition = item.position;

            // A unit whose x lies before the shifted start is shortened by the absolute value of
            // its x.
            if (itemPosition.x < startPos)
            {
                itemSize -= Mathf.Abs(itemPosition.x);
            }

            // totalValue is compared with goalPos, not range, so a unit is cut to end exactly at
            // goalPos. For example, totalValue 9800, itemSize 700 and goalPos 10300 give itemSize
            // 500 and totalValue 10300, and any later unit gets size 0.
            if (totalValue + itemSize > goalPos)
            {
                itemSize = goalPos - totalValue;
                totalValue += itemSize;
            }
            else
            {
                totalValue += itemSize;
            }

            // ゲージを生成
            GameObject gauge = Instantiate(gaugePrefab, Vector3.zero, Quaternion.identity) as GameObject;
            gauge.transform.parent = gaugeFrame.transform;
            gauge.layer = gaugeFrame.layer;
            UISprite gaugeSprite = gauge.GetComponent<UISprite>();
            gauge.transform.position = Vector3.zero;
            gauge.transform.localScale = Vector3.one;

            // Gauge width is proportional to the clipped size over range, and gaugeOffset is the
            // inset from the right edge. With frameWidth 600, summaryOffset 0, itemSize 2500 and
            // range 10000, len is 150 and gaugeOffset is 450.
            float len = frameWidth * (itemSize / range);
            int gaugeOffset = Mathf.Max(0, frameWidth - summaryOffset - (int)len);
            NaviCourseInfo info = new NaviCourseInfo();
            info.attr = item.attr;
            // The navi entry keeps the unclipped item.value, so Update measures boundaries with
            // the original segment lengths, not the clipped gauge sizes.
            info.value = item.value;
            info.effect = item.effect;
            naviCourseList.Add(info);
            // The attribute code as two digits selects the sprite; for example, attribute 3 gives
            // map_landform03.
            gaugeSprite.spriteName = GAUGE_SPRITE_NAME + ((int)item.attr).ToString("00");
            // The left anchor sits summaryOffset in from the frame's left edge and the right
            // anchor gaugeOffset in from its right edge; the +1 widens the gauge by one pixel to
            // the right.
            gaugeSprite.SetAnchor(gaugeFrame, summaryOffset, 0, -gaugeOffset + 1, 0);
            gaugeSprite.ResetAndUpdateAnchors();

            // This reduces to frameWidth - gaugeOffset, the right edge of the new gauge, which is
            // 150 in the example above. A gaugeOffset clamped to 0 puts it at frameWidth, so any
            // later gauge starts at the far right.
            summaryOffset = summaryOffset + (frameWidth - summaryOffset - gaugeOffset);
            gaugeList.Add(gauge);

            // Joints go only between gauges, never after the last one.
            if (i < summaryUnits.Count - 1)
            {
                GameObject joint = Instantiate(jointPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                joint.transform.parent = gaugeFrame.transform;
                joint.layer = gaugeFrame.layer;
                joint.transform.position = Vector3.zero;
                joint.transform.localScale = Vector3.one;

                UIWidget surveyWidget = gaugeFrame.GetComponent<UIWidget>();
                // localPosition uses the frame centre as its origin, so the left-based offset is
                // shifted by half the width: offset 150 in a 600-pixel frame lands at x -150.
                joint.transform.localPosition = new Vector3((-frameWidth / 2.0f) + summaryOffset, 0.0f, 0.0f);
                jointList.Add(joint);
            }
        }

        // -1 matches no segment index, so after a rebuild no boundary counts as already navigated
        // out.
        naviOutIndex = -1;
    }
    /// <summary>
    /// Initializes the check point summary.
    /// チェックポイント表示作成
    /// </summary>
    /// <param name="cpManager">CheckPointManager情報</param>
    /// <param name="frameWidth">フレーム幅.</param>
    /// <param name="startPos">スタート地点.</param>
    /// <param name="goalPos">ゴール地点.</param>
    /// <param name="range">ゴールとスタートまでの距離</param>
    private void initCheckPointSummary(CheckPointManager cpManager, int frameWidth, float startPos, float goalPos, float range)
    {
        Vector3[] paths = cpManager.GetPath();
        if (paths == null)
        {
            return;
        }
        // Checkpoint depths start at 1002 and rise by one per icon, so later checkpoints draw over
        // earlier ones. With fewer than 98 checkpoints they also stay below the runner pins, which
        // start at 1100.
        int depth = 1002;
        int idx = 0;
        Vector3 baseScale = gaugeFrame.transform.localScale;
        checkPointList = new List<GameObject>();
        foreach (var item in paths)
        {
            GameObject cpObj = Instantiate(checkpointPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            cpObj.transform.parent = gaugeFrame.transform;
            cpObj.layer = gaugeFrame.layer;
            UISprite cpSprite = cpObj.GetComponent<UISprite>();

            cpSprite.depth = depth;
            cpSprite.transform.position = Vector3.zero;
            cpSprite.transform.localScale = Vector3.one;

            // Only the path point's x is used, and it is mapped like a running position, with no
            // startPos offset.
            float cpPos = CalculateSummaryPos(item.x, frameWidth, range);
            cpObj.transform.localPosition = new Vector3(cpPos, 0.0f, 0.0f);
            checkPointList.Add(cpObj);
            depth = depth + 1;
            idx = idx + 1;
        }
    }

    /// <summary>
    /// ゲージに表示する座標に変換する.
    /// </summary>
    /// <returns>The summary position.</returns>
    /// <param name="srcPos">Source position.</param>
    /// <param name="frameWidth">Frame width.</param>
    /// <param name="range">Range.</param>
    public static float CalculateSummaryPos(float srcPos, int frameWidth, float range)
    {
        // half is computed with integer division before it becomes a float, so a frameWidth of 601
        // gives 300.
        float half = (frameWidth / 2);
        float abs = srcPos / range;
        // srcPos is normalized to -1..1 around the middle of range, scaled to pixels and clamped
        // to the frame. With frameWidth 600 and range 10000, srcPos 2500 gives -150, 0 gives -300,
        // and 12000 gives 1.4 * 300, clamped to 300.
        float sa = srcPos - (range / 2.0f);
        float saAbs = sa / (range / 2.0f);
        if (saAbs < 0)
        {
            saAbs = Mathf.Max(-half, saAbs * half);
        }
        else
        {
            saAbs = Mathf.Min(half, saAbs * half);
        }
        // The result is shifted right by defaultOffset / 2, computed with integer division.
        return (saAbs + (defaultOffset / 2));
    }

    /// <summary>
    /// プレーヤーと、対戦相手の情報をセットします.
    /// </summary>
    /// <param name="r">Runners.</param>
    public void setRunners(List<Player> r)
    {
        // The list is stored by reference and read every frame by Update. Pins are built in the
        // same order, so pins[idx] belongs to runners[idx].
        this.runners = r;

        if (pinPrefab != null)
        {

            pins = new List<GameObject>(runners.Count);
            // A runner's Lane indexes this array, so it must be 0 to 3; any other lane throws.
            string[] colors = { "map_player1", "map_player2", "map_player3", "map_player4" };
            // Pin depths start at 1100 so that pins draw above the checkpoint icons.
            int depth = 1100;
            for (int idx = 0; idx < runners.Count; idx++)
            {
                GameObject pinObj = Instantiate(pinPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                pinObj.transform.parent = gaugeFrame.transform;
                pinObj.layer = gaugeFrame.layer;
                pinObj.transform.localScale = Vector3.one;
                UISprite pinSprite = pinObj.GetComponent<UISprite>();
                pinSprite.depth = depth + idx;
                pinSprite.spriteName = colors[runners[idx].Lane];
                pins.Add(pinObj);
            }
        }
        else
        {
            // Without a prefab, pins keeps its previous value, which after InitOverview is null,
            // so Update returns at once.
            LogUtil.Log("Please set pinPrefab in the inspector");
        }
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    private void Update()
    {
        // Returning here also skips the navi panel, so the panel is not driven until setRunners
        // has built pins.
        if (pins == null)
        {
            return;
        }
        // pins is indexed in step with runners, which holds only while both come from the same
        // setRunners call.
        for (int idx = 0; idx < runners.Count; idx++)
        {
            Player runner = runners[idx];
            GameObject pin = pins[idx];
            // A null runner leaves its pin where it was last placed.
            if (runner != null)
            {
                float pinP = CalculateSummaryPos(runner.RunningPosition, frameWidth, range);
                
                pin.transform.localPosition = new Vector3(pinP, 0, 0);

                if (runner.IsPlayer)
                {
                    playerCursor.transform.localPosition = new Vector3(pinP, 0, 0);
                }
            }
        }


        // Only while the race is Running does the navi panel follow the player; any other status
        // parks it at NEXT_NAVI_OUT_POSITION.
        if (raceManager.Status == RaceManager.RaceStatus.Running)
        {
            float nowMapValue = 0;
            AttributeTypeCode nowAttr = (AttributeTypeCode)(-1);
            LandformEffectTypeCode nowEffect = (LandformEffectTypeCode)(-1);

            float playerPos = raceManager.GetUserPlayer().RunningPosition;

            // nowMapValue adds up segment lengths, so at index i it is the end of segment i
            // measured from 0. The last segment has no following boundary and ends the loop.
            for (int i = 0; i < naviCourseList.Count; i++)
            {
                nowMapValue += naviCourseList[i].value;
                nowAttr = naviCourseList[i].attr;
                nowEffect = naviCourseList[i].effect;

                if (i >= naviCourseList.Count - 1)
                {
                    break;
                }

                // A boundary counts as reached one map chip early, and boundaries already passed
                // are skipped. Only a change of attribute or effect into the next segment is
                // announced.
                if (playerPos < (nowMapValue - course.fWIDTH_MAPCHIP))
                {
                    if (nowAttr != naviCourseList[i + 1].attr || nowEffect != naviCourseList[i + 1].effect)
                    {
                        // ナビアウト判定
                        float naviOutDistance = ((nowMapValue - course.fWIDTH_MAPCHIP) - playerPos);
                        // Within NEXT_NAVI_OUT_START_DISTANCE of the boundary the panel leaves. If
                        // this boundary already had its navi-out and the out animation has
                        // finished, the loop stops without updating anything.
                        if (naviOutDistance <= RaceConstants.NEXT_NAVI_OUT_START_DISTANCE)
                        {
                             if (naviOutIndex == i)
                             {
                                 if (!isNaviOut)
                                 {
                                     break;                                    
                                 }
                             }

                            // Only a panel that is in is switched to out. Recording i in
                            // naviOutIndex keeps the in branch from bringing the panel back for
                            // this boundary.
                            if (isNaviIn && !isNaviOut)
                            {
                                // ナビインからナビアウトに遷移するのに相当する場合
                                isNaviOut = true;
                                naviOutTime = 0;
                                isNaviIn = false;
                                nextNaviPingPongTween.enabled = false;
                                naviOutIndex = i;
                            }
                        }
                        else if (naviOutDistance <= RaceConstants.NEXT_NAVI_IN_START_DISTANCE)
                        {
                            // ナビインがすでに表示されていなかったらナビイン
                            if (!isNaviIn && naviOutIndex != i)
                            {
                                //ナビイン開始
                                isNaviIn = true;
                                // Clearing isNaviOut cancels an out animation still running for an
                                // earlier boundary, and the timer restart makes the slide-in begin
                                // from NEXT_NAVI_OUT_POSITION.
                                isNaviOut = false;
                                naviInTime = 0;
                                nextNaviPingPongTween.enabled = false;
                            }
                        }
                        else
                        {
                            // Farther out than NEXT_NAVI_IN_START_DISTANCE, a panel that is still
                            // in is sent out, and i is recorded as its navi-out index.
                            if (isNaviIn && !isNaviOut)
                            {
                                //ナビアウト開始
                                isNaviOut = true;
                                naviOutTime = 0;
                                isNaviIn = false;
                                nextNaviPingPongTween.enabled = false;
                                naviOutIndex = i;
                            }
                        }

                        // ナビ表示更新
                        nextNaviParam.text = ((int)(nowMapValue - course.fWIDTH_MAPCHIP - playerPos) / 100) + "m";
                        // The label set just above truncates the remaining distance and divides it
                        // by 100, so 2345.7 becomes 23m. The icons show the next segment's
                        // attribute and effect as two-digit sprite suffixes.
                        int attrIdx = (int)(naviCourseList[i + 1].attr);
                        int effectIdx = (int)(naviCourseList[i + 1].effect);
                        nextNaviSprite.spriteName = NAVI_SPRITE_NAME + attrIdx.ToString("00");
                        nextNaviSpSprite.spriteName = NAVI_SP_SPRITE_NAME + effectIdx.ToString("00");

                        // When neither navi-in nor navi-out is active, the loop does not stop
                        // here, so the label and icons end up showing the last boundary that
                        // passes the checks this frame.
                        if (isNaviIn)
                        {
                            // Slide-in progress r runs from 0 to 1 over NEXT_NAVI_IN_TIME seconds
                            // of frame time.
                            naviInTime += Time.deltaTime;
                            float r = naviInTime / RaceConstants.NEXT_NAVI_IN_TIME;
                            if (r >= 1.0f)
                            {
                                r = 1.0f;

                                // The enabled check starts the ping-pong tween only once per
                                // navi-in. Every state change above disables it, so the next entry
                                // restarts it from the beginning.
                                if (!nextNaviPingPongTween.enabled)
                                {
                                    nextNaviPingPongTween.enabled = true;
                                    nextNaviPingPongTween.ResetToBeginning();
                                    nextNaviPingPongTween.PlayForward();
                                }

                                // Pulse duration follows distance. A ratio of 1, at
                                // NEXT_NAVI_IN_START_DISTANCE or more, gives
                                // NEXT_NAVI_PINGPONG_MAX_TIME; 0.5 gives the midpoint of MIN and
                                // MAX; the value nears MIN_TIME as the boundary approaches.
                                float pingpongRatio = naviOutDistance / RaceConstants.NEXT_NAVI_IN_START_DISTANCE;
                                if (pingpongRatio >= 1.0f)
                                {
                                    pingpongRatio = 1.0f;
                                }
                                float pingSpan = RaceConstants.NEXT_NAVI_PINGPONG_MAX_TIME - RaceConstants.NEXT_NAVI_PINGPONG_MIN_TIME;
                                nextNaviPingPongTween.duration = RaceConstants.NEXT_NAVI_PINGPONG_MIN_TIME + (pingSpan * pingpongRatio);
                            }

                            // x moves from NEXT_NAVI_OUT_POSITION at r 0 to 0 at r 1. The break
                            // leaves the first boundary ahead in charge of the panel for this
                            // frame.
                            float inR = RaceConstants.NEXT_NAVI_OUT_POSITION - (r * RaceConstants.NEXT_NAVI_OUT_POSITION);
                            Vector3 inPos = nextNaviObject.transform.localPosition;
                            inPos.x = inR;
                            nextNaviObject.transform.localPosition = inPos;
                            break;
                        }
                    }
                }

                // This check sits outside the boundary tests, so a running out animation advances
                // on whichever segment the loop reaches first without an earlier break.
                if (isNaviOut)
                {
                    naviOutTime += Time.deltaTime;
                    float r = naviOutTime / RaceConstants.NEXT_NAVI_OUT_TIME;
                    if (r >= 1.0f)
                    {
                        r = 1.0f;
                        // Clearing isNaviOut at r 1 ends the animation, and the panel stays at
                        // NEXT_NAVI_OUT_POSITION until a new navi-in.
                        isNaviOut = false;
                    }
                    // x moves from 0 at r 0 to NEXT_NAVI_OUT_POSITION at r 1, the reverse of the
                    // slide-in.
                    float outR = r * RaceConstants.NEXT_NAVI_OUT_POSITION;
                    Vector3 outPos = nextNaviObject.transform.localPosition;
                    outPos.x = outR;
                    nextNaviObject.transform.localPosition = outPos;
                    break;
                }
            }
        }
        else // リザルト表示中用
        {
            // Outside Running, the flags and tween are cleared and the panel jumps straight to the
            // fully out position. naviOutIndex is kept until the next initCourseSummary.
            isNaviOut = false;
            isNaviIn = false;
            nextNaviPingPongTween.enabled = false;
            float r = naviOutTime / RaceConstants.NEXT_NAVI_OUT_TIME;
            r = 1.0f;
            isNaviOut = false;
            float outR = r * RaceConstants.NEXT_NAVI_OUT_POSITION;
            Vector3 outPos = nextNaviObject.transform.localPosition;
            outPos.x = outR;
            nextNaviObject.transform.localPosition = outPos;
        }
    }

    /// <summary>
    /// 総距離を単位メートルに変換する
    /// </summary>
    /// <returns>メートル単位の距離</returns>
    public int GetDistanceMeter()
    {
        // The total is truncated to whole units and then divided by 100, so a totalValue of 10300
        // gives 103.
        return ((int)totalValue) / 100;
    }

    /// <summary>
    /// 先頭の人の残りの距離を単位メートルに変換する
    /// </summary>
    /// <returns>メートル単位の距離</returns>
    public int GetTopRemainingDistanceMeter()
    {
        float runningPosition = 0f;
        // Rank 0 is taken as the leader. Without one, a copy of Players is sorted by
        // RunningPosition in descending order so the real list keeps its order, and with no
        // players the position stays 0.
        Player topPlayer = raceManager.Players.Find(p => p.Rank == 0);
        if (topPlayer == null)
        {
            Debug.LogWarning("1st Player is NotFound");
            List<Player> players = new List<Player>(raceManager.Players);
            if (players != null && players.Count > 0)
            {
               players.Sort((Player a, Player b) => b.RunningPosition.CompareTo(a.RunningPosition));
               runningPosition = players[0].RunningPosition;
            }
        }
        else
        {
            runningPosition = topPlayer.RunningPosition;
        }
        return GetRemainingDistanceMeter(runningPosition);
    }

    /// <summary>
    /// ゴールまでの残りの距離を単位メートルに変換する
    /// </summary>
    /// <returns>メートル単位の距離</returns>
    public int GetRemainingDistanceMeter()
    {
        float runningPosition = raceManager.GetUserPlayer().RunningPosition;
        return GetRemainingDistanceMeter(runningPosition);
    }
    
    /// <summary>
    /// 指定したポジションからゴールまでの残りの距離を単位メートルに変換する
    /// </summary>
    /// <returns>メートル単位の距離</returns>
    /// <param name="runningPosition">移動した距離</param>
    public int GetRemainingDistanceMeter(float runningPosition)
    {
        // The goal is counted one map chip before totalValue, as in the navi label: totalValue
        // 10300, chip 100 and position 5000 give 5200, so 52. Past that point the value goes
        // negative and truncates toward zero, so -150 gives -1.
        return ((int)(totalValue - course.fWIDTH_MAPCHIP - runningPosition)) / 100;
    }

    /// <summary>
    /// 指定したポジションからゴールまでの残りの距離を取得します.
    /// </summary>
    /// <returns>The remaining goal distance.</returns>
    /// <param name="runningPosition">Running position.</param>
    public float GetRemainingGoalDistance(float runningPosition)
    {
        // Unlike GetRemainingDistanceMeter, this subtracts no map chip and does no unit
        // conversion.
        return totalValue - runningPosition;
    }

#endregion

    /// <summary>
    /// Holds one entry per course summary unit, filled by initCourseSummary. value is the unclipped
    /// segment length that Update adds up to find each landform boundary.
    /// </summary>
    public class NaviCourseInfo
    {
        /// <summary>
        /// 属性
        /// </summary>
        public AttributeTypeCode attr;
        /// <summary>
        /// 地形効果
        /// </summary>
        public LandformEffectTypeCode effect;
        /// <summary>
        /// 地形の値
        /// </summary>
        public float value;
    }
}
