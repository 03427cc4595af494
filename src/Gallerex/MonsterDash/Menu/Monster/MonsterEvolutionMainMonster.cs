/*
 * Shows a monster's icon and stats on the evolution screen, either for a player-owned monster or
 * for a plain master record. The owned path uses the monster's level, speed and stamina power-ups,
 * and dash values; the master path uses level 1 with no power-ups. Both paths instantiate an icon
 * prefab and pass into InitializeCommon, which places the icon under this object and fills the
 * speed, stamina, attribute and dash widgets. Only Initialize(muId) stores the packet that
 * MonsterId, MainMonsterPacket and OnHoldMonster read.
 */
using UnityEngine;
using System.Collections.Generic;

using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Packet;
using res = Gallerex.MonsterDash.StaticResources;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Menu.Monster
{
	class MonsterEvolutionMainMonster : MonoBehaviour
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
		/// Assigned only in Initialize when muId is not -1; InitializeFromMonsterMasterPacket
		/// leaves it unchanged.
		/// </summary>
		private PlayerMonsterPacket packet;
		
		public int MonsterId
		{
			get{
				// -1 means no owned monster has been loaded.
				return packet != null ? packet.monsterId : -1;
			}
		}
		
		public PlayerMonsterPacket MainMonsterPacket
		{
			get{
					return packet;
			}
		}
		
		// 進化用のモンスターの初期化
		public void Initialize(long muId)
		{
			// With -1, the packet keeps its previous value (null on first use) and that value is
			// what gets displayed; an unowned muId throws KeyNotFoundException.
			if(muId != -1)
			{
				packet = PlayerObject.getInstance().PlayerMonsterDictionary[muId];
			}
			InitializeFromPlayerMonsterPacket(packet);
		}				
		
		public void InitializeFromPlayerMonsterPacket(PlayerMonsterPacket playerMonster)
		{
			// 表示処理
			GameObject obj = (GameObject)Instantiate(this.evolutionMonsterIconPrefab,
				                                   Vector3.zero,
				                                   Quaternion.identity);
			
			MonsterIcon monsterIcon = obj.GetComponent<MonsterIcon>();
			
			monsterIcon.forceDisplayLevel = true;
			monsterIcon.Initialize(playerMonster);
			
			// マスターデータを取得する
			MonsterMasterPacket monsterMaster = null;
			if (playerMonster != null)
			{
				Dictionary<int, MonsterMasterPacket> masterDic = MasterDataContainer.GetInstance().MonsterMasterDictionary;
				// An unknown monsterId leaves monsterMaster null, so the stats show as zero, the
				// attribute map is null, and dash stays at 1/1.
				if (masterDic.ContainsKey(playerMonster.monsterId))
				{ 
					monsterMaster = masterDic[playerMonster.monsterId];
				}
			}

			InitializeCommon(obj, monsterIcon, monsterMaster, playerMonster);
		}
		
		public void InitializeFromMonsterMasterPacket(MonsterMasterPacket monsterMaster)
		{
			// 表示処理
			GameObject obj = (GameObject)Instantiate(this.evolutionMonsterIconPrefab, Vector3.zero, Quaternion.identity);
			
			MonsterIcon monsterIcon = obj.GetComponent<MonsterIcon>();
			
			monsterIcon.forceDisplayLevel = true;
			// The two 1 arguments are the same fixed values used by MonsterEvolutionAfterMonster.
			monsterIcon.InitializeFromMonsterMasterPacket(monsterMaster, 1, 1);			
			
			InitializeCommon(obj, monsterIcon, monsterMaster, null);
		}
		
		private void InitializeCommon(GameObject obj, MonsterIcon monsterIcon, MonsterMasterPacket monsterMaster, PlayerMonsterPacket playerMonster)
		{
			monsterIcon.SetObjectActiveLock(false);
			monsterIcon.SetObjectActiveNew(false);		
			monsterIcon.SetObjectActiveTarget(false);
			monsterIcon.SetObjectActiveUse(false);
			// Parenting keeps the world transform, so local scale and position are reset
			// afterwards.
			obj.transform.parent = this.transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			
			// These defaults are what the widgets show when no master record is found.
			float speed = 0;
			float addSpeed = 0;
			float stamina = 0;
			float addStamina = 0;
			int dashLevel = 1;
			int dash = 1;
			Dictionary<AttributeTypeCode,AttributeMatchCode> attributeMatchCodeMap = null;
			if( monsterMaster != null )
			{
				attributeMatchCodeMap = monsterMaster.attributeMatchCodeMap;
				
				int level = 1;
				// With only a master record, the level stays at 1 and the power-ups stay at zero.
				if( playerMonster != null)
				{
					// プレイヤーのモンスター
					level = playerMonster.level;
					addSpeed = playerMonster.speedPowerUp;
					addStamina = playerMonster.staminaPowerUp;
					dashLevel = playerMonster.dashLevel;
					dash = playerMonster.dash;
					
					// 最大レベルの色設定
					if (level >= monsterMaster.speedEachLevelList.Count)
					{
						monsterIcon.levelLabel.color = Color.white;
					}
					else
					{
						monsterIcon.levelLabel.color = Color.red;
					}
				}
				// The level is 1-based, so level 5 reads index 4; a level beyond the list throws.
				speed = monsterMaster.speedEachLevelList[level - 1];
				stamina = monsterMaster.staminaEachLevelList[level - 1];
			}
			// The id falls back to -1 when there is no master record, matching the MonsterId
			// convention.
			this.speedInfo.Initialize(monsterMaster != null ? monsterMaster.monsterId : -1, speed, addSpeed, false, 0, 0);
			this.staminaInfo.Initialize(monsterMaster != null ? monsterMaster.monsterId : -1, stamina, addStamina, false, 0, 0);	
			this.attributeInfo.Initialize(attributeMatchCodeMap);
			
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
			// Only an owned monster with a real muid can be held, and the manager reference may be
			// unset.
			if(this.packet != null && this.packet.muid != -1)
			{
				Debug.Log("Hold icon : " + packet.muid);
				if (monsterEvolutionTopUIManager != null)
				{
					monsterEvolutionTopUIManager.OnHoldMonster(packet.muid);
				}
			}
		}
	}
}
