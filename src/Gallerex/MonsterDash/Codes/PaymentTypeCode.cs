namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// 課金アイテムの通貨種別コード
    /// </summary>
    public enum PaymentTypeCode
    {
        INVALID = -1,
        /// <summary>
        /// These numbers differ from RewardTypeCode: GOLD is 2 here but 1 there.
        /// </summary>
        GACHA_POINT = 0, // ガチャポイント
        CRYSTAL = 1, // クリスタル
        GOLD = 2, // ゴールド
        MEDAL = 3, // メダル
        CHARGE_CRYSTAL = 4, // 課金クリスタル
    }
}
