using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// 属性CODE
    /// </summary>
    public enum AttributeTypeCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,

        /// <summary>
        /// 炎
        /// </summary>
        FIRE = 0,
        /// <summary>
        /// 水
        /// </summary>
        WATER = 1,
        /// <summary>
        /// 木
        /// </summary>        
        WOOD = 2,
        /// <summary>
        /// 土
        /// </summary>        
        EARTH = 3,
        /// <summary>
        /// 金
        /// </summary>        
        METAL= 4,
        /// <summary>
        /// 光
        /// </summary>        
        LIGHT= 5,
        /// <summary>
        /// 闇
        /// </summary>        
        DARK = 6,
        /// <summary>
        /// ライバル
        /// </summary>
        RIVAL = 7,
   }
}
