/*
 * Race status codes, with -1 marking unset.
 */
namespace Gallerex.MonsterDash.Codes
{
	/// <summary>
	/// レースステータスコード
	/// </summary>
	public enum RaceStatusCode
	{
		INVALID = -1,
		/// <summary>
		/// READY is 0, so it is the default status.
		/// </summary>
		READY = 0,
		START = 1,
		CLEAR = 2,
		FAILED = 3,
	}
}
