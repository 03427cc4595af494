/*
 * Shows the outcome of a monster fusion. It reads the pre-fusion monster and the fusion result
 * from MonsterDataCache and looks up master data. It then fills the level, speed and stamina
 * labels, sizes the before, after and power-up gauges, and prepares the fusion and action-skill
 * effects. Awake runs Initialize, and Update then fires the move-in events once. After
 * OnShowResult sets Start mode, Update plays the start effects when move-in ends and switches to
 * Wait. MenuUIInfo.IsButtonTapEnabled gates every tap and hold, and it is cleared before each
 * scene switch or move-out so repeated taps are ignored.
 */
using UnityEngine;

using Gallerex.Sdk.NguiEx;

using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;

using Gallerex.MonsterDash.Manager;

using Gallerex.MonsterDash.Packet;

using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;

using Gallerex.MonsterDash.Menu.Monster.Data;

namespace Gallerex.MonsterDash.Menu.Monster
{
// MonsterFusionResult UI管理
public class MonsterFusionResultUIManager : BaseUIManager
{
	#region 列挙定義

	/// <summary>
	/// Invalid means no start effect is pending. OnShowResult sets Start, Update moves it to Wait
	/// after playing the start clips, and OnTapBackScene acts only in Wait.
	/// </summary>
	private enum Mode
	{
		Invalid		= -1,

		Start		= 0,
		Wait
	}

	#endregion 列挙定義	


	#region インスペクタ変数参照

	[SerializeField]
	private MonsterFusionMainMonster	mainMonster;

	[SerializeField]
	private UILabel						maxLevelParam;
	[SerializeField]
	private UILabel						oldLevelParam;

	[SerializeField]
	private Animator					fusionEffectAnimator;

	[SerializeField]
	private GameObject					actionSkillLevelUpObj;
	[SerializeField]
	private Animator					actionSkillLevelUpAnimator;
	[SerializeField]
	private UILabel						actionSkillLevelUpParam;

	[SerializeField]
	private UILabel						speedParam;
	[SerializeField]
	private UILabel						speedPowerUpParam;
	[SerializeField]
	private UILabel						speedFusionUpParam;
	[SerializeField]
	private UILabel						speedFusionPowerUpParam;
	[SerializeField]
	private UILabel						staminaParam;
	[SerializeField]
	private UILabel						staminaPowerUpParam;
	[SerializeField]
	private UILabel						staminaFusionUpParam;
	[SerializeField]
	private UILabel						staminaFusionPowerUpParam;

	[SerializeField]
	private UISprite					beforSpeedGaugeSprite;
	[SerializeField]
	private UISprite					afterSpeedGaugeSprite;
	[SerializeField]
	private UISprite					fusionPowerUpSpeedGaugeSprite;
	[SerializeField]
	private UISprite					beforStaminaGaugeSprite;
	[SerializeField]
	private UISprite					afterStaminaGaugeSprite;
	[SerializeField]
	private UISprite					fusionPowerUpStaminaGaugeSprite;
	/// <summary>
	/// Every gauge is at least this wide. The stat-driven part is scaled into the range between
	/// this and maxGaugeSize.
	/// </summary>
	[SerializeField]
	private float						minGaugeSize						= 64.0f;
	[SerializeField]
	private float						maxGaugeSize						= Constants.GAUGE_SIZE_MAX;
	[SerializeField]
	private float						maxSpeedValue						= Constants.SPEED_GAUGE_MAX;		// ゲージの最大サイズに対応したスピード上昇力
	[SerializeField]
	private float						maxStaminaValue						= Constants.STAMINA_GAUGE_MAX;		// ゲージの最大サイズに対応したスタミナ上昇力

	[SerializeField]
	private BoxCollider2D				mainCollider;

	#endregion // インスペクタ変数参照


	#region メンバ変数定義

	/// <summary>
	/// Set in Initialize from the result packet, then read in Update to choose between the special
	/// and normal fusion start clip.
	/// </summary>
	private bool								isSpecialFusion					= false;
	/// <summary>
	/// True only when the action skill level strictly rose. It controls both the skill-up panel and
	/// its start clip.
	/// </summary>
	private bool								isActionSkillUp;
	/// <summary>
	/// The result's main monster. Initialize uses it for after-fusion stats and the skill level,
	/// and OnShowResult passes it to mainMonster for display.
	/// </summary>
	private PlayerMonsterPacket					afterMonsterPacket;

