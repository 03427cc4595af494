using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Gacha
{
	public class GachaPrefabManager : MonoBehaviour
	{
		/// <summary>
		/// Hidden in the Inspector, so code must assign it before either callback below runs, or
		/// they throw.
		/// </summary>
		[HideInInspector]
		public GachaRunManager GachaRunMng;
		public Animator GachaAnimator;

		// Use this for initialization
		void Start()
		{
		}
	
		// Update is called once per frame
		void Update()
		{
		}

		public void OnGachaStartAnimationFinish()
		{
			GachaRunMng.OnGachaStartAnimationFinish();
		}

		public void OnGachaEndAnimationFinish()
		{
			GachaRunMng.OnGachaEndAnimationFinish();
		}
	}
}
