/*
 * Fills one row of the time-attack ranking list. Each time the list assigns data, the row reports
 * its index to the ranking UI manager. If the entry is loaded, it then writes the rank, a
 * rank-movement icon and count, the player name and the formatted record. It also shows the
 * highlight frames when the entry belongs to the local player. A tap hands the row's data back to
 * the same manager. The manager is cached in Awake, and OnSetItemData calls it without a null
 * check.
 */
using UnityEngine;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.CommonParts;
using Gallerex.MonsterDash.Race;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Common.ServerRequest;


using Assets.Script.Common;
using Assets.Script.Common.Data;

namespace Gallerex.MonsterDash.Menu.TimeAttack {

    /// <summary>
    /// タイムアタックランキングリストの表示のために利用するデータソース
    /// </summary>
    public class TimeAttackRankingData {

         /// <summary>
         /// When false, OnSetItemData returns before touching any label, so a reused row keeps
         /// whatever it last displayed.
         /// </summary>
         public bool isLoaded;
         public TimeAttackRankingPacket timeAttackRankingPacket;


    }
    
    public class TimeAttackRankingItem : BaseListItem {

        private const string RANK_UP_SPRITE_NAME = "RankUp";
        private const string RANK_STAY_SPRITE_NAME = "RankStay";
        private const string RANK_DOWN_SPRITE_NAME = "RankDown";
        /// <summary>
        /// Shown instead of a number when the rank did not move or there is no previous rank.
        /// </summary>
        private const string RANK_STAY_VALUE_STR = "--";


        /// ランクNo
        [SerializeField]
        private UILabel rankLabel;
        [SerializeField]
        private GameObject rankFrameObj;
        [SerializeField]
        private UISprite rankChangeIconSprite;
        [SerializeField]
        private UILabel rankChangeLabel;
        /// プレイヤー名
        [SerializeField]
        private UILabel playerNameLabel;
        [SerializeField]
        private GameObject playerNameFrameObj;

        /// 記録
        [SerializeField]
        private UILabel recordLabel;
        [SerializeField]
        private GameObject recordFrameObj;

        private TimeAttackRankingUIManager timeAttackRankingUIManager;

        /// <summary>
        /// Holds the last assigned data so OnTapRankingItem can return it. This may be an entry
        /// whose isLoaded is false.
        /// </summary>
        private TimeAttackRankingData data;

        void Awake() 
        {
            timeAttackRankingUIManager = TimeAttackRankingUIManager.Instance;
        }

        /// <summary>
        /// 表示するアイテムを作成する
        /// </summary>
        /// <param name="index">何個目のアイテムを表示するのか？</param>
        /// <param name="obj">表示するアイテムに対応するデータ</param> 
        public override void OnSetItemData( int index, object obj ) {
            // The index is reported first, for loaded and unloaded entries alike.
            timeAttackRankingUIManager.OnCalledSetItemData( index );

            base.OnSetItemData( index, obj );

            data = obj as TimeAttackRankingData;

            if(!data.isLoaded){ 
                return;
            }

            //# rank
            rankLabel.text = data.timeAttackRankingPacket.rank.ToString();
            //# rankChange
            if(data.timeAttackRankingPacket.oldRank == -1){
                // An oldRank of -1 marks an entry with no previous rank. It gets the up icon with
                // "--" rather than a count.
                rankChangeIconSprite.spriteName = RANK_UP_SPRITE_NAME;
                rankChangeLabel.text = RANK_STAY_VALUE_STR;
            }else{
                // A smaller rank number is better, so a positive difference means the player moved
                // up. For example, old 10 and new 7 give 3: up icon, label "3".
                int rankDiff = data.timeAttackRankingPacket.oldRank - data.timeAttackRankingPacket.rank;
                if(rankDiff > 0){
                    rankChangeIconSprite.spriteName = RANK_UP_SPRITE_NAME;
                    rankChangeLabel.text = Mathf.Abs(rankDiff).ToString();
                }else if(rankDiff == 0){
                    rankChangeIconSprite.spriteName = RANK_STAY_SPRITE_NAME;
                    rankChangeLabel.text = RANK_STAY_VALUE_STR;
                }else{
                    // For example, old 5 and new 8 give -3. Abs turns this into the label "3" next
                    // to the down icon.
                    rankChangeIconSprite.spriteName = RANK_DOWN_SPRITE_NAME;
                    rankChangeLabel.text = Mathf.Abs(rankDiff).ToString();
                }
            }
            //# name
            playerNameLabel.text = data.timeAttackRankingPacket.playerName;
            //# record
            recordLabel.text = LapTime.ConverLapTime(data.timeAttackRankingPacket.raceSeriesRecord);
            //# frame
            bool isActive = data.timeAttackRankingPacket.playerId == PlayerObject.getInstance().PlayerId;
            // The frames are set both on and off, so a recycled row never keeps the highlight from
            // an earlier entry.
            SetActiveFrameObj(isActive);
        }
        public override void OnStoppedList() 
        {
            base.OnStoppedList();
        }

        //----------------------------------------------------------------------------------------------
        //プライベートメソッド
        //----------------------------------------------------------------------------------------------
        private void SetActiveFrameObj(bool active)
        {
            rankFrameObj.SetActive(active);
            playerNameFrameObj.SetActive(active);
            recordFrameObj.SetActive(active);
        }
        //------------------------------------------
        //イベント
        //------------------------------------------
        public void OnTapRankingItem()
        {
            timeAttackRankingUIManager.OnTapRecordItem(data);
        }
    }
}