	#endregion // メンバ変数定義

	Mode	mode			= Mode.Invalid;
	/// <summary>
	/// Stays -1 until OnHoldMonster stores the held monster's id. OnShowMonsterDetail opens the
	/// detail UI with this id.
	/// </summary>
	long	monsterDetailMuId	= -1;


	#region Unity側からのコールバック


	// Function of Monobehaviour
	private void Awake()
	{
        // メニューのボタンを無効化する
        MenuUIInfo.getInstance().IsButtonTapEnabled = false;

		// Labels, gauges and effects are set here, before the first Update. Initialize ends by
		// setting isInitializeComplete, which lets move-in start.
		Initialize();

		// Start effects stay off until the FSM reaches OnShowResult.
		mode = Mode.Invalid;
	}


	// Function of Monobehaviour
	void Update()
	{
		// Move-in is triggered once: the flag is cleared before the events fire, and the return
		// skips the mode switch for that frame.
		if( isMoveInEnabled == true  && isInitializeComplete == true )
		{
			isMoveInEnabled = false;

			//主人公のMoveIn
			SetMainRootFsmEvent( "DO_OBJECT_MOVE_IN" );

			//シーンのMoveIn
			SetUIManagerFsmEvent( "DO_NEXT" );
			return;
		}

		CheckAndroidKeyTap();


		switch( mode )
		{

		

			case Mode.Start:
				// Until move-in has finished, mode stays Start and this check repeats every frame.
				if( isMoveInFinished == true ){
					// The skill-up clip, when present, starts in the same frame as the fusion
					// clip.
					if( isActionSkillUp == true ){
						actionSkillLevelUpAnimator.Play( "actionSkillUpStart" );
					}
					if( isSpecialFusion == true ){
						fusionEffectAnimator.Play( "fusionEffectSpecialStart" );
					}
					else{
						fusionEffectAnimator.Play( "fusionEffectNormalStart" );
					}

					// Wait makes the start clips play only once and enables OnTapBackScene.
					mode = Mode.Wait;
				}
				break;

			case Mode.Wait:
			default:
				break;
		}
	}

	#endregion // Unity側からのコールバック


	#region 初期化処理


