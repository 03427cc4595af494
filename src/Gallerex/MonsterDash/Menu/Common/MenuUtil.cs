/*
 * Static helpers shared by menu screens: counting how many IDs in one list are missing from
 * another, turning numbers into comma-grouped text, and mapping a party type code to the number of
 * open player slots. Each method is stateless and works on its own.
 */
using System;
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Menu.Common
{
    /// <summary>
    /// Utilityのため機能が必要になったときはこちらに実装。
    /// </summary>
    public static class MenuUtil
    {

        /// <summary>
        /// Returned only for CPU_1_VS_PLAYER_3; every other party type gets the two-slot constant
        /// below.
        /// </summary>
        private const int PARTYPLAY_PLAYER3_NUM = 3;
        private const int PARTYPLAY_PLAYER2_NUM = 2;

        /// <summary>
        /// リストの中から新しいモンスターの数を算出する.
        /// </summary>
        /// <returns>新しいモンスター数</returns>
        /// <param name="newMonsterMuIdList">新しいモンスターのリストID</param>
        /// <param name="teamMonsterMuIdList">自分のパーティのリストID</param>
        public static int GetNewMonsterCount(List<long> newMonsterMuIdList, List<long> teamMonsterMuIdList)
        {
            // カウント
            int count = 0;

            if (newMonsterMuIdList != null)
            {
                foreach (long muId in newMonsterMuIdList)
                {
                    // An ID counts only when the team list exists and does not contain it, so a
                    // null team list gives 0; duplicates in the new list are each counted, e.g.
                    // new [5,5,7] against team [7] gives 2.
                    if (teamMonsterMuIdList != null && !teamMonsterMuIdList.Contains(muId))
                    {
                        ++count;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// 指定した数による表示をフォーマット化して返します
        /// </summary>
        public static string GetReadableNumberText(int targetNum)
        {
            // The "#,0" pattern groups thousands with the current culture's separator and rounds
            // away decimals, e.g. 1234567 gives "1,234,567".
            return String.Format("{0:#,0}", targetNum);
        }

        public static string GetReadableNumberText(float targetNum)
        {
            return String.Format("{0:#,0}", targetNum);
        }

        public static string GetReadableNumberText(string targetNum)
        {
            // The string is parsed with the current culture before formatting, so non-numeric text
            // throws a FormatException.
            return String.Format("{0:#,0}", Convert.ToDouble(targetNum));
        }

        /// <summary>
        /// 対戦タイプに応じて、募集枠数を返します
        /// </summary>
        public static int GetPartyCapacity(PartyTypeCode partyTypeCode)
        {
            if (partyTypeCode == PartyTypeCode.CPU_1_VS_PLAYER_3)
            {
                return PARTYPLAY_PLAYER3_NUM;
            }

            return PARTYPLAY_PLAYER2_NUM;
        }
    }
}
