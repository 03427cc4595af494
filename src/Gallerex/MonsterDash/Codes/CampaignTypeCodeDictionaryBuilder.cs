/*
 * Maps each campaign type code to a DocCode that pairs the code with a display label, in Japanese,
 * English or Korean. Build picks a table by language code and hands off to BuildJA, BuildEN or
 * BuildKO. Each of these fills a new Dictionary from scratch, so calls share no state and each
 * caller owns the dictionary it gets. All three tables hold the same twelve keys, and each DocCode
 * is built from the key it is stored under.
 */
using System.Collections.Generic;
using Gallerex.Sdk;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes {
	/// <summary>
	/// キャンペーン種別コード表示用DictionaryBuilder.
	/// </summary>
	class CampaignTypeCodeDictionaryBuilder : CodeDictionaryBuilder<CampaignTypeCode>
	{
		/// <summary>
		/// Build the specified languageCode.
		/// </summary>
		/// <param name="languageCode">Language code.</param>
		public Dictionary<CampaignTypeCode, DocCode<CampaignTypeCode>> Build(LanguageCode languageCode)
		{
			// Dispatch is by exact enum value. Only JA, EN and KO have a case and there is no
			// default branch, so every other value leaves the switch and reaches the null return
			// below.
			switch (languageCode)
			{
			case LanguageCode.JA:
				return BuildJA();
			case LanguageCode.EN:
				return BuildEN();
			case LanguageCode.KO:
				return BuildKO();
			}

			// Reached for any LanguageCode other than JA, EN or KO. Callers must test the result
			// for null before reading from it, since an indexer or TryGetValue call on a null
			// reference throws NullReferenceException.
			return null;
		}
		
		/// <summary>
		/// 英語用のDictionaryを作成する
		/// </summary>
		private Dictionary<CampaignTypeCode, DocCode<CampaignTypeCode>> BuildEN()
		{
			// A new dictionary is built on each call, so a caller that edits the returned table
			// doesn't affect later Build results.
			var dictionary = new Dictionary<CampaignTypeCode, DocCode<CampaignTypeCode>>();

			// Dictionary.Add throws ArgumentException on a repeated key, so listing a code twice
			// fails the whole build rather than keeping one label. INVALID gets a dash label so
			// that looking it up still yields text.
			dictionary.Add(CampaignTypeCode.INVALID, 				new DocCode<CampaignTypeCode>(CampaignTypeCode.INVALID, "--"));
			dictionary.Add(CampaignTypeCode.HALF_STAMINA, 			new DocCode<CampaignTypeCode>(CampaignTypeCode.HALF_STAMINA, "half stamina"));
			dictionary.Add(CampaignTypeCode.EXP_DOUBLE, 			new DocCode<CampaignTypeCode>(CampaignTypeCode.EXP_DOUBLE, "exp*2 double"));
			dictionary.Add(CampaignTypeCode.GOLD_DOUBLE, 			new DocCode<CampaignTypeCode>(CampaignTypeCode.GOLD_DOUBLE, "gold*2 double"));
			dictionary.Add(CampaignTypeCode.MEDAL_DOUBLE, 			new DocCode<CampaignTypeCode>(CampaignTypeCode.MEDAL_DOUBLE, "medal*2 double"));
			dictionary.Add(CampaignTypeCode.FUSION_CAMPAIGN, 		new DocCode<CampaignTypeCode>(CampaignTypeCode.FUSION_CAMPAIGN, "fusion campaign"));
			dictionary.Add(CampaignTypeCode.SPECIAL_CAMPAIGN, 		new DocCode<CampaignTypeCode>(CampaignTypeCode.SPECIAL_CAMPAIGN, "special campaign"));
			dictionary.Add(CampaignTypeCode.HONOR_POINT_DOUBLE, 	new DocCode<CampaignTypeCode>(CampaignTypeCode.HONOR_POINT_DOUBLE, "honor point*2 campaign"));
			dictionary.Add(CampaignTypeCode.EXP_TRIPLE, 			new DocCode<CampaignTypeCode>(CampaignTypeCode.EXP_TRIPLE, "exp*3 campaign"));
			dictionary.Add(CampaignTypeCode.GOLD_TRIPLE, 			new DocCode<CampaignTypeCode>(CampaignTypeCode.GOLD_TRIPLE, "gold*3 campaign"));
			dictionary.Add(CampaignTypeCode.MEDAL_TRIPLE, 			new DocCode<CampaignTypeCode>(CampaignTypeCode.MEDAL_TRIPLE, "medal*3  campaign"));
			// A code left out of this list is absent from the result. Indexing the dictionary with
			// it throws KeyNotFoundException, while TryGetValue returns false instead.
			dictionary.Add(CampaignTypeCode.HONOR_POINT_TRIPLE, 	new DocCode<CampaignTypeCode>(CampaignTypeCode.HONOR_POINT_TRIPLE, "honor point*3 campaign"));

			return dictionary;
		}
		
		/// <summary>
		/// 日本語用のDictionaryを作成する
		/// </summary>
		private Dictionary<CampaignTypeCode, DocCode<CampaignTypeCode>> BuildJA()
		{
			// Built the same way as BuildEN: a new dictionary per call, keyed by the same twelve
			// codes and differing only in label text.
			var dictionary = new Dictionary<CampaignTypeCode, DocCode<CampaignTypeCode>>();

			dictionary.Add(CampaignTypeCode.INVALID, 				new DocCode<CampaignTypeCode>(CampaignTypeCode.INVALID, "--"));
			dictionary.Add(CampaignTypeCode.HALF_STAMINA, 			new DocCode<CampaignTypeCode>(CampaignTypeCode.HALF_STAMINA, "行動力消費半分"));
			dictionary.Add(CampaignTypeCode.EXP_DOUBLE, 			new DocCode<CampaignTypeCode>(CampaignTypeCode.EXP_DOUBLE, "経験値２倍"));
			dictionary.Add(CampaignTypeCode.GOLD_DOUBLE, 			new DocCode<CampaignTypeCode>(CampaignTypeCode.GOLD_DOUBLE, "ゴールド２倍"));
			dictionary.Add(CampaignTypeCode.MEDAL_DOUBLE, 			new DocCode<CampaignTypeCode>(CampaignTypeCode.MEDAL_DOUBLE, "メダル２倍"));
			dictionary.Add(CampaignTypeCode.FUSION_CAMPAIGN, 		new DocCode<CampaignTypeCode>(CampaignTypeCode.FUSION_CAMPAIGN, "強化合成キャンペーン"));
			dictionary.Add(CampaignTypeCode.SPECIAL_CAMPAIGN, 		new DocCode<CampaignTypeCode>(CampaignTypeCode.SPECIAL_CAMPAIGN, "特殊キャンペーン"));
			dictionary.Add(CampaignTypeCode.HONOR_POINT_DOUBLE, 	new DocCode<CampaignTypeCode>(CampaignTypeCode.HONOR_POINT_DOUBLE, "名声2倍"));
			dictionary.Add(CampaignTypeCode.EXP_TRIPLE, 			new DocCode<CampaignTypeCode>(CampaignTypeCode.EXP_TRIPLE, "経験値3倍"));
			dictionary.Add(CampaignTypeCode.GOLD_TRIPLE, 			new DocCode<CampaignTypeCode>(CampaignTypeCode.GOLD_TRIPLE, "ゴールド3倍"));
			dictionary.Add(CampaignTypeCode.MEDAL_TRIPLE, 			new DocCode<CampaignTypeCode>(CampaignTypeCode.MEDAL_TRIPLE, "メダル3倍"));
			dictionary.Add(CampaignTypeCode.HONOR_POINT_TRIPLE, 	new DocCode<CampaignTypeCode>(CampaignTypeCode.HONOR_POINT_TRIPLE, "名声3倍"));

			return dictionary;
		}
		
		/// <summary>
		/// 韓国語用のDictionaryを作成する
		/// </summary>
		private Dictionary<CampaignTypeCode, DocCode<CampaignTypeCode>> BuildKO()
		{
			// These labels match BuildEN's string for string, but the two tables are built
			// separately, so changing an English label in BuildEN leaves this table's text as it
			// was.
			var dictionary = new Dictionary<CampaignTypeCode, DocCode<CampaignTypeCode>>();

			dictionary.Add(CampaignTypeCode.INVALID, 				new DocCode<CampaignTypeCode>(CampaignTypeCode.INVALID, "--"));
			dictionary.Add(CampaignTypeCode.HALF_STAMINA, 			new DocCode<CampaignTypeCode>(CampaignTypeCode.HALF_STAMINA, "half stamina"));
			dictionary.Add(CampaignTypeCode.EXP_DOUBLE, 			new DocCode<CampaignTypeCode>(CampaignTypeCode.EXP_DOUBLE, "exp*2 double"));
			dictionary.Add(CampaignTypeCode.GOLD_DOUBLE, 			new DocCode<CampaignTypeCode>(CampaignTypeCode.GOLD_DOUBLE, "gold*2 double"));
			dictionary.Add(CampaignTypeCode.MEDAL_DOUBLE, 			new DocCode<CampaignTypeCode>(CampaignTypeCode.MEDAL_DOUBLE, "medal*2 double"));
			dictionary.Add(CampaignTypeCode.FUSION_CAMPAIGN, 		new DocCode<CampaignTypeCode>(CampaignTypeCode.FUSION_CAMPAIGN, "fusion campaign"));
			dictionary.Add(CampaignTypeCode.SPECIAL_CAMPAIGN, 		new DocCode<CampaignTypeCode>(CampaignTypeCode.SPECIAL_CAMPAIGN, "special campaign"));
			dictionary.Add(CampaignTypeCode.HONOR_POINT_DOUBLE, 	new DocCode<CampaignTypeCode>(CampaignTypeCode.HONOR_POINT_DOUBLE, "honor point*2 campaign"));
			dictionary.Add(CampaignTypeCode.EXP_TRIPLE, 			new DocCode<CampaignTypeCode>(CampaignTypeCode.EXP_TRIPLE, "exp*3 campaign"));
			dictionary.Add(CampaignTypeCode.GOLD_TRIPLE, 			new DocCode<CampaignTypeCode>(CampaignTypeCode.GOLD_TRIPLE, "gold*3 campaign"));
			dictionary.Add(CampaignTypeCode.MEDAL_TRIPLE, 			new DocCode<CampaignTypeCode>(CampaignTypeCode.MEDAL_TRIPLE, "medal*3  campaign"));
			dictionary.Add(CampaignTypeCode.HONOR_POINT_TRIPLE, 	new DocCode<CampaignTypeCode>(CampaignTypeCode.HONOR_POINT_TRIPLE, "honor point*3 campaign"));

			return dictionary;
		}
	}
}
