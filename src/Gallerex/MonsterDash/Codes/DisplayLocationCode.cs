using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>表示場所コード</summary>
    /// <see cref="DisplayLocationCodeDictionaryBuilder"/>
    [CodeDictionaryBuilder(typeof(DisplayLocationCodeDictionaryBuilder))]
    public enum DisplayLocationCode
    {
        /// <summary>無効値</summary>
        INVALID = -1,

        /// <summary>ホーム画面</summary>
        HOME = 0,

        /// <summary>レース画面TOP</summary>
        RACE = 1,

        /// <summary>モンスター画面TOP</summary>
        MONSTER = 2,

        /// <summary>ショップ画面TOP</summary>
        SHOP = 3,

        /// <summary>ガチャ画面TOP</summary>
        GACHA = 4,

        /// <summary>フレンド画面TOP</summary>
        FRIEND = 5,

        /// <summary>その他画面TOP</summary>
        OTHERS = 6,

        /// <summary>友達とプレイ画面TOP</summary>
        FRIEND_MATCH = 7,

        /// <summary>協力プレイ画面TOP</summary>
        PARTY_MATCH = 8,
    }
}
