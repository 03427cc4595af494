/*
 * Fills one team card with its slot icons, its leader skill name and, when present, its team name.
 * One overload reads a saved team's muid list, which holds only owned ids. The other reads a
 * race-entry snapshot, whose entities carry their own monster ids, so it can show monsters that
 * are no longer owned. Both pass each slot to TeamHistoryMonster.Initialize, then find the
 * leader's skill in master data, falling back to the localized "none" text.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Data;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Common.Data;

namespace Gallerex.MonsterDash.Menu.Race.TeamHistory
{
public class TeamHistoryInfo : MonoBehaviour
    {
    [SerializeField]
    private TeamHistoryMonster[] teamMonsterList;

    [SerializeField]
    private UILabel leaderSkillTitleLabel = null;

    [SerializeField]
    private UILabel teamNameLabel = null;

    /// <summary>
    /// Saved-team overload: slot i reads playerMonsterMuidList[i], so the list needs at least
    /// teamMonsterList.Length entries.
    /// </summary>
    public void init(TeamPacket teamPacket)
        {
        Dictionary<long, PlayerMonsterPacket> playerMonsterDictionary
                = PlayerObject.getInstance().PlayerMonsterDictionary;
        MasterDataContainer masterData = MasterDataContainer.GetInstance();
        Dictionary<int, MonsterMasterPacket> monsterMasterDictionary = masterData.MonsterMasterDictionary;
        Dictionary<int, LeaderSkillMasterPacket> leaderSkillDictionary = masterData.LeaderSkillDictionary;

        for (int i = 0; i < teamMonsterList.Length; i++)
            {
            TeamHistoryMonster teamHistoryMonster = teamMonsterList[i];

            long muId = teamPacket.playerMonsterMuidList[i];
            int  monsterId = -1;
            PlayerMonsterPacket ownedMonsterPacket;
            // The monster id is only known for owned monsters; an unowned or -1 muid passes -1.
            if (muId != -1 && playerMonsterDictionary.TryGetValue(muId, out ownedMonsterPacket))
                {
                monsterId = ownedMonsterPacket.monsterId;
                }
            teamHistoryMonster.Initialize(muId, monsterId, i);
            }

        // The leader is the first muid in the saved team.
        long leaderMuId = teamPacket.playerMonsterMuidList[0];

        PlayerMonsterPacket playerMonsterPacket;
        // The leader skill is shown only for a valid, owned leader; otherwise the "none" text is
        // shown.
        if (Validator.isValidMuid(leaderMuId) && playerMonsterDictionary.TryGetValue(leaderMuId, out playerMonsterPacket))
            {
            // Master dictionary indexers throw if an id is absent.
            MonsterMasterPacket monsterMasterPacket = monsterMasterDictionary[playerMonsterPacket.monsterId];
            int leaderSkillId = monsterMasterPacket.leaderSkillId;
            if (Validator.isValidId(leaderSkillId))
                {
                LeaderSkillMasterPacket leaderSkillMasterPacket = leaderSkillDictionary[leaderSkillId];
                leaderSkillTitleLabel.text = leaderSkillMasterPacket.leaderSkillName;
                }
            else
                {
                leaderSkillTitleLabel.text = ExLocalization.Get("Common_LeaderSkillName_None");
                }
            }
        else
            {
            leaderSkillTitleLabel.text = ExLocalization.Get("Common_LeaderSkillName_None");
            }

        // The name label is optional on the card; it is left unchanged when either the label or
        // the name is null.
        if (teamNameLabel != null && teamPacket.monsterTeamName != null)
            {
            teamNameLabel.text = teamPacket.monsterTeamName;
            }
        }

    /// <summary>
    /// Snapshot overload: slot i takes the entity whose member code equals i, and slots with no
    /// entity get -1 for both ids.
    /// </summary>
    public void init(RaceSeriesLastEntryTeamPacket lastEntryTeamPacket)
        {
        Dictionary<long, PlayerMonsterPacket> playerMonsterDictionary
                = PlayerObject.getInstance().PlayerMonsterDictionary;
        MasterDataContainer masterData = MasterDataContainer.GetInstance();
        Dictionary<int, MonsterMasterPacket> monsterMasterDictionary = masterData.MonsterMasterDictionary;
        Dictionary<int, LeaderSkillMasterPacket> leaderSkillDictionary = masterData.LeaderSkillDictionary;

        for (int i = 0; i < teamMonsterList.Length; i++)
            {
            TeamHistoryMonster teamHistoryMonster = teamMonsterList[i];

            PlayerMonsterTeamEntity entry
                = lastEntryTeamPacket.monsterTeamEntityList.Find(
                        delegate(PlayerMonsterTeamEntity v) { return (int)v.teamMemberCode == i; } );

            long muId = -1;
            int  monsterId = -1;
            if (entry != null)
                {
                muId = entry.muid;
                monsterId = entry.monsterId;
                }
            teamHistoryMonster.Initialize(muId, monsterId, i);
            }

        // The leader is the first entity in the list, not the one found by member code. Its
        // recorded monster id is used, so the skill shows even when the monster is no longer
        // owned.
        int leaderMonsterId = lastEntryTeamPacket.monsterTeamEntityList[0].monsterId;

        //リーダーの情報だけ
        if (Validator.isValidId(leaderMonsterId))
            {
            MonsterMasterPacket monsterMasterPacket = monsterMasterDictionary[leaderMonsterId];
            int leaderSkillId = monsterMasterPacket.leaderSkillId;
            if (Validator.isValidId(leaderSkillId))
                {
                LeaderSkillMasterPacket leaderSkillMasterPacket = leaderSkillDictionary[leaderSkillId];
                leaderSkillTitleLabel.text = leaderSkillMasterPacket.leaderSkillName;
                }
            else
                {
                leaderSkillTitleLabel.text = ExLocalization.Get("Common_LeaderSkillName_None");
                }
            }
        else
            {
            leaderSkillTitleLabel.text = ExLocalization.Get("Common_LeaderSkillName_None");
            }
        }
    }
}
