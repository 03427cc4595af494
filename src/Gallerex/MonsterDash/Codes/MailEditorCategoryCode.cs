using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>メールカテゴリIDコード</summary>
    public enum MailEditorCategoryCode
    {
        /// <summary>無効</summary>
        INVALID = -1,

        /// <summary>システム関連</summary>
        SYSTEM = 0,

        /// <summary>シリアルコード付与</summary>
        SERIAL_CODE = 1,

        /// <summary>フレンド招待</summary>
        INVITE_FRIEND = 2,

        /// <summary>キャンペーン関連</summary>
        CAMPAIGN = 3,

        /// <summary>お詫び</summary>
        APOLOGY = 4,

        /// <summary>その他</summary>
        OTHER = 5,

        /// <summary>フレンド対戦結果</summary>
        FRIEND_MATCH = 6,

        /// <summary>タイムアタック結果</summary>
        TIME_ATTACK = 7
    }
}