	/// <summary>
	/// 初期化
	/// </summary>
	private void Initialize()
	{
		// Both packets must already be in the cache. The dictionary lookups below throw if a
		// monster id or exp table id is missing.
		MonsterDataCache								dataCache							= MonsterDataCache.getInstance();
		MonsterFusionResultPacket						monsterFusionResultPacket			= dataCache.CurrentMonsterFusionResultPacket;
		PlayerMonsterPacket								beforeFusionPlayerMonsterPacket		= dataCache.BeforeFusionPlayerMonsterPacket;

		afterMonsterPacket									= monsterFusionResultPacket.mainMonsterPacket;

		MasterDataContainer								containerMaster						= MasterDataContainer.GetInstance();
		MonsterMasterPacket								beforeMonsterMasterPacket			= containerMaster.MonsterMasterDictionary[beforeFusionPlayerMonsterPacket.monsterId];
		// The length of the per-level speed list is treated as the maximum level. It is shown in
		// maxLevelParam and used as the bound in the exp lookup.
		int												incSpeedTotalCount					= beforeMonsterMasterPacket.speedEachLevelList.Count;
		int												expTableId							= beforeMonsterMasterPacket.expTableId;
		ExpTableLevelPacket								expTableLevel						= containerMaster.ExpTableLevelDictionary[expTableId];

		int												beforeLevel							= beforeFusionPlayerMonsterPacket.level;
		int												beforeBeforTotalExp					= expTableLevel.expList[beforeLevel-1];
		int												beforeMyExp							= beforeFusionPlayerMonsterPacket.exp;
		// Per-level lists are indexed by level-1, so level 1 reads index 0. The before-fusion
		// master packet also supplies the after-fusion base stats.
		float											beforSpeedValue						= beforeMonsterMasterPacket.speedEachLevelList[beforeLevel-1];
		float											beforeSpeedPowerUp					= beforeFusionPlayerMonsterPacket.speedPowerUp;
		float											beforStaminaValue					= beforeMonsterMasterPacket.staminaEachLevelList[beforeLevel-1];
		float											beforeStaminaPowerUp				= beforeFusionPlayerMonsterPacket.staminaPowerUp;

		int												afterLevel							= afterMonsterPacket.level;
		int												afterBeforTotalExp					= expTableLevel.expList[afterLevel-1];
		int												afterAfterTotalExp					= ( afterLevel < incSpeedTotalCount )	? expTableLevel.expList[afterLevel] : expTableLevel.expList[afterLevel-1];
		int												afterMyExp							= afterMonsterPacket.exp;
		float											afterSpeedValue						= beforeMonsterMasterPacket.speedEachLevelList[afterLevel-1];
		float											afterSpeedPowerUp					= afterMonsterPacket.speedPowerUp;
		float											afterStaminaValue					= beforeMonsterMasterPacket.staminaEachLevelList[afterLevel-1];
		float											afterStaminaPowerUp					= afterMonsterPacket.staminaPowerUp;
		
		// An equal or lower skill level leaves this false and hides the skill-up panel.
		isActionSkillUp						= ( afterMonsterPacket.actionSkillLevel - beforeFusionPlayerMonsterPacket.actionSkillLevel > 0 ) ?		true :	false;


		oldLevelParam.text					= beforeLevel.ToString();
		maxLevelParam.text					= incSpeedTotalCount.ToString();

		// Values are truncated to int, so 12.9 shows as 12. With the "#" format a value of 0
		// prints as an empty string.
		speedParam.text						= ((int)beforSpeedValue).ToString( "#" );
		// The power-up bonus is shown as "+N" only when it is positive after truncation.
		speedPowerUpParam.text				= ( (int)beforeSpeedPowerUp > 0 ) ?			"+" + ((int)beforeSpeedPowerUp).ToString( "#" ) :	string.Empty;
		// Gains are differences of truncated values: after 15.7 and before 12.3 give 15-12=3,
		// shown as "+3". A zero or negative gain shows nothing.
		int												speedFusionUpValue					= (int)afterSpeedValue - (int)beforSpeedValue;
		int												speedFusionPowerUpValue				= (int)afterSpeedPowerUp - (int)beforeSpeedPowerUp;
		speedFusionUpParam.text				= ( speedFusionUpValue > 0 ) ?				"+" + speedFusionUpValue.ToString( "#" ) :			string.Empty;
		speedFusionPowerUpParam.text		= ( speedFusionPowerUpValue > 0 ) ?			"+" + speedFusionPowerUpValue.ToString( "#" ) :		string.Empty;

		staminaParam.text					= ((int)beforStaminaValue).ToString( "#" );
		staminaPowerUpParam.text			= ( (int)beforeStaminaPowerUp > 0 ) ?		"+" + ((int)beforeStaminaPowerUp).ToString( "#" ) :	string.Empty;
		int												staminaFusionUpValue				= (int)afterStaminaValue - (int)beforStaminaValue;
		int												staminaFusionPowerUpValue			= (int)afterStaminaPowerUp - (int)beforeStaminaPowerUp;
		staminaFusionUpParam.text			= ( staminaFusionUpValue > 0 ) ?			"+" + staminaFusionUpValue.ToString( "#" ) :		string.Empty;
		staminaFusionPowerUpParam.text		= ( staminaFusionPowerUpValue > 0 ) ?		"+" + staminaFusionPowerUpValue.ToString( "#" ) :	string.Empty;

		// For example, if maxGaugeSize were 264 with min 64, the range is 200. A stat total of 60
		// against maxSpeedValue 120 then gives 0.5*200=100, so the width is 164.
		float											gaugeSizeRange						= maxGaugeSize - minGaugeSize;

		// Three speed gauges are drawn: after base plus after bonus (the power-up gauge), after
		// base plus old bonus, and before base plus old bonus. Each is clamped only from above, so
		// no width exceeds maxGaugeSize.
		float											beforeFusionPassedSpeedValue		= afterSpeedValue + afterSpeedPowerUp;
		float											fusionPowerUpPassedSpeedValue		= ( beforeFusionPassedSpeedValue / maxSpeedValue ) * gaugeSizeRange;
		if( fusionPowerUpPassedSpeedValue > gaugeSizeRange )
		{
			fusionPowerUpPassedSpeedValue	= gaugeSizeRange;
		}

		float											matererialMaxPassedSpeedValue		= ( afterSpeedValue + beforeSpeedPowerUp ) / maxSpeedValue * gaugeSizeRange;
		if( matererialMaxPassedSpeedValue > gaugeSizeRange )
		{
			matererialMaxPassedSpeedValue	= gaugeSizeRange;
		}

		float											beforePassedSpeedValue				= ( beforSpeedValue + beforeSpeedPowerUp ) / maxSpeedValue * gaugeSizeRange;
		if( beforePassedSpeedValue > gaugeSizeRange )
		{
			beforePassedSpeedValue	= gaugeSizeRange;
		}

		// The minimum and the scaled part are truncated separately before being added.
		beforSpeedGaugeSprite.width			= ( int)minGaugeSize + ( int)beforePassedSpeedValue;
		afterSpeedGaugeSprite.width			= ( int)minGaugeSize + ( int)matererialMaxPassedSpeedValue;
		fusionPowerUpSpeedGaugeSprite.width	= ( int)minGaugeSize + ( int)fusionPowerUpPassedSpeedValue;

		// The gain label's x is set to the power-up gauge's width, so the label follows the length
		// of that gauge.
		Vector3											speedFusionUpgaugeSize				= speedFusionUpParam.transform.localPosition;
		speedFusionUpgaugeSize.x							= fusionPowerUpSpeedGaugeSprite.width;
		speedFusionUpParam.transform.localPosition			= speedFusionUpgaugeSize;


		// Same three-gauge scheme as speed, scaled by maxStaminaValue.
		float											beforeFusionStaminaValue			= afterStaminaValue + afterStaminaPowerUp;
		float											fusionPowerUpStaminaValue			= ( beforeFusionStaminaValue / maxStaminaValue ) * gaugeSizeRange;
		if( fusionPowerUpStaminaValue > gaugeSizeRange )
		{
			fusionPowerUpStaminaValue	= gaugeSizeRange;
		}

		float											matererialMaxStaminaValue			= ( afterStaminaValue + beforeStaminaPowerUp ) / maxStaminaValue * gaugeSizeRange;
		if( matererialMaxStaminaValue > gaugeSizeRange )
		{
			matererialMaxStaminaValue	= gaugeSizeRange;
		}

		float											beforeStaminaValue					= ( beforStaminaValue + beforeStaminaPowerUp ) / maxStaminaValue * gaugeSizeRange;
		if( beforeStaminaValue > gaugeSizeRange )
		{
			beforeStaminaValue	= gaugeSizeRange;
		}
		beforStaminaGaugeSprite.width		= ( int)minGaugeSize + ( int)beforeStaminaValue;
		afterStaminaGaugeSprite.width		= ( int)minGaugeSize + ( int)matererialMaxStaminaValue;
		fusionPowerUpStaminaGaugeSprite.width	= ( int)minGaugeSize + ( int)fusionPowerUpStaminaValue;

		Vector3											staminaFusionUpgaugeSize			= staminaFusionUpParam.transform.localPosition;
		staminaFusionUpgaugeSize.x							= fusionPowerUpStaminaGaugeSprite.width;
		staminaFusionUpParam.transform.localPosition		= staminaFusionUpgaugeSize;


		isSpecialFusion						= monsterFusionResultPacket.isSpecialFusion;

		// The fusion effect idles in its wait clip until Update plays a start clip.
		fusionEffectAnimator.Play( "fusionEffectWait" );

		if( isActionSkillUp == true ){
			actionSkillLevelUpObj.SetActive( true );

			// The skill name comes from the pre-fusion master's actionSkillId, and the shown level
			// from the result packet. Both replace tags in the localized template.
			actionSkillLevelUpAnimator.Play( "actionSkillUpWait" );
			ActionSkillMasterPacket afterActionSkillMasterPacket	= containerMaster.ActionSkillDictionary[beforeMonsterMasterPacket.actionSkillId];
			string skillLevelUp = ExLocalization.Get( "Menu_Monster_Fusion_Result_SlillLevelUp_Param" );
			skillLevelUp = ReplaceTagText.ReplaceText( skillLevelUp, "[ActionSkillName]", afterActionSkillMasterPacket.actionSkillName );
			skillLevelUp = ReplaceTagText.ReplaceText( skillLevelUp, "[ActionSkillLevel]", afterMonsterPacket.actionSkillLevel.ToString() );
			actionSkillLevelUpParam.text		= skillLevelUp;
		}
		else{
			actionSkillLevelUpObj.SetActive( false );
		}


		// Must be the last step, because Update starts move-in as soon as this and isMoveInEnabled
		// are both true.
		isInitializeComplete				= true;
	}

