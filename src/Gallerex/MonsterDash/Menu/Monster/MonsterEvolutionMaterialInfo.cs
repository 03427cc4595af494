/*
 * Fills one evolution page: the main monster by muId, the gold cost, the evolved monster with the
 * carried-over power-ups and dash values, and the material slots. The evolution counts as possible
 * only if every shown material slot reports IsMaterialActive, and the evolved monster's icon is
 * tinted white or inactive to match. Gold only changes the cost label's color, not the icon tint.
 */
using UnityEngine;
using System.Collections.Generic;

using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Monster.Data;

namespace Gallerex.MonsterDash.Menu.Monster
{
    public class MonsterEvolutionMaterialInfo : MonoBehaviour
    {
		public int pageNo;
		
		public UILabel needGoldValueLabel;
		
		public GameObject[] evolutionMaterialObjList;
		
		[SerializeField]
		private MonsterEvolutionMainMonster	evolutionMainMonster;
		
		[SerializeField]
	    private MonsterEvolutionAfterMonster evolutionAfterMonster;
		
		public void init(
			int pageNo,
			long evolutionMainMonsterMuId,
			MonsterEvolutionEntity evolutionEntity,
			float speedPowerUp,
			float staminaPowerUp,
			int dashLevel,
			int dash
			)
		{
			this.pageNo = pageNo;
		
			// Loads the owned monster; -1 leaves that component's previous packet in place.
			this.evolutionMainMonster.Initialize(evolutionMainMonsterMuId);
			
			if( PlayerObject.getInstance().PlayerStatus.gold >= evolutionEntity.gold)
			{
				needGoldValueLabel.text = string.Format("{0}", MenuUtil.GetReadableNumberText(evolutionEntity.gold));
			}else
			{
				// In NGUI markup, [ff0000]...[-] shows the text in red, which marks a cost the
				// player cannot pay.
				needGoldValueLabel.text = string.Format("[ff0000]{0}[-]", MenuUtil.GetReadableNumberText(evolutionEntity.gold));
			}

			MasterDataContainer masterContainer = MasterDataContainer.GetInstance();
			
			MonsterMasterPacket evolutionMonster = masterContainer.MonsterMasterDictionary[evolutionEntity.evolutionMonsterId];
			this.evolutionAfterMonster.Initialize(evolutionMonster, speedPowerUp, staminaPowerUp, dashLevel, dash);

			List<MonsterEvolutionMaterialEntity> materialEntityList = evolutionEntity.monsterEvolutionMaterialEntityList;
			int index = 0;
			// Starts as true, so a page with no material entries counts as possible.
			bool isEvolution = true;
			foreach(MonsterEvolutionMaterialEntity materialEntity in materialEntityList)
			{
				evolutionMaterialObjList[index].SetActive(true);
				// The MonsterEvolutionMaterial component must be on the slot object itself,
				// because GetComponent does not search children.
				MonsterEvolutionMaterial monsterEvolutionMaterial = evolutionMaterialObjList[index].GetComponent<MonsterEvolutionMaterial>();
				monsterEvolutionMaterial.init(pageNo, materialEntity);
				index++;
				
				// Once a slot is inactive the flag stays false, but the remaining slots are still
				// set up.
				if(isEvolution)
				{
					isEvolution = monsterEvolutionMaterial.IsMaterialActive;
				}
				
			}
			
			if(index < evolutionMaterialObjList.Length)
			{
				// Hides the unused slots so that slots from a page with more materials do not stay
				// visible.
				for(;index < evolutionMaterialObjList.Length;index++)
				{
					evolutionMaterialObjList[index].SetActive(false);
				}
			}
			
			// 進化できるかの判定
			if(isEvolution)
			{
				this.evolutionAfterMonster.SetMonsterIconColor(Color.white);
			}else
			{
					
				this.evolutionAfterMonster.SetMonsterIconColor(MenuConstants.EVOLUTION_AFTER_MONSTER_ICON_INACTIVE_COLOR);
			}
		}
	}
}
