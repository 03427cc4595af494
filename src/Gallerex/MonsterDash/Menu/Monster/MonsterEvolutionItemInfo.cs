/*
 * Fills a fixed layout that previews one evolution: gold cost, the evolved monster, its level-1
 * speed and stamina, the material slots, and attribute match values. Material slots are turned on
 * and set up one per material entry, and the leftover slots are hidden. Attribute labels are
 * filled in enum order from FIRE through DARK.
 */
using UnityEngine;
using System.Collections.Generic;

using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Monster.Data;

namespace Gallerex.MonsterDash.Menu.Monster
{
    public class MonsterEvolutionItemInfo : MonoBehaviour
    {
		public int pageNo;
		
		public UILabel needGoldValueLabel;
		
		public 	MonsterEvolutionMaterial[]	evolutionMaterialList;
		
		public UILabel		evolutionMonsterSpeedLabel;		public UILabel		evolutionMonsterStaminaLabel;
		/// <summary>
		/// Label order must follow the AttributeTypeCode order from FIRE to DARK, because the loop
		/// below fills the labels by position.
		/// </summary>
		public UILabel[]	evolutionMonsterAttributeMatchValueList;  //Start~Golemは属性なし注意
		
		[SerializeField]
		private MonsterEvolutionMainMonster	evolutionMainMonster;
		
    	public void init(int pageNo, MonsterEvolutionEntity evolutionEntity)
		{
			this.pageNo = pageNo;
			
			needGoldValueLabel.text = string.Format("{0}", evolutionEntity.gold);
			
			MasterDataContainer masterContainer = MasterDataContainer.GetInstance();
			MonsterMasterPacket evolutionMonster = masterContainer.MonsterMasterDictionary[evolutionEntity.evolutionMonsterId];
			// Shows the evolved monster from master data, so it appears at level 1 with no
			// power-ups.
			this.evolutionMainMonster.InitializeFromMonsterMasterPacket(evolutionMonster);
			
			// The cast drops the fraction, so 152.7 is shown as "152".
			evolutionMonsterSpeedLabel.text = string.Format("{0}", (int)evolutionMonster.speedEachLevelList[0]);
			evolutionMonsterStaminaLabel.text = string.Format("{0}", (int)evolutionMonster.staminaEachLevelList[0]);
			
			List<MonsterEvolutionMaterialEntity> materialEntityList = evolutionEntity.monsterEvolutionMaterialEntityList;
			int index = 0;
			foreach(MonsterEvolutionMaterialEntity materialEntity in materialEntityList)
			{
				// The number of material entries must not be larger than
				// evolutionMaterialList.Length, or the indexer throws.
				evolutionMaterialList[index].gameObject.SetActive(true);
				evolutionMaterialList[index].init(pageNo, materialEntity);
				index++;
			}
			
			if(index < evolutionMaterialList.Length)
			{
				// Hides the unused slots, so slots left active by an earlier page with more
				// materials do not stay visible.
				for(;index < evolutionMaterialList.Length;index++)
				{
					evolutionMaterialList[index].gameObject.SetActive(false);
				}
			}
			
			
			int attributeIndex = 0;
			// Incrementing the enum steps through its underlying values, so every value from FIRE
			// to DARK must be defined and present in attributeMatchCodeMap, or the lookup throws.
			for(AttributeTypeCode attributeTypeCode=AttributeTypeCode.FIRE;attributeTypeCode <= AttributeTypeCode.DARK; attributeTypeCode++)
			{
				AttributeMatchCode matchCode = evolutionMonster.attributeMatchCodeMap[attributeTypeCode];
				// Shows the match code's underlying value plus one, so a code with value 0 is
				// shown as "1".
				evolutionMonsterAttributeMatchValueList[attributeIndex].text = string.Format("{0}", (int)matchCode + 1);
				attributeIndex++;
			}
		}
	}
}
