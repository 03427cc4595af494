/*
 * Runs the evolution effect scene as steps driven by the inherited uiManagerFsm. Each step handler
 * does its work and fires DO_NEXT to advance, except the one that activates the effect. The main
 * menu is hidden first. The effect is then instantiated, configured from MonsterDataCache and
 * activated, in that order, since evolutionEffect is null until it is created. nextSceneSwitch
 * undoes the menu changes and the BGM drop and moves on to the result scene.
 */
using UnityEngine;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Resource;
using Gallerex.MonsterDash.Menu.Common.UIParts;
using Gallerex.MonsterDash.Menu.Common.Dialog;
using Gallerex.MonsterDash.Menu.Monster.Data;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Monster.UIParts;

namespace Gallerex.MonsterDash.Menu.Monster {
public class MonsterEvolutionProductionUIManager : BaseUIManager
{
	[SerializeField] private GameObject effectParent;
	[SerializeField] private GameObject evolutionObj;

	private GameObject evolutionEffect;
	private SoundManager soundManager;
	
	void Awake()
	{
	}

	void Start()
	{
		// The SoundManager is cached here because nextSceneSwitch uses the same field to restore
		// the volume to 1.0.
		soundManager = Singleton<SoundManager>.Instance;
		soundManager.SetBgmPlayVolume(0.3f);
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}

	private void OnInitialize()
	{
		// 交配・進化UIManagerのInitializeを実行
		var menuUIInfo = MenuUIInfo.getInstance();
		menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_MONSTER_EVOLUTION_PRODUCTION;
		
		var menuUIManager = MenuUIManager.Instance;
		menuUIManager.VariabilityAreaObj.SetActive(false);
		menuUIManager.BtnAreaObj.SetActive(false);
	    // Disabling the MenuUIManager component stops its Update calls until nextSceneSwitch
	    // enables it again.
	    menuUIManager.enabled = false;
		uiManagerFsm.Fsm.Event("DO_NEXT");
	}

    private void OnCreateEvolutionInstance()
	{
		// 進化演出を生成する
		evolutionEffect = (GameObject)Instantiate(evolutionObj, Vector3.zero, Quaternion.identity);
		// The effect is parented first, then its local position and scale are reset, so it sits at
		// the origin of effectParent at unit scale.
		evolutionEffect.transform.parent = effectParent.transform;
		evolutionEffect.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		evolutionEffect.transform.localScale = Vector3.one;

		uiManagerFsm.Fsm.Event("DO_NEXT");
	}
	
	private void OnSetupEvolutionEffect()
	{
		// 進化演出のセットアップをする（主に画像差し替えの為）
		var dataCache = MonsterDataCache.getInstance();
		// Setup takes the monster id from before evolution and the stored material page number.
		evolutionEffect.GetComponent<MonsterEvolutionEffectManager>().Setup(dataCache.BeforeEvolutionPlayerMonsterPacket.monsterId, dataCache.MonsterEvolutionMaterialPageNo);
		
		uiManagerFsm.Fsm.Event("DO_NEXT");
	}

	private void OnStartEvolutionAnimation()
	{
		// 進化演出を開始する
		evolutionEffect.SetActive(true);
	}

	/// <summary>
	/// Reverses the menu hiding from OnInitialize and the volume drop from Start, then asks the
	/// root FSM to switch to MonsterEvolutionResult.
	/// </summary>
	public void nextSceneSwitch()
	{
		// 次シーンへ遷移する
		var menuUIManager = MenuUIManager.Instance;
		menuUIManager.enabled = true;
		menuUIManager.VariabilityAreaObj.SetActive(true);
    	menuUIManager.BtnAreaObj.SetActive(true);

		// サウンドマネージャのBGMボリューム設定を元に戻す
		this.soundManager.SetBgmPlayVolume(1.0f);
		
		SetMainRootFsmString("NextSceneName", "MonsterEvolutionResult");
		SetMainRootFsmEvent("DO_SCENE_SWITCH");
	}
}
}
