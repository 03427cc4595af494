/*
 * Builds ID-keyed lookup tables from one master data packet, plus a bundle for each monster that
 * joins it with its skills and AI table. Initialize rebuilds everything and swaps the whole set
 * into the static field in one step, so anyone holding an older instance keeps the old tables.
 * Before the first Initialize, the instance comes from an empty packet, and the null checks turn
 * each missing list into an empty table.
 */
using System.Collections.Generic;
using System.Linq;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Common.Data
{
	/// <summary>
	/// マスターデータをIDで引けるように保持する
	/// </summary>
	public class MasterDataContainer
	{
		/// <summary>
		/// モンスターとそのスキル・AI設定
		/// </summary>
		public class MonsterData
		{
			public MonsterMasterPacket Monster { get; set; }
			public ActionSkillMasterPacket ActionSkill { get; set; }
			/// <summary>
			/// リーダースキル(ないときはnull)
			/// </summary>
			public LeaderSkillMasterPacket LeaderSkill { get; set; }
			/// <summary>
			/// Holds only the passive skills found in the master table, in the monster's listed
			/// order; unknown IDs are dropped, not stored as null.
			/// </summary>
			public List<PassiveSkillMasterPacket> PassiveSkillList { get; set; }
			/// <summary>
			/// アクションスキルの効果タイプのAI設定
			/// </summary>
			public AiTableMasterPacket AiTable { get; set; }
		}

		//----- Fields
		private static MasterDataContainer instance = new MasterDataContainer(new MasterDataPacket());

		//----- Properties
		public Dictionary<int, MonsterMasterPacket> MonsterMasterDictionary { get; private set; }
		/// <summary>
		/// 図鑑に載るモンスター(無効でないもの)
		/// </summary>
		public Dictionary<int, MonsterMasterPacket> MonsterBeastiaryDictionary { get; private set; }
		public Dictionary<int, LeaderSkillMasterPacket> LeaderSkillDictionary { get; private set; }
		public Dictionary<int, PassiveSkillMasterPacket> PassiveSkillDictionary { get; private set; }
		public Dictionary<int, ActionSkillMasterPacket> ActionSkillDictionary { get; private set; }
		public Dictionary<int, ExpTableLevelPacket> ExpTableLevelDictionary { get; private set; }
		public Dictionary<int, ItemMasterPacket> ItemDictionary { get; private set; }
		public Dictionary<int, EvolutionGoodsMasterPacket> EvolutionGoodsDictionary { get; private set; }
		public Dictionary<int, MissionMasterPacket> MissionDictionary { get; private set; }
		public Dictionary<int, TimeAttackMasterPacket> TimeAttackDictionary { get; private set; }
		/// <summary>
		/// 画面ID別のポップアップ
		/// </summary>
		public Dictionary<int, List<PopUpMasterPacket>> PopupDictionary { get; private set; }
		/// <summary>
		/// One item list per shop type; if a type repeats, the last packet's list wins.
		/// </summary>
		public Dictionary<MedalShopItemTypeCode, List<MedalShopItemPacket>> MedalShopPacketDictionary { get; private set; }
		/// <summary>
		/// モンスターID別のモンスターとそのスキル・AI設定
		/// </summary>
		public Dictionary<int, MonsterData> MonsterDictionary { get; private set; }
		/// <summary>
		/// Never null after construction, because a null source list becomes an empty one.
		/// </summary>
		public List<OtherMenuMasterPacket> otherMenuMasterPacketList { get; private set; }
		public GameDesignPacket GameDesign { get; private set; }
		public RaceDesignPacket RaceDesign { get; private set; }

		//----- Methods
		private MasterDataContainer(MasterDataPacket masterData)
		{
			// If an ID repeats, the last packet in the list wins, because ToDictionary overwrites
			// earlier entries.
			MonsterMasterDictionary = ToDictionary(masterData.monsterMasterPacketList, packet => packet.monsterId);
			// A filtered copy of the monster table that keeps only entries whose deactive flag is
			// false.
			MonsterBeastiaryDictionary = MonsterMasterDictionary.Where(pair => !pair.Value.deactive).ToDictionary(pair => pair.Key, pair => pair.Value);
			LeaderSkillDictionary = ToDictionary(masterData.leaderSkillMasterPacketList, packet => packet.leaderSkillId);
			PassiveSkillDictionary = ToDictionary(masterData.passiveSkillMasterPacketList, packet => packet.passiveSkillId);
			ActionSkillDictionary = ToDictionary(masterData.actionSkillMasterPacketList, packet => packet.actionSkillId);
			ExpTableLevelDictionary = ToDictionary(masterData.expTableLevelPacketList, packet => packet.expTableId);
			ItemDictionary = ToDictionary(masterData.itemMasterPacketList, packet => packet.itemId);
			EvolutionGoodsDictionary = ToDictionary(masterData.evolutionGoodsMasterPacketList, packet => packet.evolutionGoodsId);
			MissionDictionary = ToDictionary(masterData.missionMasterPacketList, packet => packet.missionId);
			TimeAttackDictionary = ToDictionary(masterData.timeAttackMasterPacketList, packet => packet.timeAttackId);
			// Groups popups by screen ID; each group keeps the order of the source list.
			PopupDictionary = (masterData.popUpMasterPacketList ?? new List<PopUpMasterPacket>())
				.GroupBy(packet => packet.screenId).ToDictionary(group => group.Key, group => group.ToList());
			MedalShopPacketDictionary = new Dictionary<MedalShopItemTypeCode, List<MedalShopItemPacket>>();
			foreach (MedalShopPacket medalShop in masterData.medalShopPacketList ?? new List<MedalShopPacket>()) {
				MedalShopPacketDictionary[medalShop.medalShopItemTypeCode] = medalShop.medalShopItemPacketList;
			}
			GameDesign = masterData.gameDesignPacket;
			RaceDesign = masterData.raceDesignPacket;
			otherMenuMasterPacketList = masterData.otherMenuCaptureSiteMasterPacketList ?? new List<OtherMenuMasterPacket>();

			List<AiTableMasterPacket> aiTableList = masterData.aiTableMasterPacketList ?? new List<AiTableMasterPacket>();
			MonsterDictionary = new Dictionary<int, MonsterData>();
			// Runs after all skill tables are built, because each bundle looks up entries in them.
			foreach (MonsterMasterPacket monster in MonsterMasterDictionary.Values) {
				MonsterData data = new MonsterData();
				data.Monster = monster;
				// A skill ID missing from its table leaves the field null instead of throwing.
				data.ActionSkill = ActionSkillDictionary.ContainsKey(monster.actionSkillId) ? ActionSkillDictionary[monster.actionSkillId] : null;
				data.LeaderSkill = LeaderSkillDictionary.ContainsKey(monster.leaderSkillId) ? LeaderSkillDictionary[monster.leaderSkillId] : null;
				data.PassiveSkillList = (monster.passiveSkillPacketList ?? new List<MonsterPassiveSkillPacket>())
					.Where(skill => PassiveSkillDictionary.ContainsKey(skill.passiveSkillId))
					.Select(skill => PassiveSkillDictionary[skill.passiveSkillId]).ToList();
				// Picks the first AI table whose effect type matches the action skill's effect
				// type; no action skill, or no match, gives null.
				data.AiTable = data.ActionSkill == null ? null
					: aiTableList.FirstOrDefault(aiTable => aiTable.actionSkillEffectTypeCode == data.ActionSkill.actionSkillEffectTypeCode);
				MonsterDictionary[monster.monsterId] = data;
			}
		}

		/// <summary>
		/// 受け取ったマスターデータで作り直す
		/// </summary>
		public static void Initialize(MasterDataPacket masterData)
		{
			// Assigned only after the new container is fully built, so GetInstance never returns a
			// half-filled one.
			instance = new MasterDataContainer(masterData);
		}

		public static MasterDataContainer GetInstance()
		{
			return instance;
		}

		/// <summary>
		/// Builds an int-keyed table. A null list gives an empty table, and a repeated key replaces
		/// the earlier item.
		/// </summary>
		private static Dictionary<int, T> ToDictionary<T>(List<T> list, System.Func<T, int> key)
		{
			Dictionary<int, T> dictionary = new Dictionary<int, T>();
			if (list != null) {
				foreach (T item in list) {
					dictionary[key(item)] = item;
				}
			}
			return dictionary;
		}
	}
}
