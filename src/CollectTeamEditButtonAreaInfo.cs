/*
 * Shows a four-slot team as monster icons and enables the clear and OK buttons only while at least
 * one slot is filled. UpdateInfo maps each muId through the player's monster dictionary to a
 * monster id and passes it to the matching slot.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.MonsterDash.Menu.Monster.Dialog;
using Gallerex.MonsterDash.Menu.Monster;
using Gallerex.MonsterDash.Menu.Common;

public class CollectTeamEditButtonAreaInfo : MonoBehaviour {


    [SerializeField]
    private List<MonsterBoxCollectTeamEdit> collectTeamEditBoxList;
	[SerializeField]
	private ButtonName clearButtonName;
	[SerializeField]
	private ButtonName okButtonName;

    public void UpdateInfo(List<long> TeamMuIdList)
    {
		int cnt = 0;
        // The loop covers indexes 0 to 3 inclusive, so both lists need at least four entries, and
        // -1 marks an empty slot.
        for (int i = 0; i <= 3;i++ )
        {
            
            var muId = TeamMuIdList[i];
            var obj = PlayerObject.getInstance();
            var monsters = obj.PlayerMonsterDictionary;

            if (muId == -1)
            {
                collectTeamEditBoxList[i].SetIcon(-1);
            }
            else
            {
                collectTeamEditBoxList[i].SetIcon(monsters[muId].monsterId);
				cnt ++;
            }
        }
		// For example, [-1, 7, -1, -1] gives cnt 1, so both buttons are enabled.
		if(cnt>0){
			clearButtonName.SetState(ButtonName.BUTTON_STATE.ENABLE);
			okButtonName.SetState(ButtonName.BUTTON_STATE.ENABLE);
		}else{
			clearButtonName.SetState(ButtonName.BUTTON_STATE.DISABLE);
			okButtonName.SetState(ButtonName.BUTTON_STATE.DISABLE);
		}
    }
}
