/*
 * Runs the player record screen as a per-frame state machine. Awake arms it. Update can request
 * fresh data from the record API and then polls until the request completes. SetInformation fills
 * every label, table and icon grid from the packet, and FinallyProc unlocks taps and the scroll
 * arrows once the move-in has started. The fetched packet is cached in MenuUIInfo and reused while
 * GlobalParameter.isUpdateRecord is false. Monster icons call OnTapCrownMonster or
 * OnTapUsedMonster, which store the choice that OnShowMonsterDetail reads. Taps are gated by
 * MenuUIInfo.IsButtonTapEnabled.
 */
using System;
using System.Collections.Generic;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Other.Record;
using Gallerex.MonsterDash.Packet;
using UnityEngine;
using Assets.Script.ApiClient;

namespace Gallerex.MonsterDash.Menu.Other
{
	/// <summary>
	/// 戦績画面のUI管理アクションクラス
	/// </summary>
	public class RecordUIManager : BaseUIManager
	{
		/// <summary>
		/// 冠モンスター最大表示数
		/// </summary>
		private const int MAX_CROWN_DISPLAY_NUM = 10;
		
		/// <summary>
		/// 使用したモンスター表示数
		/// </summary>
		private const int USED_MONSTER_DISPLAY_NUM = 10;
		
		/// <summary>
		/// The scroll bar and view are read every frame in the End state to toggle upSprite and
		/// downSprite and to decide whether dragging is allowed.
		/// </summary>
		[SerializeField] private UIScrollBar uiScrollBar;
		[SerializeField] private UIScrollView uiScrollView;
		[SerializeField] private GameObject dragArea;
		[SerializeField] private GameObject backSceneBtn;
		[SerializeField] private UISprite upSprite;
		[SerializeField] private UISprite downSprite;
		
		[SerializeField] private UITable rootTable;
		[SerializeField] private UITable summaryBlockTable;
		[SerializeField] private UITable soloRaceBlockTable;
		[SerializeField] private UITable multiRaceBlockTable;
		[SerializeField] private UITable monsterBlockTable;
		
		[SerializeField] private UILabel updateDateLabel;
		
		[SerializeField] private UILabel levelValueLabel;
		[SerializeField] private UILabel rankValueLabel;
		[SerializeField] private UILabel honorValueLabel;
		
		/// <summary>
		/// Each season result becomes one page of the paged view, and TotalPages is set to the row
		/// count.
		/// </summary>
		[SerializeField] private UIPagedView pastRankPagedView;
		[SerializeField] private UIGrid pastRankListGrid;
		
		[SerializeField] private UILabel currentLoginValueLabel;
		[SerializeField] private UILabel allLoginValueLabel;
		[SerializeField] private UILabel allExperienceValueLabel;
		
		[SerializeField] private UILabel soloAllPlayValueLabel;
		[SerializeField] private UILabel goldenTrophyValueLabel;
		[SerializeField] private UILabel multiAllPlayValueLabel;
		[SerializeField] private UILabel allVictoryValueLabel;
		[SerializeField] private UILabel continuesVictoryValueLabel;
		[SerializeField] private UILabel maxContinuesVictoryValueLabel;
		[SerializeField] private UILabel itemEvolutionValueLabel;
		[SerializeField] private UILabel monsterEvolustionValueLabel;
		
		[SerializeField] private UITable goldMonsterBlockTable;
		[SerializeField] private UILabel goldMonsterValueLabel;
		[SerializeField] private UIGrid goldMonsterGrid;
		[SerializeField] private UILabel moreGoldMonsterValueLabel;
		
		[SerializeField] private UITable silverMonsterBlockTable;
		[SerializeField] private UILabel silverMonsterValueLabel;
		[SerializeField] private UIGrid silverMonsterGrid;
		[SerializeField] private UILabel moreSilverMonsterValueLabel;
		[SerializeField] private UILabel maxDashVaueLabel;
		[SerializeField] private UILabel collectValueLabel;
		
