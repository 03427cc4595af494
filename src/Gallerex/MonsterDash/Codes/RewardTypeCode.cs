namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// 報酬種別コード
    /// </summary>
    public enum RewardTypeCode
    {
        INVALID = -1,
        /// <summary>
        /// This is commented as paid crystal, while PaymentTypeCode keeps CRYSTAL and
        /// CHARGE_CRYSTAL apart.
        /// </summary>
        CRYSTAL = 0, // 課金クリスタル
        GOLD = 1, // ゴールド
        GACHA_POINT = 2, // ガチャポイント
        EVOLUTION_GOODS = 3, // 進化素材
        ITEM = 4, // アイテム
        MONSTER = 5, // モンスター
        EXP = 6, // 経験値
        MEDAL = 7, // メダル
    }
}
