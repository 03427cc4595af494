/*
 * Shows the evolved monster's details on entering the result scene, then clears the cached
 * evolution selection and returns to the monster box. Awake reads the main monster's muid from the
 * cached evolution result and opens the shared detail UI, with this object as its notify target.
 * OnFinishedFadeOut starts a fade-in with this object as the notify target, and OnFinishedFadeIn
 * removes that target before resetting the state and switching scenes.
 */
using UnityEngine;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Resource;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.UIParts;
using Gallerex.MonsterDash.Menu.Common.Dialog;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Menu.Monster.UIParts;
using Gallerex.MonsterDash.Menu.Monster.Data;
using Gallerex.MonsterDash.Menu.Monster.Dialog;
using Gallerex.MonsterDash.Menu.Common.Data;

namespace Gallerex.MonsterDash.Menu.Monster {
public class MonsterEvolutionResultUIManager : BaseUIManager
{
	void Awake()
	{
        var menuUIInfo = MenuUIInfo.getInstance();
        menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_MONSTER_EVOLUTION_RESULT;
		
		var dataCache = MonsterDataCache.getInstance();
		var result = dataCache.CurrentMonsterEvolutionResultPacket;
		// The detail view is keyed by the result packet's muid, not by the muid selected before
		// evolution.
		var monsterPacket = result.mainMonsterPacket;

		var muid = monsterPacket.muid;

		var common_ui = Singleton<CommonUIManager>.Instance;
		var monsterDetailUI = common_ui.MonsterDetailUI;
		monsterDetailUI.NotifyObj = this.gameObject;
		monsterDetailUI.InitializeFromMuId(muid);
		common_ui.ShowMonsterDetailUI();
	}
	
	public void OnFinishedFadeOut()
	{
		var commonUI = Singleton<CommonUIManager>.Instance;
		var fadeUI = commonUI.FadeUI;

		fadeUI.NotifyObj = this.gameObject;
		fadeUI.FadeIn(MenuConstants.SCENE_FADE_TIME);
	}

	public void OnFinishedFadeIn()
	{
		var commonUI = Singleton<CommonUIManager>.Instance;
		var fadeUI = commonUI.FadeUI;
		
		// Cleared so the shared fade UI no longer holds this object as its notify target.
		fadeUI.NotifyObj = null;

		var menuUIInfo = MenuUIInfo.getInstance();
		menuUIInfo.IsButtonTapEnabled = true;
		
		var dataCache = MonsterDataCache.getInstance();
		// Resets every cached evolution choice, and sets the box status so that MonsterBox opens
		// on choosing the main monster.
		dataCache.MonsterEvolutionMainMuId = -1; // 未選択
		dataCache.MonsterEvolutionMaterialMonsterId = -1; // 未選択
		dataCache.MonsterEvolutionMaterialMuIdListDicDic = null;
		dataCache.MonsterEvolutionOwnMonsterList = null;
		dataCache.MonsterEvolutionMaterialPageNo = 0; // ページ指定なし
        dataCache.MonsterBoxStatus = MenuConstants.MONSTER_BOX_STATUS.EVOLUTION_SELECT_MAIN_MONSTER;
		
		SetMainRootFsmString("NextSceneName", "MonsterBox");
		SetMainRootFsmEvent("DO_SCENE_SWITCH");
		
		var manager = MenuUIManager.Instance;
		manager.IsMenuButtonTapEnabled = true;
	}
}
}