		[SerializeField] private UILabel mostUserMonsterKeyLabel;
		[SerializeField] private UIGrid mostUserMonsterGrid;
		
		[SerializeField] private GameObject backgrounds;
		[SerializeField] private GameObject leftPageArrowObj;
		[SerializeField] private GameObject rightPageArrowObj;
		
		/// <summary>
		/// Used when there is no season history: its text is set and a copy of it is added under
		/// the past rank grid as the only page.
		/// </summary>
		[SerializeField] private UILabel pastRankNothingLabel;
		
		[SerializeField] private GameObject pastRankItemPrefab;
		[SerializeField] private GameObject monsterIconPrefab;
		
		
		
		private static RecordUIManager instance;
		
		public static RecordUIManager Instance
		{
			get { return instance; }
		}
		
		private RecordStatus recordStatus = RecordStatus.Invalid;
		
		private PlayerRecordApiClient playerRecordApiClient;
		
		/// <summary>
		/// The monster picked by the last tap. It is a muid for an owned crown monster or a master
		/// id for a used monster, and the other field is kept at -1 so that OnShowMonsterDetail can
		/// tell which detail to build.
		/// </summary>
		private long monsterDetailMuId = -1L;
		private int monsterDetailMonsterId = -1;
		
		
		/// <summary>
		/// Registers the singleton and the dialog notify target, hides both scroll arrows until the
		/// record is shown, and marks the scene. When MenuUIInfo holds no cached record it forces
		/// isUpdateRecord, so the first visit fetches from the API instead of reading a null
		/// packet.
		/// </summary>
		private void Awake() 
		{
			instance = this;
			commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
			commonDialogUIManager.NotifyObj = this.gameObject;
			this.isShowInformationPanel = false;
			
			upSprite.enabled = false;
			downSprite.enabled = false;
			
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			
			menuUIInfo.NowScene = SceneNameDefine.SCENE.MAIN_OTHER_RECORD;
			this.SetSceneName(SceneNameDefine.SCENE.MAIN_OTHER_RECORD);
			
			if (menuUIInfo.PlayerRecord == null)
			{
				Singleton<GlobalParameter>.Instance.isUpdateRecord = true;
			}
			
			this.recordStatus = RecordStatus.Request;
		}
		
		
		/// <summary>
		/// Advances at most one state per frame. Every state except End returns from the switch, so
		/// Android key handling and the arrow updates run only after loading has finished.
		/// ShowRecord waits for both the isMoveInEnabled and isInitializeComplete flags.
		/// </summary>
		private void Update()
		{
			switch (this.recordStatus)
			{
				case RecordStatus.End:
					break;
					
				case RecordStatus.Request:
					if (Singleton<GlobalParameter>.Instance.isUpdateRecord)
					{
						RequestProc();
						this.recordStatus = RecordStatus.WaitResult;
					}
					else
					{
						this.recordStatus = RecordStatus.SetInformation;
					}
					return;
					
				// Polls the client every frame and stays in this state until CheckUpdateComplete
				// reports true.
				case RecordStatus.WaitResult:
					if (this.playerRecordApiClient.CheckUpdateComplete())
					{
						this.recordStatus = RecordStatus.SetInformation;
					}
					return;
					
				// SetInformation may return early on an error or maintenance. The state still
				// moves on, but isInitializeComplete stays false, so ShowRecord never fires the
				// move-in.
				case RecordStatus.SetInformation:
					SetInformation();
					this.recordStatus = RecordStatus.ShowRecord;
					return;
					
				case RecordStatus.ShowRecord:
					if (this.isMoveInEnabled && this.isInitializeComplete)
					{
						this.isMoveInEnabled = false;
						this.SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
						this.recordStatus = RecordStatus.Finally;
					}
					return;
					
				case RecordStatus.Finally:
					FinallyProc();
					this.recordStatus = RecordStatus.End;
					return;
					
				default:
					return;
			}
			// Android バックキー反応テスト用
			CheckAndroidKeyTap();

			OnValueChangeScrollBar();
			OnValueChangePagedView();
		}
		
		
		
