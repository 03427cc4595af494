/*
 * Forwards race setup and effect requests to per-player status panels and name icons.
 */
using UnityEngine;
using Gallerex.MonsterDash.Sound;
using System.Collections.Generic;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Race
{
	public class RaceIconUI : MonoBehaviour
	{
		[SerializeField]
		private RaceIcon[] raceIcons;
		[SerializeField]
		private RacePlayerStatus[] playerStatus;
		[SerializeField]
		private GameObject[] rankTransform;

		// Use this for initialization
		void Start()
		{

		}
		
		// Update is called once per frame
		void Update()
		{
		}

		public void Initialize(List<Player> players)
		{
			// Slot i gets players[i]. Every player gets a status panel, but only IsPlayer entries
			// get an icon, so the other icons stay uninitialized and ignore Show and Hide.
			for (int i = 0; i < players.Count; i++) {
				this.playerStatus[i].Initialize(players[i]);
				if (players[i].IsPlayer) {
					this.raceIcons[i].Initialize(players[i]);
				}
			}
		}

		public void ShowPlayerIcon()
		{
			foreach (RaceIcon raceIcon in this.raceIcons) {
				raceIcon.Show();
			}
		}
		
		public void HidePlayerIcon()
		{
			foreach (RaceIcon raceIcon in this.raceIcons) {
				raceIcon.Hide();
			}
		}

		public void PlayPlayerStatusSkillEffect(int lane)
		{
			// Indexes the panels by lane, while Initialize filled them by list position.
			this.playerStatus[lane].PlaySkillFlash();
		}

		public void PlayPlayerStatusSkillDamage(int lane)
		{
			this.playerStatus[lane].PlaySkillDamage();
		}
	}
}
