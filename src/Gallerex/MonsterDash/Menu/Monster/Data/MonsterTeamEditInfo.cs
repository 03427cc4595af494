/*
 * A team edit slot that remembers its team, slot and monster unit id and shows that monster's
 * icon; set stores all three and refreshes the icon.
 */
using UnityEngine;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Common.Monster;

namespace Gallerex.MonsterDash.Menu.Monster.Data
{
	/// <summary>
	/// チーム編集のスロット(チームID・スロット位置・モンスター)。入っているモンスターをアイコンに出す
	/// </summary>
	public class MonsterTeamEditInfo : MonoBehaviour
	{
		//----- Fields
		public int teamId;
		public int slotId;
		public long muId = -1;

		[SerializeField]
		private MonsterIcon monsterIcon;

		//----- Methods
		public void set(int teamId, int slotId, long muId)
		{
			this.teamId = teamId;
			this.slotId = slotId;
			this.muId = muId;
			UpdateData();
		}

		/// <summary>
		/// muId のモンスターをアイコンに出す(空きスロットは隠す)
		/// </summary>
		public void UpdateData()
		{
			PlayerMonsterPacket playerMonster;
			// A muId missing from PlayerMonsterDictionary hides the icon rather than throwing.
			bool isSet = PlayerObject.getInstance().PlayerMonsterDictionary.TryGetValue(muId, out playerMonster);
			monsterIcon.gameObject.SetActive(isSet);
			if (isSet) {
				monsterIcon.Initialize(playerMonster);
			}
		}
	}
}
