/*
 * On start, reads the status of the single-play race menu entry from the shared menu dictionary
 * and picks the button's look. When the entry is enabled, it shows either the default object or
 * the guerrilla object, depending on whether a race notice covers the current time. It then asks
 * the race top manager to call it again at the next check time, so the look keeps itself current.
 * If either manager singleton is missing, Start returns early and the objects keep their scene
 * state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Menu.Race {
/// <summary>
/// 競争_シングルプレイボタン クラス。
/// </summary>
public class SinglePlayButton : MonoBehaviour {
    [SerializeField]
    private GameObject defaultObj;
    [SerializeField]
    private GameObject guerrillaObj;

    private MenuUIManager menuUIManager;
    private RaceTopUIManager raceTopUIManager;
    private bool isEnabled;

    void Start() {
        menuUIManager = MenuUIManager.Instance;
        // Returning here skips the status lookup and UpdateBtn, so nothing gets toggled or
        // scheduled.
        if (menuUIManager == null) {
            return;
        }
        raceTopUIManager = RaceTopUIManager.Instance;
        if (raceTopUIManager == null) {
            return;
        }
        Dictionary< ButtonNameDefine.BUTTON, MenuPacket > menuDic = MenuUIInfo.getInstance().MenuDictionary;
        MenuStatusCode menuStatus = MenuStatusCode.INVALID;
        // A missing entry, or any status other than ENABLE, leaves isEnabled false, and the
        // default look is forced.
        if (menuDic.ContainsKey(ButtonNameDefine.BUTTON.RACE_SINGLE_PLAY)) {
            MenuPacket menuPacket = menuDic[ ButtonNameDefine.BUTTON.RACE_SINGLE_PLAY ];
            menuStatus = menuPacket.menuStatusCode;
            if (menuStatus == MenuStatusCode.ENABLE) {
                isEnabled = true;
            }
        }
        UpdateBtn();
    }

    // ボタンの表示(通常⇒ゲリラ)を切り替える
    private void UpdateBtn() {
        if (isEnabled) {
            DateTime now = DateTimeUtil.Instance.NowDateTime;
            List<StageSchedulePacket> stageSchedulePacketList = menuUIManager.SingleStageSchedulePacketList;
            RaceNoticeCheckUtil.RaceNoticeResult result = RaceNoticeCheckUtil.IsRaceNoticeIncluded(stageSchedulePacketList, now, RaceNoticeCheckUtil.RACE_NOTICE_CHECK_MODE.SINGLE);
            bool isNotice = result.Notice;
            defaultObj.SetActive(!isNotice);
            guerrillaObj.SetActive(isNotice);
            // Passing UpdateBtn itself as the callback chains the checks: each run registers the
            // next one at the returned NextCheckDateTime.
            raceTopUIManager.SetReservedAction(result.NextCheckDateTime, UpdateBtn);
        } else {
            // When disabled, the default look is shown whatever the schedule says, and no further
            // check is scheduled.
            defaultObj.SetActive(true);
            guerrillaObj.SetActive(false);
        }
    }
}
}
