using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// リーダースキルの効果種別のコード
    /// </summary>
    public enum LeaderSkillEffectTypeCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,
        /// <summary>
        /// スタミナ回復アップ
        /// </summary>        
        STAMINA_RECOVERY_UP = 0,
        /// <summary>
        /// 固有アクション回復ゲージ(強力な行動ゲージ)回復アップ
        /// </summary>        
        SKILL_GAUGE_RECOVERY_UP = 1,
        /// <summary>
        /// ガッツスター出現率アップ
        /// </summary>        
        GUTS_UP = 2,
        /// <summary>
        /// マッチ属性アップ
        /// </summary>        
        ATTRIBUTE_MATCH_UP = 3,
        /// <summary>
        /// スキル効果アップ
        /// </summary>        
        SKILL_EFFECT_UP = 4,
        /// <summary>
        /// パワーアップチェックポイント発見率アップ
        /// </summary>        
        POWER_UP = 5,
        /// <summary>
        /// スピードダウン無効
        /// </summary>        
        ANTI_SPEED_DOWN = 6,
        /// <summary>
        /// バトン成功率アップ
        /// </summary>        
        BATON_SUCCESS = 7,
        /// <summary>
        /// アクションスキル回復アップ
        /// </summary>        
        RECOVERY_UP = 8,
        /// <summary>
        /// スピードアップ
        /// </summary>
        SPEED_UP = 9,
        /// <summary>
        /// スタミナ消費ダウン
        /// </summary>
        STAMINA_COST_DOWN = 10,
        /// <summary>
        /// ドロップ率アップ
        /// </summary>
        DROP_RATE_UP = 11,
        /// <summary>
        /// 獲得経験値アップ
        /// </summary>
        EXP_UP = 12,
        /// <summary>
        /// 獲得ゴールドアップ
        /// </summary>
        GOLD_UP = 13,
        /// <summary>
        /// 獲得名誉ポイントアップ
        /// </summary>
        HONOR_POINT_UP = 14,
        /// <summary>
        /// バトンボーナス(チームワーク)
        /// </summary>
        TEAMWORK = 15,
    }
}
