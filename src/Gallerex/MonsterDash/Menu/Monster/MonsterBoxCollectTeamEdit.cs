/*
 * Wraps the MonsterIcon of one team slot. Awake initializes the icon with null, and SetIcon
 * redraws it from a monster id.
 */
using UnityEngine;
using Gallerex.MonsterDash.Common.Monster;


namespace Gallerex.MonsterDash.Menu.Monster
{
	public class MonsterBoxCollectTeamEdit : MonoBehaviour {
	
		[SerializeField]
		private MonsterBoxUIManager monsterBoxUIManager;
		[SerializeField]
		private int index;
		
		[SerializeField]
		private MonsterIcon monsterIcon;
		
		// Use this for initialization
		void Awake () {
			
		monsterIcon.Initialize(null);

		}
		
	    /// <summary>
	    /// The team edit button area passes -1 here for an empty slot.
	    /// </summary>
	    public void SetIcon(int monsterId)
		{
	        monsterIcon.InitializeFromMonsterId(monsterId);
			
		}
		
		
		public void OnTapEvent()
		{		
			
		}
		
	}
}
