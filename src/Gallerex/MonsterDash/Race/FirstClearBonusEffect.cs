/*
 * Play activates its object through NGUITools and switches an NGUI toggle on; no other code runs.
 */
namespace Gallerex.MonsterDash.Race {
	using UnityEngine;
	
	public class FirstClearBonusEffect : MonoBehaviour {
		
		[SerializeField]
		private UIToggle			toggle				= null;		//連勝演出のライン
		
		void Awake()
		{
			
		}
		
		void Start()
		{
			
		}
		
		void Update()
		{
			
		}
		public void Play()
		{
			NGUITools.SetActive(this.gameObject, true); 
			this.toggle.value = true;
		}
	}
}
