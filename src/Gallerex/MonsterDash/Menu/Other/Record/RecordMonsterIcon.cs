/*
 * Drives one monster icon on the record screen in one of two modes: an owned monster given by its
 * muid, or a master monster id with a use count. It remembers which mode was set so that a tap can
 * be forwarded to RecordUIManager. Each setter hides the lock, new, use and target markers and
 * reuses the level label for its own text.
 */
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Menu.Common;
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Other.Record
{
	public class RecordMonsterIcon : MonoBehaviour
	{
		public MonsterIcon monsterIcon;
		[SerializeField] private RecordUIManager recordUIManager;
		
		/// <summary>
		/// Both targets start at -1, which OnTap treats as unset. SetBlank leaves them untouched,
		/// so a fresh blank icon forwards no tap.
		/// </summary>
		private long targetMuId = -1L;
		private int targetMonsterId = -1;
		
		
		public void SetMonsterByPlayerMonsterPacket(PlayerMonsterPacket playerMonsterPacket)
		{
			this.targetMuId = playerMonsterPacket.muid;
			monsterIcon.Initialize(playerMonsterPacket);
			monsterIcon.SetObjectActiveLock(false);
			monsterIcon.SetObjectActiveNew(false);
			monsterIcon.SetObjectActiveUse(false);
			monsterIcon.SetObjectActiveTarget(false);
			monsterIcon.levelLabel.text = string.Empty;
		}
		
		
		public void SetMonsterByMonsterID(int monsterID , int count)
		{
			this.targetMonsterId = monsterID;
			monsterIcon.InitializeFromMonsterId(monsterID);
			monsterIcon.SetObjectActiveLock(false);
			monsterIcon.SetObjectActiveNew(false);
			monsterIcon.SetObjectActiveUse(false);
			monsterIcon.SetObjectActiveTarget(false);
			monsterIcon.levelLabel.text = ReplaceTagText.ReplaceKey("Menu_Other_Record_Used_Monster_Count", "[UseCount]", MenuUtil.GetReadableNumberText(count));
		}
		
		
		public void SetBlank()
		{
			monsterIcon.Initialize(null);
			monsterIcon.attributeFrameSprite.spriteName = "Ficon_frame08";
		}
		
		
		/// <summary>
		/// The muid is checked first, so if both targets were set the owned monster wins.
		/// </summary>
		public void OnTap()
		{
			if (this.targetMuId != -1L)
			{
				recordUIManager.OnTapCrownMonster(this.targetMuId);
			}
			else if (this.targetMonsterId != -1)
			{
				recordUIManager.OnTapUsedMonster(this.targetMonsterId);
			}
		}
		
	}
}
