/*
 * Shows one team slot as a monster icon and reports a hold on it to the team history manager. An
 * owned muid gives a full icon from the player's monster packet. Otherwise the icon is drawn from
 * the monster id in the inactive colour. A hold passes the owned muid when there is one and the
 * monster id otherwise.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Menu.Common;

namespace Gallerex.MonsterDash.Menu.Race.TeamHistory
{
class TeamHistoryMonster : MonoBehaviour
    {
    [SerializeField]
    private MonsterIcon monsterIcon = null;

    [SerializeField]
    RaceTeamHistoryUIManager uiManager = null;

    /// <summary>
    /// Set only when the muid is owned; OnHoldMonster uses it to pick which id to report.
    /// </summary>
    PlayerMonsterPacket packet = null;

    private int slotId = -1;
    private long muId = -1;
    private int monsterId = -1;

    public void Initialize(long muId, int monsterId, int slotId)
        {
        this.slotId = slotId;
        this.muId = muId;
        this.monsterId = monsterId;

        Dictionary<int, MonsterMasterPacket> monsterMasterDictionary = MasterDataContainer.GetInstance().MonsterMasterDictionary;

        // -1 and unowned muids both fall back to a master-id icon drawn in the inactive colour.
        if (muId != -1)
            {
            Dictionary<long, PlayerMonsterPacket> playerMonsterDictionary = PlayerObject.getInstance().PlayerMonsterDictionary;
            if (playerMonsterDictionary.ContainsKey(muId))
                {
                packet = playerMonsterDictionary[muId];
                monsterIcon.Initialize(packet);
                }
            else
                {
                monsterIcon.InitializeFromMonsterId(monsterId);
                monsterIcon.SetColor(MenuConstants.MONSTER_BOX_MONSTER_ICON_INACTIVE_COLOR);
                }
            }
        else
            {
            monsterIcon.InitializeFromMonsterId(monsterId);
            monsterIcon.SetColor(MenuConstants.MONSTER_BOX_MONSTER_ICON_INACTIVE_COLOR);
            }

        // History icons show no level text and none of the lock, new, use, target or level badges.
        monsterIcon.levelLabel.text = string.Empty;

        monsterIcon.SetObjectActiveLock(false);
        monsterIcon.SetObjectActiveNew(false);
        monsterIcon.SetObjectActiveUse(false);
        monsterIcon.SetObjectActiveTarget(false);
        monsterIcon.SetObjectActiveLevel(false);
        }

    public void OnHoldMonster()
        {
        // Owned monsters open their own detail. Other slots pass the master id, which the manager
        // ignores when it is -1.
        if (packet != null && packet.muid != -1)
            {
            uiManager.OnHoldMonsterMuId(packet.muid);
            }
        else
            {
            uiManager.OnHoldMonsterId(monsterId);
            }
        }
    }
}