	#endregion // 初期化処理


	#region アクション処理
	/// <summary>
	/// Moves the skill-up effect from its start clip to its looping clip.
	/// </summary>
	public void OnActionSkillUpStartEffectFinish(){
		actionSkillLevelUpAnimator.Play( "actionSkillUpLoop" );
	}

	/// <summary>
	/// Moves the normal fusion effect from its start clip to its loop.
	/// </summary>
	public void OnNormalFusionEffectFinish(){
		fusionEffectAnimator.Play( "fusionEffectNormalLoop" );
	}

	/// <summary>
	/// Moves the special fusion effect from its start clip to its loop.
	/// </summary>
	public void OnSpecialFusionEffectFinish(){
		fusionEffectAnimator.Play( "fusionEffectSpecialLoop" );
	}

	public void OnTapBackScene(){
		// Back is ignored until the start effects have been played.
		if( mode == Mode.Wait ){
        	ButtonName            btnName			= new ButtonName();
        	btnName.button							= ButtonNameDefine.BUTTON.BACK_SCENE;
        	OnTapProc( btnName );

			// Mode becomes Invalid even if OnTapProc returned early because taps were disabled, so
			// any later call here does nothing.
			mode	= Mode.Invalid;
		}
	}

	#endregion // アクション処理


	#region BaseUIManager用のメソッド

