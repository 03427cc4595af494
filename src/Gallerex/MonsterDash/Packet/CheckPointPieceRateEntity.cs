using Gallerex.MonsterDash.Codes;


namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// チェックポイント出現ピースエンティティ
    /// </summary>
    public class CheckPointPieceRateEntity
    {
        /// <summary>
        /// レース結果コード
        /// </summary>
        public RaceResultCode raceResultCode;
        /// <summary>
        /// 出現レート
        /// </summary>
        public float rate;
    }
}
