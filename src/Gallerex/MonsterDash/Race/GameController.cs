/*
 * Runs the race game loop as one shared controller object and turns received server packets into
 * C# events that other code subscribes to. Initialize must be called first: it chooses a
 * multiplayer connector and command center (with a server URL) or a single-player pair backed by a
 * local server mock, attaches them to the shared MonsterDashGameHost, and resets the status and
 * snapshot counters. Start then sets Status to PlayRoom. From then on, Update does three things
 * each frame: it pumps the command center and drains its receive queue through eventFork; it
 * advances the game host while a race runs and is not suspended; and it flushes outgoing packets.
 * Status moves forward only inside eventFork, on three packet types: race ready to PlayRace, race
 * end result to PlayResult, and series end result to RaceEnd.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Packet;

using Gallerex.Sdk.Net;

namespace Gallerex.MonsterDash.Race
{

    /// <summary>
    /// ゲーム進行を司るクラス。
    /// </summary>
    public class GameController : IDisposable
    {
        /// <summary>
        /// Update only does work while Status is PlayRoom, PlayRace or PlayResult. Stop and RaceEnd
        /// both make IsPlay false, and so does Idle. Initialize resets to Stop, Start sets
        /// PlayRoom, and eventFork sets the later values when certain announce packets arrive.
        /// </summary>
        public enum StatusType
        {
            Stop = 0,               //!< ゲーム停止中
            Idle = 1,               //!< ゲーム開始、起動後の読み込み中？
            PlayRoom = 2,           //!< 標準ルーム
            PlayRace = 3,           //!< レース進行中
            PlayResult = 4,         //!< レース結果 シングルなら全てのレース終了でRaceEnd
            RaceEnd = 5,            //!< 全てのレース終了 マルチじゃ来ない？
        }

        /// <summary>
        /// 接続時設定
        /// OnConnected
        /// </summary>
        public event OnConnectedEventHandler OnConnected = delegate { };
        /// <summary>
        /// Every event in this class starts with an empty handler (delegate { } or _ =&gt; { }). So
        /// eventFork can raise any of them without a null check, even when nothing has subscribed.
        /// </summary>
        public delegate void OnConnectedEventHandler();

        /// <summary>
        /// パーティ募集はしていませんでした
        /// OnNotOpenParyRoom
        /// </summary>
        public event OnNotOpenPartyRoomEventHandler OnNotOpenPartyRoom = delegate { };
        public delegate void OnNotOpenPartyRoomEventHandler();

        /// <summary>
        /// 入室時設定
        /// OnUserEntry
        /// </summary>
        public event OnUserEntryEventHandler OnUserEntry = delegate { };
        /// <summary>
        /// OnUserEntry is raised for AnnouncePacketPlayerEntry. entryUserId is read from
        /// entryPlayerInfoPacket.playerProfilePacket.playerId, and the full player list plus the
        /// host and owner ids come straight from the packet. The ownerUserId property on this class
        /// is not updated by that dispatch.
        /// </summary>
        public delegate void OnUserEntryEventHandler(int entryUserId, List<PlayerInfoPacket> userInfos, int hostUserId, int ownerUserId);

        /// <summary>
        /// 退出時設定
        /// OnUserLeave
        /// </summary>
        public event OnUserLeaveEventHandler OnUserLeave = _ => { };
        public delegate void OnUserLeaveEventHandler(int leaveUserId);

        /// <summary>
        /// Multiモードトークン取得
        /// OnShareMultiToken
        /// </summary>
        public event OnShareMultiTokenEventHandler OnShareMultiToken = delegate { };
        /// <summary>
        /// OnShareMultiToken passes the packet's rsuid and RaceApiMultiToken to subscribers
        /// unchanged.
        /// </summary>
        public delegate void OnShareMultiTokenEventHandler(string rsuid, RaceApiMultiToken raceApiMultiToken);

        /// <summary>
        /// 開始時出走順確定設定
        /// OnRaceEntryFix
        /// </summary>
        public event OnRaceEntryFixEventHandler OnRaceEntryFix = _ => { };
        /// <summary>
        /// OnRaceEntryFix hands subscribers the packet's orderPlayerIds list itself, in the order
        /// the packet carries it.
        /// </summary>
        public delegate void OnRaceEntryFixEventHandler(List<int> orderUserIds);

        /// <summary>
        /// マルチレース準備開始
        /// OnRaceGetReady
        /// </summary>
        public event OnRaceGetReadyEventHandler OnRaceGetReady = delegate { };
        /// <summary>
        /// OnRaceGetReady is raised only when an AnnouncePacketGetReady arrives while Status is
        /// PlayRoom. The same packet type goes to OnNextRaceStartReady when Status is PlayResult.
        /// In any other status it is dropped without an event.
        /// </summary>
        public delegate void OnRaceGetReadyEventHandler(RaceSeriesStartResultPacket raceSeriesStartResultPacket, RacePacket racePacket);

        /// <summary>
        /// 先頭決定関数の実行指示設定
        /// onPickFirstRunner
        /// </summary>
        public event OnPickFirstRunnerEventHandler OnPickFirstRunner = delegate { };
        /// <summary>
        /// OnPickFirstRunner is raised for AnnouncePacketPickFirstRunner. It carries no data and
        /// does not change Status.
        /// </summary>
        public delegate void OnPickFirstRunnerEventHandler();

        /// <summary>
        /// 先頭確定設定
        /// OnFirstRunner、OnNpcFirstRunner
        /// </summary>
        public event OnFirstRunnerEventHandler OnFirstRunner = delegate { };
        /// <summary>
        /// OnFirstRunner and OnNpcFirstRunner come from two different packet types
        /// (AnnouncePacketFirstRunner and AnnouncePacketNpcFirstRunner). Both carry the same
        /// playerId and index pair, so a subscriber that wants every first-runner decision must
        /// listen to both.
        /// </summary>
        public delegate void OnFirstRunnerEventHandler(int userId, int index);

        /// <summary>
        /// NPCが出走者順決定のメッセージを返してくることを想定してですが、一応API上の
        /// 仕様としては、userIdにパーティルームにいないユーザIDを入れて返せば、別パケット
        /// で返すことにしている　MessagePacketでやらなかったのは履歴にゴミが残らない
        /// ように実装するのがめんどくさかったから。
        /// OnNpcFirstRunner
        /// </summary>
        public event OnNpcFirstRunnerEventHandler OnNpcFirstRunner = delegate { };
        public delegate void OnNpcFirstRunnerEventHandler(int userId, int index);

        /// <summary>
        /// 前レース終了
        /// OnNextRaceReady
        /// </summary>
        public event OnNextRaceReadyEventHandler OnNextRaceReady = delegate { };
        /// <summary>
        /// OnNextRaceReady is raised for AnnouncePacketNextRaceReady without changing Status.
        /// </summary>
        public delegate void OnNextRaceReadyEventHandler();

        /// <summary>
        /// 次のマルチレース開始
        /// OnNextRaceStartReady
        /// </summary>
        public event OnNextRaceStartReadyEventHandler OnNextRaceStartReady = delegate { };
        /// <summary>
        /// OnNextRaceStartReady is the PlayResult-status branch of AnnouncePacketGetReady. It
        /// receives the same two payloads as OnRaceGetReady.
        /// </summary>
        public delegate void OnNextRaceStartReadyEventHandler(RaceSeriesStartResultPacket raceSeriesStartResultPacket, RacePacket racePacket);

        /// <summary>
        /// マルチレース終了
        /// OnRaceSeriesEnd
        /// </summary>
        public event OnRaceSeriesEndEventHandler OnRaceSeriesEnd = _ => { };
        /// <summary>
        /// OnRaceSeriesEnd is raised before gameHost.EndRace runs and before Status becomes
        /// RaceEnd, so handlers still see the earlier status. After this packet IsPlay is false and
        /// Update stops pumping the network until Start is called again.
        /// </summary>
        public delegate void OnRaceSeriesEndEventHandler(RaceSeriesEndResultPacket raceSeriesEndResultPacket);

        /// <summary>
        /// レース準備完了設定
        /// OnRaceReady
        /// </summary>
        public event OnRaceReadyEventHandler OnRaceReady = _ => { };
        /// <summary>
        /// OnRaceReady is raised before Status is set to PlayRace, so handlers still see the
        /// previous status. The change to PlayRace takes effect in the same Update call, and the
        /// game host step at the end of that call then starts running.
        /// </summary>
        public delegate void OnRaceReadyEventHandler(int userId);

        /// <summary>
        /// レース開始前カウントダウン(3,2,1,GO)
        /// OnRaceCountDown
        /// </summary>
        public event OnRaceCountDownEventHandler OnRaceCountDown = delegate { };
        public delegate void OnRaceCountDownEventHandler();

        /// <summary>
        /// レース開始時設定
        /// OnRaceStart
        /// </summary>
        public event OnRaceStartEventHandler OnRaceStart = _ => { };
        /// <summary>
        /// OnRaceStart is raised before both snapshot counters are reset to 0. A handler that reads
        /// racePositionSnapShotId or racePlayerParamSnapShotId during this event still gets the
        /// previous race's values.
        /// </summary>
        public delegate void OnRaceStartEventHandler(int userId);

        /// <summary>
        /// レース走行開始
        /// OnRaceRunningStart
        /// </summary>
        public event OnRaceRunningStartEventHandler OnRaceRunningStart = delegate { };
        /// <summary>
        /// OnRaceRunningStart is raised first, and gameHost.StartRace is called afterwards.
        /// Subscribers therefore run before the host has started the race.
        /// </summary>
        public delegate void OnRaceRunningStartEventHandler();

        /// <summary>
        /// レースタイム
        /// OnRaceTimeTick
        /// </summary>
        public event OnRaceTimeTickEventHandler OnRaceTimeTick = _ => { };
        /// <summary>
        /// Every subscriber receives each tick, including ticks this client sent itself. Only ticks
        /// from other players, though, are pushed into gameHost.UpdateRaceTime.
        /// </summary>
        public delegate void OnRaceTimeTickEventHandler(float sec);

        /// <summary>
        /// レース走行中サーバにモンスタースキルを要求した際のレスポンス
        /// OnMonsterSkillRequest
        /// </summary>
        public event OnMonsterSkillRequestEventHandler OnMonsterSkillRequest = delegate { };
        /// <summary>
        /// OnMonsterSkillRequest forwards playerId, runnerIndex and isForced from
        /// AnnouncePacketMonsterSkillRequest. No trace message is emitted for it.
        /// </summary>
        public delegate void OnMonsterSkillRequestEventHandler(int userId, int runnerIndex, bool isForced);

        /// <summary>
        /// レース走行中モンスタースキル設定
        /// OnMonsterSkill
        /// </summary>
        public event OnMonsterSkillEventHandler OnMonsterSkill = delegate { };
        /// <summary>
        /// OnMonsterSkill carries the server's answer to a skill request. The answer includes
        /// isAvailable, the target player id list and the RandomSkillParameter taken from the
        /// packet.
        /// </summary>
        public delegate void OnMonsterSkillEventHandler(int userId, int runnerIndex, bool isAvailable, bool isForced, List<int> targetUserIdList, RandomSkillParameter randomSkillParameter);

        /// <summary>
        /// レース走行中モンスター交代設定
        /// OnMonsterSwitch
        /// </summary>
        public event OnMonsterSwitchEventHandler OnMonsterSwitch = delegate { };
        public delegate void OnMonsterSwitchEventHandler(int userId, int outMonsterId, int inMonsterId, bool isForced);

        /// <summary>
        /// レース走行中モンスターステータス変更設定
        /// OnMonsterStatus
        /// </summary>
        public event OnMonsterStatusEventHandler OnMonsterStatus = delegate { };
        /// <summary>
        /// monsterStatus is passed on as a plain object, so a handler must cast it to whatever type
        /// it expects.
        /// </summary>
        public delegate void OnMonsterStatusEventHandler(int userId, int monsterId, object monsterStatus);

        /// <summary>
        /// レース走行中モンスター加速開始設定
        /// OnMonsterStartDash
        /// </summary>
        public event OnMonsterStartDashEventHandler OnMonsterStartDash = delegate { };
        public delegate void OnMonsterStartDashEventHandler(int userId, float startDashTime);

        /// <summary>
        /// レース走行中モンスタータッチ判定設定
        /// OnMonsterNiceTouch
        /// </summary>
        public event OnMonsterNiceTouchEventHandler OnMonsterNiceTouch = delegate { };
        public delegate void OnMonsterNiceTouchEventHandler(int userId, float position);

        /// <summary>
        /// レース走行中アイテムボックス取得設定
        /// OnMonsterCheckPointItem
        /// </summary>
        public event OnMonsterCheckPointItemEventHandler OnMonsterCheckPointItem = delegate { };
        /// <summary>
        /// OnMonsterCheckPointItem passes every checkpoint field of the packet through unchanged,
        /// including a single effect target id and a list of target ids.
        /// </summary>
        public delegate void OnMonsterCheckPointItemEventHandler(int userId, int checkPointIndex, int checkPointId, int slotId, int effectTargetPlayerId, List<int> targetPlayerIdList);


        /// <summary>
        /// プレイヤーのレース結果通知受信設定
        /// OnPlayerRaceResult
        /// </summary>
        public event OnPlayerRaceResultEventHandler OnPlayerRaceResult = delegate { };
        /// <summary>
        /// OnPlayerRaceResult is raised for each AnnouncePacketPlayerRaceResult, with rank, result
        /// code and lap time. It does not change Status; only the race end result packet moves
        /// Status to PlayResult.
        /// </summary>
        public delegate void OnPlayerRaceResultEventHandler(int playerId, int raceRank, RaceResultCode raceResultCode, float raceLapTime);


        /// <summary>
        /// 計測位置情報(20Hz)
        /// onRacePositionSnapShot
        /// </summary>
        public event OnRacePlayerPositionSnapShotEventHandler OnRacePlayerPositionSnapShot = delegate { };
        /// <summary>
        /// OnRacePlayerPositionSnapShot is raised only for snapshots sent by other players whose
        /// snapshotId is larger than the last one recorded. Snapshots this client sent itself only
        /// move the counter forward.
        /// </summary>
        public delegate void OnRacePlayerPositionSnapShotEventHandler(float raceLapTime, List<PlayerPositionSnapShot> list);

        /// <summary>
        /// 計測位置パラメータ(1Hz)
        /// onRaceParamSnapShot
        /// </summary>
        public event OnRacePlayerParamSnapShotEventHandler OnRacePlayerParamSnapShot = delegate { };
        /// <summary>
        /// OnRacePlayerParamSnapShot follows the same rules as the position snapshot, but with its
        /// own racePlayerParamSnapShotId counter.
        /// </summary>
        public delegate void OnRacePlayerParamSnapShotEventHandler(float raceLapTime, List<PlayerParamSnapShot> list);

        /// <summary>
        /// 計測点 UI(1Hz)
        /// onRaceSnapShot
        /// </summary>
        public event OnRaceSnapShotEventHandler OnRaceSnapShot = _ => { };
        /// <summary>
        /// OnRaceSnapShot is raised for every race snapshot sent by another player. Unlike the
        /// position and param snapshots, it has no id ordering check, so repeated or out-of-order
        /// snapshots all reach subscribers.
        /// </summary>
        public delegate void OnRaceSnapShotEventHandler(RaceSnapShot raceSnapShot);

        /// <summary>
        /// レース中断設定
        /// OnRaceSuspend
        /// </summary>
        public event OnRaceSuspendEventHandler OnRaceSuspend = delegate { };
        /// <summary>
        /// eventFork itself leaves IsRaceSuspend unchanged when a suspend or resume packet arrives.
        /// The gameHost.Update step in Update stops only once IsRaceSuspend has been set to true
        /// through its public setter.
        /// </summary>
        public delegate void OnRaceSuspendEventHandler(int userId, float suspendSec);

        /// <summary>
        /// レース再開
        /// OnRaceResume
        /// </summary>
        public event OnRaceResumeEventHandler OnRaceResume = delegate { };
        public delegate void OnRaceResumeEventHandler();

        /// <summary>
        /// サーバ接続確認
        /// OnPlayerKeepAlive
        /// </summary>
        public event OnPlayerKeepAliveEventHandler OnPlayerKeepAlive = _ => { };
        /// <summary>
        /// OnPlayerKeepAlive is raised for keep-alive packets from any player, including this
        /// client, with the sender's id.
        /// </summary>
        public delegate void OnPlayerKeepAliveEventHandler(int userId);

        /// <summary>
        /// レース走行終了設定
        /// OnRaceRunningFinish
        /// </summary>
        public event OnRaceRunningFinishEventHandler OnRaceRunningFinish = delegate { };
        /// <summary>
        /// OnRaceRunningFinish is raised before gameHost.EndRace is called.
        /// </summary>
        public delegate void OnRaceRunningFinishEventHandler();

        /// <summary>
        /// レース終了設定
        /// OnRaceEnd
        /// </summary>
        public event OnRaceEndEventHandler OnRaceEnd = _ => { };
        /// <summary>
        /// OnRaceEnd is raised before Status becomes PlayResult. After that, an
        /// AnnouncePacketGetReady is routed to OnNextRaceStartReady instead of OnRaceGetReady.
        /// </summary>
        public delegate void OnRaceEndEventHandler(RaceEndResultPacket raceEndResultPacket);

        /// <summary>
        /// 有効なプレイヤーから全ての結果表示完了が来た
        /// OnRaceResultEnd
        /// </summary>
        public event OnRaceResultEndEventHandler OnRaceResultEnd = _ => { };
        public delegate void OnRaceResultEndEventHandler(int userId);

        /// <summary>
        /// 決定設定 誰がレースの決定権を持つか知らせる
        /// OnAuthorityConfirm
        /// </summary>
        public event OnAuthorityConfirmEventHandler OnAuthorityConfirm = delegate { };
        /// <summary>
        /// OnAuthorityConfirm is raised only when the confirm packet names this client's userId.
        /// For any other player, the controller sends an AnnouncePacketAuthorityNone naming that
        /// player and the authority type instead of raising an event.
        /// </summary>
        public delegate void OnAuthorityConfirmEventHandler(int userId, RaceConstants.AUTHORITY_TYPE authorityType);

        /// <summary>
        /// 決定権なし設定 誰かが決定権を持っていない
        /// OnAuthorityNone
        /// </summary>
        public event OnAuthorityNoneEventHandler OnAuthorityNone = delegate { };
        /// <summary>
        /// OnAuthorityNone is raised only when the packet's playerId equals this client's userId.
        /// None packets addressed to other players are ignored.
        /// </summary>
        public delegate void OnAuthorityNoneEventHandler(int userId, RaceConstants.AUTHORITY_TYPE authorityType);

        /// <summary>
        /// ゲームオーバー開始通知
        /// OnRaceGameOverReady
        /// </summary>
        public event OnRaceGameOverReadyEventHandler OnRaceGameOverReady = _ => { };
        /// <summary>
        /// OnRaceGameOverReady forwards the playerId of the game-over-ready announcement.
        /// </summary>
        public delegate void OnRaceGameOverReadyEventHandler(int userId);

        /// <summary>
        /// ゲームオーバーが終了した
        /// OnRaceGameOver
        /// </summary>
        public event OnRaceGameOverEventHandler OnRaceGameOver = delegate { };
        public delegate void OnRaceGameOverEventHandler();

        /// <summary>
        /// ゲームオーバーの「コンティニュー」が終了した
        /// OnRaceContinueComplete
        /// </summary>
        public event OnRaceContinueCompleteEventHandler OnRaceContinueComplete = delegate { };
        /// <summary>
        /// OnRaceContinueComplete carries no data and, like the other game-over events, leaves
        /// Status unchanged.
        /// </summary>
        public delegate void OnRaceContinueCompleteEventHandler();

        /// <summary>
        /// (シングル|マルチ)ルームの内、プレイプロック
        /// </summary>
        public enum Mode
        {
            /// <summary>
            /// Initialize uses Single to select SingleConnector with a new SingleServerMock and
            /// SingleCommandCenter. In that case the serverUrl argument is not used.
            /// </summary>
            Single = 0,             //!< シングルプレイ
            /// <summary>
            /// Initialize uses Multi to select MultiConnector, pointed at serverUrl, and
            /// MultiCommandCenter.
            /// </summary>
            Multi = 1               //!< マルチプレイ
        }

        /// <summary>
        /// インスタンス
        /// </summary>
        private static GameController instance = new GameController();

        /// <summary>
        /// コマンドセンターのインスタンス
        /// </summary>
        private CommandCenter commandCenter = null;

        /// <summary>
        /// ゲームホスト
        /// </summary>
        private MonsterDashGameHost gameHost;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private GameController()
        {
        }

        /// <summary>
        /// インスタンスを取得する
        /// </summary>
        public static GameController Instance
        {
            get
            {
                // The instance is created by a static field initializer and the constructor is
                // private. Every caller therefore shares one controller, and its state carries
                // over between Initialize calls unless Initialize overwrites it.
                return instance;
            }
        }

        /// <summary>
        /// ゲームステータスを取得する
        /// </summary>
        ///
        /// <returns>
        /// ゲームステータスのインスタンス
        /// </returns>
        public StatusType Status
        {
            // Status has a public setter. Outside code can move the state machine directly, which
            // changes how eventFork routes AnnouncePacketGetReady and whether Update runs at all.
            get;
            set;
        }

        /// <summary>
        /// 標準ルームにいるかを取得する
        /// </summary>
        public bool IsPlayRoom
        {
            get
            {
                return (this.Status == StatusType.PlayRoom);
            }
        }

        /// <summary>
        /// レース進行中かを取得する
        /// </summary>
        public bool IsPlayRace
        {
            get
            {
                return (this.Status == StatusType.PlayRace);
            }
        }

        /// <summary>
        /// レース結果表示中かを取得する
        /// </summary>
        public bool IsPlayResult
        {
            get
            {
                return (this.Status == StatusType.PlayResult);
            }
        }


        /// <summary>
        /// 全てのレースが終了したかを取得する
        /// </summary>
        public bool IsRaceEnd
        {
            get
            {
                return (this.Status == StatusType.RaceEnd);
            }
        }

        /// <summary>
        /// プレイ中かを取得する
        /// </summary>
        ///
        /// <returns>
        /// プレイ中ならtrue、それ以外はfalse
        /// </returns>
        public bool IsPlay
        {
            get
            {
                // PlayRoom, PlayRace and PlayResult count as playing, and Stop, Idle and RaceEnd
                // do not. This decides whether Start is refused and whether Update does anything.
                return ( IsPlayRoom || IsPlayRace || IsPlayResult );
            }
        }


        /// <summary>
        /// レースを中断しているかを取得する
        /// </summary>
        ///
        /// <returns>
        /// レースを中断しているならtrue、それ以外はfalse
        /// </returns>
        public bool IsRaceSuspend
        {
            // IsRaceSuspend is read only by Update, to skip gameHost.Update. Initialize resets it
            // to false; otherwise only its public setter changes it.
            get;
            set;
        }

        /// <summary>
        /// デバッグプリント
        /// </summary>
        public void debugPrint( string s )
        {
        }

        /// <summary>
        /// プレイヤーIDを取得する。
        /// </summary>
        public int userId
        {
            // userId is compared with packet sender and player ids to tell this client's packets
            // from other players' packets. Initialize does not set it, so it must be assigned
            // before race packets arrive, or own-packet filtering works against the default 0.
            get;
            set;
        }

        /// <summary>
        /// ownerUserId is written only through its public setter. Neither Initialize nor the entry
        /// packet handling assigns it.
        /// </summary>
        public int ownerUserId
        {
            get;
            set;
        }

        /// <summary>
        /// 最新計測位置情報のスナップショットIDを取得する
        /// </summary>
        /// <returns></returns>
        public int racePositionSnapShotId
        {
            // racePositionSnapShotId holds the highest position snapshot id seen for the current
            // race, from any sender. It is reset to 0 by Initialize and by
            // AnnouncePacketRaceStart, and otherwise only increases.
            get;
            private set;
        }

        /// <summary>
        /// 最新計測位置パラメータのスナップショットIDを取得する
        /// </summary>
        /// <returns></returns>
        public int racePlayerParamSnapShotId
        {
            // racePlayerParamSnapShotId is a separate high-water mark for param snapshots. It is
            // reset at the same two points and advanced by the same rules as
            // racePositionSnapShotId.
            get;
            private set;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        ///
        /// <param name="mode">通信するサーバのタイプ</param>
        /// <param name="serverUrl">接続先サーバのURL</param>
        public void Initialize(Mode mode, string serverUrl)
        {
            // The game host is a shared instance, so calling Initialize again replaces its
            // connector and mode rather than creating a new host.
            MonsterDashGameHost gameHost = MonsterDashGameHost.Instance;

            CommandCenter commandCenter;

            Connector connector;
            // モードが動的に変わるので再度接続し直す仕様
            if (mode == Mode.Multi)
            {
                MultiConnector mConnector = MultiConnector.Instance;
                mConnector.ServerUrl = serverUrl;

                commandCenter = MultiCommandCenter.Instance;
                connector = mConnector;
            }
            else
            {
                SingleConnector sConnector = SingleConnector.Instance;
                // Each Initialize in single mode installs a fresh SingleServerMock, so the
                // single-player server starts from a new object every time.
                sConnector.ServerMock = new SingleServerMock();

                commandCenter = SingleCommandCenter.Instance;
                connector = sConnector;
            }

            // The connector is handed to the game host, and IsConnected reads it back from there
            // rather than from a field of this class.
            gameHost.connector = connector;
            gameHost.mode = mode;
            // A new MonsterDashPacketFactory is attached to whichever command center was chosen,
            // replacing any factory set on it before.
            commandCenter.PacketFactory = new MonsterDashPacketFactory();

            // Stop makes IsPlay false, so Update returns immediately until Start is called.
            this.Status = StatusType.Stop;
            this.commandCenter = commandCenter;
            this.gameHost = gameHost;

            this.IsRaceSuspend = false;
            // Both snapshot counters start at 0, so the first snapshot with a positive id is
            // accepted.
            this.racePositionSnapShotId = 0;
            this.racePlayerParamSnapShotId = 0;
        }

        /// <summary>
        /// ゲームを開始する
        /// </summary>
        public void Start()
        {
            // A second Start while already playing only logs a warning. commandCenter.Start is not
            // called again and Status is left unchanged.
            if (this.IsPlay == true)
            {
                Debug.LogWarning("### Already Started.");
                return;
            }

            // commandCenter is null until Initialize has run, so calling Start first fails here
            // with a NullReferenceException.
            commandCenter.Start();

            this.Status = StatusType.PlayRoom;
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        public void Update()
        {
            // When not playing, the whole frame is skipped: no receive, no dispatch, no host step
            // and no parameterless Send.
            if (this.IsPlay == false)
            {
                return;
            }

            commandCenter.Update();

            // 受信したメッセージに応じたイベントを起動する
            Queue<Gallerex.Sdk.Net.Packet> recvPacketQueue = commandCenter.RecvPacketQueue;
            // Every packet in the queue is handled this frame, in dequeue order. A race ready
            // packet handled here sets PlayRace before the host step check below, so
            // gameHost.Update already runs in the same frame.
            while (recvPacketQueue.Count > 0)
            {
                Gallerex.Sdk.Net.Packet packet = recvPacketQueue.Dequeue();
                // Null entries are logged and skipped, which also keeps eventFork's unknown-packet
                // log from calling GetType on null.
                if (packet != null)
                {
                    this.eventFork(packet);
                }
                else
                {
                    Debug.LogWarning("### RECV null Packet");
                }
            }


            // レースが開始していたら中断中以外は更新処理を行う
            if ((this.IsPlayRace == true) && (this.IsRaceSuspend == false))
            {
                // Time.deltaTime is the frame's elapsed seconds. gameHost.Update is given this
                // client's userId together with that step.
                gameHost.Update(userId, Time.deltaTime);
            }

            // The parameterless Send runs last on every playing frame, after dispatch and the host
            // step.
            this.commandCenter.Send();
        }

        /// <summary>
        /// パケット内容に応じたイベントを起動する
        /// </summary>
        ///
        /// <param name="packet">受信したパケット</param>
        private void eventFork(Gallerex.Sdk.Net.Packet packet)
        {
            // Packets are routed by runtime type. A packet of a known category (Command, Message
            // or Announce) whose subtype matches no branch is ignored silently; only packets
            // outside all three categories reach the warning at the end.
            if (packet is CommandPacket)
            {
                if (packet is CommandPacketAuthorityConfirm)
                {
                    CommandPacketAuthorityConfirm commandPacketAuthorityConfirm = (CommandPacketAuthorityConfirm)packet;
                    // debugPrint has an empty body, so all the trace strings built in eventFork
                    // and Send are discarded.
                    debugPrint("CommandPacketAuthorityConfirm : " + commandPacketAuthorityConfirm.playerId + " : "+ commandPacketAuthorityConfirm.authorityType);

                    // Only the client named in the confirm packet raises OnAuthorityConfirm. For
                    // example, with userId 3 and a confirm for player 5, this client sends an
                    // AuthorityNone naming player 5 instead.
                    if ( commandPacketAuthorityConfirm.playerId == userId )
                    {
                        OnAuthorityConfirm( commandPacketAuthorityConfirm.playerId, commandPacketAuthorityConfirm.authorityType );
                    }else{
                        // クライアント間の競合を解消するため、決定権を他のクライアントが貰ったと判断した時点で、
                        // 他の権時を持ったクライアントへ決定権の無効化を提示して実装を無理やり落としにいく
                        AnnouncePacketAuthorityNone announcePacketAuthorityNone = new AnnouncePacketAuthorityNone( commandPacketAuthorityConfirm.playerId, commandPacketAuthorityConfirm.authorityType );
                        Send(announcePacketAuthorityNone);
                    }
                }
            }
            else if (packet is MessagePacket)
            {
                if (packet is MessagePacketConnected)
                {
                    debugPrint("OnConnected");
                    OnConnected();
                }
                else if (packet is MessagePacketPartyRoomNotOpen)
                {
                    debugPrint("OnNotOpenPartyRoom");
                    OnNotOpenPartyRoom();
                }

            }
            else if (packet is AnnouncePacket)
            {
                if (packet is AnnouncePacketPlayerEntry)
                {
                    debugPrint("OnUserEntry");
                    AnnouncePacketPlayerEntry announcePacketPlayerEntry = (AnnouncePacketPlayerEntry)packet;
                    PlayerInfoPacket entryPlayerInfo = announcePacketPlayerEntry.entryPlayerInfoPacket;
                    List<PlayerInfoPacket> allPlayerInfoList = announcePacketPlayerEntry.allPlayerInfoPacketList;
                    // entryPlayerInfoPacket and its playerProfilePacket are dereferenced here
                    // without a null check.
                    int entryUserId = entryPlayerInfo.playerProfilePacket.playerId;
                    OnUserEntry(entryUserId, allPlayerInfoList, announcePacketPlayerEntry.hostPlayerId, announcePacketPlayerEntry.ownerPlayerId);
                }
                else if (packet is AnnouncePacketPlayerLeave)
                {
                    debugPrint("OnUserLeave");
                    AnnouncePacketPlayerLeave announcePacketPlayerLeave = (AnnouncePacketPlayerLeave)packet;
                    OnUserLeave(announcePacketPlayerLeave.leavePlayerId);
                }
                else if (packet is AnnouncePacketShareMultiToken)
                {
                    debugPrint("OnShareMultiToken");
                    AnnouncePacketShareMultiToken announcePacketShareMultiToken = (AnnouncePacketShareMultiToken)packet;
                    OnShareMultiToken(announcePacketShareMultiToken.rsuid, announcePacketShareMultiToken.raceApiMultiToken);
                }
                else if (packet is AnnouncePacketRaceEntryFix)
                {
                    debugPrint("OnRaceEntryFix");
                    AnnouncePacketRaceEntryFix announcePacketRaceEntryFix = (AnnouncePacketRaceEntryFix)packet;
                    OnRaceEntryFix(announcePacketRaceEntryFix.orderPlayerIds);
                }
                else if (packet is AnnouncePacketGetReady)
                {
                    AnnouncePacketGetReady announcePacketGetReady = (AnnouncePacketGetReady)packet;
                    // パーティルームからの次の開始をうける => OnRaceGetReady
                    if (this.IsPlayRoom == true)
                    {
                        debugPrint("OnNextRaceStartReady : isPlayRoom");
                        OnRaceGetReady(announcePacketGetReady.raceSeriesStartResultPacket, announcePacketGetReady.racePacket);

                    }
                    //　レース結果画面からの次へすすむを受ける => OnNextRaceStartReady
                    else if (this.IsPlayResult == true)
                    {
                        debugPrint("OnNextRaceStartReady : isPlayRace");
                        OnNextRaceStartReady(announcePacketGetReady.raceSeriesStartResultPacket, announcePacketGetReady.racePacket);
                    }
                }
                else if (packet is AnnouncePacketRaceReady)
                {
                    debugPrint("OnRaceReady");
                    AnnouncePacketRaceReady announcePacketRaceReady = (AnnouncePacketRaceReady)packet;
                    OnRaceReady(announcePacketRaceReady.playerId);

                    // Status changes after the handler returns. From this frame on, the host step
                    // in Update runs unless IsRaceSuspend is true.
                    Status = StatusType.PlayRace;
                }
                else if (packet is AnnouncePacketPickFirstRunner)
                {
                    debugPrint("OnPickFirstRunner");
                    OnPickFirstRunner();
                }
                else if (packet is AnnouncePacketFirstRunner)
                {
                    debugPrint("OnFirstRunner");
                    AnnouncePacketFirstRunner announcePacketFirstRunner = (AnnouncePacketFirstRunner)packet;
                    OnFirstRunner(announcePacketFirstRunner.playerId, announcePacketFirstRunner.index);
                }
                else if (packet is AnnouncePacketNpcFirstRunner)
                {
                    debugPrint("OnNpcFirstRunner");
                    AnnouncePacketNpcFirstRunner announcePacketFirstRunner = (AnnouncePacketNpcFirstRunner)packet;
                    OnNpcFirstRunner(announcePacketFirstRunner.playerId, announcePacketFirstRunner.index);
                }
                else if (packet is AnnouncePacketRaceCountDown)
                {
                    debugPrint("OnRaceCountDown");
                    OnRaceCountDown();
                }
                else if (packet is AnnouncePacketRaceStart)
                {
                    debugPrint("OnRaceStart");
                    AnnouncePacketRaceStart announcePacketRaceStart = (AnnouncePacketRaceStart)packet;
                    OnRaceStart(announcePacketRaceStart.playerId);
                    // Resetting to 0 means the new race's first snapshots are accepted even though
                    // their ids are lower than the last ids of the previous race.
                    this.racePositionSnapShotId = 0;
                    this.racePlayerParamSnapShotId = 0;
                    
                }
                else if (packet is AnnouncePacketRaceRunningStart)
                {
                    debugPrint("OnRaceRunningStart");
                    OnRaceRunningStart();
                    // StartRace is called after subscribers have handled OnRaceRunningStart.
                    gameHost.StartRace();

                }
                else if (packet is AnnouncePacketRaceTimeTick)
                {
                    debugPrint("OnRaceTimeTick");
                    AnnouncePacketRaceTimeTick announcePacketRaceTimeTick = (AnnouncePacketRaceTimeTick)packet;
                    // The host clock is only corrected from other players' ticks, and this
                    // client's own ticks are not fed back into it. OnRaceTimeTick below still
                    // fires for every tick.
                    if (announcePacketRaceTimeTick.sendPlayerId != userId)
                    {
                        gameHost.UpdateRaceTime(announcePacketRaceTimeTick.sec);
                    }
                    OnRaceTimeTick( announcePacketRaceTimeTick.sec );

                }
                else if (packet is AnnouncePacketMonsterSkillRequest)
                {
                    AnnouncePacketMonsterSkillRequest announcePacketMonsterSkillRequest = (AnnouncePacketMonsterSkillRequest)packet;
                    OnMonsterSkillRequest(announcePacketMonsterSkillRequest.playerId, announcePacketMonsterSkillRequest.runnerIndex, announcePacketMonsterSkillRequest.isForced);
                }
                else if (packet is AnnouncePacketMonsterSkillResponse)
                {
                    AnnouncePacketMonsterSkillResponse announcePacketMonsterSkillResponse = (AnnouncePacketMonsterSkillResponse)packet;
                    OnMonsterSkill(announcePacketMonsterSkillResponse.playerId, announcePacketMonsterSkillResponse.runnerIndex, announcePacketMonsterSkillResponse.isAvailable, announcePacketMonsterSkillResponse.isForced, announcePacketMonsterSkillResponse.targetPlayerIdList, announcePacketMonsterSkillResponse.RandomSkillParameter);
                }
                else if (packet is AnnouncePacketMonsterSwitch)
                {
                    debugPrint("OnMonsterSwitch");
                    AnnouncePacketMonsterSwitch announcePacketMonsterSwitch = (AnnouncePacketMonsterSwitch)packet;
                    OnMonsterSwitch(announcePacketMonsterSwitch.playerId, announcePacketMonsterSwitch.outMonsterId, announcePacketMonsterSwitch.inMonsterId, announcePacketMonsterSwitch.isForced);
                }
                else if (packet is AnnouncePacketMonsterStatus)
                {
                    debugPrint("OnMonsterStatus");
                    AnnouncePacketMonsterStatus announcePacketMonsterStatus = (AnnouncePacketMonsterStatus)packet;
                    OnMonsterStatus(announcePacketMonsterStatus.playerId, announcePacketMonsterStatus.monsterId, announcePacketMonsterStatus.monsterStatus);
                }
                else if (packet is AnnouncePacketStartDash)
                {
                    debugPrint("OnMonsterStartDash");
                    AnnouncePacketStartDash announcePacketStartDash = (AnnouncePacketStartDash)packet;
                    OnMonsterStartDash(announcePacketStartDash.playerId, announcePacketStartDash.startDashTime);
                }
                else if (packet is AnnouncePacketNiceTouch)
                {
                    debugPrint("OnMonsterNiceTouch");
                    AnnouncePacketNiceTouch announcePacketNiceTouch = (AnnouncePacketNiceTouch)packet;
                    OnMonsterNiceTouch(announcePacketNiceTouch.playerId, announcePacketNiceTouch.position);
                }
                else if (packet is AnnouncePacketCheckPointItem)
                {
                    debugPrint("OnMonsterCheckPointItem");
                    AnnouncePacketCheckPointItem announcePacketCheckPointItem = (AnnouncePacketCheckPointItem)packet;
                    OnMonsterCheckPointItem(announcePacketCheckPointItem.playerId, announcePacketCheckPointItem.checkPointIndex, announcePacketCheckPointItem.checkPointId, announcePacketCheckPointItem.slotId, announcePacketCheckPointItem.effectTargetPlayerId, announcePacketCheckPointItem.targetPlayerIdList);
                }
                else if (packet is AnnouncePacketPlayerRaceResult)
                {
                    debugPrint("OnPlayerRaceResult");
                    AnnouncePacketPlayerRaceResult announcePacketPlayerRaceResult = (AnnouncePacketPlayerRaceResult)packet;
                    OnPlayerRaceResult(announcePacketPlayerRaceResult.playerId, announcePacketPlayerRaceResult.raceRank, announcePacketPlayerRaceResult.raceResultCode, announcePacketPlayerRaceResult.raceLapTime);
                }
                else if (packet is AnnouncePacketRaceRunningFinish)
                {
                    debugPrint("OnRaceRunningFinish");
                    OnRaceRunningFinish();
                    // EndRace is also called when the series end result arrives, so a series can
                    // make the host end the race twice.
                    gameHost.EndRace();

                }
                else if (packet is AnnouncePacketRaceEndResult)
                {
                    debugPrint("OnRaceEnd");
                    AnnouncePacketRaceEndResult announcePacketRepaceEndResult = (AnnouncePacketRaceEndResult)packet;
                    OnRaceEnd(announcePacketRepaceEndResult.raceEndResultPacket);
                    // Setting PlayResult keeps IsPlay true, so packets are still pumped while
                    // results are shown.
                    Status = StatusType.PlayResult;
                    
                }
                else if (packet is AnnouncePacketRaceResultEnd)
                {
                    debugPrint("OnRaceResultEnd ");
                    AnnouncePacketRaceResultEnd announcePacketRaceResultEnd = (AnnouncePacketRaceResultEnd)packet;
                    OnRaceResultEnd(announcePacketRaceResultEnd.playerId);
                }
                else if (packet is AnnouncePacketNextRaceReady)
                {
                    debugPrint("OnNextRaceReady");
                    OnNextRaceReady();
                }
                else if (packet is AnnouncePacketRaceSeriesEndResult)
                {
                    debugPrint("OnRaceSeriesEnd");
                    AnnouncePacketRaceSeriesEndResult announcePacketRaceEndResult = (AnnouncePacketRaceSeriesEndResult)packet;
                    OnRaceSeriesEnd(announcePacketRaceEndResult.raceSeriesEndResultPacket);

                    gameHost.EndRace();

                    // RaceEnd makes IsPlay false, so no further packets are dispatched until Start
                    // is called again.
                    Status = StatusType.RaceEnd;
                    
                }
                else if (packet is AnnouncePacketRacePlayerPositionSnapShot)
                {
                    debugPrint("OnRacePositionSnapShot");
                    AnnouncePacketRacePlayerPositionSnapShot announcePacketRacePlayerPositionSnapShot = (AnnouncePacketRacePlayerPositionSnapShot)packet;

                    // Snapshots this client sent itself only advance the counter; they are not
                    // raised as an event. The counter is shared across all senders. Example: with
                    // a last id of 5, an own snapshot 7 sets it to 7; another player's snapshot 6
                    // is then dropped because 6 is not greater than 7; and a snapshot 8 from
                    // another player is raised, setting it to 8.
                    if (announcePacketRacePlayerPositionSnapShot.sendPlayerId == userId)
                    {
                        if ( announcePacketRacePlayerPositionSnapShot.snapShotId > racePositionSnapShotId )
                        {
                            this.racePositionSnapShotId = announcePacketRacePlayerPositionSnapShot.snapShotId;
                        }
                    }
                    else if ( announcePacketRacePlayerPositionSnapShot.snapShotId > racePositionSnapShotId )
                    {
                        OnRacePlayerPositionSnapShot(announcePacketRacePlayerPositionSnapShot.raceLapTime, announcePacketRacePlayerPositionSnapShot.snapShotList );
                        this.racePositionSnapShotId = announcePacketRacePlayerPositionSnapShot.snapShotId;
                    }
                }
                else if (packet is AnnouncePacketRacePlayerParamSnapShot)
                {
                    debugPrint("OnRaceParamSnapShot");
                    AnnouncePacketRacePlayerParamSnapShot announcePacketRacePlayerParamSnapShot = (AnnouncePacketRacePlayerParamSnapShot)packet;

                    // This follows the same own-versus-others rule as the position snapshot, but
                    // checks only against racePlayerParamSnapShotId, so the two streams never
                    // suppress each other.
                    if (announcePacketRacePlayerParamSnapShot.sendPlayerId == userId)
                    {
                        if (announcePacketRacePlayerParamSnapShot.snapShotId > racePlayerParamSnapShotId)
                        {
                            this.racePlayerParamSnapShotId = announcePacketRacePlayerParamSnapShot.snapShotId;
                        }
                    }
                    else if (announcePacketRacePlayerParamSnapShot.snapShotId > racePlayerParamSnapShotId)
                    {
                        OnRacePlayerParamSnapShot(announcePacketRacePlayerParamSnapShot.raceLapTime, announcePacketRacePlayerParamSnapShot.snapShotList);
                        this.racePlayerParamSnapShotId = announcePacketRacePlayerParamSnapShot.snapShotId;
                    }
                }
                else if (packet is AnnouncePacketRaceSnapShot)
                {
                    debugPrint("OnRaceSnapShot");
                    AnnouncePacketRaceSnapShot announcePacketRaceSnapShot = (AnnouncePacketRaceSnapShot)packet;

                    // Only the sender check applies here. There is no id counter, so every race
                    // snapshot from another player is passed on.
                    if ( announcePacketRaceSnapShot.sendPlayerId != userId ){
                        OnRaceSnapShot(announcePacketRaceSnapShot.snapShot);
                    }
                }
                else if (packet is AnnouncePacketRaceSuspend)
                {
                    debugPrint("OnRaceSuspend");
                    AnnouncePacketRaceSuspend announcePacketRaceResult = (AnnouncePacketRaceSuspend)packet;
                    OnRaceSuspend(announcePacketRaceResult.playerId, announcePacketRaceResult.suspendSec);
                }
                else if (packet is AnnouncePacketRaceResume)
                {
                    debugPrint("OnRaceResume");
                    OnRaceResume();
                }
                else if (packet is AnnouncePacketPlayerKeepAlive)
                {
                    debugPrint("OnPlayerKeepAlive");
                    AnnouncePacketPlayerKeepAlive announcePacketRaceResult = (AnnouncePacketPlayerKeepAlive)packet;
                    OnPlayerKeepAlive(announcePacketRaceResult.playerId);
                }
                else if (packet is AnnouncePacketAuthorityNone)
                {
                    debugPrint("OnAuthorityNone");
                    AnnouncePacketAuthorityNone announcePacketAuthorityNone = (AnnouncePacketAuthorityNone)packet;
                    // AuthorityNone packets addressed to other players are dropped, so
                    // OnAuthorityNone fires only for this client.
                    if ( userId == announcePacketAuthorityNone.playerId)
                    {
                        OnAuthorityNone(announcePacketAuthorityNone.playerId, announcePacketAuthorityNone.authorityType);
                    }
                }
                else if (packet is AnnouncePacketRaceGameOverReady)
                {
                    debugPrint("OnRaceGameOverReady");
                    AnnouncePacketRaceGameOverReady announcePacketRaceGameOverReady = (AnnouncePacketRaceGameOverReady)packet;
                    OnRaceGameOverReady(announcePacketRaceGameOverReady.playerId);
                }
                else if (packet is AnnouncePacketRaceGameOver)
                {
                    debugPrint("OnRaceGameOver");
                    OnRaceGameOver();
                }
                else if (packet is AnnouncePacketRaceContinueComplete)
                {
                    debugPrint("OnRaceContinueComplete");
                    OnRaceContinueComplete();
                }

            }
            else
            {
                // packet is non-null here because Update skips null entries before calling
                // eventFork.
                Debug.LogWarning("### eventFork: Unknown packet -> " + packet.GetType().ToString());
            }

        }

        /// <summary>
        /// パケットを送る
        /// </summary>
        ///
        /// <param name="packet">送るパケット</param>
        public void Send(Gallerex.Sdk.Net.Packet packet)
        {
            debugPrint("### Send: " + packet.ToJson());

            // This goes straight to the command center, which is null before Initialize, so Send
            // must not be called earlier.
            commandCenter.Send(packet);
        }

        /// <summary>
        /// リソースを解放する。
        /// </summary>
        public void Dispose()
        {
            // Each null check lets Dispose run before Initialize. The singleton itself remains,
            // and a later Initialize installs the command center and game host again.
            if (commandCenter != null)
            {
                commandCenter.Dispose();
            }

            if (gameHost != null)
            {
                gameHost.Dispose();
            }
        }

        /// <summary>
        /// 接続できているかを調べる
        /// </summary>
        /// <returns></returns>
        public bool IsConnected()
        {
            // Before Initialize there is no game host, so this reports not connected instead of
            // failing.
            if (gameHost == null)
            {
                return false;
            }

            Connector connector = gameHost.connector;
            // The answer comes from the connector currently on the game host, which is the one
            // Initialize last installed unless other code replaced it.
            return connector.IsConnected();
        }
    }

}
