/*
 * Drives one row of the mission list. The row shows the mission name, a new mark, an achieved
 * toggle, a background chosen by mission type, a reward texture and a remaining-time text.
 * Initialize must be called with the player's mission before anything else works; it caches that
 * mission's schedule and its master entry, which it looks up in the dictionary loaded in Awake. If
 * the reward texture is not ready yet, Initialize starts loading it and leaves it to Update, which
 * polls for the loaded texture and rebuilds the time text every frame. Taps are passed on to
 * MissionTopUIManager together with this row's mission id and packet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Master;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common.Data;

namespace Gallerex.MonsterDash.Menu.Home.Mission
{
	public class MissionInfo : MonoBehaviour
	{
		[SerializeField] private CompositeToggle toggleAchieved;
		[SerializeField] private CompositeToggle toggleDailyBackground;
		[SerializeField] private GameObject newLabelObj = null;
		[SerializeField] private UILabel missionTitleLabel = null;
		[SerializeField] private UILabel afterDateTimeLabel = null;
		[SerializeField] private TweenAlpha blingTimeLable = null;
		[SerializeField] private UITexture rewardTexture;
		
		[SerializeField] private MissionTopUIManager uiManager;

		/// <summary>
		/// Built in Initialize from the master rewardModelId; it keeps its old value when that id
		/// is -1.
		/// </summary>
		private string rewardTextureName = string.Empty;

		private PlayerMissionPacket playerMissionPacket;

		public MissionMasterPacket missionMasterPacket{ get; set; }

		private MissionSchedulePacket missionSchedulePacket;

		/// <summary>
		/// Set while the reward texture is still loading; Update polls ResourceManager until the
		/// load state reaches END.
		/// </summary>
		private bool isLoad = false;

		private ResourceManager resMng = null;

		private bool isAchieved;

		private Dictionary<int,MissionMasterPacket> missionDictionary;

		void Awake()
		{
			resMng = Singleton<ResourceManager>.Instance;

			if(afterDateTimeLabel != null)
			{
				afterDateTimeLabel.text = string.Empty;
			}

			missionDictionary = MasterDataContainer.GetInstance().MissionDictionary;
		}

		void Update()
		{
			// 支給アイテムのコスチューム読み込み
			if(isLoad == true)
			{
				if(rewardTextureName != null )
				{
					if( resMng.GetLoadState(rewardTextureName) == ResourceManager.LoadState.END )
					{
						resMng.ReleaseAssetBundle(rewardTextureName);
						// Once loading reaches END, the texture is applied and its color set to
						// white; clearing isLoad then stops the polling.
						rewardTexture.mainTexture = resMng.GetTexture(rewardTextureName);
						rewardTexture.color = Color.white;
						isLoad = false;
					}
				}else{
					isLoad = false;
				}
			}
			
			// The time text needs both the player mission and its schedule, so nothing is
			// refreshed until Initialize has supplied them.
			if(playerMissionPacket == null || missionSchedulePacket == null)
			{
				return;
			}
			
			if(afterDateTimeLabel == null)return;
			
			if(afterDateTimeLabel)
			{
				afterDateTimeLabel.text = GetTimeLimitText(playerMissionPacket as PlayerTermMissionPacket, missionSchedulePacket);
			}
		}
		
		/// <summary>
		/// Picks the largest fitting unit, rounded by F0: 45 minutes gives "45" minutes, 100
		/// minutes (1.67 h) gives "2" hours, and 30 hours (1.25 days) gives "1" day.
		/// </summary>
		private string GetRemainingTime(System.DateTime endDate)
		{
			System.TimeSpan timeSpan = endDate - DateTimeUtil.Instance.NowDateTime;

			// こちらに来ることはないはず
			if(timeSpan.TotalMilliseconds < 0)
			{
				return ReplaceTagText.ReplaceKey("Menu_Home_MissionAfterMinute","[Minute]","0");
			}
			
			// 1時間以内の場合
			if(timeSpan.TotalHours < 1)
			{
				return ReplaceTagText.ReplaceKey("Menu_Home_MissionAfterMinute","[Minute]",timeSpan.TotalMinutes.ToString("F0"));
			}
			
			// 1日以内の場合
			if(timeSpan.TotalDays < 1)
			{
				return ReplaceTagText.ReplaceKey("Menu_Home_MissionAfterHour","[Hour]",timeSpan.TotalHours.ToString("F0"));			
			}
			
			// 1日以上の場合
			return ReplaceTagText.ReplaceKey("Menu_Home_MissionAfterDay","[Day]",timeSpan.TotalDays.ToString("F0"));
		}
		
		private string GetTimeLimitText(PlayerTermMissionPacket playerTermMissionPacket, MissionSchedulePacket missionSchedulePacket)
		{
			// -1 matches no case below, so if neither packet is given the result is an empty
			// string.
			MissionTypeCode missionTypeCode = (MissionTypeCode)(-1);
			
			DateTime limitTime = DateTime.Now;
			
			if(playerTermMissionPacket != null)
			{
				// The dictionary indexer throws KeyNotFoundException if the mission id has no
				// master entry.
				missionTypeCode = missionDictionary[playerTermMissionPacket.missionId].missionTypeCode;
				
				// 受領ボタンのときは、受領可能期限へと変更する
				if(isAchieved)
				{
					// Achieved term missions count down to deadlineDate; the other term missions
					// count down to endDate.
					limitTime = playerTermMissionPacket.deadlineDate;
				}else{
					limitTime = playerTermMissionPacket.endDate;
				}
			}else if(missionSchedulePacket != null)
			{
				missionTypeCode = missionDictionary[missionSchedulePacket.missionId].missionTypeCode;
				
				limitTime = missionSchedulePacket.schedulePacket.endDate;
			}
			
			// 受領ボタンのときは、受領可能期限へと変更する
			if(isAchieved)
			{
				switch(missionTypeCode)
				{
				case MissionTypeCode.SEASON:
				case MissionTypeCode.DAILY:
				case MissionTypeCode.WEEKLY:
					return Sdk.NguiEx.ExLocalization.Get( "Menu_Home_MissionRewardTimeLimit" )+GetRemainingTime(limitTime);
				}
			}else{
				switch(missionTypeCode)
				{
				case MissionTypeCode.EVENT:
				case MissionTypeCode.WEEKLY:
				case MissionTypeCode.SEASON:
					return GetRemainingTime(limitTime);
				case MissionTypeCode.DAILY:
					return Sdk.NguiEx.ExLocalization.Get( "Menu_Home_Mission_ForDaily" );
				}
			}
			
			return string.Empty;
		}

		public void Initialize(PlayerMissionPacket playerMissionPacket, bool isUnread)
		{
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			MenuUIInfo.MISSION_RECEIVE_KIND	missionReceiveKind = menuUIInfo.MissionReceiveKind;
			
			this.playerMissionPacket = playerMissionPacket;

			this.missionSchedulePacket = playerMissionPacket.missionScheduleData;

			this.missionMasterPacket = missionDictionary[playerMissionPacket.missionId];

			isAchieved = playerMissionPacket.isAchieved;

			// 支給ボタンの表示内容
			int rewardTextureBaseNo = missionMasterPacket.rewardModelId;
			
			if(rewardTextureBaseNo != -1)
			{
				// The id is zero-padded to five digits, so a rewardModelId of 12 gives "mr00012".
				rewardTextureName = "mr" + string.Format("{0:D5}",rewardTextureBaseNo);
			}
			
			// 支給アイテムが読み込み済みなら利用
			if( resMng.GetLoadState(rewardTextureName) == ResourceManager.LoadState.END )
			{
				rewardTexture.mainTexture = resMng.GetTexture(rewardTextureName);

				rewardTexture.color = Color.white;

				isLoad = false;
			}else{
				resMng.LoadAssetBundleData("data/",rewardTextureName,0);
				resMng.LoadTexture(string.Empty,rewardTextureName,rewardTextureName,0);				
				// The old texture is cleared so the row shows no stale reward until Update applies
				// the loaded one.
				rewardTexture.mainTexture = null;
				isLoad = true;
			}

			missionTitleLabel.text = missionMasterPacket.missionName;
			newLabelObj.SetActive( isUnread );
			
			if(toggleAchieved)
			{
				toggleAchieved.booleanValue = playerMissionPacket.isAchieved;
			}
			
			if(afterDateTimeLabel)
			{
				afterDateTimeLabel.text = GetTimeLimitText(playerMissionPacket as PlayerTermMissionPacket, missionSchedulePacket);
			}
			
			// NORMAL uses index 0, DAILY 1, WEEKLY 2, and SEASON and EVENT share 3; any other type
			// leaves the index as it was.
			switch (missionMasterPacket.missionTypeCode)
			{
			case MissionTypeCode.NORMAL:
				toggleDailyBackground.indexValue = 0;
				break;
			case MissionTypeCode.DAILY:
				toggleDailyBackground.indexValue = 1;

				if(blingTimeLable)
				{
					// The blinking time tween runs only for daily missions not yet achieved.
					blingTimeLable.enabled = !playerMissionPacket.isAchieved;
				}
				break;
			case MissionTypeCode.WEEKLY:
				toggleDailyBackground.indexValue = 2;
				break;
			case MissionTypeCode.SEASON:
			case MissionTypeCode.EVENT:
				toggleDailyBackground.indexValue = 3;
				break;
			}
		}
		
		public void OnTapProc(ButtonName btnName)
		{
			// The schedule's mission id is used when there is one; otherwise the player mission's
			// id is used.
			if(missionSchedulePacket != null)
			{
				uiManager.tapMissionId = missionSchedulePacket.missionId;
			}else
			{
				uiManager.tapMissionId = playerMissionPacket.missionId;			
			}
			
			// ここでプレイヤーのミッション情報を設定しないと、nullになってしまう
			uiManager.playerMissionPacket = this.playerMissionPacket;

			uiManager.OnTapProc(btnName);
		}
	}
}
