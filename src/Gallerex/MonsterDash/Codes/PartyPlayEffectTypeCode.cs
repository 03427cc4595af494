using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// 協力プレイ効果の種別コード
    /// </summary>
    public enum PartyPlayEffectTypeCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,
        /// <summary>
        /// 有効
        /// </summary>        
        VALID = 0,
    }
}
