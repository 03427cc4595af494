/*
 * Turns a course's checkpoint list into a path of X positions, places a box for each player at
 * every checkpoint, and reacts as runners pass them. SetPath must run first and fills path and
 * checkPointIdArray as parallel arrays. InitRace then sizes the per-lane tables and builds the
 * boxes, and it needs RaceManager's player list. Each frame, ItemChecked picks an item for any
 * newly passed checkpoint and sends a host-only packet, while UpdateProc spawns a guide bat ahead
 * of the next checkpoint. RunCheckPointItem plays the box-opening result for a given checkpoint
 * index, id and slot, and it shares the check table with ItemChecked so that a box is handled once
 * per lane.
 */
using UnityEngine;
using System.Collections.Generic;
//=== [ MonsterDash.Packet ] =====
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;
using static Gallerex.MonsterDash.Packet.CourseLayout;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// チェックポイントを表現するクラス
    /// </summary>
    public class CheckPointManager : MonoBehaviour
	{
		#region Serialaize fields.
		/// <summary>
		/// ギズモの大きさ
		/// </summary>
		[SerializeField]
		private float gizmoLength;
        /// <summary>
        /// 経路
        /// </summary>
        [SerializeField]
		private Vector3[] path;

        /// <summary>
        /// 経路資に存在するボックスに紐づくcheckPointIdの配列
        /// </summary>
        [SerializeField]
        private int[] checkPointIdArray;
        
        /// <summary>
        /// アイテムボックス
        /// </summary>
        [SerializeField]
        private GameObject itemBox;
		
		/// <summary>
		/// 見開き
		/// </summary>
		[SerializeField]
		private GameObject sheet;
        #endregion

        /// <summary>
        /// True once a bat has been spawned for every checkpoint, or when InitRace ran without a
        /// sheet prefab; UpdateProc spawns nothing while it is set.
        /// </summary>
        private bool isFinishNavi;
		/// <summary>
		/// Index into path of the checkpoint the next bat will lead to; UpdateNextNaviPoint reads
		/// it and then advances it.
		/// </summary>
		private int indexNextCheckPoint;
		/// <summary>
		/// Running position at which UpdateProc spawns the next bat: the target checkpoint's X
		/// minus naviOffsetPos, e.g. 10000 - 3000 = 7000.
		/// </summary>
		private float navigationPoint;

		/// <summary>
		/// アイテムボックスをとった参加者のチェック用
		/// </summary>
		private bool[,] check;

        // 経路に配置したアイテムボックスオブジェクトを保持。
	    private GameObject[,] checkPointObjects;

        // ナビのオフセット座標。
        [SerializeField]
        private float naviOffsetPos = 3000f;
        
        #region Unity events.
        /// <summary>
        /// ギズモで経路を描画
        /// </summary>
        private void OnDrawGizmos()
        {
            // These are editor gizmos only, and nothing is drawn while this object is inactive or
            // the path is empty.
            if (!this.gameObject.activeSelf)
            {
                return;
            }
            
            if (path.Length <= 0)
            {
                return;
            }

            // Each path point gets three short axis lines of length gizmoLength: red along X,
            // green along Y and cyan along Z.
            foreach (Vector3 p in path)
            {
                Gizmos.color = Color.red;
                Gizmos.DrawLine(p, new Vector3(p.x + gizmoLength, p.y, p.z));
                Gizmos.color = Color.green;
                Gizmos.DrawLine(p, new Vector3(p.x, p.y + gizmoLength, p.z));
                Gizmos.color = Color.cyan;
                Gizmos.DrawLine(p, new Vector3(p.x, p.y, p.z + gizmoLength));
            }
        }
        #endregion

        /// <summary>
        /// 経路を取得
        /// </summary>
        /// <returns path>経路</returns>
        public Vector3[] GetPath()
        {
            if (path.Length <= 0)
            {
            }
        
            // Returns the array itself, so changes made by the caller alter this manager's path.
            return path;
        }

        /// <summary>
        /// 経路をセット
        /// </summary>
        /// <param name="list">経路のリスト</param>
        /// <returns></returns>
        public CheckPointManager SetPath(List<CheckPoint> list)
        {
            // Rebuilds both arrays from scratch with one entry per CheckPoint in list order;
            // InitRace later sizes its tables from this length.
            path = new Vector3[list.Count];
            checkPointIdArray = new int[list.Count];

            for (int i = 0; i < list.Count; i++)
            {
                CheckPoint cp = list[i];
                float cpPos = cp.position;
                // Only the checkpoint position is kept, as X; Y is 0 and Z is fixed at -1.
                path[i] = new Vector3(cpPos, 0.0f, -1.0f);
                checkPointIdArray[i] = cp.checkPointId;
            }

            // Returns this so the call can be chained.
            return this;
        }

        /// <summary>
        /// レースの開始前の初期化をする。
        /// </summary>
        /// <param name="addjustZ">checkPoint配置のz方向の開始地点。</param>
        public void InitRace(float addjustZ)
        {
            // Both tables are indexed [checkpoint, lane] with four lane columns, so every player's
            // Lane must be 0 to 3.
            check = new bool[path.Length, 4];
            checkPointObjects = new GameObject[path.Length, 4];

            // Without a sheet prefab, no boxes are built and bat guidance is switched off at once.
            if (sheet != null)
            {
                int index = 0;
                List<Player> playerList = RaceManager.Instance.Players;

                foreach (Vector3 p in path)
                {
                    // One parent per checkpoint, named by its index and placed at the checkpoint X
                    // and the given Z.
                    GameObject checkPointParentObj = new GameObject("CheckPoint_" + index);
                    checkPointParentObj.transform.parent = transform;
                    checkPointParentObj.transform.position = new Vector3(p.x, 0, addjustZ);

                    for (int playerIndex = 0; playerIndex < playerList.Count; playerIndex++)
                    {
                        Player player = playerList[playerIndex];
                        GameObject checkPointObj = Instantiate(sheet, Vector3.zero, Quaternion.identity) as GameObject;
                        checkPointObj.name = "CheckPointBox_" + playerIndex;
                        checkPointObj.transform.parent = checkPointParentObj.transform;
                        // Each player's box sits at that player's height plus a fixed offset, and
                        // it is pushed back 10 units in Z for each player index.
                        checkPointObj.transform.localPosition = new Vector3(
                            0,
                            player.transform.position.y + RaceConstants.fCheckPointBoxOffsetY,
                            RaceConstants.fMonstersPosZ - 10 * playerIndex);

                        // Stored by Lane rather than by list index, because ItemChecked and
                        // RunCheckPointItem look boxes up by lane.
                        checkPointObjects[index, player.Lane] = checkPointObj;
                    }
                    index++;
                }
                // Restarts guidance at the first checkpoint and computes its spawn position.
                isFinishNavi = false;
                indexNextCheckPoint = 0;
                UpdateNextNaviPoint();
            }
            else
            {
                isFinishNavi = true;
            }
        }

        /// <summary>
        /// Items the checked.
        /// </summary>
        /// <param name="player">Player.</param>
        public void ItemChecked(Player player)
        {
            int index = 0;
            int lane = player.Lane;

            // Walks every checkpoint, so passing several in one frame handles each of them.
            foreach (Vector3 p in path)
            {
                // A checkpoint counts once its X is at or behind the runner's position and this
                // lane has not taken it yet.
                if (!check[index, lane] && p.x <= player.RunningPosition)
                {
                    // Marked before the packet is sent, so the same checkpoint does not fire again
                    // on the next frame.
                    check[index, lane] = true;
                    
                    Vector3 pos = player.Runner.GetHeadPos();
                    pos.y *= 2.0f;
                    //====== [ 配置するゲームオブジェクトの計算 ] =====
                    CheckPointItemPiecePacket itemPiecePacket = null;
                    int itemSlotId = -1;

                    // The checkpoint id, not the path index, selects the item data in
                    // RaceManager's dictionary.
                    int checkPointId = checkPointIdArray[index];
                    CheckPointItemPacket checkPointItemPacket = RaceManager.Instance.CheckPointItemPacketDictionary[checkPointId];
                    List<CheckPointItemPiecePacket> itemPiecePacketList = checkPointItemPacket.checkPointItemPiecePacketList;

                    float totalWeight = 0.0f;
                    float[] itemWlist = new float[itemPiecePacketList.Count];

                    // Each piece's weight depends on the player's RaceResult; e.g. weights 1 and 3
                    // give a totalWeight of 4.
                    for (int i = 0; i < itemPiecePacketList.Count; i++)
                    {
                        float weight = itemPiecePacketList[i].checkPointPieceRateEntityMap[player.RaceResult].rate;
                        itemWlist[i] = weight;
                        totalWeight += weight;
                    }

                    // The weights and their total go to Util.CalcRate, and its result is used as
                    // the index of the chosen piece.
                    int itemLotteryResult = Util.CalcRate(itemWlist, 1, totalWeight);
                    itemPiecePacket = itemPiecePacketList[itemLotteryResult];
                    // The chosen piece's slot id selects the item master used below and is also
                    // sent in the packet.
                    itemSlotId = itemPiecePacket.checkPointItemPacket.slotId;
                    //----------------------------------
                    Gallerex.MonsterDash.Race.CheckPointItem item = new Gallerex.MonsterDash.Race.CheckPointItem(checkPointItemPacket.checkPointItemMasterPacketMap[itemSlotId]);

                    CheckPointItem.CheckPointItemTarget target = item.GetCheckPointItemTarget(player);
                    // -1 stands for no single target player, and a null list stands for no target
                    // list.
                    int pId = target.effectTargetPlayer != null ? target.effectTargetPlayer.PlayerId : -1;
                    List<int> pIdList = target.targetPlayerList != null ? target.GetTargetPlayerIdList() : null;

                    // The packet carries the checkpoint index, id and slot, which are the same
                    // values RunCheckPointItem takes.
                    AnnouncePacketCheckPointItem packet = new AnnouncePacketCheckPointItem(
                        player.PlayerId,
                        index,
                        checkPointId,
                        itemSlotId,
                        pId,
                        pIdList);
                    packet.IsHostOnly = true;
                    RaceManager.Instance.SendPacket(packet);
                }
                index++;
            }
        }
        
        /// <summary>
        /// Plays the result of a chosen checkpoint item for player p. It marks the checkpoint as
        /// taken for p's lane, records a reward box if the item is one, attaches the opening effect
        /// to the player, finishes the lane's box effect and plays two sounds. The box at [index,
        /// p.Lane] must exist and carry an EffectLifeTimeA, so InitRace must have run with a sheet.
        /// </summary>
        public void RunCheckPointItem(Player p, int index, int checkPointId, int slotId, Player effectTargetPlayer, List<Player> targetPlayerList)
        {
            // Setting the flag here makes ItemChecked skip this checkpoint for this lane from now
            // on.
            check[index, p.Lane] = true;

            EffectLifeTimeA eft = checkPointObjects[index, p.Lane].GetComponent<EffectLifeTimeA>();
            // ここでサーバからのパケットの情報を使って、エフェクトを追加する
            CheckPointItemPacket checkPointItemPacket = RaceManager.Instance.CheckPointItemPacketDictionary[checkPointId];
            CheckPointItemMasterPacket checkPointItemMasterPacket = checkPointItemPacket.checkPointItemMasterPacketMap[slotId];

            Codes.CheckPointItemEffectTypeCode effectType = checkPointItemMasterPacket.checkPointItemEffectTypeCode;
            // Stays at -1 unless the item is a reward box; EffectCheckBoxOpen reads it only in the
            // reward-box case.
            Codes.RewardBoxTypeCode rewardBoxType = (Codes.RewardBoxTypeCode)(-1);
            if (effectType == CheckPointItemEffectTypeCode.REWARD_BOX)
            {
                p.DropRewardBoxIdList.Add(checkPointItemMasterPacket.rewardBoxId);
                rewardBoxType = checkPointItemMasterPacket.rewardBoxTypeCode;
            }
            
                // The effect comes from a cache; if none is returned, the box still finishes and
                // the sounds still play.
                GameObject effectObj = EffectObjectCacheManager.Instance.GetEffectObj(RaceConstants.EFFECT_ID_CHECK_POINT_ITEM);
                
                if (effectObj != null)
                {
                    EffectCheckBoxOpen effectScript = effectObj.GetComponent<EffectCheckBoxOpen>();
                    effectScript.SetType(effectType, rewardBoxType, p, checkPointId, slotId, effectTargetPlayer, targetPlayerList, RaceManager.Instance.GetRaceSeVolume(p));

                    // Parented to the player and placed at the monster's local position so that it
                    // follows the runner.
                    effectObj.transform.parent = p.gameObject.transform;
                    effectObj.transform.localPosition = p.Runner.MonsterObject.transform.localPosition;
                }
            
               // Finishing the box skips its LWF animation to the end rather than destroying the
               // object directly.
               eft.Finish();

            Singleton<SoundManager>.Instance.PlaySe("se27", false, RaceManager.Instance.GetRaceSeVolume(p));
            Singleton<SoundManager>.Instance.PlaySe("se28", false, RaceManager.Instance.GetRaceSeVolume(p));
        }

        /// <summary>
		/// 毎フレーム位置情報をもとに判定処理
		/// </summary>
		/// <param name="player">判定するプレイヤー</param>
		/// <param name="navi">生成するナビ</param>
		public void UpdateProc(Player player, GameObject navi)
		{
		    if (player == null)
		    {
		        return;
		    }

			// At most one bat is spawned per frame, because the next spawn position is computed
			// right after, so several passed points are handled over the following frames.
			if (!this.isFinishNavi && player.RunningPosition > navigationPoint)
			{
				var naviObject = Instantiate(navi, Vector3.zero, Quaternion.identity) as GameObject;
				var script = naviObject.GetComponent<NaviBat>();

				naviObject.transform.position = script.GENERATE_POS;
				// Adding naviOffsetPos back gives the checkpoint's own X as the bat's target.
				script.SetTartgetPos(navigationPoint + naviOffsetPos).SetCheckPointCube().PlayTween();

				UpdateNextNaviPoint();
			}
		}

        /// <summary>
        /// 次のナビ発生座標を更新
        /// </summary>
        private void UpdateNextNaviPoint()
        {
            // Guidance ends once the index passes the last checkpoint; otherwise the next spawn
            // position is that checkpoint's X minus the offset, and the index moves on.
            this.isFinishNavi = this.indexNextCheckPoint >= this.path.Length;
            if (!this.isFinishNavi)
            {
                this.navigationPoint = path[this.indexNextCheckPoint++].x - naviOffsetPos;
            }
        }
    }
}
