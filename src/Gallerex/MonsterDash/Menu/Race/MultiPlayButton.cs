/*
 * Drives one race-menu mode button through three looks: locked, default and guerrilla. The mode is
 * global multi, friend multi or party, picked by multiPlayKind in the Inspector. Start resolves
 * the unlock level, notice-check mode, schedule list and menu enable flag for that kind, then
 * either hides the lock or shows it with the unlock level drawn as digit sprites. UpdateBtn asks
 * RaceNoticeCheckUtil whether a notified schedule is live now, switches between default and
 * guerrilla, and passes the result's next check time and itself to
 * RaceTopUIManager.SetReservedAction. Start reads RaceTopUIManager.Instance, which that manager
 * sets in its Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Menu.Race
{
    public class MultiPlayButton : MonoBehaviour
    {
        /// <summary>
        /// If this stays INVALID, no case in Start matches. unlockLv stays -1, so the level check
        /// passes and the lock is hidden, but isEnabled stays false and UpdateBtn hides the
        /// guerrilla look.
        /// </summary>
        [SerializeField]
        private MutilPlayKind multiPlayKind = MutilPlayKind.INVALID;
        [SerializeField]
        private GameObject lockObj;
        [SerializeField]
        private GameObject defaultObj;
        [SerializeField]
        private GameObject guerrillaObj;

        [SerializeField]
        private UIGrid multiPlayUnlockLevelGrid;
        /// <summary>
        /// Digit slots for the lock label: index 0 is the tens digit and index 1 the ones digit.
        /// Both must be assigned whenever the button can be locked.
        /// </summary>
        [SerializeField]
        private List<GameObject> multiPlayUnlockLevelObjList;

        private MenuUIManager menuUIManager;
        /// <summary>
        /// True once the player's level reaches this kind's unlock level; set in Start.
        /// </summary>
        private bool isMultiEnabled;

        private RaceNoticeCheckUtil.RACE_NOTICE_CHECK_MODE raceNoticeCheckMode;
        private RaceTopUIManager raceTopUIManager;
        /// <summary>
        /// True only when the menu dictionary has an entry for this kind's button with status
        /// ENABLE; a missing entry leaves it false.
        /// </summary>
        private bool isEnabled;
        /// <summary>
        /// Schedules checked for notices: both multi kinds share the multi list, while party uses
        /// the party list.
        /// </summary>
        private List<StageSchedulePacket> multiStageSchedulePacketList;

        private void Start()
        {
            menuUIManager = MenuUIManager.Instance;

            // Each early return leaves the button in its Inspector state and never reaches
            // UpdateBtn.
            if (menuUIManager == null)
            {
                return;
            }

			MasterDataContainer masterData = MasterDataContainer.GetInstance ();

			if (masterData == null) {
				return;
			}

            raceTopUIManager = RaceTopUIManager.Instance;
            if (raceTopUIManager == null)
            {
                return;
            }

            var menuDic = MenuUIInfo.getInstance().MenuDictionary;

            // -1 is kept only when no case below matches.
            int unlockLv = -1;

            switch (multiPlayKind)
            {
                case MutilPlayKind.GLOBAL:
                    unlockLv = masterData.GameDesign.multiUnlockLevel;
                    this.raceNoticeCheckMode = RaceNoticeCheckUtil.RACE_NOTICE_CHECK_MODE.MULTI_WITHOUT_FRIEND;
                    multiStageSchedulePacketList = menuUIManager.MultiStageSchedulePacketList;

                    if (menuDic.ContainsKey(ButtonNameDefine.BUTTON.RACE_GLOBAL_MULTI_PLAY))
                    {
                        var menuData = menuDic[ButtonNameDefine.BUTTON.RACE_GLOBAL_MULTI_PLAY];

                        if (menuData.menuStatusCode == MenuStatusCode.ENABLE)
                        {
                            isEnabled = true;
                        }
                    }
                    break;

                case MutilPlayKind.FRIEND:
                    unlockLv = masterData.GameDesign.friendUnlockLevel;
                    this.raceNoticeCheckMode = RaceNoticeCheckUtil.RACE_NOTICE_CHECK_MODE.MULTI_FRIEND_ONLY;
                    multiStageSchedulePacketList = menuUIManager.MultiStageSchedulePacketList;

                    if (menuDic.ContainsKey(ButtonNameDefine.BUTTON.RACE_FRIEND_MULTI_PLAY))
                    {
                        var menuData = menuDic[ButtonNameDefine.BUTTON.RACE_FRIEND_MULTI_PLAY];

                        if (menuData.menuStatusCode == MenuStatusCode.ENABLE)
                        {
                            isEnabled = true;
                        }
                    }
                    break;

                case MutilPlayKind.PARTY:
                    unlockLv = masterData.GameDesign.partyUnlockLevel;
                    raceNoticeCheckMode = RaceNoticeCheckUtil.RACE_NOTICE_CHECK_MODE.PARTY;
                    multiStageSchedulePacketList = menuUIManager.PartyStageSchedulePacketList;

                    if (menuDic.ContainsKey(ButtonNameDefine.BUTTON.RACE_PARTY_PLAY))
                    {
                        var menuData = menuDic[ButtonNameDefine.BUTTON.RACE_PARTY_PLAY];
                        Debug.Log("code: " + menuData.menuIdCode + ", status: " + menuData.menuStatusCode);
                        if (menuData.menuStatusCode == MenuStatusCode.ENABLE)
                        {
                            isEnabled = true;
                        }

                    }

                    break;
            }

            // The comparison is inclusive: with an unlock level of 10, a level-10 player is
            // unlocked.
            isMultiEnabled = PlayerObject.getInstance().PlayerStatus.level >= unlockLv;

            if (isMultiEnabled)
            {
                lockObj.SetActive(false);
            }
            else
            { 
                defaultObj.SetActive(false);
                guerrillaObj.SetActive(false);
                lockObj.SetActive(true);

                // Both digit slots are cleared first, so a one-digit level leaves no stale tens
                // digit showing.
                multiPlayUnlockLevelObjList.ForEach(obj =>
                {
                    obj.SetActive(false);
                });

                // Example: unlockLv 25 puts sprite "2" in slot 0 and "5" in slot 1; unlockLv 8
                // shows only "8" in slot 1.
                if (unlockLv >= 10) {
                    multiPlayUnlockLevelObjList[0].SetActive(true);
                    multiPlayUnlockLevelObjList[0].GetComponent<UISprite>().spriteName = string.Format("{0}", unlockLv / 10);
                }

                multiPlayUnlockLevelObjList[1].SetActive(true);
                multiPlayUnlockLevelObjList[1].GetComponent<UISprite>().spriteName = string.Format("{0}", unlockLv % 10);

                // The grid is repositioned so it closes the gap when the tens slot stays hidden.
                multiPlayUnlockLevelGrid.repositionNow = true;
                multiPlayUnlockLevelGrid.Reposition();
            }

            UpdateBtn();
        }

        private void UpdateBtn()
        {
            // When the button is enabled but still locked, nothing changes here, because Start has
            // already hidden the default and guerrilla objects.
            if (isEnabled)
            {
                if (isMultiEnabled)
                {
                    var nowDateTime = DateTimeUtil.Instance.NowDateTime;

                    // The time passed in is DateTimeUtil's current time, so only schedules live at
                    // this moment count.
                    var noticeResult = RaceNoticeCheckUtil.IsRaceNoticeIncluded(multiStageSchedulePacketList, nowDateTime, raceNoticeCheckMode);

                    var notice = noticeResult.Notice;

                    defaultObj.SetActive(!notice);
                    guerrillaObj.SetActive(notice);

                    // NextCheckDateTime is the earliest schedule start or end the check found, or
                    // one day from now if none, paired here with UpdateBtn as the action.
                    raceTopUIManager.SetReservedAction(noticeResult.NextCheckDateTime, UpdateBtn);
                }
            }
            else
            {
                // Disabled buttons never show the guerrilla look; defaultObj is left as Start set
                // it.
                guerrillaObj.SetActive(false);
            }
        }

        /// <summary>
        /// Chosen per button in the Inspector; INVALID is the unset value and matches no case in
        /// Start.
        /// </summary>
        public enum MutilPlayKind
        {
            INVALID = -1,
            GLOBAL,
            FRIEND,
            PARTY,
        }
    }
}