		/// <summary>
		/// Creates a new client for each request, replacing any earlier one, and starts the call.
		/// The outcome is read later through CheckUpdateComplete, CheckError, CheckMaintenance and
		/// GetResult.
		/// </summary>
		private void RequestProc()
		{
			Debug.Log("Do Request to PlayerRecordApi");
			this.playerRecordApiClient = new PlayerRecordApiClient();
			this.playerRecordApiClient.Request();
		}
		
		
		/// <summary>
		/// Builds the whole screen from one PlayerRecordPacket. A fresh fetch is checked for an
		/// error, then for maintenance, before its result is cached in MenuUIInfo and
		/// isUpdateRecord is cleared so that the next visit reuses it. On either failure the header
		/// is hidden and the method returns with the screen unfilled.
		/// </summary>
		private void SetInformation()
		{
			PlayerRecordPacket playerRecordPacket;
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			
			if (Singleton<GlobalParameter>.Instance.isUpdateRecord)
			{
				if (this.playerRecordApiClient.CheckError())
				{
					this.errPacket = this.playerRecordApiClient.ErrorPacket;
					this.errKind = ERROR_KIND.API;
					base.OnError();
					this.headerFsm.gameObject.SetActive(false);
					return;
				}
				
				if (this.playerRecordApiClient.CheckMaintenance())
				{
					this.maintenancePacket = this.playerRecordApiClient.MaintenancePacket;
					this.errKind = ERROR_KIND.MAINTENANCE;
					base.OnMaintenance();
					this.headerFsm.gameObject.SetActive(false);
					return;
				}
				
				playerRecordPacket = this.playerRecordApiClient.GetResult();
				menuUIInfo.PlayerRecord = playerRecordPacket;
				Singleton<GlobalParameter>.Instance.isUpdateRecord = false;
			}
			else
			{
				playerRecordPacket = menuUIInfo.PlayerRecord;
			}
			
			// ユーザーレベル
			this.levelValueLabel.text = playerRecordPacket.level.ToString();
			// ランククラス
			this.rankValueLabel.text = RankNameHelper.GetSubRankName(playerRecordPacket.playerSubRankCode);
			// 名誉ポイント
			this.honorValueLabel.text = MenuUtil.GetReadableNumberText(playerRecordPacket.honorPoint) + "pt";
			// 履歴
			if (playerRecordPacket.seasonResultPacketList == null || playerRecordPacket.seasonResultPacketList.Count < 1)
			{
				// With no history the grid gets the "nothing" label as its only child and the
				// paged view gets one page, which leaves both page arrows hidden.
				this.pastRankNothingLabel.text = ExLocalization.Get("Menu_Other_Record_Past_Rank_Nothing");
				NGUITools.AddChild(this.pastRankListGrid.gameObject, this.pastRankNothingLabel.gameObject);
				this.pastRankPagedView.TotalPages = 1;
			}
			else
			{
				foreach (SeasonResultPacket seasonResultPacket in playerRecordPacket.seasonResultPacketList)
				{
					GameObject pastRankItemObj = NGUITools.AddChild(this.pastRankListGrid.gameObject, this.pastRankItemPrefab);
					PastRankItemContainer pastRankItemContainer = pastRankItemObj.GetComponent<PastRankItemContainer>();
					pastRankItemContainer.SetPastRankItem(seasonResultPacket);
				}
				this.pastRankListGrid.Reposition();
				// One page per season: for example, 3 seasons give pages 0 to 2.
				this.pastRankPagedView.TotalPages = playerRecordPacket.seasonResultPacketList.Count;
			}
			// 連続ログイン回数
			this.currentLoginValueLabel.text = ReplaceTagText.ReplaceKey("Menu_Other_Record_Day_Value", "[Day]", MenuUtil.GetReadableNumberText(playerRecordPacket.straightLoginCount));
			// 累計ログイン回数
			this.allLoginValueLabel.text = ReplaceTagText.ReplaceKey("Menu_Other_Record_Day_Value", "[Day]", MenuUtil.GetReadableNumberText(playerRecordPacket.totalLoginCount));
			// 累計エクスペリエンス
			this.allExperienceValueLabel.text = MenuUtil.GetReadableNumberText(playerRecordPacket.totalExp);
			this.summaryBlockTable.Reposition();
			
			// 累計参加数(シングル)
			this.soloAllPlayValueLabel.text = ReplaceTagText.ReplaceKey("Menu_Other_Record_Race_Value", "[PlayNumber]", MenuUtil.GetReadableNumberText(playerRecordPacket.singlePlayEntryCount));
			// 累計ゴールデントロフィー数
			this.goldenTrophyValueLabel.text = ReplaceTagText.ReplaceKey("Menu_Other_Record_Trophy_Value", "[TrophyNumber]", MenuUtil.GetReadableNumberText(playerRecordPacket.singleGoldTrophyCount));
			this.soloRaceBlockTable.Reposition();
			// 累計参加数(マルチ)
			this.multiAllPlayValueLabel.text = ReplaceTagText.ReplaceKey("Menu_Other_Record_Play_Value", "[PlayNumber]", MenuUtil.GetReadableNumberText(playerRecordPacket.multiPlayEntryCount));
			// 累計勝利回数(マルチ)
			this.allVictoryValueLabel.text = ReplaceTagText.ReplaceKey("Menu_Other_Record_Play_Value", "[PlayNumber]", MenuUtil.GetReadableNumberText(playerRecordPacket.multiPlayRank1Count));
			// 連続勝利回数
			this.continuesVictoryValueLabel.text = ReplaceTagText.ReplaceKey("Menu_Other_Record_Continues_Victory_Value", "[ContinuesVictory]", MenuUtil.GetReadableNumberText(playerRecordPacket.multiPlayBreakCount));
			// 最大連続勝利回数
			this.maxContinuesVictoryValueLabel.text = ReplaceTagText.ReplaceKey("Menu_Other_Record_Continues_Victory_Value", "[ContinuesVictory]", MenuUtil.GetReadableNumberText(playerRecordPacket.multiPlayMaxBreakCount));
			this.multiRaceBlockTable.Reposition();
			
			// アイテム進化回数
			this.itemEvolutionValueLabel.text = ReplaceTagText.ReplaceKey("Menu_Other_Record_Evolution_Value", "[EvolutionNumber]", MenuUtil.GetReadableNumberText(playerRecordPacket.itemEvolutionCount));
			// モンスター進化回数
			this.monsterEvolustionValueLabel.text = ReplaceTagText.ReplaceKey("Menu_Other_Record_Evolution_Value", "[EvolutionNumber]", MenuUtil.GetReadableNumberText(playerRecordPacket.monsterEvolutionCount));
			// These crown counts use plain ToString rather than the readable number format used
			// for the other totals.
			this.goldMonsterValueLabel.text = ReplaceTagText.ReplaceKey("Menu_Other_Record_Monster_Value", "[MonsterNumber]", playerRecordPacket.goldCrownMonsterCount.ToString());
			this.silverMonsterValueLabel.text = ReplaceTagText.ReplaceKey("Menu_Other_Record_Monster_Value", "[MonsterNumber]", playerRecordPacket.silverCronwMonsterCount.ToString());
			this.silverMonsterBlockTable.Reposition();
			// 踏破最高記録
			this.maxDashVaueLabel.text = ReplaceTagText.ReplaceKey("Menu_Other_Record_Monster_Value", "[MonsterNumber]", playerRecordPacket.maxDashCount.ToString());
			// 図鑑
			this.collectValueLabel.text = playerRecordPacket.beastiaryCount.ToString() + "/" + MasterDataContainer.GetInstance().MonsterMasterDictionary.Count.ToString();
			
			// Picks up to the smaller of goldCrownMonsterCount and MAX_CROWN_DISPLAY_NUM owned
			// monsters, scanning the player's list after sorting it by rarity. A monster qualifies
			// only when its level, speed and stamina power-ups and action skill level all reach
			// their master limits and its dash is at least 50. For example, a server count of 3
			// stops the scan after the third match.
			var crownMonsterList = new List<PlayerMonsterPacket>();
			if (playerRecordPacket.goldCrownMonsterCount > 0)
			{
				List<PlayerMonsterPacket> playerMonsterList = PlayerObject.getInstance().PlayerMonsterList;
				playerMonsterList.Sort(new PlayerMonsterPacketComparer(PlayerMonsterPacketComparer.MONSTER_SORT_KIND.RARITY, true));
				Dictionary<int, MonsterMasterPacket> monsterMasterDictionary = MasterDataContainer.GetInstance().MonsterMasterDictionary;
				Dictionary<int, ActionSkillMasterPacket> actionSkillDictionary = MasterDataContainer.GetInstance().ActionSkillDictionary;
				
				foreach(PlayerMonsterPacket playerMonsterPacket in playerMonsterList)
				{
					if (crownMonsterList.Count >= playerRecordPacket.goldCrownMonsterCount || crownMonsterList.Count >= MAX_CROWN_DISPLAY_NUM)
					{
						break;
					}
					// The dictionary indexers throw if a monster id or its action skill id is
					// missing from master data, so every owned monster must have both entries.
					MonsterMasterPacket monsterMasterPacket = monsterMasterDictionary[playerMonsterPacket.monsterId];
					ActionSkillMasterPacket actionSkillMasterPacket = actionSkillDictionary[monsterMasterPacket.actionSkillId];

					// Level counts as maxed once it reaches the length of speedEachLevelList. Any
					// single stat below its limit skips the monster.
					if (playerMonsterPacket.level < monsterMasterPacket.speedEachLevelList.Count
						|| playerMonsterPacket.speedPowerUp < monsterMasterPacket.speedPowerUpLimit
						|| playerMonsterPacket.staminaPowerUp < monsterMasterPacket.staminaPowerUpLimit
						|| playerMonsterPacket.actionSkillLevel < actionSkillMasterPacket.maxLevel)
					{
						//MAXではない
					}
					else
					{
						if (playerMonsterPacket.dash >= 50)
						{
							crownMonsterList.Add(playerMonsterPacket);
						}
					}
				}
			}
			if (crownMonsterList.Count > 0)
			{
				foreach(PlayerMonsterPacket playerMonsterPacket in crownMonsterList)
				{
					GameObject monsterIconObj = NGUITools.AddChild(this.goldMonsterGrid.gameObject, monsterIconPrefab);
					RecordMonsterIcon recordMonsterIcon = monsterIconObj.GetComponent<RecordMonsterIcon>();
					recordMonsterIcon.SetMonsterByPlayerMonsterPacket(playerMonsterPacket);
				}
				this.goldMonsterGrid.Reposition();
				// 他にもMAXにしている冠モンスターを所持しているか？
				if (playerRecordPacket.goldCrownMonsterCount > MAX_CROWN_DISPLAY_NUM)
				{
					// The remainder comes from the server count, not from how many monsters
					// qualified locally. For example, 13 gold crowns show a remainder of 3.
					int diffNum = playerRecordPacket.goldCrownMonsterCount - MAX_CROWN_DISPLAY_NUM;
					this.moreGoldMonsterValueLabel.text = ReplaceTagText.ReplaceKey("Menu_Other_Record_More_Monster_Value", "[MonsterNumber]", diffNum.ToString());
				}
				else
				{
					this.moreGoldMonsterValueLabel.gameObject.SetActive(false);
				}
			}
			else
			{
				// With no qualifying monster, the grid and the "more" label are hidden, while the
				// gold count label still shows the server total.
				this.moreGoldMonsterValueLabel.gameObject.SetActive(false);
				this.goldMonsterGrid.gameObject.SetActive(false);
			}
			this.goldMonsterBlockTable.Reposition();
			
			// 良く使ったモンスター
			this.mostUserMonsterKeyLabel.text = ReplaceTagText.ReplaceKey("Menu_Other_Record_Most_Used_Monster", "[MonsterNumber]", USED_MONSTER_DISPLAY_NUM.ToString());
			// Once there is at least one record, exactly USED_MONSTER_DISPLAY_NUM icons are
			// created and the tail is padded with blanks. For example, 4 records give 4 filled
			// icons and 6 blank ones. Records past the tenth are not shown.
			if (playerRecordPacket.playerMonsterRecordPacketList.Count > 0)
			{
				for (int i = 0; i < USED_MONSTER_DISPLAY_NUM; i++)
				{
					GameObject monsterIconObj = NGUITools.AddChild(this.mostUserMonsterGrid.gameObject, monsterIconPrefab);
					RecordMonsterIcon recordMonsterIcon = monsterIconObj.GetComponent<RecordMonsterIcon>();
					if (i < playerRecordPacket.playerMonsterRecordPacketList.Count)
					{
						PlayerMonsterRecordPacket playerMonsterRecordPacket = playerRecordPacket.playerMonsterRecordPacketList[i];
						recordMonsterIcon.SetMonsterByMonsterID(playerMonsterRecordPacket.monsterId, playerMonsterRecordPacket.useCount);
					}
					else
					{
						recordMonsterIcon.SetBlank();
					}
					
				}
				this.mostUserMonsterGrid.Reposition();
			}
			else
			{
				// With no records, the grid's parent object is hidden instead of showing empty
				// slots.
				this.mostUserMonsterGrid.gameObject.transform.parent.gameObject.SetActive(false);
			}
			this.monsterBlockTable.Reposition();
			
			// The inner tables were repositioned first, so the root table lays out blocks whose
			// sizes are already final.
			this.rootTable.Reposition();
			
			// 戦績更新日時
			this.updateDateLabel.text = ReplaceTagText.ReplaceKey("Menu_Other_Record_Date", "[Date]", playerRecordPacket.responseDate.ToString("yyyy/MM/dd HH:mm"));
			
			// This flag lets ShowRecord proceed. It is reached only when neither the error return
			// nor the maintenance return occurred.
			this.isInitializeComplete = true;
		}
		
		
		/// <summary>
		/// Runs once after the move-in is triggered. It re-enables taps, shows the scroll bar and
		/// backgrounds, and sets isShowInformationPanel, which both arrow updates require.
		/// </summary>
		private void FinallyProc()
		{
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			menuUIInfo.IsButtonTapEnabled = true;
			this.uiScrollBar.gameObject.SetActive(true);
			backgrounds.SetActive(true);
			this.isShowInformationPanel = true;
		}
		
		
		/// <summary>
		/// Chains a fade-in after a fade-out, with this object as the fade notify target;
		/// OnFinishedFadeIn clears that target again.
		/// </summary>
		public void OnFinishedFadeOut() 
		{
			CommonUIManager commonUIManager = Singleton<CommonUIManager>.Instance;
			FadeUI fadeUI = commonUIManager.FadeUI;
			fadeUI.NotifyObj = this.gameObject;
			fadeUI.FadeIn(MenuConstants.SCENE_FADE_TIME);
		}
		
		
		/// <summary>
		/// Clears the fade target, restores taps and sends DO_OBJECT_MOVE_IN to both the main root
		/// FSM and the header FSM.
		/// </summary>
		public void OnFinishedFadeIn()
		{
			CommonUIManager commonUIManager = Singleton<CommonUIManager>.Instance;
			FadeUI fadeUI = commonUIManager.FadeUI;
			fadeUI.NotifyObj = null;
			
			// フェードイン後戻る性をできるように設定
			MenuUIInfo.getInstance().IsButtonTapEnabled = true;
			
			// フェードインしたあとに、ラインを表示
			SetMainRootFsmEvent("DO_OBJECT_MOVE_IN");
			this.headerFsm.Fsm.Event("DO_OBJECT_MOVE_IN");
		}
		
		
		/// <summary>
		/// Does nothing while isDialogCloseEventDisabled is set. An API error leaves for the
		/// other-user menu, and a maintenance error calls base.OnMaintenance again.
		/// </summary>
		public override void OnClosedErrorDialog()
		{
			if (this.isDialogCloseEventDisabled)
			{
				return;
			}
			switch (this.errKind)
			{
				case ERROR_KIND.API:
					this.GoBackOtherUserMenu();
					break;
				case ERROR_KIND.MAINTENANCE:
					base.OnMaintenance();
					break;
				default:
					break;
			}
		}
		
		
		/// <summary>
		/// Shows the detail for the last tapped monster. An owned monster is initialized from its
		/// muid and has its new state updated through PlayerPrefsUtil. A used monster is built from
		/// its master packet. An id absent from master data leads straight to showing the detail UI
		/// without initializing it.
		/// </summary>
		private void OnShowMonsterDetail()
		{
			CommonUIManager commonUIManager = Singleton<CommonUIManager>.Instance;
			MonsterDetailUI monsterDetailUI = commonUIManager.MonsterDetailUI;
			monsterDetailUI.NotifyObj = this.gameObject;
			
			Dictionary<int, MonsterMasterPacket> monsterMasterDictionary = MasterDataContainer.GetInstance().MonsterMasterDictionary;

			if (this.monsterDetailMuId != -1L)
			{
				monsterDetailUI.InitializeFromMuId(this.monsterDetailMuId);
			}
			else if (this.monsterDetailMonsterId != -1 && monsterMasterDictionary.ContainsKey(this.monsterDetailMonsterId))
			{
				MonsterMasterPacket packet = monsterMasterDictionary[this.monsterDetailMonsterId];
				
				monsterDetailUI.InitializeFromMonsterMasterPacket(packet, 0f, 0f, 1, 1, 1);
			}
			else
			{
				
			}
			
			if (this.monsterDetailMuId != -1L)
			{
				PlayerPrefsUtil playerPrefsUtil = new PlayerPrefsUtil();
				playerPrefsUtil.UpdateNewMonsterByMuId(this.monsterDetailMuId);
			}
			
			commonUIManager.ShowMonsterDetailUI();
		}
		
