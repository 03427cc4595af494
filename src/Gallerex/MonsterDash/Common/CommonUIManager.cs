/*
 * Holds the shared fade, monster detail, indicator and tips UI objects assigned in the Inspector,
 * and owns an icon cache that it ticks every frame. It opens the monster detail screen by blacking
 * out the fade layer and then fading it in, with the detail UI as the notification target.
 */
using UnityEngine;
using Gallerex.MonsterDash.Menu.Common;

namespace Gallerex.MonsterDash.Common {
	/// <summary>
	/// モンスターダッシュ内での	 CommonUIManager.
	/// </summary>
	[Prefab("Prefabs/CommonUIRoot")]
	public sealed class CommonUIManager : Singleton<CommonUIManager> {
		#region UI
		[SerializeField] private FadeUI fadeUI;
		public FadeUI FadeUI { get { return fadeUI; } }

		[SerializeField] private MonsterDetailUI monsterDetailUI;
		public MonsterDetailUI MonsterDetailUI { get { return monsterDetailUI; } }

		[SerializeField] private IndicatorUI indicatorUI;
		public IndicatorUI IndicatorUI { get { return indicatorUI; } }

		[SerializeField] private TipsUI tipsUI;
		public TipsUI TipsUI { get { return tipsUI; } }
		#endregion

		private bool isShowMonsterDetailFadeIn		= false;
		private bool isShowMonsterDetailFadeOut 	= false;

		private bool isShowFriendDetailFadeIn		= false;
		private bool isShowFriendDetailFadeOut		= false;

		private MonsterIconCache monsterIconCache	= null;
		public MonsterIconCache MonsterIconCache { get { return monsterIconCache; } }

		private void Start() {
			// Created in Start, so MonsterIconCache is null until then; Update relies on Unity
			// calling Start before the first Update.
			monsterIconCache 	= new MonsterIconCache();
		}

		private void Update() {
			monsterIconCache.Update();
		}

		public void ShowMonsterDetailUI() {
			// モンスター詳細UIを表示
			fadeUI.NotifyObj		= monsterDetailUI.gameObject;
			// Forcing full opacity first stops FadeIn from returning early when the fade layer was
			// transparent, so the detail UI is revealed through a fade and is sent
			// OnFinishedFadeIn at its end.
			fadeUI.BlackOut();
			monsterDetailUI.CameraObj.SetActive(true);
			if(MenuUIManager.Instance != null)
				MenuUIManager.Instance.MenuCameraObj.SetActive(true);
			fadeUI.FadeIn(MenuConstants.SCENE_FADE_TIME);
		}
	}
}
