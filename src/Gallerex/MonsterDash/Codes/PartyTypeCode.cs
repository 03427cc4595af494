/*
 * Enumerates party types, with -1 kept apart as the unset marker.
 */
namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// パーティータイプ
    /// </summary>
    public enum PartyTypeCode
    {
        INVALID = -1,
        /// <summary>
        /// Because this member is 0, an uninitialized PartyTypeCode field holds this value, not
        /// INVALID.
        /// </summary>
        CPU_2_VS_PLAYER_2 = 0,
        CPU_1_VS_PLAYER_3 = 1,
    }
}
