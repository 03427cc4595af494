/*
 * Builds a sub-rank label from the localized rank prefix followed by either the localized top-rank
 * text or a number counted down from 16.
 */
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Menu.Common
{
    /// <summary>
    /// RankNameHelper class
    /// </summary>
    public static class RankNameHelper
    {


        private const int RankNumber = 16;    

        /// <summary>
        /// 階級名文字列を取得する
        /// </summary>
        public static string GetSubRankName(PlayerSubRankCode playerSubRankCode)
        {
            string subRankString;
            // Only code value 16 takes the top-rank text.
            if (playerSubRankCode == (PlayerSubRankCode)RankNumber)
            {
                // 最高ランク
                subRankString = ExLocalization.Get("Common_Dash");
            }
            else
            {
                // Counts down from the constant: code 1 shows "15" and code 10 shows "6".
                subRankString = ((RankNumber) - (int)playerSubRankCode).ToString();
            }
            return ExLocalization.Get("Menu_Common_PlayerRank") + subRankString;
        }
    }
}
