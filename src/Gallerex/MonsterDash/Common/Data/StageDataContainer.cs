/*
 * Flattens the normal and event stage schedules of the single, multi and party play modes into one
 * table from stage ID to stage. Initialize always starts from a fresh instance, so stages from an
 * earlier schedule never carry over, and a null schedule leaves the table empty.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Common.Data
{
	/// <summary>
	/// 開催スケジュールのステージをステージIDで引けるように保持する
	/// </summary>
	public class StageDataContainer
	{
		//----- Fields
		private static StageDataContainer instance = new StageDataContainer();

		//----- Properties
		public Dictionary<int, StagePacket> StagePacketDictionary { get; private set; } = new Dictionary<int, StagePacket>();

		//----- Methods
		/// <summary>
		/// 全プレイモードの通常・イベントステージを登録し直す
		/// </summary>
		public static void Initialize(AllStageSchedulePacket allStageSchedule)
		{
			instance = new StageDataContainer();
			if (allStageSchedule == null) {
				return;
			}
			instance.Add(allStageSchedule.singlePlayStageSchedulePacket);
			instance.Add(allStageSchedule.multiPlayStageSchedulePacket);
			// Adding order matters: single, multi, then party, and within each mode normal before
			// event.
			instance.Add(allStageSchedule.partyPlayStageSchedulePacket);
		}

		public static StageDataContainer GetInstance()
		{
			return instance;
		}

		private void Add(PlayModeStageSchedulePacket playModeStageSchedule)
		{
			if (playModeStageSchedule == null) {
				return;
			}
			Add(playModeStageSchedule.normalStageSchedulePacketList);
			Add(playModeStageSchedule.eventStageSchedulePacketList);
		}

		private void Add(List<StageSchedulePacket> stageScheduleList)
		{
			if (stageScheduleList == null) {
				return;
			}
			foreach (StageSchedulePacket stageSchedule in stageScheduleList) {
				if (stageSchedule.stagePacket != null) {
					// A stage ID that appears in several schedules keeps the entry added last, so
					// party-play event stages win over all others.
					StagePacketDictionary[stageSchedule.stagePacket.stageId] = stageSchedule.stagePacket;
				}
			}
		}
	}
}
