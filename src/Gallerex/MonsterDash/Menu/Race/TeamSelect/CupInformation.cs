/*
 * Fills a cup information panel with a stage name, a race series name and the attribute icons for
 * that series. The data comes either straight from a stage select button's info or from a lookup
 * by id in the stage data container. Both Initialize overloads run the same steps: set the two
 * labels, hide every attribute object, show one per attribute code, then ask the grid to
 * reposition and reset its local position.
 */
using UnityEngine;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Menu.Race.StageSelect;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Menu.Race.TeamSelect
{
    public class CupInformation : MonoBehaviour
    {

        [SerializeField]
        private UILabel stageNameLabel;

        [SerializeField]
        private UILabel tournamentNameLabel;
        [SerializeField]
        private GameObject[] attributeTypeList;
        [SerializeField]
        private UIGrid attributeAreaGrid;

        public void Initialize(StageSelectSubButtonInfo stageSelectSubButtonInfo)
        {
            stageNameLabel.text = stageSelectSubButtonInfo.StageSchedule.stagePacket.stageName;
            tournamentNameLabel.text = stageSelectSubButtonInfo.RaceSeries.raceSeriesName;

            // Everything is hidden first so that icons switched on by an earlier call do not stay
            // visible; only the current series' codes are shown.
            foreach (var attribute in attributeTypeList)
            {
                attribute.SetActive(false);
            }
            var _attributeTypeCodeList = stageSelectSubButtonInfo.RaceSeries.attributeTypeCodeList;
            foreach (var attributeTypeCode in _attributeTypeCodeList)
            {
                // Each code's integer value is used as an index into attributeTypeList, so the
                // serialized array must be ordered by code value and be long enough for the
                // largest code.
                attributeTypeList[(int)attributeTypeCode].SetActive(true);
            }

            attributeAreaGrid.repositionNow = true;
            attributeAreaGrid.gameObject.transform.localPosition = Vector3.zero;
        }

        public void Initialize(int stageId, int raceSeriesId)
        {
            StagePacket stagePacket = StageDataContainer.GetInstance().StagePacketDictionary[stageId];
            RaceSeriesPacket raceSeriesPacket = null;

            // Linear search over the stage's series list that stops at the first entry whose
            // raceSeriesId matches.
            for (int i = 0; i < stagePacket.raceSeriesPacketList.Count; ++i)
            {
                if (raceSeriesId == stagePacket.raceSeriesPacketList[i].raceSeriesId)
                {
                    raceSeriesPacket = stagePacket.raceSeriesPacketList[i];
                    break;
                }
            }

            stageNameLabel.text = stagePacket.stageName;
            tournamentNameLabel.text = raceSeriesPacket.raceSeriesName;

            foreach (var attribute in attributeTypeList)
            {
                attribute.SetActive(false);
            }
            var _attributeTypeCodeList = raceSeriesPacket.attributeTypeCodeList;
            foreach (var attributeTypeCode in _attributeTypeCodeList)
            {
                attributeTypeList[(int)attributeTypeCode].SetActive(true);
            }

            attributeAreaGrid.repositionNow = true;
            attributeAreaGrid.gameObject.transform.localPosition = Vector3.zero;
        }
    }
}