		/// <summary>
		/// Ignores every button while taps are disabled. The back button disables taps before
		/// leaving, so a second tap cannot start another scene move; other names go to the base
		/// handler.
		/// </summary>
		public override void OnTapProc(ButtonName btnName)
		{
			string buttonName = btnName.getButtonName();
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			Debug.Log("Other.OnTapProc() : btnName [" + buttonName + "], IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");
			if (!menuUIInfo.IsButtonTapEnabled)
			{
				return;
			}

			switch (buttonName)
			{
				case "BackSceneBtn":
					menuUIInfo.IsButtonTapEnabled = false;
					Singleton<SoundManager>.Instance.PlaySe("se01", false, 1f);
					this.GoBackOtherUserMenu();
					break;
				default:
					base.OnTapProc(btnName);
					break;
			}
		}
		
		
		/// <summary>
		/// A muid of -1 is the unset value from RecordMonsterIcon and is ignored. Otherwise the
		/// muid is stored and the master id is cleared, so OnShowMonsterDetail takes the
		/// owned-monster path; then taps are locked and the move-out starts.
		/// </summary>
		public void OnTapCrownMonster(long muId)
		{
			Debug.Log("OnTapCrownMonster(" + muId + ")");
			if (muId == -1L)
			{
				return;
			}
			if (!MenuUIInfo.getInstance().IsButtonTapEnabled)
			{
				return;
			}
			
			this.monsterDetailMuId = muId;
			this.monsterDetailMonsterId = -1;
			MenuUIInfo.getInstance().IsButtonTapEnabled = false;
			Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
			this.SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
		}
		
		
		/// <summary>
		/// Mirrors OnTapCrownMonster for used monsters: it stores the master id and resets the muid
		/// to -1, because OnShowMonsterDetail checks the muid first.
		/// </summary>
		public void OnTapUsedMonster(int monsterId)
		{
			Debug.Log("OnTapUsedMonster(" + monsterId + ")");
			if (monsterId == -1)
			{
				return;
			}
			if (!MenuUIInfo.getInstance().IsButtonTapEnabled)
			{
				return;
			}
			
			this.monsterDetailMuId = -1L;
			this.monsterDetailMonsterId = monsterId;
			MenuUIInfo.getInstance().IsButtonTapEnabled = false;
			Singleton<SoundManager>.Instance.PlaySe("se00", false, 1f);
			this.SetMainRootFsmEvent("DO_OBJECT_MOVE_OUT");
		}
		
		
		/// <summary>
		/// Hides the left arrow on the first page and the right arrow on the last. For example,
		/// with 3 pages, page 2 hides the right arrow, and with a single page both arrows stay
		/// hidden.
		/// </summary>
		private void OnValueChangePagedView()
		{
			if (this.isShowInformationPanel)
			{
				// ページネーションの矢印制御
				if (this.pastRankPagedView.CurrentPage == 0)
				{
					this.leftPageArrowObj.SetActive(false);
				}
				else
				{
					this.leftPageArrowObj.SetActive(true);
				}
				
				if (this.pastRankPagedView.CurrentPage >= this.pastRankPagedView.TotalPages-1)
				{
					this.rightPageArrowObj.SetActive(false);
				}
				else
				{
					this.rightPageArrowObj.SetActive(true);
				}
			}
		}
		
		
		/// <summary>
		/// A scroll bar alpha below 1 is treated as content that fits, and both arrows are hidden.
		/// Otherwise the value is rounded to two decimals and compared against a 0.05 margin at
		/// each end. For example, 0.03 shows only the down arrow, 0.97 shows only the up arrow, and
		/// anything between shows both.
		/// </summary>
		private void OnValueChangeScrollBar()
		{
			float value;
			double roundingValue;
			
			if (this.isShowInformationPanel)
			{
				// スクロールバーの矢印制御
				if (this.uiScrollBar.alpha < 1.0f)
				{
					// 最初からスクロールの必要なし
					this.upSprite.enabled = false;
					this.downSprite.enabled = false;
					this.uiScrollView.disableDragIfFits = true;
				}
				else
				{
					value = this.uiScrollBar.value;
					roundingValue = Math.Round(value, 2, MidpointRounding.AwayFromZero);
					if (roundingValue <= 0.05f)
					{
						this.upSprite.enabled = false;
						this.downSprite.enabled = true;
					}
					else if (roundingValue >= (1.0f-0.05f))
					{
						this.upSprite.enabled = true;
						this.downSprite.enabled = false;
					}
					else
					{
						this.upSprite.enabled = true;
						this.downSprite.enabled = true;
					}
					
					this.uiScrollView.enabled = true;
					// Dragging is disabled again when the bar covers the whole track, meaning a
					// barSize of 1 or more.
					if (this.uiScrollBar.barSize >= 1.0f)
					{
						this.uiScrollView.disableDragIfFits = true;
					}
					else
					{
						this.uiScrollView.disableDragIfFits = false;
					}
				}
			}
		}
		
		
		/// <summary>
		/// Sets DirectOtherUserMenu, then moves to the scene named by the NextSceneName component
		/// on the back button. Both the back button and an API error take this path.
		/// </summary>
		private void GoBackOtherUserMenu()
		{
			NextSceneName nextSceneName = backSceneBtn.gameObject.GetComponent<NextSceneName>();
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			menuUIInfo.DirectOtherUserMenu = true;
			this.MoveScene(nextSceneName);
		}
		
		
		/// <summary>
		/// The load steps, in the order Update walks them. Invalid is only the value before Awake
		/// runs, and End is the idle state in which the per-frame input and arrow checks run.
		/// </summary>
		private enum RecordStatus
		{
			Invalid = -1,
			Request,
			WaitResult,
			SetInformation,
			ShowRecord,
			Finally,
			End,
		}
	}
}
