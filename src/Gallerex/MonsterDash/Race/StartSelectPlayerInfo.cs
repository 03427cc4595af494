/*
 * Fills one player's panel on the start selection screen: name, team or lane colour, monster slots
 * and ready or wait markers. Initialize sets all of these. SetEntryMonster moves the highlighted
 * slot, the SetSelect methods toggle markers only on change, and StaminaUpdate forwards stamina to
 * each slot. monsterList must have at least as many entries as the player has monsters.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Race
{
	/// <summary>
	/// Dialog select start.
	/// </summary>
	public class StartSelectPlayerInfo : MonoBehaviour
	{
		[SerializeField]
		private UILabel nameParam;
		
		[SerializeField]
		private UISprite frameSprite;
		
		[SerializeField]
		private GameObject selectOkObject;
		
		[SerializeField]
		private ReadyTextEffect selectOkEffect;
			
		[SerializeField]
		private GameObject selectWaitObject;
		
		[SerializeField]
		private GameObject maskObject;
		
		[SerializeField]
		private GameObject cursorObject;
		
		// sprite
		[SerializeField]
		private List<StartSelectMonster> monsterList;
		
		public void Initialize(Player player, bool isPlayer)
		{
			// Set before the text so that markup in a player's name is shown literally.
			nameParam.supportEncoding = false;
			nameParam.text = player.RaceTeamPacket.playerName;
			
			RaceManager raceManager = RaceManager.Instance;
			
			// チーム戦のフレーム
			if(raceManager.IsPartyPlay)
			{
				// チーム戦
				if(player.RaceGroupCode == raceManager.GetUserPlayer().RaceGroupCode)
				{
					// Teammates of the user get the user-team colour, and everyone else gets the
					// enemy colour.
					nameParam.color = RaceConstants.PARTY_COLOR[RaceConstants.PARTY_USER_TEAM];
					frameSprite.color = RaceConstants.PARTY_COLOR[RaceConstants.PARTY_USER_TEAM];
				}
				else
				{
					nameParam.color = RaceConstants.PARTY_COLOR[RaceConstants.PARTY_ENEMY_TEAM];
					frameSprite.color = RaceConstants.PARTY_COLOR[RaceConstants.PARTY_ENEMY_TEAM];
				}
			}
			else // 個人戦のフレーム
			{
				// In solo play the colour is chosen by lane index.
				nameParam.color = RaceConstants.LANE_COLOR[player.Lane];
				frameSprite.color = RaceConstants.LANE_COLOR[player.Lane];
			}
			
			// Only the user's own panel marks a slot, its first one; other panels start with none
			// marked.
			for(int i = 0; i < player.Monsters.Count; ++i)
			{
				monsterList[i].Initialize(player.Monsters[i], player.Lane, i);
				
				if(i == 0 && isPlayer)
				{
					monsterList[i].Entry(true);
				}
				else
				{
					monsterList[i].Entry(false);
				}
			}
			
			if(isPlayer)
			{
				// The user's panel is unmasked and shows the cursor.
				maskObject.SetActive(false);
				cursorObject.SetActive(true);
			}
			else
			{
				maskObject.SetActive(true);
				cursorObject.SetActive(false);
			}
			
			// Every panel starts in the waiting state.
			selectOkObject.SetActive(false);
			selectWaitObject.SetActive(true);
		}
		
		public void SetEntryMonster(int index)
		{
			// Marks only the given slot, so an index out of range clears all of them.
			for(int i = 0; i < monsterList.Count; ++i)
			{
				if(index == i)
				{
					monsterList[i].Entry(true);
				}
				else
				{
					monsterList[i].Entry(false);
				}
			}
		}
		
		public void SetSelectOk(bool flag)
		{
			// SetActive is called only when the state actually changes.
			if(selectOkObject.activeSelf != flag)
			{
				selectOkObject.SetActive(flag);
			}
		}
			
		public void SetSelectWait(bool flag)
		{
			if(selectWaitObject.activeSelf != flag)
			{
				selectWaitObject.SetActive(flag);
			}
		}
		
		public void PlaySelectOKEffect()
		{
			selectOkEffect.Play();
		}
			
		public void StaminaUpdate(Player player)
		{
			for(int i = 0; i < player.Monsters.Count; ++i)
			{
				monsterList[i].StaminaUpdate(player.Monsters[i]);
			}
		}

		// Use this for initialization
		void Start()
		{
		}
		
		// Update is called once per frame
		void Update()
		{
		}
	}
}
