namespace Gallerex.MonsterDash.Codes
{
	/// <summary>
	/// ステージ種別コード
	/// </summary>
	public enum StageTypeCode
	{
		INVALID = -1,
		/// <summary>
		/// There are only two stage kinds, and INVALID is the unset value.
		/// </summary>
		NORMAL = 0, // 通常  
		EVENT = 1, // イベント
    }
}
