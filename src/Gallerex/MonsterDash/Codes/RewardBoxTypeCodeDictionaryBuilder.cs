/** mgs:generated **/

using System.Collections.Generic;
using Gallerex.Sdk.Codes;
namespace Gallerex.MonsterDash.Codes
{
	/// <summary>
	/// Maps each RewardBoxTypeCode value to a DocCode with a label in Japanese, English or Korean.
	/// There are nine keys: INVALID plus a small and a large entry for each of platinum, gold,
	/// silver and bronze. Build dispatches on the language code to one private builder. That
	/// builder returns a new dictionary, which the caller can change freely because no builder
	/// keeps a reference to it.
	/// </summary>
	class RewardBoxTypeCodeDictionaryBuilder : CodeDictionaryBuilder<RewardBoxTypeCode>
	{
		/// <summary>
		/// Each call runs the chosen builder again and allocates new DocCode objects. A caller that
		/// needs labels repeatedly can hold on to the returned dictionary instead of rebuilding it.
		/// </summary>
		public Dictionary<RewardBoxTypeCode, DocCode<RewardBoxTypeCode>> Build(LanguageCode languageCode)
		{
			switch (languageCode)
			{
				case LanguageCode.JA:
					return BuildJA();
				case LanguageCode.EN:
					return BuildEN();
				case LanguageCode.KO:
					return BuildKO();
				// JA, EN and KO are the only handled languages; every other LanguageCode returns
				// null. Code that indexes the result must test for null first, or it throws
				// NullReferenceException.
				default:
					return null;
			};
		}
		
		/// <summary>
		/// English labels follow the pattern "material(size)", for example "gold(small)" for
		/// GOLD_SMALL, and the entries are listed small before large for each material. Because the
		/// initializer calls Dictionary.Add, a duplicated key throws ArgumentException at run time.
		/// A mismatch between a key and its DocCode's code argument is not detected.
		/// </summary>
		private Dictionary<RewardBoxTypeCode, DocCode<RewardBoxTypeCode>> BuildEN()
		{
			return new Dictionary<RewardBoxTypeCode, DocCode<RewardBoxTypeCode>>()
			{
				{RewardBoxTypeCode.INVALID, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.INVALID, "--")},
				{RewardBoxTypeCode.PLATINUM_SMALL, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.PLATINUM_SMALL, "platinum(small)")},
				{RewardBoxTypeCode.PLATINUM_LARGE, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.PLATINUM_LARGE, "platinum(large)")},
				{RewardBoxTypeCode.GOLD_SMALL, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.GOLD_SMALL, "gold(small)")},
				{RewardBoxTypeCode.GOLD_LARGE, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.GOLD_LARGE, "gold(large)")},
				{RewardBoxTypeCode.SILVER_SMALL, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.SILVER_SMALL, "silver(small)")},
				{RewardBoxTypeCode.SILVER_LARGE, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.SILVER_LARGE, "silver(large)")},
				{RewardBoxTypeCode.BRONZE_SMALL, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.BRONZE_SMALL, "bronze(small)")},
				{RewardBoxTypeCode.BRONZE_LARGE, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.BRONZE_LARGE, "bronze(large)")},
			};
		}
		
		/// <summary>
		/// The Japanese labels write the material followed by the size instead of the parenthesised
		/// English form. INVALID keeps the same "--" placeholder as the other builders.
		/// </summary>
		private Dictionary<RewardBoxTypeCode, DocCode<RewardBoxTypeCode>> BuildJA()
		{
			return new Dictionary<RewardBoxTypeCode, DocCode<RewardBoxTypeCode>>()
			{
				{RewardBoxTypeCode.INVALID, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.INVALID, "--")},
				{RewardBoxTypeCode.PLATINUM_SMALL, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.PLATINUM_SMALL, "プラチナ小")},
				{RewardBoxTypeCode.PLATINUM_LARGE, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.PLATINUM_LARGE, "プラチナ大")},
				{RewardBoxTypeCode.GOLD_SMALL, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.GOLD_SMALL, "ゴールド小")},
				{RewardBoxTypeCode.GOLD_LARGE, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.GOLD_LARGE, "ゴールド大")},
				{RewardBoxTypeCode.SILVER_SMALL, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.SILVER_SMALL, "シルバー小")},
				{RewardBoxTypeCode.SILVER_LARGE, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.SILVER_LARGE, "シルバー大")},
				{RewardBoxTypeCode.BRONZE_SMALL, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.BRONZE_SMALL, "ブロンズ小")},
				{RewardBoxTypeCode.BRONZE_LARGE, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.BRONZE_LARGE, "ブロンズ大")},
			};
		}
		
		/// <summary>
		/// Each label here is the same string BuildEN uses for that key. Adding a new
		/// RewardBoxTypeCode value means adding an entry to all three builders, or lookups for that
		/// value will fail in the languages left out.
		/// </summary>
		private Dictionary<RewardBoxTypeCode, DocCode<RewardBoxTypeCode>> BuildKO()
		{
			return new Dictionary<RewardBoxTypeCode, DocCode<RewardBoxTypeCode>>()
			{
				{RewardBoxTypeCode.INVALID, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.INVALID, "--")},
				{RewardBoxTypeCode.PLATINUM_SMALL, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.PLATINUM_SMALL, "platinum(small)")},
				{RewardBoxTypeCode.PLATINUM_LARGE, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.PLATINUM_LARGE, "platinum(large)")},
				{RewardBoxTypeCode.GOLD_SMALL, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.GOLD_SMALL, "gold(small)")},
				{RewardBoxTypeCode.GOLD_LARGE, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.GOLD_LARGE, "gold(large)")},
				{RewardBoxTypeCode.SILVER_SMALL, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.SILVER_SMALL, "silver(small)")},
				{RewardBoxTypeCode.SILVER_LARGE, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.SILVER_LARGE, "silver(large)")},
				{RewardBoxTypeCode.BRONZE_SMALL, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.BRONZE_SMALL, "bronze(small)")},
				{RewardBoxTypeCode.BRONZE_LARGE, new DocCode<RewardBoxTypeCode>(RewardBoxTypeCode.BRONZE_LARGE, "bronze(large)")},
			};
		}
	}
	
}
