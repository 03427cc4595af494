/*
 * Keeps the data that menu screens hand to one another in one static object reached through
 * getInstance; initialize replaces it with a fresh one. Most members are plain properties. The
 * setters of MenuList, PlayerStageRecordList, TutorialStageList, AllPlayerBeastiary and
 * LeaderMonsterMasterList also rebuild lookup dictionaries keyed by ID, so those dictionaries
 * match the last value assigned and miss later in-place edits of the list. NowScene records the
 * previous scene in BeforeScene. RaceKind copies into LastSoloRaceKind only while RaceMode is
 * SOLO_PLAY, so set RaceMode before RaceKind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Menu.Common.Data
{
	/// <summary>
	/// メニューの画面間で受け渡す情報
	/// </summary>
	public partial class MenuUIInfo
	{
		/// <summary>
		/// レースモード
		/// </summary>
		public enum RACE_MODE
		{
			/// <summary>
			/// INVALID is listed first, so it is the value RaceMode starts with.
			/// </summary>
			INVALID,
			SOLO_PLAY,
			GLOBAL_MULTI_PLAY,
			FRIEND_MULTI_PLAY,
			PARTY_PLAY,
		}

		/// <summary>
		/// レース種別
		/// </summary>
		public enum RACE_KIND
		{
			INVALID,
			NORMAL_RACE,
			EVENT_RACE,
		}

		/// <summary>
		/// 部屋の主か客か
		/// </summary>
		public enum RACE_OWNER_GUEST
		{
			/// <summary>
			/// OWNER is listed first, so RaceOwnerGuest starts as OWNER until it is assigned.
			/// </summary>
			OWNER,
			GUEST,
		}

		/// <summary>
		/// ミッションの受け取り状態
		/// </summary>
		public enum MISSION_RECEIVE_KIND
		{
			NOT_RECEIVING,
			RECEIVED,
		}

		/// <summary>
		/// タイムアタックの開催状態
		/// </summary>
		public enum TIME_ATTACK_OPENED_KIND
		{
			NONE,
			OPENED,
			CLOSED,
		}

		/// <summary>
		/// 購入者の年齢区分
		/// </summary>
		public enum SELECTED_AGE
		{
			HIGH_AGE,
			LOW_AGE,
		}

		/// <summary>
		/// ガチャの種類
		/// </summary>
		public enum GACHA_KIND
		{
			NORMAL_FREE,
			NORMAL_SINGLE,
			NORMAL_MULTI,
			PREMIUM_SINGLE,
			PREMIUM_MULTI,
			EVENT_SINGLE,
			EVENT_MULTI_CRYSTAL,
			EVENT_MULTI_MEDAL,
		}

		/// <summary>
		/// ローディングで読む内容
		/// </summary>
		public enum LOADING_MODE
		{
			TUTORIAL_COMPLETE,
			LOGIN,
			PLAYER_INFO,
			PLAYER_EXTRA_MEMBER,
		}

		//----- Fields
		private static MenuUIInfo instance = new MenuUIInfo();

		private List<MenuPacket> menuList = new List<MenuPacket>();
		private List<PlayerStageRecordPacket> playerStageRecordList = new List<PlayerStageRecordPacket>();
		private List<TutorialStagePacket> tutorialStageList = new List<TutorialStagePacket>();
		private AllPlayerBeastiaryPacket allPlayerBeastiary;
		private SceneNameDefine.SCENE nowScene = SceneNameDefine.SCENE.INVALID;
		private RACE_KIND raceKind = RACE_KIND.INVALID;
		private List<MonsterMasterPacket> leaderMonsterMasterList = new List<MonsterMasterPacket>();

		//----- Methods
		/// <summary>
		/// 情報をすべて初期状態に戻す
		/// </summary>
		public static void initialize()
		{
			// Every field returns to its initializer. References taken from getInstance before
			// this call still point at the old object and keep its values.
			instance = new MenuUIInfo();
		}

		public static MenuUIInfo getInstance()
		{
			return instance;
		}

		/// <summary>
		/// 所持クリスタル数(無償 + 有償)
		/// </summary>
		public int GetCrystalEntityNum()
		{
			// A null CrystalEntity counts as zero; free 30 and paid 20 gives 50.
			return CrystalEntity == null ? 0 : CrystalEntity.freeCrystal + CrystalEntity.chargeCrystal;
		}

		/// <summary>
		/// 今のシーンがメニュー(フッター)のトップ画面か
		/// </summary>
		public bool isNowSceneMenuTop()
		{
			// Compares enum values as numbers, so it depends on the menu-top scenes being declared
			// consecutively from MENU_HOME to MENU_OTHER in SCENE. A scene inserted inside that
			// range would also count as a top screen.
			return SceneNameDefine.SCENE.MENU_HOME <= nowScene && nowScene <= SceneNameDefine.SCENE.MENU_OTHER;
		}

		//----- Properties
		public bool IsButtonTapEnabled { get; set; }
		public bool IsDateChangeCheckEnabled { get; set; }
		public bool IsMenuMoveInFinished { get; set; }
		public bool IsFromCodeInputToHelperSelect { get; set; }
		public bool IsFromRaceTeamSelectToMonsterBox { get; set; }
		public bool DirectOtherUserMenu { get; set; }
		public float ScrollBarValue { get; set; }

		/// <summary>
		/// 今のシーン(別のシーンにすると、それまでのシーンをBeforeSceneに残す)
		/// </summary>
		public SceneNameDefine.SCENE NowScene {
			get { return nowScene; }
			set {
				// Assigning the current scene again leaves BeforeScene alone. Going from HOME to
				// GACHA and then setting GACHA again keeps BeforeScene as HOME.
				if (nowScene != value) {
					BeforeScene = nowScene;
					nowScene = value;
				}
			}
		}
		/// <summary>
		/// Changed only by the NowScene setter.
		/// </summary>
		public SceneNameDefine.SCENE BeforeScene { get; private set; } = SceneNameDefine.SCENE.INVALID;
		public SceneNameDefine.SCENE NextSceneAfterLoading { get; set; } = SceneNameDefine.SCENE.INVALID;

		public RACE_MODE RaceMode { get; set; }

		/// <summary>
		/// レース区分(一人プレイで選んだ区分はLastSoloRaceKindにも残す)
		/// </summary>
		public RACE_KIND RaceKind {
			get { return raceKind; }
			set {
				raceKind = value;
				// The check reads RaceMode at assignment time; a race kind set while the mode is
				// still INVALID or a multiplayer mode is not remembered here.
				if (RaceMode == RACE_MODE.SOLO_PLAY) {
					LastSoloRaceKind = value;
				}
			}
		}
		/// <summary>
		/// Starts at NORMAL_RACE, unlike raceKind, so it has a usable value before any solo race
		/// kind has been set.
		/// </summary>
		public RACE_KIND LastSoloRaceKind { get; private set; } = RACE_KIND.NORMAL_RACE;
		public RACE_OWNER_GUEST RaceOwnerGuest { get; set; }
		public MISSION_RECEIVE_KIND MissionReceiveKind { get; set; }
		public TIME_ATTACK_OPENED_KIND TimeAttackOpenedKind { get; set; }
		public SELECTED_AGE SelectedAge { get; set; }
		public long RemainAmount { get; set; }
		public List<LOADING_MODE> LoadingModeList { get; set; } = new List<LOADING_MODE>();

		/// <summary>
		/// メニュー一覧(設定するとボタン別の辞書も作り直す)
		/// </summary>
		public List<MenuPacket> MenuList {
			set {
				// There is no getter; callers read menus through MenuDictionary. A null value
				// becomes an empty list.
				menuList = value ?? new List<MenuPacket>();
				// A new dictionary is created on each assignment, so a reference taken earlier
				// keeps the old contents. With a duplicate menuIdCode, the later menu wins.
				MenuDictionary = new Dictionary<ButtonNameDefine.BUTTON, MenuPacket>();
				foreach (MenuPacket menu in menuList) {
					MenuDictionary[menu.menuIdCode] = menu;
				}
			}
		}
		public Dictionary<ButtonNameDefine.BUTTON, MenuPacket> MenuDictionary { get; private set; } = new Dictionary<ButtonNameDefine.BUTTON, MenuPacket>();

		public UrlPacket URL { get; set; }
		public DateTime NoticeUpdateDate { get; set; }
		public CrystalEntity CrystalEntity { get; set; }
		public long MaxPlayerMonsterMuId { get; set; }
		public int SelectTeamId { get; set; }
		public int ParentPlayerId { get; set; }
		public int InviteNum { get; set; }

		public List<MailPacket> MailList { get; set; } = new List<MailPacket>();
		public MailPacket SelectedMail { get; set; }

		public List<PlayerMissionPacket> PlayerMissionList { get; set; } = new List<PlayerMissionPacket>();
		public List<MissionSchedulePacket> MissionScheduleList { get; set; } = new List<MissionSchedulePacket>();
		public MissionMasterPacket ChallengeMission { get; set; }
		public int SelectedMissionId { get; set; }
		public PlayerMissionPacket SelectedMission { get; set; }

		/// <summary>
		/// ミッションID別のプレイヤーミッション(PlayerMissionListから作る)
		/// </summary>
		public Dictionary<int, PlayerMissionPacket> PlayerMissionPacketDictionary {
			get {
				// Rebuilt from PlayerMissionList on every read. Edits to the returned dictionary
				// are lost, and a loop should read it once into a local. With a duplicate
				// missionId, the later mission wins.
				Dictionary<int, PlayerMissionPacket> dictionary = new Dictionary<int, PlayerMissionPacket>();
				foreach (PlayerMissionPacket mission in PlayerMissionList) {
					dictionary[mission.missionId] = mission;
				}
				return dictionary;
			}
		}

		public List<BannerSchedulePacket> BannerScheduleList { get; set; } = new List<BannerSchedulePacket>();
		public BannerItemPacket SelectedBannerItem { get; set; }
		public List<MarqueeSchedulePacket> MarqueeScheduleList { get; set; } = new List<MarqueeSchedulePacket>();
		public List<ItemShopSchedulePacket> ItemShopScheduleList { get; set; } = new List<ItemShopSchedulePacket>();
		public List<InviteFriendSchedulePacket> InviteFriendScheduleList { get; set; } = new List<InviteFriendSchedulePacket>();
		public List<FusionCampaignPacket> FusionCampaignList { get; set; } = new List<FusionCampaignPacket>();

		public AllStageSchedulePacket AllStageSchedule { get; set; }
		public int TimeAttackEntryStageId { get; set; } = -1;

		/// <summary>
		/// ステージ記録(設定するとステージ別・レースシリーズ別の辞書も作り直す)
		/// </summary>
		public List<PlayerStageRecordPacket> PlayerStageRecordList {
			get { return playerStageRecordList; }
			set {
				// A null value becomes an empty list, which leaves both dictionaries empty.
				playerStageRecordList = value ?? new List<PlayerStageRecordPacket>();
				PlayerStageRecordDictionary = new Dictionary<int, PlayerStageRecordPacket>();
				PlayerRaceSeriesRecordDictionary = new Dictionary<int, PlayerRaceSeriesRecordPacket>();
				foreach (PlayerStageRecordPacket stageRecord in playerStageRecordList) {
					PlayerStageRecordDictionary[stageRecord.stageId] = stageRecord;
					// A stage without race series still gets its stage entry; the inner loop is
					// skipped only for that stage.
					if (stageRecord.playerRaceSeriesRecordPacketList == null) {
						continue;
					}
					foreach (PlayerRaceSeriesRecordPacket raceSeriesRecord in stageRecord.playerRaceSeriesRecordPacketList) {
						// Race series from all stages share one dictionary, so a raceSeriesId that
						// appears under two stages keeps the later stage's record.
						PlayerRaceSeriesRecordDictionary[raceSeriesRecord.raceSeriesId] = raceSeriesRecord;
					}
				}
			}
		}
		public Dictionary<int, PlayerStageRecordPacket> PlayerStageRecordDictionary { get; private set; } = new Dictionary<int, PlayerStageRecordPacket>();
		public Dictionary<int, PlayerRaceSeriesRecordPacket> PlayerRaceSeriesRecordDictionary { get; private set; } = new Dictionary<int, PlayerRaceSeriesRecordPacket>();

		/// <summary>
		/// チュートリアルステージ(設定すると属性別の辞書も作り直す)
		/// </summary>
		public List<TutorialStagePacket> TutorialStageList {
			get { return tutorialStageList; }
			set {
				tutorialStageList = value ?? new List<TutorialStagePacket>();
				// ToDictionary throws on a duplicate attributeTypeCode or a null element. The list
				// has already been replaced by then, and the dictionary keeps its earlier
				// contents.
				TutorialStageDictionary = tutorialStageList.ToDictionary(stage => stage.attributeTypeCode);
			}
		}
		public Dictionary<AttributeTypeCode, TutorialStagePacket> TutorialStageDictionary { get; private set; } = new Dictionary<AttributeTypeCode, TutorialStagePacket>();

		/// <summary>
		/// 図鑑(設定するとモンスターID別の辞書も作り直す)
		/// </summary>
		public AllPlayerBeastiaryPacket AllPlayerBeastiary {
			get { return allPlayerBeastiary; }
			set {
				// A null value is stored as is, while the dictionary below becomes empty rather
				// than null.
				allPlayerBeastiary = value;
				PlayerBeastiaryDictionary = new Dictionary<int, PlayerBeastiaryPacket>();
				// A beastiary whose packet list is null also leaves the dictionary empty.
				if (value != null && value.playerBeastiaryPacketList != null) {
					foreach (PlayerBeastiaryPacket beastiary in value.playerBeastiaryPacketList) {
						PlayerBeastiaryDictionary[beastiary.monsterId] = beastiary;
					}
				}
			}
		}
		public Dictionary<int, PlayerBeastiaryPacket> PlayerBeastiaryDictionary { get; private set; } = new Dictionary<int, PlayerBeastiaryPacket>();

		/// <summary>
		/// 新規登録で選べるリーダーモンスター(設定するとモンスターID別の辞書も作り直す)
		/// </summary>
		public List<MonsterMasterPacket> LeaderMonsterMasterList {
			get { return leaderMonsterMasterList; }
			set {
				// A null value becomes an empty list; with a duplicate monsterId, the later
				// monster wins.
				leaderMonsterMasterList = value ?? new List<MonsterMasterPacket>();
				LeaderMonsterDictionary = new Dictionary<int, MonsterMasterPacket>();
				foreach (MonsterMasterPacket monster in leaderMonsterMasterList) {
					LeaderMonsterDictionary[monster.monsterId] = monster;
				}
			}
		}
		public Dictionary<int, MonsterMasterPacket> LeaderMonsterDictionary { get; private set; } = new Dictionary<int, MonsterMasterPacket>();

		public PlayerFriendPacket PlayerFriend { get; set; }
		public PlayerRecordPacket PlayerRecord { get; set; }
		public SeasonResultPacket SeasonResult { get; set; }
		public PlayerLoginBonusPacket PlayerLoginBonus { get; set; }
		public PlayerMedalExtensionPacket PlayerMedalExtension { get; set; }

		public List<PlayerExtraMemberPacket> ExtraMemberPlayerSnapshotList { get; set; } = new List<PlayerExtraMemberPacket>();
		public DateTime ExtraMemberGetDateTime { get; set; }
		public PlayerSnapshotPacket ExtraMemberPlayerSnapshot { get; set; }

		public AllGachaSchedulePacket AllGachaSchedule { get; set; }
		public int GachaCount { get; set; }
		public GACHA_KIND GachaKind { get; set; }
		public int SelectedGachaId { get; set; }
		public GachaTypeCode GachaType { get; set; }
		public GachaResultPacket GachaResult { get; set; }
		public GachaSchedulePacket RunGachaSchedulePacket { get; set; }

		public List<TimeAttackSchedulePacket> TimeAttackScheduleList { get; set; } = new List<TimeAttackSchedulePacket>();
		public int TimeAttackTargetId { get; set; }
		/// <summary>
		/// Plain settable dictionaries with no rebuild step; whatever instance is assigned is
		/// shared with the caller.
		/// </summary>
		public Dictionary<int, TimeAttackInfoPacket> TimeAttackInfoDictionary { get; set; } = new Dictionary<int, TimeAttackInfoPacket>();
		public Dictionary<int, int> TimeAttackRankingFromDictionary { get; set; } = new Dictionary<int, int>();
		public TimeAttackRankingResponsePacket CheckedRankingResponsePacket { get; set; }

		/// <summary>
		/// The four flags start true and the four attribute lists start empty. Nothing in this
		/// class keeps a flag and its list in step.
		/// </summary>
		public bool IsHelperSortDialogAttributeAllCheck { get; set; } = true;
		public bool IsMonsterSortDialogAttributeAllCheck { get; set; } = true;
		public bool IsFriendSortDialogAttributeAllCheck { get; set; } = true;
		public bool IsMonsterMasterSortDialogAttributeAllCheck { get; set; } = true;
		public List<AttributeTypeCode> HelperAttributeTypeCodeList { get; set; } = new List<AttributeTypeCode>();
		public List<AttributeTypeCode> MonsterAttributeTypeCodeList { get; set; } = new List<AttributeTypeCode>();
		public List<AttributeTypeCode> FriendAttributeTypeCodeList { get; set; } = new List<AttributeTypeCode>();
		public List<AttributeTypeCode> MonsterMasterAttributeTypeCodeList { get; set; } = new List<AttributeTypeCode>();
	}
}
