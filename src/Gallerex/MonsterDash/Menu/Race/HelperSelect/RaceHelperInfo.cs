/*
 * Fills one helper-candidate row from a PlayerExtraMemberPacket. Initialize spawns a monster icon
 * and writes the player's name, level, friend points and rank badge. It also feeds the monster's
 * per-level speed and stamina to the stat widgets and rebuilds the rank-record icon grid. The
 * packet is kept in a field so the tap and hold handlers can hand it to the shared
 * RaceHelperSelectUIManager before forwarding the event. When the snapshot is flagged deactive,
 * the widgets are tinted dark grey instead of white.
 */
using System;
using UnityEngine;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.Race.HelperSelect
{
	public class RaceHelperInfo : MonoBehaviour
	{
		[SerializeField] private UnityEngine.Object monsterIconPrefab = null;
		[SerializeField] private Transform monsterIconParent = null;
		[SerializeField] private UISprite playerRankSprite = null;
		[SerializeField] private UILabel playerNameLabel = null;
		[SerializeField] private UILabel playerRankLabel = null;
		[SerializeField] private SpeedInfo speedInfo = null;
		[SerializeField] private StaminaInfo staminaInfo = null;
		[SerializeField] private UILabel getPointLabel = null;
		[SerializeField] private DashLevelValue dashLevelValue = null;

		[SerializeField] private RaceHelperSelectUIManager uiManager = null;

		/// <summary>
		/// Set by Initialize so OnTapProc, OnTapMonster and OnHoldMonster can pass it on. It is
		/// null until then, which OnHoldMonster checks for.
		/// </summary>
		private PlayerExtraMemberPacket playerExtraMemberPacket = null;

		[SerializeField] private UIGrid PlayerRankRecordAndNameGrid = null;
		[SerializeField] private UIGrid PlayerRankRecordGrid = null;
		[SerializeField] private GameObject PlayerRankRecordIconPrefab = null;

		/// <summary>
		/// Opaque dark grey (RGB 0.3 each, alpha 1), used for rows whose helper snapshot is
		/// deactive.
		/// </summary>
		private static readonly Color grayOutColor = new Color(0.3f, 0.3f, 0.3f);

		public void Initialize(PlayerExtraMemberPacket playerExtraMemberPacket)
		{
			this.playerExtraMemberPacket = playerExtraMemberPacket;

			var masterDataContainer = MasterDataContainer.GetInstance();

			var monsterMaster = masterDataContainer.MonsterMasterDictionary;

			// Instantiate returns an Object, and the as-cast yields null unless the prefab is a
			// GameObject, so the prefab must be a GameObject that carries a MonsterIcon.
			var moveTarget = GameObject.Instantiate(monsterIconPrefab, Vector3.zero, Quaternion.identity) as GameObject;

			// The icon is parented first and then given unit local scale and zero local position,
			// so it sits at the parent's origin whatever the parent's own transform is.
			moveTarget.transform.parent = monsterIconParent;
			moveTarget.transform.localScale = Vector3.one;
			moveTarget.transform.localPosition = Vector3.zero;

			PlayerMonsterSnapshot playerMonsterSnapshot = playerExtraMemberPacket.playerSnapshotPacket.playerMonsterSnapshot;
			MonsterIcon monsterIcon = moveTarget.GetComponent<MonsterIcon>();
			monsterIcon.InitializeFromHelper(playerExtraMemberPacket.playerSnapshotPacket);
			// The icon shows none of the lock, new, target or use markers in this row.
			monsterIcon.SetObjectActiveLock(false);
			monsterIcon.SetObjectActiveNew(false);
			monsterIcon.SetObjectActiveTarget(false);
			monsterIcon.SetObjectActiveUse(false);

			// Encoding is off so the player name is shown literally, without NGUI interpreting any
			// colour or formatting tags inside it.
			playerNameLabel.supportEncoding = false;
			playerNameLabel.text = playerExtraMemberPacket.playerSnapshotPacket.playerName;

			playerRankLabel.text
				= ExLocalization.Get("Menu_Race_HelperInfo_PlayerLevelTitle")
				+ string.Format("{0}", playerExtraMemberPacket.playerSnapshotPacket.level);

			MonsterMasterPacket monsterMasterPacket = monsterMaster[playerMonsterSnapshot.monsterId];

			// The monster level is 1-based while the per-level lists are 0-based, so level 1 reads
			// index 0 and level 10 reads index 9. The level must be at least 1.
			speedInfo.Initialize(
				monsterMasterPacket.monsterId
				, monsterMasterPacket.speedEachLevelList[playerMonsterSnapshot.level - 1]
				, playerMonsterSnapshot.speedPowerUp
				, false
				, 0.0f
				, 0.0f
				);
			staminaInfo.Initialize(
				monsterMasterPacket.monsterId
				, monsterMasterPacket.staminaEachLevelList[playerMonsterSnapshot.level - 1]
				, playerMonsterSnapshot.staminaPowerUp
				, false
				, 0.0f
				, 0.0f
				);
			int friendPoint = playerExtraMemberPacket.friendPoint;
			// Zero or negative friend points leave the label empty rather than showing a number.
			if (0 < friendPoint)
			{
				getPointLabel.text
					= string.Format("{0}", friendPoint)
					+ ExLocalization.Get("Menu_Race_HelperInfo_GachaPointTitle");
			}
			else
			{
				getPointLabel.text = string.Empty;
			}
			// dashLevelValue may be unassigned, so each use of it is null-checked.
			if (dashLevelValue != null)
			{
				dashLevelValue.SetValue(
					playerExtraMemberPacket.playerSnapshotPacket.playerMonsterSnapshot.dashLevel,
					playerExtraMemberPacket.playerSnapshotPacket.playerMonsterSnapshot.dash);
			}

			// Both branches set every colour explicitly instead of relying on the prefab's
			// defaults.
			if (playerExtraMemberPacket.playerSnapshotPacket.deactive)
			{
				// ヘルパー不可
				monsterIcon.SetColor(grayOutColor);
				playerNameLabel.color = grayOutColor;
				playerRankLabel.color = grayOutColor;
				getPointLabel.color = grayOutColor;
				playerRankSprite.color = grayOutColor;
				speedInfo.SetColorActive(false);
				staminaInfo.SetColorActive(false);
				if (dashLevelValue != null)
				{
					dashLevelValue.SetColor(grayOutColor);
				}
			}
			else
			{
				monsterIcon.SetColor(Color.white);
				playerNameLabel.color = Color.white;
				playerRankLabel.color = Color.white;
				getPointLabel.color = Color.white;
				playerRankSprite.color = Color.white;
				speedInfo.SetColorActive(true);
				staminaInfo.SetColorActive(true);
				if (dashLevelValue != null)
				{
					dashLevelValue.SetColor(Color.white);
				}
			}

			if (playerRankSprite != null)
			{
				var playerRankCode = playerExtraMemberPacket.playerSnapshotPacket.playerSubRankCode;
				// The sprite name is the sub-rank code padded to two digits, e.g. code 3 gives
				// rank_badge03 and code 12 gives rank_badge12.
				playerRankSprite.spriteName = string.Format("rank_badge{0:D2}", (int)playerRankCode);
			}

			// Icons left from an earlier Initialize are removed before the current records are
			// added.
			if (PlayerRankRecordGrid.transform.childCount > 0)
			{
				foreach (Transform child in PlayerRankRecordGrid.transform)
				{
					NGUITools.Destroy(child);
				}
			}
			// Each entry of the returned list is used directly as a sprite name for one icon.
			var recordList = PlayerRankRecordHelper.GetDisplayRankRecordList(playerExtraMemberPacket.playerSnapshotPacket);
			if (recordList.Count > 0)
			{
				foreach (var record in recordList)
				{
					//レコードを表示
					var recordObj = NGUITools.AddChild(PlayerRankRecordGrid.gameObject, PlayerRankRecordIconPrefab);
					var recordSprite = recordObj.GetComponent<UISprite>();
					recordSprite.spriteName = record;

					if (playerExtraMemberPacket.playerSnapshotPacket.deactive)
					{
						// ヘルパー不可
						recordSprite.color = grayOutColor;
					}
				}

				PlayerRankRecordGrid.Reposition();
			}
			else
			{
				//レコードは非表示
				PlayerRankRecordGrid.transform.parent.gameObject.SetActive(false);
			}

			// The outer name-and-record grid is laid out last, after the record grid has been
			// filled or hidden.
			PlayerRankRecordAndNameGrid.Reposition();
		}

		public void OnTapProc(ButtonName btnName)
		{
			// The packet is stored on the manager before forwarding, so its handler knows which
			// helper row was tapped.
			uiManager.playerExtraMemberPacket = playerExtraMemberPacket;
			uiManager.OnTapProc(btnName);
		}

		public void OnTapMonster()
		{
			// This builds a RACE_HELPER_SELECT button so a tap on the monster icon takes the same
			// manager path as a select button.
			ButtonName btnName = new ButtonName();
			btnName.button	= ButtonNameDefine.BUTTON.RACE_HELPER_SELECT;
			uiManager.playerExtraMemberPacket = playerExtraMemberPacket;
			uiManager.OnTapProc(btnName);
		}

		public void OnHoldMonster()
		{
			if ((playerExtraMemberPacket != null))
			{
				// Holding is ignored when the snapshot's muid is -1.
				if (playerExtraMemberPacket.playerSnapshotPacket.playerMonsterSnapshot.muid != -1)
				{
					uiManager.OnHoldMonster(playerExtraMemberPacket);
				}
			}
		}
	}
}
