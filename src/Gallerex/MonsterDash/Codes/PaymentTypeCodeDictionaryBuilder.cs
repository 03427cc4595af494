/*
 * Turns payment type codes into a dictionary of DocCode labels for Japanese, English or Korean.
 * Build selects one of three private builders by language. Each builder makes a new dictionary
 * with the same six codes in the same order, so results never share state. Korean labels copy the
 * English ones, and INVALID is a two-dash placeholder everywhere.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes {
    /// <summary>
    /// CodeDictionary を構築する．
    /// </summary>
    internal class PaymentTypeCodeDictionaryBuilder : CodeDictionaryBuilder<PaymentTypeCode> {
        /// <summary>
        /// 指定の言語で CodeDictionary を構築する．
        /// </summary>
        /// <param name="languageCode">言語．</param>
        /// <returns>CodeDictionary．</returns>
        public Dictionary<PaymentTypeCode, DocCode<PaymentTypeCode>> Build(LanguageCode languageCode) {
            // Any language besides JA, EN and KO returns null.
            switch (languageCode) {
                case LanguageCode.JA:
                    return this.BuildJA();
                case LanguageCode.EN:
                    return this.BuildEN();
                case LanguageCode.KO:
                    return this.BuildKO();
            }
            return null;
        }
        private Dictionary<PaymentTypeCode, DocCode<PaymentTypeCode>> BuildEN() {
            Dictionary<PaymentTypeCode, DocCode<PaymentTypeCode>> dic = new Dictionary<PaymentTypeCode, DocCode<PaymentTypeCode>>();
            {
                // Dictionary.Add throws ArgumentException on a duplicate key, so a code listed
                // twice stops the whole build.
                dic.Add(PaymentTypeCode.INVALID, new DocCode<PaymentTypeCode>(PaymentTypeCode.INVALID, "--"));
                // GACHA_POINT's label keeps the underscore of its code name, while
                // CHARGE_CRYSTAL's label is spaced. The strings are returned exactly as written.
                dic.Add(PaymentTypeCode.GACHA_POINT, new DocCode<PaymentTypeCode>(PaymentTypeCode.GACHA_POINT, "gacha_point"));
                dic.Add(PaymentTypeCode.CRYSTAL, new DocCode<PaymentTypeCode>(PaymentTypeCode.CRYSTAL, "crystal"));
                dic.Add(PaymentTypeCode.GOLD, new DocCode<PaymentTypeCode>(PaymentTypeCode.GOLD, "gold"));
                dic.Add(PaymentTypeCode.MEDAL, new DocCode<PaymentTypeCode>(PaymentTypeCode.MEDAL, "medal"));
                dic.Add(PaymentTypeCode.CHARGE_CRYSTAL, new DocCode<PaymentTypeCode>(PaymentTypeCode.CHARGE_CRYSTAL, "charge crystal"));
            }
            return dic;
        }
        private Dictionary<PaymentTypeCode, DocCode<PaymentTypeCode>> BuildJA() {
            Dictionary<PaymentTypeCode, DocCode<PaymentTypeCode>> dic = new Dictionary<PaymentTypeCode, DocCode<PaymentTypeCode>>();
            {
                dic.Add(PaymentTypeCode.INVALID, new DocCode<PaymentTypeCode>(PaymentTypeCode.INVALID, "--"));
                dic.Add(PaymentTypeCode.GACHA_POINT, new DocCode<PaymentTypeCode>(PaymentTypeCode.GACHA_POINT, "ガチャポイント"));
                dic.Add(PaymentTypeCode.CRYSTAL, new DocCode<PaymentTypeCode>(PaymentTypeCode.CRYSTAL, "クリスタル"));
                dic.Add(PaymentTypeCode.GOLD, new DocCode<PaymentTypeCode>(PaymentTypeCode.GOLD, "ゴールド"));
                dic.Add(PaymentTypeCode.MEDAL, new DocCode<PaymentTypeCode>(PaymentTypeCode.MEDAL, "メダル"));
                // CHARGE_CRYSTAL is told apart from CRYSTAL only by its label, which in Japanese
                // is クリスタル(有料) with ASCII parentheses. A JA lookup of
                // PaymentTypeCode.CHARGE_CRYSTAL returns that DocCode, while CRYSTAL returns the
                // one labelled クリスタル.
                dic.Add(PaymentTypeCode.CHARGE_CRYSTAL, new DocCode<PaymentTypeCode>(PaymentTypeCode.CHARGE_CRYSTAL, "クリスタル(有料)"));
            }
            return dic;
        }
        private Dictionary<PaymentTypeCode, DocCode<PaymentTypeCode>> BuildKO() {
            Dictionary<PaymentTypeCode, DocCode<PaymentTypeCode>> dic = new Dictionary<PaymentTypeCode, DocCode<PaymentTypeCode>>();
            {
                // The Korean entries repeat the English strings, so they have to be edited
                // separately whenever the English labels change.
                dic.Add(PaymentTypeCode.INVALID, new DocCode<PaymentTypeCode>(PaymentTypeCode.INVALID, "--"));
                dic.Add(PaymentTypeCode.GACHA_POINT, new DocCode<PaymentTypeCode>(PaymentTypeCode.GACHA_POINT, "gacha_point"));
                dic.Add(PaymentTypeCode.CRYSTAL, new DocCode<PaymentTypeCode>(PaymentTypeCode.CRYSTAL, "crystal"));
                dic.Add(PaymentTypeCode.GOLD, new DocCode<PaymentTypeCode>(PaymentTypeCode.GOLD, "gold"));
                dic.Add(PaymentTypeCode.MEDAL, new DocCode<PaymentTypeCode>(PaymentTypeCode.MEDAL, "medal"));
                dic.Add(PaymentTypeCode.CHARGE_CRYSTAL, new DocCode<PaymentTypeCode>(PaymentTypeCode.CHARGE_CRYSTAL, "charge crystal"));
            }
            return dic;
        }
    }
}
