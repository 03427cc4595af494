/*
 * Builds per-language display tables for PlayerSubRankCode, mapping each sub-rank to a DocCode
 * that holds the same code and a label. Build selects one of three private builders by
 * LanguageCode. Each builder returns a new dictionary with the same eighteen keys: INVALID,
 * BEGINNER, five metal tiers of three steps each, and LEGEND. The labels number the ranks in
 * descending order, so a higher tier gets smaller numbers, and within a tier C, B and A get
 * decreasing numbers. No state is kept between calls.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes {
    internal class PlayerSubRankCodeDictionaryBuilder : CodeDictionaryBuilder<PlayerSubRankCode> {
        /// <summary>
        /// Returns null for any LanguageCode other than JA, EN and KO, so a caller that indexes
        /// into the result without checking gets a NullReferenceException for those languages.
        /// </summary>
        public Dictionary<PlayerSubRankCode, DocCode<PlayerSubRankCode>> Build(LanguageCode languageCode) {
            if (languageCode == LanguageCode.JA) {
                return BuildJA();
            } else if (languageCode == LanguageCode.EN) {
                return BuildEN();
            } else if (languageCode == LanguageCode.KO) {
                return BuildKO();
            }
            return null;
        }

        /// <summary>
        /// Numbers run from 16 for BEGINNER down to 1 for DIAMOND_A, one step per entry in the
        /// order added. LEGEND follows rank 1 with a word label instead of a number.
        /// </summary>
        private Dictionary<PlayerSubRankCode, DocCode<PlayerSubRankCode>> BuildEN() {
            var dic = new Dictionary<PlayerSubRankCode, DocCode<PlayerSubRankCode>>();
            // INVALID uses "--" rather than a rank number, matching the placeholder in every other
            // code table here.
            dic.Add(PlayerSubRankCode.INVALID, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.INVALID, "--"));
            dic.Add(PlayerSubRankCode.BEGINNER, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.BEGINNER, "rank 16"));
            // Each tier takes three consecutive numbers, with C highest: for bronze, C is 15, B is
            // 14 and A is 13. A tier's C number is 16 minus three times the tier's zero-based
            // position, minus one. For gold, at position 2, that gives 16 - 6 - 1 = 9 for GOLD_C,
            // then 8 and 7.
            dic.Add(PlayerSubRankCode.BRONZE_C, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.BRONZE_C, "rank 15"));
            dic.Add(PlayerSubRankCode.BRONZE_B, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.BRONZE_B, "rank 14"));
            dic.Add(PlayerSubRankCode.BRONZE_A, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.BRONZE_A, "rank 13"));
            dic.Add(PlayerSubRankCode.SILVER_C, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.SILVER_C, "rank 12"));
            dic.Add(PlayerSubRankCode.SILVER_B, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.SILVER_B, "rank 11"));
            dic.Add(PlayerSubRankCode.SILVER_A, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.SILVER_A, "rank 10"));
            dic.Add(PlayerSubRankCode.GOLD_C, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.GOLD_C, "rank 9"));
            dic.Add(PlayerSubRankCode.GOLD_B, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.GOLD_B, "rank 8"));
            dic.Add(PlayerSubRankCode.GOLD_A, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.GOLD_A, "rank 7"));
            dic.Add(PlayerSubRankCode.PLATINUM_C, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.PLATINUM_C, "rank 6"));
            dic.Add(PlayerSubRankCode.PLATINUM_B, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.PLATINUM_B, "rank 5"));
            dic.Add(PlayerSubRankCode.PLATINUM_A, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.PLATINUM_A, "rank 4"));
            // The diamond tier closes the numbered range: C, B and A are 3, 2 and 1.
            dic.Add(PlayerSubRankCode.DIAMOND_C, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.DIAMOND_C, "rank 3"));
            dic.Add(PlayerSubRankCode.DIAMOND_B, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.DIAMOND_B, "rank 2"));
            dic.Add(PlayerSubRankCode.DIAMOND_A, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.DIAMOND_A, "rank 1"));
            // LEGEND is the only entry besides INVALID whose label carries no rank number.
            dic.Add(PlayerSubRankCode.LEGEND, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.LEGEND, "dash"));
            return dic;
        }

        /// <summary>
        /// Same keys and the same 16-to-1 numbering as BuildEN, with Japanese label text; LEGEND
        /// again gets a word label.
        /// </summary>
        private Dictionary<PlayerSubRankCode, DocCode<PlayerSubRankCode>> BuildJA() {
            var dic = new Dictionary<PlayerSubRankCode, DocCode<PlayerSubRankCode>>();
            dic.Add(PlayerSubRankCode.INVALID, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.INVALID, "--"));
            // As in the other tables, BEGINNER takes the largest number, 16, which is one more
            // than BRONZE_C.
            dic.Add(PlayerSubRankCode.BEGINNER, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.BEGINNER, "ランク16"));
            dic.Add(PlayerSubRankCode.BRONZE_C, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.BRONZE_C, "ランク15"));
            dic.Add(PlayerSubRankCode.BRONZE_B, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.BRONZE_B, "ランク14"));
            dic.Add(PlayerSubRankCode.BRONZE_A, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.BRONZE_A, "ランク13"));
            dic.Add(PlayerSubRankCode.SILVER_C, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.SILVER_C, "ランク12"));
            dic.Add(PlayerSubRankCode.SILVER_B, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.SILVER_B, "ランク11"));
            dic.Add(PlayerSubRankCode.SILVER_A, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.SILVER_A, "ランク10"));
            dic.Add(PlayerSubRankCode.GOLD_C, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.GOLD_C, "ランク9"));
            dic.Add(PlayerSubRankCode.GOLD_B, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.GOLD_B, "ランク8"));
            dic.Add(PlayerSubRankCode.GOLD_A, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.GOLD_A, "ランク7"));
            dic.Add(PlayerSubRankCode.PLATINUM_C, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.PLATINUM_C, "ランク6"));
            dic.Add(PlayerSubRankCode.PLATINUM_B, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.PLATINUM_B, "ランク5"));
            dic.Add(PlayerSubRankCode.PLATINUM_A, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.PLATINUM_A, "ランク4"));
            dic.Add(PlayerSubRankCode.DIAMOND_C, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.DIAMOND_C, "ランク3"));
            dic.Add(PlayerSubRankCode.DIAMOND_B, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.DIAMOND_B, "ランク2"));
            dic.Add(PlayerSubRankCode.DIAMOND_A, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.DIAMOND_A, "ランク1"));
            dic.Add(PlayerSubRankCode.LEGEND, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.LEGEND, "ダッシュ"));
            return dic;
        }

        /// <summary>
        /// Identical labels to BuildEN, entry for entry, including "dash" for LEGEND.
        /// </summary>
        private Dictionary<PlayerSubRankCode, DocCode<PlayerSubRankCode>> BuildKO() {
            var dic = new Dictionary<PlayerSubRankCode, DocCode<PlayerSubRankCode>>();
            // A PlayerSubRankCode added to only some tables is absent from the others, and
            // indexing a Dictionary with a missing key throws KeyNotFoundException.
            dic.Add(PlayerSubRankCode.INVALID, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.INVALID, "--"));
            dic.Add(PlayerSubRankCode.BEGINNER, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.BEGINNER, "rank 16"));
            dic.Add(PlayerSubRankCode.BRONZE_C, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.BRONZE_C, "rank 15"));
            dic.Add(PlayerSubRankCode.BRONZE_B, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.BRONZE_B, "rank 14"));
            dic.Add(PlayerSubRankCode.BRONZE_A, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.BRONZE_A, "rank 13"));
            dic.Add(PlayerSubRankCode.SILVER_C, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.SILVER_C, "rank 12"));
            dic.Add(PlayerSubRankCode.SILVER_B, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.SILVER_B, "rank 11"));
            dic.Add(PlayerSubRankCode.SILVER_A, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.SILVER_A, "rank 10"));
            dic.Add(PlayerSubRankCode.GOLD_C, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.GOLD_C, "rank 9"));
            dic.Add(PlayerSubRankCode.GOLD_B, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.GOLD_B, "rank 8"));
            dic.Add(PlayerSubRankCode.GOLD_A, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.GOLD_A, "rank 7"));
            dic.Add(PlayerSubRankCode.PLATINUM_C, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.PLATINUM_C, "rank 6"));
            dic.Add(PlayerSubRankCode.PLATINUM_B, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.PLATINUM_B, "rank 5"));
            dic.Add(PlayerSubRankCode.PLATINUM_A, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.PLATINUM_A, "rank 4"));
            dic.Add(PlayerSubRankCode.DIAMOND_C, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.DIAMOND_C, "rank 3"));
            dic.Add(PlayerSubRankCode.DIAMOND_B, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.DIAMOND_B, "rank 2"));
            dic.Add(PlayerSubRankCode.DIAMOND_A, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.DIAMOND_A, "rank 1"));
            dic.Add(PlayerSubRankCode.LEGEND, new DocCode<PlayerSubRankCode>(PlayerSubRankCode.LEGEND, "dash"));
            return dic;
        }
    }
}