	// BaseUIManager.OnMoveInFinished のオーバーライド
	// 画面内フレームイン演出終了時
	public override void OnMoveInFinished()
	{
		// The base handler runs first. This override then undoes the tap lock set in Awake and
		// enables the header buttons, the date-change check and the main monster's collider.
		base.OnMoveInFinished();


		//主人公のLvを表示
		mainMonster.DashLevelValue.SetAlpha(1.0f);

        //ヘッダーのボタンを有効化
        MenuUIManager.Instance.IsMenuButtonTapEnabled = true;

        //タップを有効化
        MenuUIInfo menuUIInfo                 = MenuUIInfo.getInstance();
        menuUIInfo.IsButtonTapEnabled         = true;
        menuUIInfo.IsDateChangeCheckEnabled   = true;

        //主人公コライダーのタッチを有効にする
        mainCollider.enabled                  = true;
	}

	#endregion // BaseUIManager用のメソッド


	#region FSM用メソッド


	/// <summary>
	/// [FSM] 初期化
	/// </summary>
	private void OnInitialize()
	{
        // 現在のシーンを設定
        MenuUIInfo menuUIInfo                 = MenuUIInfo.getInstance();
        // Records this screen as the current menu scene.
        menuUIInfo.NowScene                   = SceneNameDefine.SCENE.MAIN_MONSTER_FUSION_RESULT;
	}


	/// <summary>
	/// [FSM] UIパラメータ更新
	/// </summary>
	private void OnUpdateMonsterParameter()
	{

		// 次へ　
		SetUIManagerFsmEvent( "DO_NEXT" );
	}

	/// <summary>
	/// [FSM] リザルト表示
	/// </summary>
	private void OnShowResult()
	{
		// Shows the result monster, then Start mode lets Update launch the start effects once
		// move-in has finished.
		mainMonster.InitializeFromPacket( afterMonsterPacket );

		mode = Mode.Start;
	}

	/// <summary>
	/// [FSM] [モンスター詳細画面表示]
	/// </summary>
	private void OnShowMonsterDetail()
	{
		// Opens the detail UI for the id stored by OnHoldMonster. NotifyObj makes the detail UI
		// report back to this object.
		CommonUIManager				commonUIManager			= Singleton<CommonUIManager>.Instance;
		MonsterDetailUI				monsterDetailUI			= commonUIManager.MonsterDetailUI;

		// MonsterDetailUIへの通知先はこのクラスとする
		monsterDetailUI.NotifyObj 			= gameObject;

		monsterDetailUI.InitializeFromMuId( monsterDetailMuId );

		// モンスター詳細画面を出す
		commonUIManager.ShowMonsterDetailUI();
	}
	#endregion // FSM用メソッド


	#region OnTap処理


