using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// 図鑑ステータスコード
    /// </summary>
    public enum MonsterBeastiaryStatusCode
    {

        /// <summary>無効</summary>
        INVALID = -1,


        /// <summary>未登録</summary>
        NONE = 0,
        /// <summary>出現済み</summary>        
        EXTRA_MEMBER = 1,
        /// <summary>捕獲済み</summary>
        APPEAR = 2,
       
    }
}
