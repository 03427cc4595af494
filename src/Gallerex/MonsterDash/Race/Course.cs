/*
 * Builds a race course from a course packet. The Load coroutine first loads the background, then
 * replaces the previous map root with fresh copies of the summary and checkpoint manager. It then
 * places start and goal, walks the landform list to record attribute ranges and add joints where
 * the attribute changes, and passes the checkpoints on; isLoad becomes true only at the end.
 * During the race, UpdateForPlayer applies the ground effect, checkpoint item checks and, for the
 * local player, the navi; IsPassedGoalLine compares against the goal's x. AddJoint reads
 * RaceManager.Instance.RaceDesign, so a RaceManager must exist while loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// レースのコース
    /// コースパケットから地形の属性、チェックポイント、スタート・ゴール、ナイスタッチ位置を作る
    /// </summary>
    public class Course : MonoBehaviour
    {
        /// <summary>
        /// 地形ブロック(プレハブ)
        /// </summary>
        [System.Serializable]
        public class MapObject
        {
            public UnityEngine.Object Value;
        }

        /// <summary>
        /// コースデータ(ExcelCourseData)の並びの1行
        /// </summary>
        [System.Serializable]
        public class MapOrder
        {
        }

        /// <summary>
        /// 背景のリソース(背景IDを付ける)
        /// </summary>
        private const string PATH_BACKGROUND = "BackGround/bg";

        /// <summary>
        /// 地形1マスの幅
        /// </summary>
        public float fWIDTH_MAPCHIP = 1000.0f;

        /// <summary>
        /// コース概要(読み込むたびに複製して使う)
        /// </summary>
        [SerializeField]
        private CourseSummary courseSummary;

        /// <summary>
        /// チェックポイント(読み込むたびに複製して使う)
        /// </summary>
        [SerializeField]
        private CheckPointManager checkPointManager;

        [SerializeField]
        private GameObject startObject;

        [SerializeField]
        private GameObject goalObject;

        [SerializeField]
        private Transform backGround;

        /// <summary>
        /// 属性の変わり目のつなぎ(Tsunagi)のプレハブ
        /// </summary>
        [SerializeField]
        private UnityEngine.Object prefabTsunagi;

        /// <summary>
        /// ナビ(NaviBat)のプレハブ
        /// </summary>
        [SerializeField]
        private UnityEngine.Object prefabNavi;

        private GameObject backGroundObject;
        /// <summary>
        /// The per-load root; the summary, checkpoint manager and joints are its children, so
        /// destroying it on the next Load removes all of them.
        /// </summary>
        private GameObject mapObject;
        private CourseSummary summary;
        private CheckPointManager checkPoint;

        public bool isLoad { get; private set; }

        public CoursePacket coursePacket { get; private set; }

        /// <summary>
        /// 属性の変わり目ごとのナイスタッチ位置
        /// </summary>
        public List<NiceTouchPosition> baseNiceTouchPositionList { get; private set; }

        /// <summary>
        /// コースを作る
        /// </summary>
        public IEnumerator Load(CoursePacket packet)
        {
            // This stays false for the whole coroutine, which spans frames, so callers can poll
            // it.
            isLoad = false;
            coursePacket = packet;
            CourseLayout layout = packet.courseLayout;

            // The background coroutine waits at least one frame before the map is built.
            yield return StartCoroutine(LoadBackGround(packet));

            if (mapObject != null)
            {
                Destroy(mapObject);
            }
            mapObject = new GameObject("Map");
            mapObject.transform.parent = transform;
            // The copies are parented under the new root, so the next Load's Destroy also removes
            // them.
            summary = Instantiate(courseSummary) as CourseSummary;
            summary.transform.parent = mapObject.transform;
            checkPoint = Instantiate(checkPointManager) as CheckPointManager;
            checkPoint.transform.parent = mapObject.transform;

            startObject.transform.position = new Vector3(layout.startPosition, 0.0f, 0.0f);
            goalObject.transform.position = new Vector3(layout.goalPosition, 0.0f, 0.0f);

            // 地形の属性
            baseNiceTouchPositionList = new List<NiceTouchPosition>();
            // position advances by the chip width times each landform's count. For example,
            // starting at 0 with counts 2 and 3 gives ranges 0–2000 and 2000–5000, plus a joint at
            // 2000 if their attributes differ.
            float position = layout.startPosition;
            // Starting from INVALID, together with the i > 0 test, means no joint is placed before
            // the first landform.
            AttributeTypeCode prevAttr = AttributeTypeCode.INVALID;
            for (int i = 0; i < layout.landformList.Count; i++)
            {
                CourseLayout.Landform landform = layout.landformList[i];
                float end = position + fWIDTH_MAPCHIP * landform.numlandform;
                summary.AddCourseAttrbute(position, end, landform.landformId, i.ToString());

                // Every landformId must be a key in landformMasterPacketMap, or the dictionary
                // indexer throws KeyNotFoundException.
                AttributeTypeCode attr = packet.landformMasterPacketMap[landform.landformId].attributeTypeCode;
                if (i > 0 && attr != prevAttr)
                {
                    AddJoint(position, prevAttr, attr);
                }
                prevAttr = attr;
                position = end;
            }
            // The summary is initialized only after all attribute ranges are added.
            summary.Initialize(layout.goalPosition);

            // チェックポイント
            List<CheckPoint> checkPoints = new List<CheckPoint>();
            layout.checkPointList.ForEach(cp => checkPoints.Add(new CheckPoint(cp.position, cp.checkPointId)));
            checkPoint.SetPath(checkPoints).InitRace(0.0f);

            isLoad = true;
        }

        /// <summary>
        /// 背景を用意する
        /// </summary>
        public IEnumerator LoadBackGround(CoursePacket packet)
        {
            if (backGroundObject != null)
            {
                Destroy(backGroundObject);
            }
            // The ID is formatted with two digits, so background 3 loads "BackGround/bg03"; when
            // nothing is found, Load returns null and no background is created.
            UnityEngine.Object obj = Resources.Load(PATH_BACKGROUND + packet.backgroundId.ToString("00"));
            yield return null;

            if (obj != null)
            {
                backGroundObject = Instantiate(obj) as GameObject;
                backGroundObject.transform.parent = backGround;
                backGroundObject.transform.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// 位置を更新したプレイヤーに、足元の地形・チェックポイント・ナビを反映する
        /// </summary>
        public void UpdateForPlayer(Player p)
        {
            // A null section, such as a position outside every recorded range, gives the INVALID
            // ground effect.
            CourseSummary.CourseSummaryUnit unit = summary.GetAttributeSummarySection(p.RunningPosition);
            p.Runner.SwitchGroundEffect(unit != null ? unit.attr : AttributeTypeCode.INVALID);

            // Checkpoint items are checked only while the player is Running or Breaking.
            if (p.Status == Player.PlayerStatus.Running || p.Status == Player.PlayerStatus.Breaking)
            {
                checkPoint.ItemChecked(p);
            }

            // The navi is updated only for the local player, and only when a navi prefab is
            // assigned.
            if (p.IsPlayer && prefabNavi != null)
            {
                summary.UpdateProc(p, prefabNavi);
                checkPoint.UpdateProc(p, prefabNavi as GameObject);
            }
        }

        public bool IsPassedGoalLine(Player p)
        {
            // The check is inclusive, so standing exactly on the goal's x counts as passed.
            return p.RunningPosition >= goalObject.transform.position.x;
        }

        public GameObject GetStartInstance()
        {
            return startObject;
        }

        public GameObject GetGoalInstance()
        {
            return goalObject;
        }

        /// <summary>
        /// 背景を表示位置に合わせる
        /// </summary>
        public void SetBackGroundPosition(float x)
        {
            // Only x moves; y and z keep their current values.
            Vector3 pos = backGround.position;
            pos.x = x;
            backGround.position = pos;
        }

        public CourseSummary GetSummary()
        {
            return summary;
        }

        public CheckPointManager GetCheckPointManager()
        {
            return checkPoint;
        }

        /// <summary>
        /// 属性の変わり目につなぎを置き、ナイスタッチ位置にする
        /// </summary>
        private void AddJoint(float position, AttributeTypeCode leftHand, AttributeTypeCode rightHand)
        {
            RaceDesignPacket design = RaceManager.Instance.RaceDesign;
            // Ranges are given in chips. With bestNiceTouchRange 0.1 and goodNiceTouchRange 0.3, a
            // joint at 2000 gets a great window of 1900–2100 and a good window of 1700–2300, and
            // the great window is added first.
            float best = design.bestNiceTouchRange * fWIDTH_MAPCHIP;
            float good = design.goodNiceTouchRange * fWIDTH_MAPCHIP;
            baseNiceTouchPositionList.Add(new NiceTouchPosition() { startPos = position - best, endPos = position + best, result = RaceConstants.NiceTouchResult.GreatSuccess });
            baseNiceTouchPositionList.Add(new NiceTouchPosition() { startPos = position - good, endPos = position + good, result = RaceConstants.NiceTouchResult.Success });

            if (prefabTsunagi != null)
            {
                GameObject joint = Instantiate(prefabTsunagi) as GameObject;
                // The joint goes under the map root, so the next Load removes it.
                joint.transform.parent = mapObject.transform;
                joint.GetComponent<Tsunagi>().Initialize(position, leftHand, rightHand);
            }
        }
    }
}
