/*
 * Plain container for the device settings that PlayerPrefsUtil.GetData fills and
 * SetDataFromDataMigrationEntity writes back. A fresh instance holds empty lists, team 0, volumes
 * of 1 and all flags false, and SetInitValue stores exactly these values.
 */
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Menu.Common
{
	/// <summary>
	/// データ引き継ぎで端末間を移す設定
	/// </summary>
	public class DataMigrationEntity
	{
		public List<long> lockMonsterMuIdList = new List<long>();
		public List<long> newMonsterMuIdList = new List<long>();
		public List<long> showDetailMonsterMuIdList = new List<long>();
		public List<int> friendIdList = new List<int>();
		public List<int> readPopupList = new List<int>();
		public List<int> readMissionList = new List<int>();
		public int nowTeamId;
		public float bgmVolume = 1f;
		public float seVolume = 1f;
		public bool isEffectSkip;
		public bool isAutoLockRare4;
		public bool isAutoLockRare5;
	}
}
