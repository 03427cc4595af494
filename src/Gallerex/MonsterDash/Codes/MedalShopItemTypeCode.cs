using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>メダルショップアイテム種別</summary>
    public enum MedalShopItemTypeCode
    {
        /// <summary>無効</summary>
        INVALID = -1,

        /// <summary>スタミナ拡張</summary>
        STAMINA_EXTENSION = 0,

        /// <summary>チーム数拡張</summary>
        TEAM_NUM_EXTENSION = 1,

        /// <summary>助っ人メンバー拡張</summary>
        EXTRA_MEMBER_EXTENSION = 2,

        /// <summary>フレンド拡張</summary>
        FRIEND_EXTENSION = 3,

        /// <summary>モンスターボックス拡張</summary>
        MONSTER_BOX_EXTENSION = 4
    }
}
