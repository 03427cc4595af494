using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// チェックポイントアイテムの効果種別のコード
    /// </summary>
    public enum CheckPointItemEffectTypeCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,
        /// <summary>
        /// 固有アクション回復ゲージ(強力な行動ゲージ)回復
        /// </summary>        
        SKILL_GAUGE_RECOVERY = 0,
        /// <summary>
        /// スタミナ回復
        /// </summary>
        STAMINA_RECOVERY = 1,
        /// <summary>
        /// スター
        /// </summary>
        STAR = 2,
        /// <summary>
        /// 爆弾A・スタミナダメージ
        /// </summary>
        BOMB_A = 3,
        /// <summary>
        /// 爆弾B・スタミナ1に固定（1もしくはそれ以下の場合はダメージ0）
        /// </summary>
        BOMB_B = 4,
        /// <summary>
        ///  未使用
        /// </summary>
        REWARD_BOX = 5,
        /// <summary>
        /// 強制チェンジ
        /// </summary>
        FORCE_SWITCH = 6,
    }
}
