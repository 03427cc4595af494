/*
 * Drives one multiplayer room session, from room assignment to race start, as a process-wide
 * instance polled by Update each frame. Initialize resets state, subscribes to GameController
 * events, and then either requests a room or connects at once. A Global room uses the matching API
 * and a Friend owner uses the friend match open API; UpdateRoomApi copies their result into
 * RaceEntryDataCache and then connects. Event handlers track members, host and owner and forward
 * them to the UI manager. After the entry fix only the host runs the start APIs and broadcasts the
 * result. The ready event ends polling without closing the connection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Script.ApiClient;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Manager
{
	/// <summary>
	/// マルチプレイ(フレンド・パーティ・グローバル)の部屋。
	/// グローバルはマッチングAPI、フレンドの主催はフレンドマッチOPEN APIで部屋を決め、
	/// MultiGameController を GameController.Mode.Multi で接続して部屋に入り、入退室を画面に伝え、
	/// 出走確定後はホストがレース開始APIを呼んで全員に配る。接続はそのままレース画面が引き継ぐ
	/// </summary>
	public class RoomManager
	{
		/// <summary>
		/// 部屋の種類
		/// </summary>
		public enum ROOM_PLAY_TYPE
		{
			Friend,
			Party,
			Global,
		}

		/// <summary>
		/// 部屋の状態
		/// </summary>
		public enum ROOM_STATE
		{
			Waiting,		//!< 募集中(接続中、開始準備中を含む)
			ApiGiveUp,		//!< 部屋に入れない、またはレース開始APIに失敗した
			Finish,			//!< レースの準備ができた
		}

		private enum API_STATE
		{
			None,
			RaceMatching,
			FriendMatchOpen,
			RaceSeriesStart,
			RaceStart,
		}

		//----- Fields
		private static readonly RoomManager instance = new RoomManager();

		private BaseUIManager uiManager;
		private int playerId;
		private ROOM_PLAY_TYPE playType;
		/// <summary>
		/// isConnecting gates Update and Disconnect. It turns false on Disconnect and on the ready
		/// event.
		/// </summary>
		private bool isConnecting;
		private bool isEntered;
		private bool isEntryFixed;
		/// <summary>
		/// hostPlayerId runs the start APIs and changes when the host leaves. ownerPlayerId is the
		/// player who opened the room and controls the start button. Both are -1 until the first
		/// entry event.
		/// </summary>
		private int hostPlayerId;
		private int ownerPlayerId;
		private API_STATE apiState;
		private string raceStartMultiToken;
		private string matchingId;
		private RaceMatchingApiClient raceMatchingApiClient;
		private RaceFriendMatchOpenApiClient raceFriendMatchOpenApiClient;
		private RaceSeriesStartApiClient raceSeriesStartApiClient;
		private RaceStartApiClient raceStartApiClient;
		private RaceSeriesStartResultPacket raceSeriesStartResultPacket;

		//----- Properties
		public static RoomManager Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// フレンドマッチ(パーティ)コード
		/// </summary>
		public string FriendMatchCode { get; private set; }

		public ROOM_STATE RoomState { get; private set; }

		/// <summary>
		/// 部屋の残り時間(ミリ秒)
		/// </summary>
		public float RoomExpireTime { get; private set; }

		/// <summary>
		/// 入室しているプレイヤー(入室順)
		/// </summary>
		public List<PlayerInfoPacket> PlayerInfoPacketList { get; private set; }

		/// <summary>
		/// 接続して部屋に入ったことがある(切断後の再入室ができる)
		/// </summary>
		public bool IsGameControllerAttached { get; private set; }

		public bool IsFirstMatchReward
		{
			get { return RaceEntryDataCache.GetInstance().firstMatchReward; }
		}

		public List<int> FirstMatchRewardPlayerIdList
		{
			get { return RaceEntryDataCache.GetInstance().firstMatchRewardPlayerIdList; }
		}

		/// <summary>
		/// 開始ボタンを押せるか(部屋を作った人だけ。グローバルは出走確定をサーバが決める)
		/// </summary>
		public bool IsStartBtnAuthority
		{
			get { return isEntered && !isEntryFixed && playType != ROOM_PLAY_TYPE.Global && ownerPlayerId == playerId; }
		}

		/// <summary>
		/// 退室できるか(出走確定まで)
		/// </summary>
		public bool IsAllowLeaving
		{
			get { return RoomState == ROOM_STATE.Waiting && !isEntryFixed; }
		}

		//----- Methods
		private RoomManager()
		{
			PlayerInfoPacketList = new List<PlayerInfoPacket>();
		}

		/// <summary>
		/// 部屋に接続する(RaceEntryDataCache の部屋情報を使う)
		/// </summary>
		/// <param name="uiManager">入退室、切断を伝える画面</param>
		/// <param name="playerId">自分のプレイヤーID</param>
		/// <param name="playType">部屋の種類</param>
		/// <param name="isReEntry">切断後の再入室</param>
		public void Initialize(BaseUIManager uiManager, int playerId, ROOM_PLAY_TYPE playType, bool isReEntry = false)
		{
			RaceEntryDataCache cache = RaceEntryDataCache.GetInstance();

			// Tearing down any earlier session first keeps handlers from being subscribed twice
			// and closes a connection that is still open.
			Disconnect();
			this.uiManager = uiManager;
			this.playerId = playerId;
			this.playType = playType;
			if (isReEntry) {
				// On re-entry, the remaining time carries over from the previous session minus the
				// time spent disconnected. Example: 30 s offline is 300,000,000 ticks; divided by
				// 10000, that subtracts 30000 ms.
				RoomExpireTime -= (DateTime.Now.Ticks - cache.disconnectDatetimeRaceFriendMatchRoom) / 10000f;
			} else {
				RoomExpireTime = cache.expire;
				// A fresh entry clears the re-entry flag. It becomes true again only when this
				// player's own entry is reported.
				IsGameControllerAttached = false;
			}
			FriendMatchCode = cache.friendMatchCode;
			RoomState = ROOM_STATE.Waiting;
			PlayerInfoPacketList = new List<PlayerInfoPacket>();
			isEntered = false;
			isEntryFixed = false;
			hostPlayerId = -1;
			ownerPlayerId = -1;
			apiState = API_STATE.None;

			AddEvents(GameController.Instance);
			isConnecting = true;
			// Re-entry never calls a room API; it connects using the server fields already in the
			// cache.
			if (!isReEntry && playType == ROOM_PLAY_TYPE.Global) {
				raceMatchingApiClient = new RaceMatchingApiClient();
				raceMatchingApiClient.Request(new RaceMatchingPacket { raceSeriesId = cache.raceSeriesId });
				apiState = API_STATE.RaceMatching;
			} else if (!isReEntry && playType == ROOM_PLAY_TYPE.Friend && cache.raceOwnerGuest == MenuUIInfo.RACE_OWNER_GUEST.OWNER) {
				// 部屋が決まるまでは期限なし
				FriendMatchCode = null;
				RoomExpireTime = float.MaxValue;
				raceFriendMatchOpenApiClient = new RaceFriendMatchOpenApiClient();
				raceFriendMatchOpenApiClient.Request(new RaceFriendMatchOpenPacket { raceSeriesId = cache.raceSeriesId });
				apiState = API_STATE.FriendMatchOpen;
			} else {
				// Party rooms, Friend guests and re-entries connect at once, using the server
				// fields currently in RaceEntryDataCache.
				Attach();
			}
		}

		private void Attach()
		{
			RaceEntryDataCache cache = RaceEntryDataCache.GetInstance();
			MultiGameController.Instace.AttachGameController(GameController.Mode.Multi, cache.matchingServerUrl, playerId,
				cache.keepaliveInterval, cache.keepaliveTimeoutPeriod, cache.actionSkillTimeoutPeriod);
		}

		/// <summary>
		/// 部屋を決めるAPIを待つ。結果を RaceEntryDataCache に入れて部屋に接続する
		/// </summary>
		/// <returns>APIを待っている</returns>
		private bool UpdateRoomApi()
		{
			RaceEntryDataCache cache = RaceEntryDataCache.GetInstance();
			// Returns true for every frame spent on a room API, including the frame where the
			// result arrives and the connection starts, so Update skips the room logic until the
			// next frame. Returns false when no room API is pending.
			switch (apiState) {
			case API_STATE.RaceMatching:
				if (!raceMatchingApiClient.CheckUpdateComplete()) {
					return true;
				}
				RaceMatchingResultPacket matching = raceMatchingApiClient.GetResult();
				if (matching == null) {
					// A null result ends the session as ApiGiveUp. apiState becomes None, so later
					// frames pass straight through this method.
					GiveUp();
					return true;
				}
				matchingId = matching.matchingId;
				cache.matchingServerUrl = matching.hostname;
				cache.rsuid = matching.rsuid;
				cache.keepaliveInterval = matching.keepaliveInterval;
				cache.keepaliveTimeoutPeriod = matching.keepaliveTimeoutPeriod;
				cache.actionSkillTimeoutPeriod = matching.actionSkillTimeoutPeriod;
				break;
			case API_STATE.FriendMatchOpen:
				if (!raceFriendMatchOpenApiClient.CheckUpdateComplete()) {
					return true;
				}
				RaceFriendMatchOpenResultPacket open = raceFriendMatchOpenApiClient.GetResult();
				if (open == null) {
					GiveUp();
					return true;
				}
				// The open result also supplies the stage, the first match reward data, and the
				// expiry that replaces the temporary float.MaxValue.
				FriendMatchCode = cache.friendMatchCode = open.friendMatchCode;
				RoomExpireTime = cache.expire = open.expire;
				cache.matchingServerUrl = open.hostname;
				cache.rsuid = open.rsuid;
				cache.stageId = open.stageId;
				cache.keepaliveInterval = open.keepaliveInterval;
				cache.keepaliveTimeoutPeriod = open.keepaliveTimeoutPeriod;
				cache.firstMatchReward = open.firstMatchReward;
				cache.firstMatchRewardPlayerIdList = open.firstMatchRewardPlayerIdList;
				cache.actionSkillTimeoutPeriod = open.actionSkillTimeoutPeriod;
				break;
			default:
				return false;
			}
			apiState = API_STATE.None;
			Attach();
			return true;
		}

		/// <summary>
		/// 毎フレームの更新: 受信、残り時間、接続確認、レース開始API
		/// </summary>
		public void Update()
		{
			// Nothing runs before Initialize. While a room API is pending, no connection exists
			// yet.
			if (!isConnecting || UpdateRoomApi()) {
				return;
			}

			MultiGameController multiGameController = MultiGameController.Instace;
			multiGameController.Update();
			// Checked again after the controller update, since isConnecting or RoomState may have
			// changed during it. After ApiGiveUp or Finish, the timer and the API steps stop.
			if (!isConnecting || RoomState != ROOM_STATE.Waiting) {
				return;
			}

			// deltaTime is in seconds, so multiplying by 1000 keeps RoomExpireTime in
			// milliseconds, like the cache's expire value.
			RoomExpireTime -= Time.deltaTime * 1000f;

			// A keepalive timeout or a lost connection closes the session and uses the same UI
			// callback as a party room that was not open.
			if (multiGameController.IsTimeOutDisconnect || !GameController.Instance.IsConnected()) {
				Disconnect();
				uiManager.OnTimeOutDisconnect();
				return;
			}

			UpdateApi();
		}

		/// <summary>
		/// ネットワークダイアログを出すか(入室するまでと、出走確定からレースの準備ができるまで)
		/// </summary>
		public bool isNetworkDialig()
		{
			// Example: before this player's own entry event, isEntered is false, so the dialog
			// shows. Between entry and fix it hides. After the fix it shows again until RoomState
			// leaves Waiting.
			return isConnecting && RoomState == ROOM_STATE.Waiting && (!isEntered || isEntryFixed);
		}

		/// <summary>
		/// 部屋から出る(接続を切る)
		/// </summary>
		public void Disconnect()
		{
			// A second call only resets apiState, which also stops any pending room or start API
			// from being read.
			if (isConnecting) {
				RemoveEvents(GameController.Instance);
				MultiGameController.Instace.PauseOrQuitDisconnect();
				isConnecting = false;
			}
			apiState = API_STATE.None;
		}

		/// <summary>
		/// 開始ボタン: 出走確定をサーバに頼む
		/// </summary>
		public void OnTapRaceStartBtn()
		{
			if (!IsStartBtnAuthority) {
				return;
			}
			MultiGameController.Instace.Send(new MessagePacketEntryFixRequest(playerId));
		}

		private void AddEvents(GameController gameController)
		{
			// Removing first makes AddEvents idempotent; unsubscribing a handler that was never
			// added does nothing in C#.
			RemoveEvents(gameController);
			gameController.OnConnected += OnConnected;
			gameController.OnNotOpenPartyRoom += OnNotOpenPartyRoom;
			gameController.OnUserEntry += OnUserEntry;
			gameController.OnUserLeave += OnUserLeave;
			gameController.OnRaceEntryFix += OnRaceEntryFix;
			gameController.OnRaceGetReady += OnRaceGetReady;
		}

		private void RemoveEvents(GameController gameController)
		{
			gameController.OnConnected -= OnConnected;
			gameController.OnNotOpenPartyRoom -= OnNotOpenPartyRoom;
			gameController.OnUserEntry -= OnUserEntry;
			gameController.OnUserLeave -= OnUserLeave;
			gameController.OnRaceEntryFix -= OnRaceEntryFix;
			gameController.OnRaceGetReady -= OnRaceGetReady;
		}

		/// <summary>
		/// 接続できたら入室を頼む(パーティを作った人は部屋を開く)
		/// </summary>
		private void OnConnected()
		{
			RaceEntryDataCache cache = RaceEntryDataCache.GetInstance();
			PlayerObject playerObject = PlayerObject.getInstance();
			RaceSeriesStartTeamPacket team = new RaceSeriesStartTeamPacket {
				playerId = playerId,
				teamId = cache.teamId,
				extraMemberPlayerId = cache.extraMemberId
			};
			List<PlayerMonsterPacket> monsterList = new List<PlayerMonsterPacket>();
			TeamPacket teamPacket;
			// Monsters come from the chosen team's muid list. A missing team or an unknown muid is
			// skipped, so the list can be shorter or empty.
			if (playerObject.TeamDictionary.TryGetValue(cache.teamId, out teamPacket)) {
				foreach (long muid in teamPacket.playerMonsterMuidList) {
					PlayerMonsterPacket monster;
					if (playerObject.PlayerMonsterDictionary.TryGetValue(muid, out monster)) {
						monsterList.Add(monster);
					}
				}
			}
			int keyCode;
			// The room key is the matching ID for Global and the friend match code otherwise. A
			// missing or non-numeric value leaves keyCode at 0, because TryParse sets it to 0 on
			// failure.
			int.TryParse(playType == ROOM_PLAY_TYPE.Global ? matchingId : cache.friendMatchCode, out keyCode);

			Gallerex.Sdk.Net.Packet packet;
			// Global and Friend rooms send a plain entry request. In Party rooms the owner opens
			// the room with a capacity taken from the party type, and guests join it.
			if (playType != ROOM_PLAY_TYPE.Party) {
				packet = new MessagePacketEntryRequest(playerId, cache.stageId, cache.raceSeriesId, 0, keyCode,
					playerObject.PlayerProfile, team, monsterList);
			} else if (cache.raceOwnerGuest == MenuUIInfo.RACE_OWNER_GUEST.OWNER) {
				packet = new MessagePacketPartyOpen(playerId, cache.stageId, cache.raceSeriesId, 0, keyCode,
					playerObject.PlayerProfile, team, monsterList, MenuUtil.GetPartyCapacity(cache.partyType));
			} else {
				packet = new MessagePacketPartyEntry(playerId, cache.stageId, cache.raceSeriesId, 0, keyCode,
					playerObject.PlayerProfile, team, monsterList);
			}
			MultiGameController.Instace.Send(packet);
			uiManager.OnConnected();
		}

		/// <summary>
		/// 入ろうとしたパーティが開いていなかった: 切断して画面に伝える(入室前の切断は「開いていない」と表示する)
		/// </summary>
		private void OnNotOpenPartyRoom()
		{
			Disconnect();
			uiManager.OnTimeOutDisconnect();
		}

		private void OnUserEntry(int entryUserId, List<PlayerInfoPacket> userInfos, int hostUserId, int ownerUserId)
		{
			// The event carries the whole member list, so it replaces the local one. Null becomes
			// an empty list so Count and RemoveAll keep working.
			PlayerInfoPacketList = userInfos ?? new List<PlayerInfoPacket>();
			hostPlayerId = hostUserId;
			ownerPlayerId = ownerUserId;
			// Only this player's own entry marks the room as entered and allows a later re-entry.
			if (entryUserId == playerId) {
				isEntered = true;
				IsGameControllerAttached = true;
			}
			uiManager.OnUserEntry(entryUserId, PlayerInfoPacketList);
			uiManager.OnUpdateEntryPlayerInfo(PlayerInfoPacketList.Count);
		}

		private void OnUserLeave(int leaveUserId)
		{
			PlayerInfoPacketList.RemoveAll(info => info.playerProfilePacket.playerId == leaveUserId);
			// ホストが抜けたら残った最初の人がホスト
			if (leaveUserId == hostPlayerId && PlayerInfoPacketList.Count > 0) {
				// Example: members 5, 7 and 9 with host 5; when 5 leaves, 7 becomes host and will
				// run the start APIs.
				hostPlayerId = PlayerInfoPacketList[0].playerProfilePacket.playerId;
			}
			uiManager.OnUserLeave(leaveUserId);
			uiManager.OnUpdateEntryPlayerInfo(PlayerInfoPacketList.Count);
		}

		/// <summary>
		/// 出走確定: ホストがトークンを配り、レースシリーズ開始APIを呼ぶ
		/// </summary>
		private void OnRaceEntryFix(List<int> orderUserIds)
		{
			isEntryFixed = true;
			uiManager.OnRaceEntryFix(orderUserIds);
			// Every client shows the fixed order, but only the host creates tokens and calls the
			// APIs.
			if (hostPlayerId != playerId) {
				return;
			}

			RaceEntryDataCache cache = RaceEntryDataCache.GetInstance();
			RaceApiMultiToken raceApiMultiToken = new RaceApiMultiToken(
				Race.Util.CreateRaceSeriesStartApiMultiToken(playerId, cache.raceSeriesId),
				Race.Util.CreateRaceStartApiMultiToken(playerId, cache.raceSeriesId),
				Race.Util.CreateRaceEndApiMultiToken(playerId, cache.raceSeriesId),
				Race.Util.CreateRaceSeriesEndApiMultiToken(playerId, cache.raceSeriesId));
			// The tokens are stored locally and shared with the room so every client has the same
			// race API tokens. The race start token is kept for the second API call.
			RaceDataCache.GetInstance().raceApiMultiToken = raceApiMultiToken;
			raceStartMultiToken = raceApiMultiToken.raceStart;
			MultiGameController.Instace.Send(new AnnouncePacketShareMultiToken(cache.rsuid, raceApiMultiToken));

			// The series start request lists each member's team in entry order. isFriend is true
			// only for Friend rooms.
			raceSeriesStartApiClient = new RaceSeriesStartApiClient();
			raceSeriesStartApiClient.Request(new RaceSeriesStartPacket {
				rsuid = cache.rsuid,
				multiToken = raceApiMultiToken.raceSeriesStart,
				raceSeriesId = cache.raceSeriesId,
				raceSeriesStartTeamPacketList = PlayerInfoPacketList.ConvertAll(info => info.raceSeriesStartTeamPacket),
				isFriend = (playType == ROOM_PLAY_TYPE.Friend)
			});
			apiState = API_STATE.RaceSeriesStart;
		}

		/// <summary>
		/// ホストのAPI: レースシリーズ開始 → レース開始 → 結果を全員に配る
		/// </summary>
		private void UpdateApi()
		{
			switch (apiState) {
			case API_STATE.RaceSeriesStart:
				if (!raceSeriesStartApiClient.CheckUpdateComplete()) {
					return;
				}
				raceSeriesStartResultPacket = raceSeriesStartApiClient.GetResult();
				if (raceSeriesStartResultPacket == null) {
					GiveUp();
					return;
				}
				// The race start call uses the rsuid returned by the series start, not the cached
				// one, and lists the members present at this moment.
				raceStartApiClient = new RaceStartApiClient();
				raceStartApiClient.Request(new RaceStartPacket {
					rsuid = raceSeriesStartResultPacket.rsuid,
					multiToken = raceStartMultiToken,
					activePlayerIdList = PlayerInfoPacketList.ConvertAll(info => info.playerProfilePacket.playerId)
				});
				apiState = API_STATE.RaceStart;
				break;
			case API_STATE.RaceStart:
				if (!raceStartApiClient.CheckUpdateComplete()) {
					return;
				}
				RacePacket racePacket = raceStartApiClient.GetResult();
				if (racePacket == null) {
					GiveUp();
					return;
				}
				apiState = API_STATE.None;
				// apiState is reset before sending, so this broadcast happens once per start.
				MultiGameController.Instace.Send(new AnnouncePacketGetReady(raceSeriesStartResultPacket, racePacket));
				break;
			}
		}

		private void GiveUp()
		{
			apiState = API_STATE.None;
			// Update stops timing and polling APIs once RoomState leaves Waiting. The UI reads
			// ApiGiveUp from RoomState.
			RoomState = ROOM_STATE.ApiGiveUp;
		}

		/// <summary>
		/// レースの準備ができた(レースの情報は MultiGameController が RaceDataCache に入れる): 接続はレース画面が引き継ぐ
		/// </summary>
		private void OnRaceGetReady(RaceSeriesStartResultPacket raceSeriesStartResultPacket, RacePacket racePacket)
		{
			RoomState = ROOM_STATE.Finish;
			// Events are removed and isConnecting is cleared without calling
			// PauseOrQuitDisconnect, so the connection stays open for the race screen. A later
			// Disconnect on this instance leaves it alone.
			RemoveEvents(GameController.Instance);
			isConnecting = false;
			uiManager.OnRaceGetReady();
		}
	}
}
