/*
 * Holds the selections and results that monster screens hand to each other through one shared
 * instance created by the static field. ResetMonsterTop clears the team edit, fusion, evolution
 * and sale selections, and the constructor calls it so those values start in the cleared state.
 * ResetTeamEdit clears only the team edit values. Values that ResetMonsterTop leaves alone survive
 * a return to the top, such as the box status, the before and result packets and
 * MonsterSaleMuIdList.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Menu.Monster.Data
{
	/// <summary>
	/// モンスター画面間で受け渡す選択状態と結果
	/// </summary>
	public class MonsterDataCache
	{
		//----- Fields
		private static readonly MonsterDataCache instance = new MonsterDataCache();

		/// <summary>
		/// Backing fields for lazily created lists; assigning null resets them to a new empty list
		/// on the next read.
		/// </summary>
		private List<long> monsterCollectTeamEditMuIdList;
		private List<long> monsterFusionMaterialMuIdList;

		//----- Methods
		private MonsterDataCache()
		{
			ResetMonsterTop();
		}

		public static MonsterDataCache getInstance()
		{
			return instance;
		}

		/// <summary>
		/// 編集中のチーム情報を消す
		/// </summary>
		public void ResetTeamEdit()
		{
			// Only team edit state is cleared; the fusion, evolution and sale picks stay.
			MonsterTeamEditSelectedData = null;
			MonsterTeamEditUpdatingData = null;
			IsUpdatedTeamEdit = false;
			IsMonsterCollectTeamEditContinue = false;
			MonsterCollectTeamEditMuIdList = null;
		}

		/// <summary>
		/// モンスタートップに戻ったときに編集・合成・進化・売却の選択を消す
		/// </summary>
		public void ResetMonsterTop()
		{
			ResetTeamEdit();
			// -1 marks that no monster is chosen for these ids.
			MonsterFusionMainMuId = -1;
			MonsterFusionMaterialMuIdList = null;
			TempMonsterFusionMaterialMuIdList = null;
			MonsterEvolutionMainMuId = -1;
			MonsterEvolutionMaterialMonsterId = -1;
			MonsterEvolutionMaterialMonsterNeedNum = 0;
			MonsterEvolutionMaterialPageNo = 0;
			MonsterEvolutionMaterialMuIdListDicDic = null;
			MonsterEvolutionOwnMonsterList = null;
			TempMonsterEvolutionMaterialMuIdList = null;
			TempMonsterSaleMuIdList = null;
		}

		//----- Properties
		/// <summary>
		/// モンスターボックスを開く目的
		/// </summary>
		public MenuConstants.MONSTER_BOX_STATUS MonsterBoxStatus { get; set; }

		// チーム編集
		public MonsterTeamEditData MonsterTeamEditSelectedData { get; set; }
		public MonsterTeamEditData MonsterTeamEditUpdatingData { get; set; }
		public bool IsUpdatedTeamEdit { get; set; }
		public bool IsMonsterCollectTeamEditContinue { get; set; }
		public List<long> MonsterCollectTeamEditMuIdList {
			// Never returns null: a null field is replaced with a new empty list, which is then
			// kept.
			get { return monsterCollectTeamEditMuIdList ?? (monsterCollectTeamEditMuIdList = new List<long>()); }
			set { monsterCollectTeamEditMuIdList = value; }
		}
		public RaceSeriesLastEntryTeamPacket CurrentRaceSeriesLastEntryTeamPacket { get; set; }

		// 合成
		public long MonsterFusionMainMuId { get; set; }
		public List<long> MonsterFusionMaterialMuIdList {
			get { return monsterFusionMaterialMuIdList ?? (monsterFusionMaterialMuIdList = new List<long>()); }
			set { monsterFusionMaterialMuIdList = value; }
		}
		public List<long> TempMonsterFusionMaterialMuIdList { get; set; }
		/// <summary>
		/// 合成に使った素材のモンスターID
		/// </summary>
		public List<int> MonsterFusionMaterialMonsterIdList { get; set; }
		public PlayerMonsterPacket BeforeFusionPlayerMonsterPacket { get; set; }
		public MonsterFusionResultPacket CurrentMonsterFusionResultPacket { get; set; }

		// 進化
		public long MonsterEvolutionMainMuId { get; set; }
		public int MonsterEvolutionMaterialMonsterId { get; set; }
		public int MonsterEvolutionMaterialMonsterNeedNum { get; set; }
		public int MonsterEvolutionMaterialPageNo { get; set; }
		/// <summary>
		/// ページ番号 → 素材ID → 素材に選んだ muId(null: 進化トップが作り直す)
		/// </summary>
		public Dictionary<int, Dictionary<int, List<long>>> MonsterEvolutionMaterialMuIdListDicDic { get; set; }
		public List<int> MonsterEvolutionOwnMonsterList { get; set; }
		public List<long> TempMonsterEvolutionMaterialMuIdList { get; set; }
		public PlayerMonsterPacket BeforeEvolutionPlayerMonsterPacket { get; set; }
		public MonsterEvolutionResultPacket CurrentMonsterEvolutionResultPacket { get; set; }

		// 売却
		public List<long> MonsterSaleMuIdList { get; set; }
		public List<long> TempMonsterSaleMuIdList { get; set; }
	}
}
