/*
 * Builds the course's attribute (ground) zones as boxes under a child transform, and keeps a
 * matching list of units holding master data, start X and width. AddCourseAttrbute must be called
 * for each zone in course order before Initialize, since Initialize and the section queries read
 * that list. Initialize sets the goal position and the first guide position. Each frame,
 * UpdateProc spawns a guide bat shortly before the next attribute change, and once before the
 * goal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// コースの属性をまとめたクラス
    /// </summary>
    public class CourseSummary : MonoBehaviour
    {
        /// <summary>
        /// 属性地点を親子関係で管理しているTransform
        /// </summary>
        private Transform courseAttribute;
        
        /// <summary>
        /// 全てのattribute地点を管理するリスト
        /// </summary>
        private List<CourseSummaryUnit> summaryAttribute;

        /// <summary>
        /// 全ての属性を管理するリスト
        /// このクラスのインスタンスがアクティブかつ、ResetDataメソッドが実行されている必要がある
        /// </summary>
        public List<AttributeTypeCode> attributeTypeCodeList { get; private set; }

        /// <summary>
        /// Attribute地点を生成する場合に複製する対象
        /// </summary>
        [SerializeField]
        private UnityEngine.Object prefabAttrBox;

        /// <summary>
        /// Layer index of "Ground", looked up once in Awake and given to every attribute box.
        /// </summary>
        private int layernumGround;
        
        public class CourseSummaryUnit
        {
            /// <summary>
            /// 地形情報
            /// </summary>
            public LandformMasterPacket master;

            /// <summary>
            /// 属性の幅
            /// </summary>
            public float value;

            /// <summary>
            /// 属性の位置
            /// </summary>
            public Vector3 position;

            public CourseSummaryUnit()
            {

            }

            /// <summary>
            /// Width comes from the box's X scale, and position comes from its world position,
            /// which is the zone's start X.
            /// </summary>
            public CourseSummaryUnit(LandformMasterPacket packet, Transform target)
            {
                this.master = packet;
                this.value = target.localScale.x;
                this.position = target.position;
            }

            /// <summary>
            /// 属性の情報を取得
            /// </summary>
            /// <value>The attr.</value>
	        public AttributeTypeCode attr
	        {
		        get
		        {
			        return this.master.attributeTypeCode;
		        }
	        }

            public LandformEffectTypeCode effect
            {
                get
                {
                    return this.master.landformEffectTypeCode;
                }
            }
        }

        /// <summary>
        /// Goal X set by Initialize; the goal bat spawns when a runner passes goalPos -
        /// naviOffsetPos.
        /// </summary>
        private float goalPos;

        private void Awake()
        {
            // デフォルトで共通の地形パーツも管理する
	        this.summaryAttribute = new List<CourseSummaryUnit>(32);
            // The first child is the parent of all attribute boxes, so this object needs at least
            // one child.
            courseAttribute = this.transform.GetChild(0);

            this.layernumGround = LayerMask.NameToLayer("Ground");
            attributeTypeCodeList = new List<AttributeTypeCode>();
        }

        public void Initialize(float goalPos)
        {
            this.goalPos = goalPos;
            // Needs at least one unit already added, because CreateNaviPoint reads from the unit
            // list.
            this.CreateNaviPoint();
            isGoalNavi = isFinishNavi = false;
        }

        /// <summary>
        /// attribute地点を追加
        /// </summary>
        /// <param name="prevRoadValue">前地形地点と現地形地点が一致する地点</param>
        /// <param name="totalRoadValue">現地形地点と次地形地点が一致する地点</param>
        /// <param name="landformId">レースマスタ地形ID</param>
        /// <param name="name">属性箱名</param>
        /// <returns>属性情報を蓄積したマスタを返す</returns>
        public List<CourseSummaryUnit> AddCourseAttrbute(float prevRoadValue, float totalRoadValue, int landformId, string name)
        {
            var attrBox = Instantiate(this.prefabAttrBox, Vector3.zero, Quaternion.identity) as GameObject;
            // The box's left edge is the zone start and its X scale is the zone width; e.g. 1000
            // and 3500 give a box from 1000 to 3500 with width 2500.
            attrBox.transform.position = new Vector3(prevRoadValue, -250.0f, 0.0f);
            attrBox.transform.localScale = new Vector3(totalRoadValue - prevRoadValue, 200.0f, 1.0f);
            attrBox.GetComponent<Ground>().SetGround(Gallerex.MonsterDash.Race.RaceManager.Instance.LandformMasterPacketDictionary[landformId]);
            attrBox.name = "attr_" + name;
            attrBox.transform.parent = this.courseAttribute;
            attrBox.layer = layernumGround;
            LogUtil.Log(attrBox.name);

            var masterPacket = Gallerex.MonsterDash.Race.RaceManager.Instance.LandformMasterPacketDictionary[landformId];
            var unit = new CourseSummaryUnit(masterPacket, attrBox.transform);
            this.summaryAttribute.Add(unit);
            // attributeTypeCodeList keeps each attribute code once, in order of first appearance.
            if(!attributeTypeCodeList.Contains(unit.attr)){
                 attributeTypeCodeList.Add(unit.attr);
              }
            // Returns the internal list itself, not a copy.
            return this.summaryAttribute;
        }
        public List<CourseSummaryUnit> GetAttrbuteSummary()
        {
            return this.summaryAttribute;
        }

        /// <summary>
        /// Collects, in list order, the zones that overlap the range from startPos onwards,
        /// assuming zones were added left to right. Each result is a new unit whose value is the
        /// width remaining from max(startPos, zone start) to the zone end, and it keeps the
        /// original position. Example with zones 0-1000, 1000-3000 and 3000-5000 and the range 1500
        /// to 3200: the first zone is skipped, the second gives 1500, the third gives 2000, and the
        /// loop stops because 3200 is before its end.
        /// </summary>
        public List<CourseSummaryUnit> GetAttributeSummarySection(float startPos, float endPos)
        {
            var list = new List<CourseSummaryUnit>();

            for (int i = 0; i < this.summaryAttribute.Count; i++)
            {
                var attr = this.summaryAttribute[i];
                var attrStart = attr.position.x;
                var attrEnd = attrStart + attr.value;
                // Zones ending at or before startPos are skipped.
                if (startPos < attrEnd)
                {
                    var clone = new CourseSummaryUnit
                    {
                        master = attr.master,
                        position = attr.position,
                        value = attrEnd - Mathf.Max(startPos, attrStart)
                    };

                    list.Add(clone);

                    // Stops after the first zone that reaches beyond endPos.
                    if (endPos < attrEnd)
                    {
                        break;
                    }
                }
            }

            return list;
        }
        /// <summary>
        /// Returns the zone containing pos, with value set to the distance from pos to its end, or
        /// null when pos is at or past every zone end; e.g. pos 1500 in zone 1000-3000 gives value
        /// 1500.
        /// </summary>
        public CourseSummaryUnit GetAttributeSummarySection(float pos)
        {
            CourseSummaryUnit n = null;
            var list = this.GetAttributeSummarySection(pos, pos);
            if (list.Count > 0)
            {
                n = list[0];
            }

            return n;
        }
        
        // 属性が変わる手前にナビを発生させる座標
        [SerializeField]
        private float navigationPoint = 0.0f;
        // ナビがすべて生成されたらtrueにする
        private bool isFinishNavi = false;
        /// <summary>
        /// Set once the goal bat has spawned, so it appears only once after Initialize.
        /// </summary>
        private bool isGoalNavi = false;
        // ナビのオフセット座標。
        [SerializeField]
        private float naviOffsetPos = 100;

        // 次の属性のインデックス
        private int indexNextGround = 1;

        /// <summary>
        /// Zone the next bat announces; its attribute sets the bat's cube.
        /// </summary>
        private CourseSummaryUnit groundUnit;

        public void UpdateProc(Player player, UnityEngine.Object navi)
        {
            Monster runner = player.Runner;
            // Ground bats take priority because the goal check is an else branch, so both never
            // spawn in the same frame.
            if (!this.isFinishNavi && player.RunningPosition > this.navigationPoint)
            {
                var naviObject = Instantiate(navi, Vector3.zero, Quaternion.identity) as GameObject;
                var script = naviObject.GetComponent<NaviBat>();

                script.SetGroundCube(this.groundUnit.attr);
                script.PlayTween();

                // No more bats are spawned once every zone after the first has been announced.
                this.isFinishNavi = indexNextGround >= summaryAttribute.Count;
                if (!this.isFinishNavi)
                {
                    CreateNaviPoint();
                }
            }else if (!this.isGoalNavi && player.RunningPosition > this.goalPos - this.naviOffsetPos)
            {
                this.isGoalNavi = true;
                var naviObject = Instantiate(navi, Vector3.zero, Quaternion.identity) as GameObject;
                var script = naviObject.GetComponent<NaviBat>();

                script.SetGoalCube();

                script.PlayTween();
            }
        }

        /// <summary>
        /// ナビ系を指定する
        /// </summary>
        private void CreateNaviPoint()
        {
            // indexNextGround starts at 1, so the first bat announces the second zone, which is
            // the first change of ground; past the end it falls back to the first zone.
            if (this.summaryAttribute.Count <= indexNextGround)
            {
                groundUnit = summaryAttribute[0];
            }
            else
            {
                groundUnit = summaryAttribute[indexNextGround++];
            }

            // e.g. a zone starting at 1000 with the default offset of 100 puts the spawn point at
            // 900.
            this.navigationPoint = groundUnit.position.x - naviOffsetPos;
        }
    }
}
