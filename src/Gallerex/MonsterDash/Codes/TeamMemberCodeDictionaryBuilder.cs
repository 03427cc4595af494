using System.Collections.Generic;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>遠征隊メンバー情報コードディクショナリビルダー</summary>
    class TeamMemberCodeDictionaryBuilder : CodeDictionaryBuilder<TeamMemberCode>
    {
        /// <inheritdoc/>
        public Dictionary<TeamMemberCode, DocCode<TeamMemberCode>>
            Build(LanguageCode languageCode)
        {
            // Only JA, EN and KO are handled, and each call builds a fresh table.
            if (languageCode == LanguageCode.JA)
                return BuildJA();
            if (languageCode == LanguageCode.EN)
                return BuildEN();
            if (languageCode == LanguageCode.KO)
                return BuildKO();

            // Any other language yields null, not an empty table, so lookups on the result must
            // check for null first.
            return null;
        }

        private Dictionary<TeamMemberCode, DocCode<TeamMemberCode>> BuildEN()
        {
            // One row per TeamMemberCode member, with INVALID shown as "--". A member without a
            // row has no label, and a duplicate key throws ArgumentException.
            return new Dictionary<TeamMemberCode, DocCode<TeamMemberCode>>()
            {
                { TeamMemberCode.INVALID, new DocCode<TeamMemberCode>(TeamMemberCode.INVALID, "--") },
                { TeamMemberCode.LEADER, new DocCode<TeamMemberCode>(TeamMemberCode.LEADER, "leader") },
                { TeamMemberCode.MEMBER_1, new DocCode<TeamMemberCode>(TeamMemberCode.MEMBER_1, "member 1") },
                { TeamMemberCode.MEMBER_2, new DocCode<TeamMemberCode>(TeamMemberCode.MEMBER_2, "member 2") },
                { TeamMemberCode.MEMBER_3, new DocCode<TeamMemberCode>(TeamMemberCode.MEMBER_3, "member 3") },
                { TeamMemberCode.EXTRA_MEMBER, new DocCode<TeamMemberCode>(TeamMemberCode.EXTRA_MEMBER, "extra member") },
            };
        }

        private Dictionary<TeamMemberCode, DocCode<TeamMemberCode>> BuildJA()
        {
            return new Dictionary<TeamMemberCode, DocCode<TeamMemberCode>>()
            {
                { TeamMemberCode.INVALID, new DocCode<TeamMemberCode>(TeamMemberCode.INVALID, "--") },
                { TeamMemberCode.LEADER, new DocCode<TeamMemberCode>(TeamMemberCode.LEADER, "リーダー") },
                { TeamMemberCode.MEMBER_1, new DocCode<TeamMemberCode>(TeamMemberCode.MEMBER_1, "メンバー１") },
                { TeamMemberCode.MEMBER_2, new DocCode<TeamMemberCode>(TeamMemberCode.MEMBER_2, "メンバー２") },
                { TeamMemberCode.MEMBER_3, new DocCode<TeamMemberCode>(TeamMemberCode.MEMBER_3, "メンバー３") },
                { TeamMemberCode.EXTRA_MEMBER, new DocCode<TeamMemberCode>(TeamMemberCode.EXTRA_MEMBER, "助っ人メンバー") },
            };
        }

        private Dictionary<TeamMemberCode, DocCode<TeamMemberCode>> BuildKO()
        {
            // The KO labels are the same English strings as BuildEN, kept as separate literals, so
            // each table must be edited on its own.
            return new Dictionary<TeamMemberCode, DocCode<TeamMemberCode>>()
            {
                { TeamMemberCode.INVALID, new DocCode<TeamMemberCode>(TeamMemberCode.INVALID, "--") },
                { TeamMemberCode.LEADER, new DocCode<TeamMemberCode>(TeamMemberCode.LEADER, "leader") },
                { TeamMemberCode.MEMBER_1, new DocCode<TeamMemberCode>(TeamMemberCode.MEMBER_1, "member 1") },
                { TeamMemberCode.MEMBER_2, new DocCode<TeamMemberCode>(TeamMemberCode.MEMBER_2, "member 2") },
                { TeamMemberCode.MEMBER_3, new DocCode<TeamMemberCode>(TeamMemberCode.MEMBER_3, "member 3") },
                { TeamMemberCode.EXTRA_MEMBER, new DocCode<TeamMemberCode>(TeamMemberCode.EXTRA_MEMBER, "extra member") },
            };
        }
    }
}
