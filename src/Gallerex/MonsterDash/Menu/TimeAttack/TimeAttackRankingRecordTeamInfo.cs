/*
 * Shows a ranked team for time attack. Every slot is blanked first, then each team member snapshot
 * is placed into the slot whose index is its teamMemberCode. The leader skill title comes from the
 * monster in slot 0, looked up through the monster and leader skill master tables. A localized
 * "none" text is shown when the leader or its skill id is invalid.
 */
using UnityEngine;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Data;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Manager;
using Gallerex.Coffee.Global;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Array;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Menu;
using Gallerex.Sdk.NguiEx;
using Gallerex.Coffee.Global.Dialog;
using Sdk = Gallerex.Global.Sdk;

using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Ad;
using Gallerex.MonsterDash.Common.Network;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Sheet;

namespace Gallerex.MonsterDash.Menu.TimeAttack
{
	public class TimeAttackRankingRecordTeamInfo : MonoBehaviour
	{
		[SerializeField]
		TimeAttackRankingRecordMonster[] teamMonsterList;
		[SerializeField]
		UILabel leaderSkillTitleLabel;

		public void init(PlayerTeamEntity teamEntity)
		{
			var pmonDic = PlayerObject.getInstance().PlayerMonsterDictionary;
			var masterData = MasterDataContainer.GetInstance();
			var monDic = masterData.MonsterMasterDictionary;
			var leaderSkillDic = masterData.LeaderSkillDictionary;

			// Every slot is blanked first, so slots without a snapshot show no icon.
			foreach (var t_monsterObj in teamMonsterList) {
				t_monsterObj.SetBlank();
			}

			int t_pos = 0;
			foreach (PlayerTeamMonsterSnapshot t_snapshot in teamEntity.playerMonsterTeamSnapshotList) {
				// teamMemberCode doubles as the array index, so it must stay within
				// teamMonsterList's length.
				t_pos = (int)t_snapshot.teamMemberCode;
				var t_boxObj = teamMonsterList [t_pos];
				t_boxObj.Initialize (t_snapshot.muid, t_snapshot.monsterId, t_pos);
			}
	
			//リーダースキルタイトルを表示
			int t_leaderMonId = teamMonsterList [0].monsterId;
			if (true == Validator.isValidId (t_leaderMonId)) {
				var t_monMaster = monDic [t_leaderMonId];
				int t_leaderSkillId = t_monMaster.leaderSkillId;
				// A leader monster without a valid leader skill id gets the same "none" label as a
				// missing leader.
				if (true == Validator.isValidId (t_leaderSkillId)) {
					var leaderSkillMaster = leaderSkillDic [t_leaderSkillId];
					leaderSkillTitleLabel.text = leaderSkillMaster.leaderSkillName;
				} else {
					leaderSkillTitleLabel.text = ExLocalization.Get ("Common_LeaderSkillName_None");
				}
			} else {
				leaderSkillTitleLabel.text = ExLocalization.Get ("Common_LeaderSkillName_None");
			}
		}
	}
}
