/*
 * Holds one shared, mutable set of public fields: the race entry the player is setting up, and the
 * matching room the server assigned. Separate race screens and RoomManager read and write these
 * same values. Init puts every field back to its empty marker (-1, INVALID, null or zero). The
 * private constructor calls Init, so a fresh instance and a reset one look the same.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Menu.Common.Data;

namespace Gallerex.MonsterDash.Manager
{
	/// <summary>
	/// レースのエントリー(大会・チーム・助っ人・マッチング部屋)の選択をレース画面間で保持する
	/// </summary>
	public class RaceEntryDataCache
	{
		//----- Fields
		private static readonly RaceEntryDataCache instance = new RaceEntryDataCache();

		// エントリー
		public int stageId;
		public int raceSeriesId;
		public PartyTypeCode partyType;
		public int teamId;
		public int extraMemberId;
		public MenuUIInfo.RACE_OWNER_GUEST raceOwnerGuest;
		public PartyMatchOpenTypeCode partyMatchOpenType;

		// マッチング部屋(API の結果)
		public string matchingServerUrl;
		public string friendMatchCode;
		public string rsuid;
		/// <summary>部屋の残り時間(ミリ秒)</summary>
		public float expire;
		public int keepaliveInterval;
		public int keepaliveTimeoutPeriod;
		public float actionSkillTimeoutPeriod;
		public bool firstMatchReward;
		public List<int> firstMatchRewardPlayerIdList;

		// 日時(DateTime.Ticks)
		public long receiveDatetimeRaceMatchEnterResult;
		/// <summary>
		/// This field and the one above hold DateTime.Ticks, in 100 ns units. RoomManager divides a
		/// tick difference by 10000 to get milliseconds for the room timer.
		/// </summary>
		public long disconnectDatetimeRaceFriendMatchRoom;

		//----- Methods
		private RaceEntryDataCache()
		{
			Init();
		}

		public static RaceEntryDataCache GetInstance()
		{
			return instance;
		}

		/// <summary>
		/// レーストップに戻ったときにエントリーの選択を消す
		/// </summary>
		public void Init()
		{
			stageId = -1;
			raceSeriesId = -1;
			partyType = PartyTypeCode.INVALID;
			teamId = -1;
			extraMemberId = -1;
			raceOwnerGuest = MenuUIInfo.RACE_OWNER_GUEST.OWNER;
			partyMatchOpenType = PartyMatchOpenTypeCode.INVALID;
			matchingServerUrl = null;
			friendMatchCode = null;
			rsuid = null;
			expire = 0f;
			keepaliveInterval = 0;
			keepaliveTimeoutPeriod = 0;
			actionSkillTimeoutPeriod = 0f;
			firstMatchReward = false;
			firstMatchRewardPlayerIdList = null;
			receiveDatetimeRaceMatchEnterResult = 0;
			disconnectDatetimeRaceFriendMatchRoom = 0;
		}
	}
}
