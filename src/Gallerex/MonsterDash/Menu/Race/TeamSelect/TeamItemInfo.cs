/*
 * Fills a team summary view from a TeamPacket. Each TeamMonster slot receives the muid at its own
 * index, and the leader-skill labels come from the monster in slot 0 by looking it up in the
 * player's monsters and then in the monster and leader-skill master data. The helper icon and
 * helper name come from the helper snapshot, and the team name label shows the packet's team name.
 */
using System.Collections.Generic;
using UnityEngine;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Data;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.Race.TeamSelect
{
    /// <summary>
    /// チーム情報クラス.
    /// </summary>
    public class TeamItemInfo : MonoBehaviour
    {
		/// <summary>
    	/// チームモンスターのリスト.
    	/// </summary>
    	[SerializeField]
		private TeamMonster[] teamMonsterList;
		
		/// <summary>
    	/// ヘルパーモンスター.
    	/// </summary>
    	[SerializeField]
		private HelperMonster helperMonster;
		
		/// <summary>
		/// リーダースキルのタイトル表示用ラベル.
		/// </summary>
		[SerializeField]
		private UILabel leaderSkillTitleLabel;
		
		/// <summary>
		/// リーダースキルの説明表示用ラベル.
		/// </summary>
		[SerializeField]
		private UILabel leaderSkillDetailLabel;
		
		/// <summary>
		/// ヘルパー選手のプレイヤー名.
		/// </summary>
		[SerializeField]
		private UILabel helperPlayerNameLabel;
		
		/// <summary>
		/// チーム名ボタンのラベル.
		/// </summary>
		[SerializeField]
		private UILabel teamNameLabel;		

        /// <summary>
        /// チーム情報で初期化をする.
        /// </summary>
        /// <param name="teamPacket">チーム情報</param>
        /// <param name="helper">ヘルパーのプレイヤー情報(未選択時は null)</param>
        /// <param name="maxSlotNum">チームの最大スロット数</param>
        public void init(TeamPacket teamPacket, PlayerSnapshotPacket helper, int maxSlotNum)
        {
			// These are the lookup tables the leader-skill resolution below reads from. The
			// Dictionary indexers used on them throw KeyNotFoundException for a missing key.
			Dictionary<long, PlayerMonsterPacket> myPlayerMonsterDictionary = PlayerObject.getInstance().PlayerMonsterDictionary;
			MasterDataContainer masterDataContainer = MasterDataContainer.GetInstance();
			Dictionary<int, MonsterMasterPacket> monsterMasterDictionary = masterDataContainer.MonsterMasterDictionary;
			Dictionary<int, LeaderSkillMasterPacket> leaderSkillMasterDictionary = masterDataContainer.LeaderSkillDictionary;
        	
			// The loop runs over the serialized slots, so teamPacket.playerMonsterMuidList needs
			// at least that many entries. Each slot also receives its index as its slot id.
			for (int i = 0; i < this.teamMonsterList.Length; i++)
			{
				TeamMonster teamMonster = this.teamMonsterList[i];
				
				long muId = teamPacket.playerMonsterMuidList[i];
				teamMonster.Initialize(muId, i);
			}
			
			// リーダースキルの初期化.
			long leaderMonsterMuId = teamPacket.playerMonsterMuidList[0];
			// If the leader muid is invalid, neither leader-skill label is written, and both keep
			// whatever text they had before.
			if (Validator.isValidMuid(leaderMonsterMuId))
			{
				PlayerMonsterPacket leaderPlayerMonster = myPlayerMonsterDictionary[leaderMonsterMuId];

				// The path is: player monster, then its monsterId, then the monster master, then
				// that master's leaderSkillId.
				MonsterMasterPacket leaderMonsterMaster = monsterMasterDictionary[leaderPlayerMonster.monsterId];
				int leaderSkillId = leaderMonsterMaster.leaderSkillId;
				if (Validator.isValidId(leaderSkillId))
				{
					// A valid skill id must exist in the leader-skill master; otherwise the
					// indexer throws.
					LeaderSkillMasterPacket leaderSkillMaster = leaderSkillMasterDictionary[leaderSkillId];
					this.leaderSkillTitleLabel.text = leaderSkillMaster.leaderSkillName;
					this.leaderSkillDetailLabel.text = leaderSkillMaster.leaderSkillText;
				}
				else
				{
					// 無し.
					this.leaderSkillTitleLabel.text = ExLocalization.Get("Common_LeaderSkillName_None");
					this.leaderSkillDetailLabel.text = ExLocalization.Get("Common_LeaderSkillDetail_None");
				}
			}
			
			// The helper view is initialized even when helper is null, for example when no helper
			// has been chosen.
			this.helperMonster.Initialize(helper);
			// Encoding is turned off so markup codes in another player's name are shown as typed,
			// and "---" stands in when there is no helper.
			this.helperPlayerNameLabel.supportEncoding = false;
			if (helper != null)
			{
				this.helperPlayerNameLabel.text = helper.playerName;
			}
			else
			{
				this.helperPlayerNameLabel.text = "---";
			}
			
			
			this.teamNameLabel.text = teamPacket.monsterTeamName;
        }
    }
}
