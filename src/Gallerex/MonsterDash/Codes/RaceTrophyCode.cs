/*
 * Single-race trophy grades; values 0–3 match RaceSeriesTrophyCode by name.
 */
namespace Gallerex.MonsterDash.Codes
{
	public enum RaceTrophyCode
	{
		INVALID = -1,
		NONE = 0,
		BRONZE = 1,
		SILVER = 2,
		GOLD = 3,
	}
}
