/*
 * Shows the friend request step after a race. Initialize finds the local player's entry in the
 * cached series end result and passes that entry's player snapshots to the friend request manager,
 * then enables taps. TapNextProc goes to the home menu only when no common dialog is open and the
 * manager is not busy.
 */
namespace Gallerex.MonsterDash.Race
{
    using Gallerex.MonsterDash.Codes;
    using Gallerex.MonsterDash.Common;
    using Gallerex.MonsterDash.Common.Data;
    using Gallerex.MonsterDash.Packet;
    using Gallerex.MonsterDash.Search.Dialog;
    using System.Collections.Generic;
    using UnityEngine;
    using Gallerex.MonsterDash.Manager;
    using Gallerex.Sdk.NguiEx;

    public class FriendRequestUI : MonoBehaviour
    {
        /// <summary>
        /// Invalid ignores taps and Wait accepts them. Initialize moves the mode to Wait, and a
        /// successful tap moves it back to Invalid.
        /// </summary>
        public enum Mode
        {
            Invalid = -1, // 無効、演出前
            Wait,         // 操作可能
        }

        [SerializeField]
        private RaceUI raceUI = null;

        [SerializeField]
        private FriendRequestUIManager friendRequestManager = null;

        private Mode mode = Mode.Invalid;
        
        void Awake()
        {
            this.mode = Mode.Invalid;
        }

        void Start()
        {

        }

        void Update()
        {

        }

        public void Initialize()
        {
            //自分の詳細結果を取得してスナップショットエンティティ取得
            RaceSeriesEndResultDetailPacket resultPlayerRewardPacket = null;
            List<RaceSeriesEndResultDetailPacket> detailResultList = RaceDataCache.GetInstance().RaceSeriesEndResult.raceSeriesEndResultDetailPacketList;
            // Keeps the first entry whose playerId matches the local player. Its snapshot list is
            // read directly, so a matching entry must exist.
            foreach (RaceSeriesEndResultDetailPacket detailResult in detailResultList)
            {
                if (detailResult.playerId == PlayerObject.getInstance().PlayerId)
                {
                    resultPlayerRewardPacket = detailResult;
                    break;
                }
            }

            List<PlayerSnapshotPacket> playerSnapshotList = resultPlayerRewardPacket.playerSnapshotPacketList;
            friendRequestManager.Initialize(playerSnapshotList);

            this.gameObject.SetActive(true);
            this.mode = Mode.Wait;
        }

        /// <summary>
        /// タップ進行
        /// </summary>
        public void TapNextProc()
        {
            // All three checks must pass. A tap while a dialog is open or a friend request is in
            // progress does nothing, and resetting to Invalid allows only one transition.
            if (mode == Mode.Wait
                && Singleton<CommonDialogUIManager>.Instance.IsDialogOpen == false
                && friendRequestManager.IsFriendRequestBusy == false
                )
            {
                this.raceUI.StartHomeMenu();
                mode = Mode.Invalid;
                Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
            }
        }
    }
}
