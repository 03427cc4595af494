using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// 地形効果タイプコード
    /// </summary>
    public enum LandformEffectTypeCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,

        /// <summary>
        /// 回復なし
        /// </summary>
        NORMAL = 0,
        /// <summary>
        /// 回復不可ダメージ
        /// </summary>
        DAMAGE = 1,
        /// <summary>
        /// 回復中にスタミナ減少
        /// </summary>
        STAMINA_DOWN = 2,
        /// <summary>
        /// パワー地形
        /// </summary>
        POWER = 3,
        /// <summary>
        /// すべり
        /// </summary>
        SLIP = 4,
    }
}
