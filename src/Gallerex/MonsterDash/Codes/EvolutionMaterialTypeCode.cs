using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// 進化素材タイプ
    /// </summary>
    public enum EvolutionMaterialTypeCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,

        /// <summary>
        /// 進化素材
        /// </summary>
        GOODS = 0,
        /// <summary>
        /// モンスター
        /// </summary>
        MONSTER = 1,
    }
}
