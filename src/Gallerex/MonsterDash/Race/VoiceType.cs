namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// モンスターボイスの種類 (ボイスファイル名の末尾番号)
    /// </summary>
    public enum VoiceType
    {
        /// <summary>
        /// The number is the end of the voice file name, so it must match those file names.
        /// </summary>
        RACERESULT = 3,
    }
}
