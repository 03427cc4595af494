/*
 * Connects one race client to the shared GameController and turns its network events into
 * RaceManager calls. A static field marks the single attached controller. Every instance
 * subscribes its handlers in the constructor, and each handler ignores events unless its instance
 * is the attached one, either by checking directly or because Race returns null.
 * AttachGameController resets all state and starts the connection; Update must then be called each
 * frame to handle received packets, send keepalives and enforce the timeout. Progress and
 * CheckProgress form a barrier: each step waits until every entered user has reported, and then
 * only the host sends the next packet, once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Race
{
    /// <summary>
    /// GameControllerのイベントを受けてRaceManagerを進めるクラス。
    /// 全員の進行がそろったら、ホストが次の進行パケットを送る。
    /// </summary>
    public abstract class BaseGameController
    {
        //----- Fields
        /// <summary>接続中のコントローラ</summary>
        private static BaseGameController attached;

        /// <summary>
        /// The singleton is read at construction, so every instance shares one GameController; that
        /// is why each handler checks whether its instance is attached.
        /// </summary>
        private GameController gameController = GameController.Instance;

        private GameController.Mode mode;
        private int userId;
        /// <summary>
        /// The host and owner start as this user in AttachGameController and are replaced by the
        /// values from each user-entry message.
        /// </summary>
        private int hostUserId;
        private int ownerUserId;

        /// <summary>キープアライブの送信間隔(秒) 0なら送らない</summary>
        private int keepAliveInterval;
        /// <summary>自分のキープアライブが戻らない時に切断するまでの時間(秒) 0なら切断しない</summary>
        private int timeOutPeriod;
        /// <summary>
        /// Seconds since the last keepalive was sent; it wraps back to 0 on each send.
        /// </summary>
        private float keepAliveTime;
        /// <summary>
        /// Seconds since this user's own keepalive last came back; Update disconnects once it
        /// exceeds timeOutPeriod.
        /// </summary>
        private float noResponseTime;

        /// <summary>入室中のユーザーID</summary>
        private List<int> entryUserIdList = new List<int>();
        /// <summary>進行ごとの済んだユーザーID (キーは次の進行パケットの型)</summary>
        private Dictionary<Type, List<int>> progressUserIdMap = new Dictionary<Type, List<int>>();
        /// <summary>まだ送っていない次の進行パケット</summary>
        private Dictionary<Type, Gallerex.Sdk.Net.Packet> progressPacketMap = new Dictionary<Type, Gallerex.Sdk.Net.Packet>();
        /// <summary>送った進行パケットの型</summary>
        private List<Type> progressedTypeList = new List<Type>();

        //----- Properties
        public bool IsConnecting { get; private set; }
        /// <summary>
        /// These reason flags are set just before Disconnect, so callers can tell why the
        /// connection ended; AttachGameController clears all three.
        /// </summary>
        public bool IsRetireDisconnect { get; private set; }
        public bool IsTimeOutDisconnect { get; private set; }
        public bool IsPauseOrQuitDisconnect { get; private set; }

        /// <summary>
        /// These authority flags are set or cleared by the confirm and none messages, and reset to
        /// false on each attach.
        /// </summary>
        public bool IsRaceStartApiAuthority { get; private set; }
        public bool IsRaceEndApiAuthority { get; private set; }
        public bool IsRaceSeriesEndApiAuthority { get; private set; }

        public float ActionSkillTimeoutPeriod { get; private set; }

        public bool IsRaceSuspend
        {
            get { return gameController.IsRaceSuspend; }
            set { gameController.IsRaceSuspend = value; }
        }

        public int RacePositionSnapShotId
        {
            get { return gameController.racePositionSnapShotId; }
        }

        public int RacePlayerParamSnapShotId
        {
            get { return gameController.racePlayerParamSnapShotId; }
        }

        /// <summary>
        /// The host defaults to this user until an entry message arrives, so a lone client counts
        /// as host and sends its own progress packets.
        /// </summary>
        private bool IsHost
        {
            get { return userId == hostUserId; }
        }

        /// <summary>接続中ならシーンのRaceManager、それ以外はnull</summary>
        private RaceManager Race
        {
            // Because a detached controller gets null here, every forwarding handler that tests
            // Race != null needs no separate attached check.
            get { return (attached == this) ? RaceManager.Instance : null; }
        }

        //----- Methods
        protected BaseGameController()
        {
            GameController gc = gameController;
            gc.OnUserEntry += (entryUserId, userInfos, hostUserId, ownerUserId) =>
            {
                if (attached != this) return;
                // The entry list is replaced with the full list from the message rather than
                // appended, so leaves missed earlier cannot leave stale IDs.
                entryUserIdList = userInfos.ConvertAll(info => info.playerProfilePacket.playerId);
                this.hostUserId = hostUserId;
                this.ownerUserId = ownerUserId;
                gameController.ownerUserId = ownerUserId;
            };
            gc.OnUserLeave += leaveUserId =>
            {
                if (attached != this) return;
                entryUserIdList.Remove(leaveUserId);
                if (Race != null) Race.OnUserLeave(leaveUserId);
                // The keys are copied because CheckProgress removes entries from
                // progressPacketMap. A leave can complete a pending step: with three users, where
                // two have reported, the third leaving lets the host send at once.
                foreach (Type type in new List<Type>(progressPacketMap.Keys))
                {
                    CheckProgress(type);
                }
            };
            gc.OnShareMultiToken += (rsuid, raceApiMultiToken) =>
            {
                if (attached != this) return;
                // The token is cached even when no RaceManager is present.
                RaceDataCache.GetInstance().raceApiMultiToken = raceApiMultiToken;
            };
            gc.OnRaceGetReady += (raceSeriesStartResultPacket, racePacket) =>
            {
                if (attached != this) return;
                // SetNextRace also clears all progress records, so the steps of the new race wait
                // from the beginning again.
                SetNextRace(raceSeriesStartResultPacket, racePacket);
                if (Race != null) Race.OnRaceGetReady();
            };
            gc.OnNextRaceStartReady += (raceSeriesStartResultPacket, racePacket) =>
            {
                if (attached != this) return;
                SetNextRace(raceSeriesStartResultPacket, racePacket);
                if (Race != null) Race.OnNextRaceStartReady(raceSeriesStartResultPacket, racePacket);
            };
            gc.OnRaceReady += readyUserId =>
            {
                if (attached != this) return;
                // Each ready user counts toward the pick-first-runner step; the host sends that
                // packet once every entered user has reported.
                Progress(readyUserId, new AnnouncePacketPickFirstRunner());
            };
            gc.OnPickFirstRunner += () => { if (Race != null) Race.OnPickFirstRunner(); };
            gc.OnFirstRunner += (firstRunnerUserId, index) =>
            {
                // The first-runner message both updates the race and counts that runner's user
                // toward the countdown step.
                if (Race == null) return;
                Race.OnFirstRunner(firstRunnerUserId, index);
                Progress(firstRunnerUserId, new AnnouncePacketRaceCountDown());
            };
            gc.OnNpcFirstRunner += (npcUserId, index) => { if (Race != null) Race.OnFirstRunner(npcUserId, index, true); };
            gc.OnRaceCountDown += () => { if (Race != null) Race.OnRaceCountDown(); };
            gc.OnRaceStart += startUserId =>
            {
                if (attached != this) return;
                Progress(startUserId, new AnnouncePacketRaceRunningStart());
            };
            gc.OnRaceRunningStart += () => { if (Race != null) Race.OnRaceRunningStart(); };
            gc.OnRaceTimeTick += sec => { if (Race != null) Race.OnRaceTimeTick(sec); };
            gc.OnMonsterSkillRequest += (skillUserId, runnerIndex, isForced) =>
            {
                // スキルの可否と対象はホストが決める
                if (Race != null && IsHost) Race.OnMonsterSkillRequest(skillUserId, runnerIndex, isForced);
            };
            gc.OnMonsterSkill += (skillUserId, runnerIndex, isAvailable, isForced, targetUserIdList, randomSkillParameter) =>
            {
                // Every client applies the skill result, while only the host handles the request
                // above.
                if (Race != null) Race.OnMonsterSkill(skillUserId, runnerIndex, isAvailable, isForced, targetUserIdList, randomSkillParameter);
            };
            gc.OnMonsterSwitch += (switchUserId, outMonsterId, inMonsterId, isForced) =>
            {
                if (Race != null) Race.OnMonsterSwitch(switchUserId, outMonsterId, inMonsterId, isForced);
            };
            gc.OnMonsterStatus += (statusUserId, monsterId, monsterStatus) =>
            {
                if (Race != null) Race.OnMonsterStatus(statusUserId, monsterId, monsterStatus);
            };
            gc.OnMonsterStartDash += (dashUserId, startDashTime) => { if (Race != null) Race.OnMonsterStartDash(dashUserId, startDashTime); };
            gc.OnMonsterNiceTouch += (touchUserId, position) => { if (Race != null) Race.OnMonsterNiceTouch(touchUserId, position); };
            gc.OnMonsterCheckPointItem += (itemUserId, checkPointIndex, checkPointId, slotId, effectTargetPlayerId, targetPlayerIdList) =>
            {
                if (Race != null) Race.OnMonsterCheckPointItem(itemUserId, checkPointIndex, checkPointId, slotId, effectTargetPlayerId, targetPlayerIdList);
            };
            gc.OnPlayerRaceResult += (resultUserId, raceRank, raceResultCode, raceLapTime) =>
            {
                if (Race != null) Race.OnPlayerRaceResult(resultUserId, raceRank, raceResultCode, raceLapTime);
            };
            gc.OnRacePlayerPositionSnapShot += (raceLapTime, list) => { if (Race != null) Race.OnRacePlayerPositionSnapShot(raceLapTime, list); };
            gc.OnRacePlayerParamSnapShot += (raceLapTime, list) => { if (Race != null) Race.OnRacePlayerParamSnapShot(raceLapTime, list); };
            gc.OnRaceSnapShot += raceSnapShot => { if (Race != null) Race.OnRaceSnapShot(raceSnapShot); };
            gc.OnRaceSuspend += (suspendUserId, suspendSec) => { if (Race != null) Race.OnRaceSuspend(suspendUserId, suspendSec); };
            gc.OnRaceResume += () => { if (Race != null) Race.OnRaceResume(); };
            gc.OnPlayerKeepAlive += keepAliveUserId =>
            {
                // Only the echo of this user's own keepalive resets the silence timer; other
                // users' keepalives are ignored.
                if (attached == this && keepAliveUserId == userId) noResponseTime = 0;
            };
            gc.OnRaceRunningFinish += () => { if (Race != null) Race.OnRaceRunningFinish(); };
            gc.OnRaceEnd += raceEndResultPacket =>
            {
                if (attached != this) return;
                // The result is cached before it is forwarded, and it is cached even when no
                // RaceManager is in the scene.
                RaceDataCache.GetInstance().RaceEndResult = raceEndResultPacket;
                if (Race != null) Race.OnRaceEnd(raceEndResultPacket);
            };
            gc.OnRaceResultEnd += resultEndUserId =>
            {
                if (Race == null) return;
                Race.OnRaceResultEnd(resultEndUserId);
                // A finished result display counts toward the next-race-ready step.
                Progress(resultEndUserId, new AnnouncePacketNextRaceReady());
            };
            gc.OnNextRaceReady += () => { if (Race != null) Race.OnNextRaceStartReady(); };
            gc.OnRaceSeriesEnd += raceSeriesEndResultPacket =>
            {
                if (attached != this) return;
                RaceDataCache.GetInstance().RaceSeriesEndResult = raceSeriesEndResultPacket;
                if (Race != null) Race.OnRaceSeriesEnd(raceSeriesEndResultPacket);
            };
            gc.OnAuthorityConfirm += (authorityUserId, authorityType) =>
            {
                // SetAuthority's switch changes only the flag matching the type; confirm sets it
                // and none clears it, and any other type is ignored.
                if (attached == this) SetAuthority(authorityType, true);
            };
            gc.OnAuthorityNone += (authorityUserId, authorityType) =>
            {
                if (attached == this) SetAuthority(authorityType, false);
            };
            gc.OnRaceGameOverReady += gameOverUserId =>
            {
                if (attached != this) return;
                Progress(gameOverUserId, new AnnouncePacketRaceGameOver());
            };
            gc.OnRaceGameOver += () => { if (Race != null) Race.OnRaceGameOver(); };
            gc.OnRaceContinueComplete += () => { if (Race != null) Race.OnRaceContinueComplete(); };
        }

        /// <summary>
        /// GameControllerを指定のモードで接続して、このコントローラで受ける
        /// </summary>
        public void AttachGameController(GameController.Mode mode, string serverUrl, int userId, int keepAliveInterval, int timeOutPeriod, float actionSkillTimeoutPeriod)
        {
            // Only one controller may be connected at a time, so an earlier one that is still
            // connected is disconnected before this one takes over.
            if (attached != null && attached.IsConnecting)
            {
                attached.Disconnect();
            }
            attached = this;

            this.mode = mode;
            this.userId = userId;
            this.hostUserId = userId;
            this.ownerUserId = userId;
            this.keepAliveInterval = keepAliveInterval;
            this.timeOutPeriod = timeOutPeriod;
            this.ActionSkillTimeoutPeriod = actionSkillTimeoutPeriod;
            this.keepAliveTime = 0;
            this.noResponseTime = 0;
            // The entry list starts with just this user, so until others enter, each progress step
            // completes on this user's report alone.
            this.entryUserIdList = new List<int>() { userId };
            this.IsRetireDisconnect = false;
            this.IsTimeOutDisconnect = false;
            this.IsPauseOrQuitDisconnect = false;
            ResetAuthority();
            // Progress records from a previous session are dropped, so their sent types do not
            // block the new race's steps.
            InitProgressUserIdList();

            gameController.Initialize(mode, serverUrl);
            gameController.userId = userId;
            gameController.ownerUserId = userId;
            gameController.Start();
            // The flag is set only after Start, so Update and Send do nothing until the connection
            // is set up.
            IsConnecting = true;
        }

        /// <summary>
        /// 受信したパケットを処理し、キープアライブを送る
        /// </summary>
        public void Update()
        {
            if (!IsConnecting)
            {
                return;
            }

            // Processes received packets, which raises the events subscribed in the constructor.
            gameController.Update();

            if (keepAliveInterval > 0)
            {
                keepAliveTime += Time.deltaTime;
                // With an interval of 5, a keepalive goes out about every 5 seconds; resetting to
                // 0 drops the overshoot of the last frame.
                if (keepAliveTime >= keepAliveInterval)
                {
                    keepAliveTime = 0;
                    Send(new AnnouncePacketPlayerKeepAlive(userId));
                }
            }
            if (timeOutPeriod > 0)
            {
                noResponseTime += Time.deltaTime;
                // With a timeOutPeriod of 10, more than 10 seconds without this user's own echo
                // marks a timeout and disconnects.
                if (noResponseTime > timeOutPeriod)
                {
                    IsTimeOutDisconnect = true;
                    Disconnect();
                }
            }
        }

        public void Send(Gallerex.Sdk.Net.Packet packet)
        {
            // Packets sent while not connected are dropped without error.
            if (IsConnecting)
            {
                gameController.Send(packet);
            }
        }

        public bool IsOwner()
        {
            return userId == ownerUserId;
        }

        public bool IsOwnerActive()
        {
            return entryUserIdList.Contains(ownerUserId);
        }

        public List<int> GetEntryUserIdList()
        {
            // A copy is returned, so callers cannot change the internal list.
            return new List<int>(entryUserIdList);
        }

        public void ResetAuthority()
        {
            IsRaceStartApiAuthority = false;
            IsRaceEndApiAuthority = false;
            IsRaceSeriesEndApiAuthority = false;
        }

        /// <summary>
        /// 全員の進行の記録を消す (次の進行を最初から待つ)
        /// </summary>
        public void InitProgressUserIdList()
        {
            progressUserIdMap.Clear();
            progressPacketMap.Clear();
            progressedTypeList.Clear();
        }

        /// <summary>
        /// 中断したシングルレースを結果表示から再開する
        /// </summary>
        public void OnSingleRaceResume()
        {
            gameController.Status = GameController.StatusType.PlayResult;
        }

        public void RetireDisconnect()
        {
            IsRetireDisconnect = true;
            Disconnect();
        }

        public void PauseOrQuitDisconnect()
        {
            IsPauseOrQuitDisconnect = true;
            Disconnect();
        }

        private void Disconnect()
        {
            // Repeated calls do nothing. The status is set to Stop before Dispose.
            if (!IsConnecting)
            {
                return;
            }
            IsConnecting = false;
            gameController.Status = GameController.StatusType.Stop;
            gameController.Dispose();
        }

        /// <summary>
        /// 次のレースの情報をキャッシュし、進行を最初から待つ
        /// </summary>
        private void SetNextRace(RaceSeriesStartResultPacket raceSeriesStartResultPacket, RacePacket racePacket)
        {
            RaceDataCache raceDataCache = RaceDataCache.GetInstance();
            raceDataCache.RaceSeriesStartResult = raceSeriesStartResultPacket;
            raceDataCache.Race = racePacket;
            InitProgressUserIdList();
        }

        private void SetAuthority(RaceConstants.AUTHORITY_TYPE authorityType, bool isAuthority)
        {
            switch (authorityType)
            {
                case RaceConstants.AUTHORITY_TYPE.RaceStartApi:
                    IsRaceStartApiAuthority = isAuthority;
                    break;
                case RaceConstants.AUTHORITY_TYPE.RaceEndApi:
                    IsRaceEndApiAuthority = isAuthority;
                    break;
                case RaceConstants.AUTHORITY_TYPE.RaceSeriesEndApi:
                    IsRaceSeriesEndApiAuthority = isAuthority;
                    break;
            }
        }

        /// <summary>
        /// ユーザーの進行を記録する。入室中の全員がそろったらホストが次の進行パケットを送る
        /// </summary>
        private void Progress(int progressUserId, Gallerex.Sdk.Net.Packet nextPacket)
        {
            // Steps are keyed by packet type, so each type has one pending packet; a later report
            // replaces the stored instance with a new one of the same type.
            Type type = nextPacket.GetType();
            // Types already sent are ignored until the records are cleared, so late reports cannot
            // send a step twice.
            if (progressedTypeList.Contains(type))
            {
                return;
            }
            if (!progressUserIdMap.ContainsKey(type))
            {
                progressUserIdMap[type] = new List<int>();
            }
            // Duplicate reports from one user count only once.
            if (!progressUserIdMap[type].Contains(progressUserId))
            {
                progressUserIdMap[type].Add(progressUserId);
            }
            progressPacketMap[type] = nextPacket;
            CheckProgress(type);
        }

        private void CheckProgress(Type type)
        {
            List<int> progressUserIdList = progressUserIdMap[type];
            // Clients other than the host only record reports. TrueForAll returns true on an empty
            // entry list.
            if (IsHost && entryUserIdList.TrueForAll(id => progressUserIdList.Contains(id)))
            {
                // The type is marked as sent and removed from the pending packets before sending,
                // so a re-check after a leave cannot send it again.
                progressedTypeList.Add(type);
                Gallerex.Sdk.Net.Packet packet = progressPacketMap[type];
                progressPacketMap.Remove(type);
                Send(packet);
            }
        }
    }
}
