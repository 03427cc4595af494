/**
 * メダルショップアイテムタイプコードのビルダー
 *
 */
namespace Gallerex.MonsterDash.Codes
{
    using System.Collections.Generic;
    using Gallerex.Sdk.Codes;

	/// <summary>
	/// Maps medal shop item type codes to DocCode labels. Each table has six entries: INVALID plus
	/// five extension items.
	/// </summary>
	internal class MedalShopItemTypeCodeDictionaryBuilder:CodeDictionaryBuilder<MedalShopItemTypeCode>
	{
		/// <summary>
		/// The new modifier hides the base Build, so the language switch below runs only when the
		/// call is made on this concrete type. A fresh dictionary is built on every call, so
		/// repeated calls for the same language return equal but separate instances.
		/// </summary>
		public new Dictionary<MedalShopItemTypeCode, DocCode<MedalShopItemTypeCode>> Build(LanguageCode languageCode)
		{
            // JA, EN and KO each have their own table method. The case order does not matter,
            // because each case returns at once.
            switch (languageCode) {
                case LanguageCode.JA:
                    return BuildJA();
                case LanguageCode.EN:
                    return BuildEN();
                case LanguageCode.KO:
                    return BuildKO();
            }

            // Any other language value returns null, so a caller that indexes the result directly
            // would get a NullReferenceException.
            return null;
		}

        private Dictionary<MedalShopItemTypeCode, DocCode<MedalShopItemTypeCode>> BuildEN()
        {
            Dictionary<MedalShopItemTypeCode, DocCode<MedalShopItemTypeCode>> dic = new Dictionary<MedalShopItemTypeCode, DocCode<MedalShopItemTypeCode>>();
            // Every table starts with INVALID mapped to "--", matching the other builders in this
            // namespace.
            dic.Add(MedalShopItemTypeCode.INVALID, new DocCode<MedalShopItemTypeCode>(MedalShopItemTypeCode.INVALID, "--"));
            // EN labels are lowercase phrases with spaces between words, so STAMINA_EXTENSION
            // becomes "stamina extension".
            dic.Add(MedalShopItemTypeCode.STAMINA_EXTENSION, new DocCode<MedalShopItemTypeCode>(MedalShopItemTypeCode.STAMINA_EXTENSION, "stamina extension"));
            dic.Add(MedalShopItemTypeCode.TEAM_NUM_EXTENSION, new DocCode<MedalShopItemTypeCode>(MedalShopItemTypeCode.TEAM_NUM_EXTENSION, "team num extension"));
            dic.Add(MedalShopItemTypeCode.EXTRA_MEMBER_EXTENSION, new DocCode<MedalShopItemTypeCode>(MedalShopItemTypeCode.EXTRA_MEMBER_EXTENSION, "extra member extension"));
            dic.Add(MedalShopItemTypeCode.FRIEND_EXTENSION, new DocCode<MedalShopItemTypeCode>(MedalShopItemTypeCode.FRIEND_EXTENSION, "friend extension"));
            dic.Add(MedalShopItemTypeCode.MONSTER_BOX_EXTENSION, new DocCode<MedalShopItemTypeCode>(MedalShopItemTypeCode.MONSTER_BOX_EXTENSION, "monster box extension"));
            return dic;
        }

        /// <summary>
        /// All three table methods must list the same keys. A code present in one and missing from
        /// another would make a lookup succeed in one language and throw KeyNotFoundException in
        /// another.
        /// </summary>
        private Dictionary<MedalShopItemTypeCode, DocCode<MedalShopItemTypeCode>> BuildJA()
        {
            Dictionary<MedalShopItemTypeCode, DocCode<MedalShopItemTypeCode>> dic = new Dictionary<MedalShopItemTypeCode, DocCode<MedalShopItemTypeCode>>();
            dic.Add(MedalShopItemTypeCode.INVALID, new DocCode<MedalShopItemTypeCode>(MedalShopItemTypeCode.INVALID, "--"));
            // For example, Build(LanguageCode.JA)[MedalShopItemTypeCode.FRIEND_EXTENSION] returns
            // the DocCode labelled "フレンド枠拡張".
            dic.Add(MedalShopItemTypeCode.STAMINA_EXTENSION, new DocCode<MedalShopItemTypeCode>(MedalShopItemTypeCode.STAMINA_EXTENSION, "行動力最大値拡張"));
            dic.Add(MedalShopItemTypeCode.TEAM_NUM_EXTENSION, new DocCode<MedalShopItemTypeCode>(MedalShopItemTypeCode.TEAM_NUM_EXTENSION, "チーム編成数拡張"));
            dic.Add(MedalShopItemTypeCode.EXTRA_MEMBER_EXTENSION, new DocCode<MedalShopItemTypeCode>(MedalShopItemTypeCode.EXTRA_MEMBER_EXTENSION, "助っ人選択枠拡張"));
            dic.Add(MedalShopItemTypeCode.FRIEND_EXTENSION, new DocCode<MedalShopItemTypeCode>(MedalShopItemTypeCode.FRIEND_EXTENSION, "フレンド枠拡張"));
            dic.Add(MedalShopItemTypeCode.MONSTER_BOX_EXTENSION, new DocCode<MedalShopItemTypeCode>(MedalShopItemTypeCode.MONSTER_BOX_EXTENSION, "モンスターBOX枠拡張"));
            return dic;
        }

        /// <summary>
        /// Holds the same five item texts as BuildEN.
        /// </summary>
        private Dictionary<MedalShopItemTypeCode, DocCode<MedalShopItemTypeCode>> BuildKO()
        {
            Dictionary<MedalShopItemTypeCode, DocCode<MedalShopItemTypeCode>> dic = new Dictionary<MedalShopItemTypeCode, DocCode<MedalShopItemTypeCode>>();
            dic.Add(MedalShopItemTypeCode.INVALID, new DocCode<MedalShopItemTypeCode>(MedalShopItemTypeCode.INVALID, "--"));
            dic.Add(MedalShopItemTypeCode.STAMINA_EXTENSION, new DocCode<MedalShopItemTypeCode>(MedalShopItemTypeCode.STAMINA_EXTENSION, "stamina extension"));
            dic.Add(MedalShopItemTypeCode.TEAM_NUM_EXTENSION, new DocCode<MedalShopItemTypeCode>(MedalShopItemTypeCode.TEAM_NUM_EXTENSION, "team num extension"));
            dic.Add(MedalShopItemTypeCode.EXTRA_MEMBER_EXTENSION, new DocCode<MedalShopItemTypeCode>(MedalShopItemTypeCode.EXTRA_MEMBER_EXTENSION, "extra member extension"));
            dic.Add(MedalShopItemTypeCode.FRIEND_EXTENSION, new DocCode<MedalShopItemTypeCode>(MedalShopItemTypeCode.FRIEND_EXTENSION, "friend extension"));
            dic.Add(MedalShopItemTypeCode.MONSTER_BOX_EXTENSION, new DocCode<MedalShopItemTypeCode>(MedalShopItemTypeCode.MONSTER_BOX_EXTENSION, "monster box extension"));
            return dic;
        }
	}
}
