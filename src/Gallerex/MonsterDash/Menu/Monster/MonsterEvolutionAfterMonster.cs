/*
 * Shows the monster that the main monster becomes after evolution. Initialize instantiates an icon
 * from the master record at level 1 and fills the speed, stamina, attribute and dash widgets. The
 * speed and stamina power-ups and the dash values come from the caller, not from the master data.
 * Holding the icon asks the top UI manager to show this monster as the After kind, and
 * SetMonsterIconColor tints the icon that Initialize created.
 */
using UnityEngine;
using System.Collections.Generic;

using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Monster.Data;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Menu.Monster
{
	class MonsterEvolutionAfterMonster : MonoBehaviour
	{
		[SerializeField]
		private GameObject evolutionMonsterIconPrefab;
		
		[SerializeField]
		private DashLevelValue dashLevelValue;
		
		[SerializeField]
		private SpeedInfo speedInfo;
		
		[SerializeField]
		private StaminaInfo staminaInfo;
		
		[SerializeField]
		private AttributeInfo attributeInfo;
		
		[SerializeField]
		private MonsterEvolutionTopUIManager monsterEvolutionTopUIManager;
				
		/// <summary>
		/// Set only by Initialize; OnHoldMonster reads it, so Initialize must run first.
		/// </summary>
		MonsterMasterPacket packet;
		/// <summary>
		/// The icon created by Initialize; SetMonsterIconColor needs it to exist.
		/// </summary>
		MonsterIcon monsterIcon;
		
		public void Initialize(
			MonsterMasterPacket monsterMaster,
			float speedPowerUp,
			float staminaPowerUp,
			int dashLevel,
			int dash
			)
		{
			this.packet = monsterMaster;
			
			GameObject obj = (GameObject)Instantiate(
				                                     this.evolutionMonsterIconPrefab,
				                                     Vector3.zero,
				                                     Quaternion.identity);
			
			this.monsterIcon = obj.GetComponent<MonsterIcon>();
			
			this.monsterIcon.forceDisplayLevel = true;
			// The two 1 arguments are passed as fixed values, so the icon is built the same way
			// for every monster.
			this.monsterIcon.InitializeFromMonsterMasterPacket(this.packet, 1, 1);
			this.monsterIcon.SetObjectActiveLock(false);
			this.monsterIcon.SetObjectActiveNew(false);		
			this.monsterIcon.SetObjectActiveTarget(false);
			this.monsterIcon.SetObjectActiveUse(false);
			// Parenting keeps the world transform, so scale and position are reset to fit under
			// this object.
			obj.transform.parent = this.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			
			float speed = 0;
			float stamina = 0;
			Dictionary<AttributeTypeCode,AttributeMatchCode> attributeMatchCodeMap = null;
			if( monsterMaster != null )
			{
				attributeMatchCodeMap = monsterMaster.attributeMatchCodeMap;
				
				// The evolved monster is always shown at level 1, so index 0 of each per-level
				// list is used; for example, a speed list starting 120, 125 gives a speed of 120.
				int level = 1;
				speed = monsterMaster.speedEachLevelList[level - 1];
				stamina = monsterMaster.staminaEachLevelList[level - 1];
			}
			// Base speed and the power-up are passed separately, so the carried-over power-up is
			// shown on top of the level-1 value.
			this.speedInfo.Initialize(monsterMaster.monsterId, speed, speedPowerUp, false, 0, 0);
			this.staminaInfo.Initialize(monsterMaster.monsterId, stamina, staminaPowerUp, false, 0, 0);	
			this.attributeInfo.Initialize(attributeMatchCodeMap);
			
			// The dash widget is optional; without it, the dash values are not shown.
			if( this.dashLevelValue != null )
			{
				this.dashLevelValue.SetValue(dashLevel, dash);
			}		
		}
		
		public void OnTapMonster()
		{
		}
		
		public void OnHoldMonster()
		{
			if(this.packet.monsterId != -1)
			{
				Debug.Log("Hold icon : " + packet.monsterId);
				// The master monsterId is sent, not a muId, because the evolved monster is not
				// owned yet.
				monsterEvolutionTopUIManager.OnHoldMonsterFromMonsterId(packet.monsterId, MonsterEvolutionTopUIManager.HoldMonsterKind.After);
			}
		}
		
		/// <summary>
		/// MonsterEvolutionMaterialInfo calls this to grey out the icon when a material is missing.
		/// </summary>
		public void SetMonsterIconColor(Color color)
		{
			this.monsterIcon.SetColor(color);
		}
	}
}
