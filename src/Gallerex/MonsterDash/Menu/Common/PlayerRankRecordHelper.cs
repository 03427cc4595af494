/*
 * Builds the list of small rank-badge image names for a player's rank record, from the highest
 * rank down. The enum values are sorted once into a static cache on first use, and every later
 * call reuses that cache. Only ranks that have an entry in the icon map produce badges, and the
 * list stops growing at the display cap.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Menu.Common
{
    /// <summary>
    /// プレイヤーランク記録関連の処理を共通化するヘルパークラス.
    /// </summary>
    public static class PlayerRankRecordHelper
    {
        /// <summary>
        /// 記録してあるランクの最大表示数
        /// </summary>
        private const int MAX_RANK_RECORD_NUM = 12;

        /// <summary>
        /// ソートされたプレイヤーランク UIの表示にもちいます。
        /// </summary>
        static System.Array sortedPlayerRank = null;

        /// <summary>
        /// ランク記録の画像のFileName
        /// </summary>
        public static readonly Dictionary<Gallerex.MonsterDash.Codes.PlayerRankCode, string> RANK_RECORD_ICON_MAP = new Dictionary<Gallerex.MonsterDash.Codes.PlayerRankCode, string>()
        {
            {Gallerex.MonsterDash.Codes.PlayerRankCode.GOLD, "rank_badge_mini_gold"},
            {Gallerex.MonsterDash.Codes.PlayerRankCode.PLATINUM, "rank_badge_mini_platinum"},
            {Gallerex.MonsterDash.Codes.PlayerRankCode.LEGEND, "rank_badge_mini_legend"},
            {Gallerex.MonsterDash.Codes.PlayerRankCode.DASH, "rank_badge_mini_dash"},
        };

        /// <summary>
        /// 表示するランク記録の画像名を、上のランクから記録の数だけ並べて返す.
        /// </summary>
        public static List<string> GetDisplayRankRecordList(PlayerSnapshotPacket playerSnapshotPacket)
        {
            // Lazy cache: Array.Sort orders the enum values by their underlying numbers in
            // ascending order, and Reverse flips them so the higher-valued ranks come first.
            if (sortedPlayerRank == null)
            {
                sortedPlayerRank = System.Enum.GetValues(typeof(PlayerRankCode));
                System.Array.Sort(sortedPlayerRank);
                System.Array.Reverse(sortedPlayerRank);
            }

            List<string> list = new List<string>();
            // A null record list gives an empty list rather than null.
            if (playerSnapshotPacket.playerRankRecordList == null)
            {
                return list;
            }
            foreach (PlayerRankCode rank in sortedPlayerRank)
            {
                if (!RANK_RECORD_ICON_MAP.ContainsKey(rank))
                {
                    continue;
                }
                foreach (PlayerRankRecordEntity record in playerSnapshotPacket.playerRankRecordList)
                {
                    // Every matching record adds its count of icons, so two records of the same
                    // rank both contribute; the cap of 12 applies across all ranks, e.g. a first
                    // rank with count 10 and the next with count 5 yield 10 icons plus 2.
                    for (int i = 0; record.rank == rank && i < record.count && list.Count < MAX_RANK_RECORD_NUM; i++)
                    {
                        list.Add(RANK_RECORD_ICON_MAP[rank]);
                    }
                }
            }
            return list;
        }
    }
}
