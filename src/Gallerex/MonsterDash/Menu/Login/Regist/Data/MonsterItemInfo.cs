/*
 * Wraps one monster master packet set by init and exposes its id, model id, attribute and name.
 * TournamentId looks up the tutorial stage for the monster's attribute in the shared MenuUIInfo
 * singleton and picks a race series from it. Taps are forwarded to the registration UI manager
 * only while the shared tap flag allows them, after this item records itself as the manager's
 * selection. init must run before any property or GetMonsterName, since they all read the stored
 * packet.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Menu.Login.Regist.Data
{
	public class MonsterItemInfo : MonoBehaviour
	{
		[SerializeField]
		private RegistUIManager uiManager;
		[SerializeField]
		private GameObject monsterIconObj;
		private MonsterMasterPacket monsterMasterPacket;
		
		/// <summary>
		/// Maps each of the three attribute codes to a sprite name string; any other attribute has
		/// no entry.
		/// </summary>
		private Dictionary<AttributeTypeCode, string> monsterSpriteNameDic = new Dictionary<AttributeTypeCode, string>()
		{
			{ AttributeTypeCode.FIRE, "leone" },
			{ AttributeTypeCode.WATER, "babypenter" },
			{ AttributeTypeCode.WOOD, "hamababy" },
		};
		
		#region プロパティ
		/// <summary>
		/// モンスターIDを取得します.
		/// </summary>
		/// <value>モンスターID</value>
		public int MonsterId {
			get {
				return this.monsterMasterPacket.monsterId;
			}
		}	
		
		/// <summary>
		/// モデルIDを取得します.
		/// </summary>
		/// <value>モデルID.</value>
		public int ModelId {
			get {
				return this.monsterMasterPacket.modelId;
			}
		}	
		
		/// <summary>
		/// 属性コードを取得します.
		/// </summary>
		/// <value>属性コード.</value>
		public AttributeTypeCode AttributeType {
			get {
				return this.monsterMasterPacket.attributeTypeCode;
			}
		}	
		
		/// <value>The tournament identifier.</value>
		public int TournamentId {
			get {
				// Stays -1 when the attribute has no tutorial stage or when no race series in that
				// stage has a keyRaceSeriesId of -1.
				int result = -1;
				MenuUIInfo menuInfo = MenuUIInfo.getInstance();
				Dictionary<AttributeTypeCode, TutorialStagePacket> tutorialDic = menuInfo.TutorialStageDictionary;
				if(tutorialDic.ContainsKey(this.AttributeType)) {
					RaceSeriesPacket raceSeriesPacket = null;
					TutorialStagePacket tutorialStagePacket = tutorialDic[this.AttributeType];
					StagePacket stagePacket = tutorialStagePacket.stagePacket;
					List<RaceSeriesPacket> raceSeriesPacketList = stagePacket.raceSeriesPacketList;
					// Takes the first series whose keyRaceSeriesId is -1. For example, series {key
					// 3, id 10}, {key -1, id 11}, {key -1, id 12} give 11.
					foreach (RaceSeriesPacket packet in raceSeriesPacketList) {
						if(packet.keyRaceSeriesId == -1) {
							raceSeriesPacket = packet;
							break;
						}
					}
					if(raceSeriesPacket != null) {
						result = raceSeriesPacket.raceSeriesId;
					}
				}
				return result;
			}
		}
		#endregion プロパティ
		
		/// <summary>
		/// 初期化します.
		/// </summary>
		public void init(MonsterMasterPacket monsterMasterPacket)
		{
			this.monsterMasterPacket = monsterMasterPacket;
		}
		
		public string GetMonsterName()
		{
			return this.monsterMasterPacket.monsterName;
		}

		//--------------------------------
		// クリックイベント通知
		//--------------------------------
		/// <summary>
		/// クリックイベントが通知されます.
		/// </summary>
		public void OnTapProc(ButtonName btnName) {
			MenuUIInfo menuInfo = MenuUIInfo.getInstance();
			// While the shared tap flag is false, the tap is dropped and the selection is left
			// unchanged.
			if (!menuInfo.IsButtonTapEnabled) {
				return;
			}
			// Set before forwarding, so the manager's tap handler can read which item was tapped.
			this.uiManager.SelectMonsterItemInfo = this;
			this.uiManager.OnTapProc(btnName);
		}
	}
}