	/// <summary>
	/// [オーバーライド] ボタンタップ処理
	/// </summary>
	/// <param name="btnName"></param>
	public override void OnTapProc( ButtonName btnName )
	{
		// Every button is routed here by name. When taps are disabled, the name is only logged.
		string                                         name                 = btnName.getButtonName();
        MenuUIInfo                                     menuUIInfo           = MenuUIInfo.getInstance();

        Debug.Log( "MonsterFusionResult.OnTapProc() : btnName [" + name + "], menuUIInfo.IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]" );

        if( menuUIInfo.IsButtonTapEnabled == false )
        {
            return;
        }

		MonsterDataCache				monsterDataCache	= MonsterDataCache.getInstance();

		switch( name )
		{
			// This case and "OKBtn" below both clear the cached fusion material ids and switch to
			// MonsterFusionTop. They differ only in the sound effect they play.
			case "BackSceneBtn":	// 次へボタンがタップされた；
	        	// Taps are disabled at once, so a second tap during the scene switch returns early
	        	// above.
	        	menuUIInfo.IsButtonTapEnabled			= false;	// 連打無効
	        	Singleton< SoundManager >.Instance.PlaySe( "se01" );	// SE : 確定
				monsterDataCache.MonsterFusionMaterialMuIdList	= null;

				SetMainRootFsmString( "NextSceneName", "MonsterFusionTop" );		// 遷移先シーンを設定
      				SetMainRootFsmEvent( "DO_SCENE_SWITCH" );						// シーン遷移


				break;

				
			case "OKBtn":			// 「OK」ボタン
	        	menuUIInfo.IsButtonTapEnabled			= false;	// 連打無効
	        	Singleton< SoundManager >.Instance.PlaySe( "se00" );	// SE : 決定
				monsterDataCache.MonsterFusionMaterialMuIdList	= null;

				SetMainRootFsmString( "NextSceneName", "MonsterFusionTop" );		// 遷移先シーンを設定
      				SetMainRootFsmEvent( "DO_SCENE_SWITCH" );						// シーン遷移

				break;

				
			default:
				break;
		}
	}


	/// <summary>
	/// モンスターボタン長押し処理
	/// </summary>
	/// <param name="muId"></param>
	public void OnHoldMonster( long muId )
	{
		// An id of -1 means no monster and is ignored.
		Debug.Log( "OnHoldMonster(" + muId + ")" );
		if( muId == -1 )
		{
			return;
		}

		MenuUIInfo                                     menuUIInfo           = MenuUIInfo.getInstance();
		// A hold shares the same tap lock as the buttons, so it is ignored while a transition is
		// running.
		if( menuUIInfo.IsButtonTapEnabled == false )
		{
			return;
		}

		// Kept for OnShowMonsterDetail, which reads it after the move-out.
		monsterDetailMuId											= muId;

		menuUIInfo.IsButtonTapEnabled                               = false;    // 連打無効
        Singleton< SoundManager >.Instance.PlaySe( "se00" );

		// Moves the screen objects out, and taps stay disabled until OnFinishedFadeIn.
		SetMainRootFsmEvent( "DO_OBJECT_MOVE_OUT" );
	}


	// モンスター詳細画面の表示のために、フェードアウト終了後に呼ばれる（変数名と呼ばれる順番を変えない事）
	public void OnFinishedFadeOut()
	{
		// Registering this object as NotifyObj makes the fade UI call OnFinishedFadeIn here when
		// the fade-in ends.
		CommonUIManager                             commonUIManager  		   = Singleton< CommonUIManager >.Instance;
		FadeUI                                globalFadeUI     = commonUIManager.FadeUI;
		globalFadeUI.NotifyObj      = gameObject;

		globalFadeUI.FadeIn( MenuConstants.SCENE_FADE_TIME );
	}



	/// <summary>
	/// [イベント] フェードイン終了時
	/// </summary>
	public void OnFinishedFadeIn()
	{
		CommonUIManager                              commonUIManager         = Singleton< CommonUIManager >.Instance;
		FadeUI                                globalFadeUI    = commonUIManager.FadeUI;
		// Clears the registration so later fades do not call back here. It then restores taps and
		// moves the main root and header back in.
		globalFadeUI.NotifyObj      = null;

		MenuUIInfo                                   menuUIInfo              = MenuUIInfo.getInstance();
		menuUIInfo.IsButtonTapEnabled                     = true;


		SetMainRootFsmEvent( "DO_OBJECT_MOVE_IN" );

		headerFsm.Fsm.Event("DO_OBJECT_MOVE_IN");
	}
	
	#endregion // OnTap処理
}

}
