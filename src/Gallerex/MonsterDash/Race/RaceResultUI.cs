/*
 * Shows the end-of-race result screen for single, multi and party play, and moves through it by a
 * chain of animation-event callbacks. Initialize reads the cached end-of-race packets. It then
 * shows either the user's clear time with winning runner animations or a ranked player list,
 * counts reward boxes and starts the opening clip. OnStartEffectEndEvent, OnRateEffectEndEvent,
 * OnBoxEffectEndEvent and the multi-result handlers then each pick the next clip from play type,
 * clear status and reward box, until the mode reaches a waiting state. In those states TapNextProc
 * and the countdown in Update either hand control to raceUI or announce readiness to other players
 * through the race manager. The mode field and the isMultiReady and isGameOverReady flags are
 * shared state that keep each readiness packet from being sent twice.
 */
using System.Collections.Generic;
using Gallerex.Coffee.UI;
using Gallerex.MonsterDash.Api.Data;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Common.Receiver;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Race;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.NguiEx;
using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
	public class RaceResultUI : MonoBehaviour {

		[SerializeField] private RaceUI raceUI;

		[SerializeField] private UILabel titleParam;			// タイトル文言
		[SerializeField] private GameObject playerRankListObject;
		/// <summary>
		/// Rows are filled by index in sorted result order, so the list needs at least as many
		/// entries as raceResultList and raceAfterResultList.
		/// </summary>
		[SerializeField] private List<PlayerRank> playerRankList;

		[SerializeField] private GetBonusParts getBounsParts;

		[SerializeField] private GameObject singleObject;
		[SerializeField] private GameObject multiObject;

		[SerializeField] private UILabel clearTimeParam;		// クリアタイム

		[SerializeField] private GameObject roundClearObject;
		[SerializeField] private GameObject notClearObject;

		[SerializeField] private SkeletonAnimation skeltonAnimation;
		/// <summary>
		/// Slot 0 of each party list is always the user's runner; the following slots go to
		/// teammates in the order they appear in raceManager.Players.
		/// </summary>
		[SerializeField] private List<SkeletonAnimation> party2SkeltonAnimationList;
		[SerializeField] private List<SkeletonAnimation> party3SkeltonAnimationList;
		[SerializeField] private GameObject singleSkeltonAnimationObject;
		[SerializeField] private GameObject party2SkeltonAnimationObject;
		[SerializeField] private GameObject party3SkeltonAnimationObject;
		[SerializeField] private GameObject tapNextObject;

		[SerializeField] private Animator animator;
		[SerializeField] private Animator clearBoxAnimator;

		[SerializeField] private GameObject readyTimerObject;				// 準備完了待ちタイマーオブジェクト
		[SerializeField] private UILabel readyTimerParam;						// 準備完了待ちタイマー文言

		[SerializeField] private PlayTypeCode playType;							// ゲームタイプ
		/// <summary>
		/// These serialized defaults only matter until Initialize overwrites them from the local
		/// player's detail packet.
		/// </summary>
		[SerializeField] private RaceStatusCode raceStatus = RaceStatusCode.CLEAR;					// レース成功状態
		[SerializeField] private RaceClearRateCode raceCleaRate = RaceClearRateCode.NONE; // レースクリア状態
		[SerializeField] private RewardBoxTypeCode rewardBoxTypeCode;								// 報酬宝箱タイプコード

		[SerializeField] private RaceSeriesStatusCode raceSeriesStatusCode = RaceSeriesStatusCode.RESULT;	// 連戦状態

		public enum Mode {
			Invalid = -1,
			Wait = 0,
			Start,
			MultiWait,
			PartyWait,
		}
		/// <summary>
		/// Invalid and Start make TapNextProc ignore taps; only Wait, MultiWait and PartyWait
		/// accept them, and Update acts only in MultiWait and PartyWait.
		/// </summary>
		private Mode mode = Mode.Invalid;  			// 表示モード

		// -----------------------------------------------
		//
		// -----------------------------------------------
		private RaceManager raceManager;
		private RaceEndResultPacket resultPacket;
		private RaceEndResultDetailPacket resultDetailPacket;
		private List<RaceTeamPacket> raceTeamList;
		private List<RaceResultPacket> raceResultList;
		/// <summary>
		/// The before list is null-checked at each lookup, so a missing list gives a null before
		/// entry for every row.
		/// </summary>
		private List<RaceSeriesResultEntity> raceBeforeResultList;
		private List<RaceSeriesResultEntity> raceAfterResultList;

		// 獲得した宝箱数(リストア時使用)
		private int bronzeBoxNum = 0;
		/// <summary>
		/// Start from the counts in the race status packet, are lowered once on a suspended-race
		/// restore, and are raised by OnBoxEffectEndEvent when a box is awarded.
		/// </summary>
		private int silverBoxNum = 0;
		private int goldBoxNum = 0;
		private int platinumBoxNum = 0;

		/// <summary>
		/// Seconds left, reduced by Time.deltaTime each frame in Update; the "0" format rounds, so
		/// 9.6 shows as "10" and 0.4 as "0".
		/// </summary>
		private float multiReadyTimer;			// レース連戦動作準備完了待ちタイマー
		private bool isMultiReady = false;		// 自分が連戦準備OKボタンを押しているか。
		private bool isGameOverReady = false;	// 自分がゲームオーバー準備OKボタンを押しているか。

		private CommonUIManager commonUIManager;

		// -----------------------------------------------
		//
		// -----------------------------------------------
		private void Awake()
		{
			// Keeps Update and TapNextProc inert until Initialize and the animation callbacks set
			// a real mode.
			mode = Mode.Invalid;
		}

		// -----------------------------------------------
		//
		// -----------------------------------------------
		private void Start()
		{
			commonUIManager = CommonUIManager.Instance;
		}

		// -----------------------------------------------
		//
		// -----------------------------------------------
		private void Update()
		{
			switch( mode ) {
				case Mode.MultiWait:
					// 0秒を超えてていたら経過した分をマイナスしていく
					if( multiReadyTimer <= 0 ){
						// On expiry the timer is clamped to 0 so the label reads "0". If the user
						// never tapped, readiness is announced for them, and the next race starts
						// either way. For example, a 10-second timer at 60 fps expires after about
						// 600 frames.
						multiReadyTimer = 0;

						if (!isMultiReady) {
							AnnouncePacketRaceResultEnd packet = new AnnouncePacketRaceResultEnd(raceManager.GetUserPlayer().PlayerId);
							raceManager.SendPacket(packet);
							isMultiReady = true;
						}
						raceUI.StartNextRace(true);
						mode = Mode.Wait;
					}else{
						multiReadyTimer -= Time.deltaTime;
					}

					// Runs every frame, so each row switches to the ready state as soon as its
					// player reports having finished viewing results.
					foreach (PlayerRank playerRank in playerRankList) {
						if (raceManager.Players.Find(x=>x.PlayerId == playerRank.PlayerId).isRaceResultEnd){
							playerRank.MultiReadyOk();
						}
					}
					readyTimerParam.text = multiReadyTimer.ToString( "0" );
					break;

				case Mode.PartyWait:
					// When the series has ended, SetMultiReadyTimer never started a countdown, so
					// Update stops here and the party waits for a tap instead.
					if(raceSeriesStatusCode == RaceSeriesStatusCode.RESULT){
						return;
					}
					// 0秒を超えてていたら経過した分をマイナスしていく
					if( multiReadyTimer <= 0 ){
						multiReadyTimer = 0;

						// A cleared party races on. A failed one sends a game-over ready packet
						// once and shows the indicator, which OnHideIndicator later hides. The
						// mode then becomes Invalid, so the countdown stops.
						if (raceStatus == RaceStatusCode.CLEAR) {
							if (!isMultiReady) {
								AnnouncePacketRaceResultEnd packet = new AnnouncePacketRaceResultEnd(raceManager.GetUserPlayer().PlayerId);
								raceManager.SendPacket(packet);
								isMultiReady = true;
							}
							raceUI.StartNextRace(true);
							mode = Mode.Wait;
						}else{
							if (!isGameOverReady) {
								AnnouncePacketRaceGameOverReady packet = new AnnouncePacketRaceGameOverReady(raceManager.GetUserPlayer().PlayerId);
								raceManager.SendPacket(packet);
								commonUIManager.IndicatorUI.Show();
								isGameOverReady = true;
							}
							mode = Mode.Invalid;
						}
					}else{
						multiReadyTimer -= Time.deltaTime;
					}

					foreach (PlayerRank playerRank in playerRankList) {
						var player = raceManager.Players.Find(x=>x.PlayerId == playerRank.PlayerId);
						// Rows whose player is no longer in raceManager.Players are also put into
						// the ready state, so a departed player cannot leave a row waiting.
						if(player != null){
							if (raceManager.Players.Find(x=>x.PlayerId == playerRank.PlayerId).isRaceResultEnd){
								playerRank.MultiReadyOk();
							}
						}else{
							// リストで紐付けた選手が見つからなかったら非表示にしちゃう。
							playerRank.MultiReadyOk();
						}
					}
					readyTimerParam.text = multiReadyTimer.ToString( "0" );
					break;
			}
		}

		// -----------------------------------------------
		//
		// -----------------------------------------------
		public void End()
		{
			// Returns the screen animator to its idle clip.
			animator.Play("Wait");
		}

		// -----------------------------------------------
		// レース結果画面
		// -----------------------------------------------
		public void Initialize()
		{
			raceManager = RaceManager.Instance;

			tapNextObject.SetActive( false );

			// 呼び出し
			resultPacket = RaceDataCache.GetInstance().RaceEndResult;
			// Only the local player's detail packet drives status, clear rate, reward box and
			// series status below.
			resultDetailPacket = resultPacket.GetRaceEndResultDetailPacket(PlayerObject.getInstance().PlayerId);

			playType = raceManager.PlayType;
			RacePacket race = RaceDataCache.GetInstance().Race;
			RaceSeriesStartResultPacket raceSeriesStartRestult = RaceDataCache.GetInstance().RaceSeriesStartResult;
			raceTeamList = race.raceTeamPacketList;
			raceResultList = resultDetailPacket.raceResultPacketList;
			raceBeforeResultList = resultPacket.beforeRaceSeriesResultEntityList;
			raceAfterResultList = resultPacket.afterRaceSeriesResultEntityList;

			// タイトル
			string str = ExLocalization.Get("Race_Result_Header1");
			// roundId is zero-based, so roundId 2 in a five-round series gives the round word
			// followed by "3/5".
			str = ReplaceTagText.ReplaceText(str, "[RaceRoundNo]", (ExLocalization.Get("Race_Result_Round") + (race.roundId + 1) + "/" + raceSeriesStartRestult.allRoundNum));
			titleParam.text = str;

			raceStatus = resultDetailPacket.raceStatusCode;
			raceCleaRate = resultDetailPacket.raceClearRateCode;
			rewardBoxTypeCode = resultDetailPacket.rewardBoxTypeCode;
			raceSeriesStatusCode = resultDetailPacket.raceSeriesStatusCode;


			// Single or party clears show the user's own time and winning runners. Multi play and
			// every failed race show the ranked list instead.
			if ((playType == PlayTypeCode.SINGLE || playType == PlayTypeCode.PARTY) && raceStatus == RaceStatusCode.CLEAR) {

				// ランキングを非表示
				playerRankListObject.SetActive(false);

				//
				RaceResultPacket ret = raceResultList.Find(packet => packet.playerId == raceManager.GetUserPlayer().PlayerId);
				// Assumes the user has an entry in the results; a time-over result shows a
				// localized text in place of a lap time.
				if( ret.raceResultCode == RaceResultCode.TIME_OVER ) {
					clearTimeParam.text = ExLocalization.Get("Raca_Result_TimeOver");
				}else {
					clearTimeParam.text = LapTime.ConverLapTime(ret.timeRecord);
				}

				//
				ResourceManager mResourceManager = ResourceManager.Instance;
				if (playType == PlayTypeCode.SINGLE) {
					MonsterMasterPacket masterPacket = raceManager.GetUserPlayer().Runner.MonsterMasterPacket;
					// The resource key pads the model id to five digits, so model id 42 gives
					// "m00042_SkeletonData".
					string strModelId = "m" + masterPacket.modelId.ToString("D5");
					string key = strModelId + "_SkeletonData";
					// Only an asset whose load state is END is applied. Reset, a looping win
					// animation on track 0 and an immediate Update make the first drawn frame
					// already show the pose.
					if (mResourceManager.GetLoadState(key) == ResourceManager.LoadState.END) {
						skeltonAnimation.skeletonDataAsset = mResourceManager.GetObject(key) as SkeletonDataAsset;
						skeltonAnimation.Reset();
						skeltonAnimation.state.SetAnimation(0, Player.RUNNER_ANIMATION_WIN, true);
						skeltonAnimation.Update();
					} else {
						Debug.Log("error load faild : " + key);
					}

					party2SkeltonAnimationObject.SetActive(false);
					party3SkeltonAnimationObject.SetActive(false);
				} else {
					// 自分の情報を取得
					Player userPlayer = raceManager.GetUserPlayer();

					// ステージ情報を取得
					var stageId = RaceEntryDataCache.GetInstance().stageId;
					var stagePacket = StageDataContainer.GetInstance().StagePacketDictionary[stageId];
					List<SkeletonAnimation> skeltonList;
					// CPU_2_VS_PLAYER_2 stages use the two-slot list; every other party type uses
					// the three-slot list.
					if (stagePacket.partyTypeCode == PartyTypeCode.CPU_2_VS_PLAYER_2) {
						skeltonList = party2SkeltonAnimationList;
					} else {
						skeltonList = party3SkeltonAnimationList;
					}
					// Starts at 1 because slot 0 is reserved for the user. With the user and two
					// teammates in one group, the teammates take slots 1 and 2 in Players order,
					// whatever the user's position.
					int startIndex = 1;

					foreach (Player player in raceManager.Players) {
						// 自分のグループのみ表示する
						if (player.RaceGroupCode == userPlayer.RaceGroupCode) {
							MonsterMasterPacket masterPacket = player.Runner.MonsterMasterPacket;
							string strModelId = "m" + masterPacket.modelId.ToString("D5");
							string key = strModelId + "_SkeletonData";

							SkeletonAnimation performer;

							if (player.PlayerId == userPlayer.PlayerId) {
								performer = skeltonList[0];
							} else {
								performer = skeltonList[startIndex++];
							}

							// Unlike the single case, an asset that is not loaded is skipped
							// without a log, leaving that slot's previous data.
							if (mResourceManager.GetLoadState(key) == ResourceManager.LoadState.END) {
								performer.skeletonDataAsset = mResourceManager.GetObject(key) as SkeletonDataAsset;
								performer.Reset();
								performer.state.SetAnimation(0, Player.RUNNER_ANIMATION_WIN, true);
								performer.Update();
							}
						}
					}
					singleSkeltonAnimationObject.SetActive(false);
				}
			}else{
				playerRankListObject.SetActive(true);

				// Sorts ascending by the numeric result code, so row i shows the i-th result;
				// teams are matched by course lane here.
				raceResultList.Sort( ( a, b ) => (int)a.raceResultCode - (int)b.raceResultCode );

				for( int i = 0; i < raceResultList.Count; i++ ){
					RaceTeamPacket teamPacket = raceTeamList.Find( packet => packet.courseLaneCode == raceResultList[i].courseLaneCode );

					RaceSeriesResultEntity beforePointPacket = null;
					if(raceBeforeResultList != null){
						beforePointPacket = raceBeforeResultList.Find( x => x.playerId == raceResultList[i].playerId );
					}

					RaceSeriesResultEntity afterPointPacket = raceAfterResultList.Find( x => x.playerId == raceResultList[i].playerId );

					playerRankList[i].Initialize( playType, raceResultList[i], beforePointPacket, afterPointPacket, teamPacket, false );
				}
			}

			// 報酬情報
			foreach( RaceStatusPacket packet in race.raceStatusPacketList ) {
				// Only the local player's status packet with a box list is counted; each count is
				// the number of matching entries in that list.
				if( packet.playerId == PlayerObject.getInstance().PlayerId && packet.rewardBoxTypeCodeList != null) {
					// 獲得した宝箱数を数える
					bronzeBoxNum   = packet.rewardBoxTypeCodeList.FindAll( box => box == RewardBoxTypeCode.BRONZE_SMALL ).Count;
					silverBoxNum   = packet.rewardBoxTypeCodeList.FindAll( box => box == RewardBoxTypeCode.SILVER_SMALL ).Count;
					goldBoxNum     = packet.rewardBoxTypeCodeList.FindAll( box => box == RewardBoxTypeCode.GOLD_SMALL ).Count;
					platinumBoxNum = packet.rewardBoxTypeCodeList.FindAll( box => box == RewardBoxTypeCode.PLATINUM_SMALL ).Count;
				}
			}

			// On a suspended-race restore the box from this race is already in the list. It is
			// taken back once here because OnBoxEffectEndEvent adds it again when the box
			// animation replays. The flag is then cleared so this happens only once.
			GlobalParameter globalParam = GlobalParameter.Instance;
            // 一時中断中フラグが立っている場合
			if (globalParam.isRaceSuspend) {
                // 進行中のレース の場合
				if (playType == PlayTypeCode.SINGLE && raceStatus == RaceStatusCode.CLEAR){
                    // 中断したレースの宝箱を獲得前に戻す
                    switch (rewardBoxTypeCode){
                        case RewardBoxTypeCode.BRONZE_SMALL:
                            bronzeBoxNum--;
                            break;
                        case RewardBoxTypeCode.SILVER_SMALL:
                            silverBoxNum--;
                            break;
                        case RewardBoxTypeCode.GOLD_SMALL:
                            goldBoxNum--;
                            break;
                        case RewardBoxTypeCode.PLATINUM_SMALL:
                            platinumBoxNum--;
                            break;
                    }
				}
                // 一時中断中フラグ降ろす
				globalParam.isRaceSuspend = false;
			}

			// Friend multi races show no bonus box panel; all other cases show the current counts
			// without the get animation.
			if(playType == PlayTypeCode.MULTI && RaceDataCache.GetInstance().RaceSeriesStartResult.isFriend){
				getBounsParts.Hide();
			} else {
				// 報酬箱所持状態表示
				getBounsParts.Show( false, platinumBoxNum, goldBoxNum, silverBoxNum, bronzeBoxNum, GetBonusParts.StartType.WAIT );
			}

			// The object must be active before StartCoroutine, since Unity cannot start a
			// coroutine on an inactive GameObject.
			gameObject.SetActive( true );
			// 背景
			StartCoroutine(raceManager.Course.LoadBackGround(race.coursePacket));
			animator.Play( "Wait" );
			// Every branch sets Start, so taps are ignored until the animation callbacks reach a
			// wait mode.
			switch( playType ) {
				case PlayTypeCode.SINGLE:
					if (raceStatus == RaceStatusCode.CLEAR) {
						mode = Mode.Start;
						SoundManager.Instance.PlaySe( "se60" );
						// A seSetId of -1 means the runner has no voice set. Otherwise the voice
						// key is the prefix, the five-digit set id, "_" and the result voice
						// type's number.
						if (raceManager.GetUserPlayer().Runner.MonsterMasterPacket.seSetId != -1) {
							SoundManager.Instance.PlaySe(
								RaceConstants.VOICE_PREFIX + raceManager.GetUserPlayer().Runner.MonsterMasterPacket.seSetId.ToString("D5") + "_" + (int)VoiceType.RACERESULT);
						}
						animator.Play( "resultSingleClearStart"  );
						clearBoxAnimator.Play( "Wait" );
					} else {
						mode = Mode.Start;
						SoundManager.Instance.PlaySe( "se61" );
						animator.Play( "resultSingleNotClearStart" );
						clearBoxAnimator.Play( "Wait" );
					}

					singleObject.SetActive( true );
					multiObject.SetActive( false );
					break;

				case PlayTypeCode.MULTI:
					singleObject.SetActive( false );
					multiObject.SetActive( true );
					readyTimerObject.SetActive( false );
					isMultiReady = false;

					mode = Mode.Start;
					animator.Play( "resultMultiStart" );
					clearBoxAnimator.Play( "Wait" );
					break;

				case PlayTypeCode.PARTY:
					readyTimerObject.SetActive( false );

					if (raceStatus == RaceStatusCode.CLEAR) {
						mode = Mode.Start;
						SoundManager.Instance.PlaySe( "se60" );
						if (raceManager.GetUserPlayer().Runner.MonsterMasterPacket.seSetId != -1) {
							SoundManager.Instance.PlaySe(
								RaceConstants.VOICE_PREFIX + raceManager.GetUserPlayer().Runner.MonsterMasterPacket.seSetId.ToString("D5") + "_" + (int)VoiceType.RACERESULT);
						}
						animator.Play( "resultSingleClearStart"  );
						clearBoxAnimator.Play( "Wait" );
					} else {
						isGameOverReady = false;
						mode = Mode.Start;
						SoundManager.Instance.PlaySe( "se61" );
						animator.Play( "resultSingleNotClearStart" );
						clearBoxAnimator.Play( "Wait" );
					}
					singleObject.SetActive( true );
					// In party play the multi panel is shown only when the series has ended;
					// otherwise its active state is left unchanged.
					if(raceSeriesStatusCode == RaceSeriesStatusCode.RESULT){
						multiObject.SetActive( true );
					}
					break;
			}

			gameObject.SetActive(true);
		}

		// -----------------------------------------------
		// エフェクト終了時に呼び出される
		// -----------------------------------------------
		public void OnStartEffectEndEvent()
		{
			// The clear clip name carries the clear rate's numeric value, so a rate of 2 plays
			// "resultSingleClearRate2". Passing -1 and 0 restarts the clip on the default layer
			// from its start.
			mode = Mode.Start;

			switch( playType ) {
				case PlayTypeCode.SINGLE:
					if (raceStatus == RaceStatusCode.CLEAR) {
						animator.Play( "resultSingleClearRate" + (int)raceCleaRate, -1, 0 );
					}else{
						animator.Play( "resultSingleNotClearRate", -1, 0 );
					}
					break;

				case PlayTypeCode.MULTI:
					animator.Play( "resultMultiResultStartIn", -1, 0 );
					break;

				case PlayTypeCode.PARTY:
					if (raceStatus == RaceStatusCode.CLEAR) {
						animator.Play( "resultSingleClearRate" + (int)raceCleaRate, -1, 0 );
					}else{
						animator.Play( "resultSingleNotClearRate", -1, 0 );
					}
					break;

			}
		}
		// -----------------------------------------------
		// エフェクト終了時に呼び出される
		// -----------------------------------------------
		public void OnRateEffectEndEvent()
		{
			// A rewardBoxTypeCode of -1 means no box was awarded, so the screen goes straight to
			// waiting. Otherwise the box clip plays and OnBoxEffectEndEvent continues the flow.
			switch( playType ) {
				case PlayTypeCode.SINGLE:
					// 報酬画面を見つけてるかどうか
					if( raceStatus == RaceStatusCode.CLEAR ) {
						// 報酬獲得成否判定
						if ((int)rewardBoxTypeCode == -1) {
							tapNextObject.SetActive(true);
							mode = Mode.Wait;
						} else {
							clearBoxAnimator.Play("resultClearBox" + (int)rewardBoxTypeCode, -1, 0);
						}
					}else{
						tapNextObject.SetActive( true );
						mode = Mode.Wait;
					}
					break;

				case PlayTypeCode.MULTI:
					// && binds tighter than ||, so this reads as (friend multi race) or (no box).
					// Either case skips the box clip and goes to the start-out clip, whose end
					// event is OnMultiResultStartOutEndEvent.
					if(playType == PlayTypeCode.MULTI && RaceDataCache.GetInstance().RaceSeriesStartResult.isFriend || (int)rewardBoxTypeCode == -1){
						animator.Play( "resultMultiResultStartOut", -1, 0 );
					}else{
						clearBoxAnimator.Play( "resultClearBox"+ (int)rewardBoxTypeCode, -1, 0 );
					}
					break;

				case PlayTypeCode.PARTY:
					// 報酬画面を見つけてるかどうか
					if( raceStatus == RaceStatusCode.CLEAR ) {
						// 報酬獲得成否判定
						if ((int)rewardBoxTypeCode == -1) {
							tapNextObject.SetActive(true);
							mode = Mode.PartyWait;
							// Party play waits in PartyWait with a countdown, which
							// SetMultiReadyTimer leaves unset once the series has ended.
							SetMultiReadyTimer(RaceConstants.RESULT_MULTI_READY_TIME);
						} else {
							clearBoxAnimator.Play("resultClearBox" + (int)rewardBoxTypeCode, -1, 0);
						}
					}else{
						tapNextObject.SetActive( true );
						mode = Mode.PartyWait;
						SetMultiReadyTimer(RaceConstants.RESULT_MULTI_READY_TIME);
					}
					break;
			}
		}

		// -----------------------------------------------
		// エフェクト終了時に呼び出される（明示的な呼び出しのみ）
		// -----------------------------------------------
		public void OnBoxEffectEndEvent()
		{
			// Stays "Wait" when the code is none of the four small boxes, so no count changes in
			// that case.
			string boxAnimationStr = "Wait";

			switch( rewardBoxTypeCode ) {
				case RewardBoxTypeCode.BRONZE_SMALL:
					bronzeBoxNum++;
					boxAnimationStr = "GetBronze";
					break;
				case RewardBoxTypeCode.SILVER_SMALL:
					silverBoxNum++;
					boxAnimationStr = "GetSilver";
					break;
				case RewardBoxTypeCode.GOLD_SMALL:
					goldBoxNum++;
					boxAnimationStr = "GetGold";
					break;
				case RewardBoxTypeCode.PLATINUM_SMALL:
					platinumBoxNum++;
					boxAnimationStr = "GetPlatinum";
					break;
			}

			// 報酬箱所持状態表示
			getBounsParts.Show( false, platinumBoxNum, goldBoxNum, silverBoxNum, bronzeBoxNum, GetBonusParts.StartType.WAIT );
			getBounsParts.PlayBoxAnimation( boxAnimationStr );

			switch( playType ) {
				case PlayTypeCode.SINGLE:
					tapNextObject.SetActive(true);
					mode = Mode.Wait;
					break;

				case PlayTypeCode.MULTI:
					animator.Play( "resultMultiResultStartOut", -1, 0 );
					break;

				case PlayTypeCode.PARTY:
					tapNextObject.SetActive( true );
					mode = Mode.PartyWait;
					SetMultiReadyTimer(RaceConstants.RESULT_MULTI_READY_TIME);
					break;
			}
		}

		// -----------------------------------------------
		//
		// -----------------------------------------------
		private void SetMultiReadyTimer( float time )
		{
			// フレンド募集の場合は次レースは始まらないので、何もしない。
			if(raceSeriesStatusCode != RaceSeriesStatusCode.RESULT){
				multiReadyTimer = time;
				readyTimerObject.SetActive( true );
				readyTimerParam.text = multiReadyTimer.ToString( "0" );
			}
		}

		// -----------------------------------------------
		// エフェクト終了時に呼び出される（明示的な呼び出しのみ）
		// -----------------------------------------------
		public void ChangeBoxEffectFinish()
		{
			// Lets TapNextProc accept taps once the box change effect has finished.
			mode = Mode.Wait;
		}

		// -----------------------------------------------
		// 連戦処理
		// -----------------------------------------------
		public void OnMultiResultStartOutEndEvent()
		{
			Debug.Log("raceSeriesStatusCode:" + raceSeriesStatusCode);

			// At series end control passes to the multi result screen and this screen goes inert.
			// Otherwise the rows are rebuilt from the series totals.
			if( raceSeriesStatusCode == RaceSeriesStatusCode.RESULT ) {
				raceUI.StartMultiResult();
				mode = Mode.Invalid;
			} else {
				// Sorts the series entries ascending by result code. Here teams and race results
				// are matched by playerId rather than by course lane as in Initialize.
				raceAfterResultList.Sort( ( a, b ) => (int)a.raceResultCode - (int)b.raceResultCode );
				for( int i = 0; i < raceAfterResultList.Count; i++ ) {
					RaceTeamPacket teamPacket = raceTeamList.Find(x=>x.playerId == raceAfterResultList[i].playerId);
					RaceResultPacket resultPacket = raceResultList.Find(x=>x.playerId == raceAfterResultList[i].playerId);

					RaceSeriesResultEntity beforePointPacket = null;
					if(raceBeforeResultList != null){
						beforePointPacket = raceBeforeResultList.Find( x => x.playerId == raceAfterResultList[i].playerId );
					}

					playerRankList[i].Initialize( playType, resultPacket, beforePointPacket, raceAfterResultList[i], teamPacket,  true );
				}

				animator.Play( "resultMultiResultTotalIn", -1, 0 );
				SoundManager.Instance.PlaySe( "se56" );
			}
		}

		// -----------------------------------------------
		// 合計時間エフェクト終了
		// -----------------------------------------------
		public void OnMultiResultTotalInEndEvent()
		{
			tapNextObject.SetActive( true );
			// Starts the full ready countdown and enters MultiWait so Update counts it down and
			// marks ready players.
			multiReadyTimer = RaceConstants.RESULT_MULTI_READY_TIME;
			readyTimerObject.SetActive( true );
			readyTimerParam.text = multiReadyTimer.ToString( "0" );
			mode = Mode.MultiWait;
		}

		// -----------------------------------------------
		//
		// -----------------------------------------------
		public void TapNextProc()
		{
			// Taps in Invalid or Start mode fall through the outer switch and do nothing, so taps
			// during animations are ignored.
			switch( mode ) {
				case Mode.Wait:
				case Mode.MultiWait:
				case Mode.PartyWait:
					switch( playType )
					{
						case PlayTypeCode.SINGLE:
							if (raceStatus == RaceStatusCode.CLEAR) {
								Debug.Log("raceSeriesStatusCode:" + resultDetailPacket.raceSeriesStatusCode);
								if( raceSeriesStatusCode == RaceSeriesStatusCode.RESULT ) {
									raceUI.StartSingleResult();
								} else {
									raceUI.StartNextRace(true);
								}
							} else {
								raceUI.StartGameOver();
							}

							SoundManager.Instance.PlaySe( "se00" );
							mode = Mode.Invalid;
							break;

						case PlayTypeCode.MULTI:
							// A multi tap only announces readiness once. The mode stays MultiWait,
							// so the countdown in Update still calls StartNextRace when it reaches
							// zero.
							if( !isMultiReady ) {
								SoundManager.Instance.PlaySe( "se00" );
								AnnouncePacketRaceResultEnd packet = new AnnouncePacketRaceResultEnd(raceManager.GetUserPlayer().PlayerId);
								raceManager.SendPacket(packet);
								isMultiReady = true;
							}
							break;

						case PlayTypeCode.PARTY:
							if (raceStatus == RaceStatusCode.CLEAR) {
								if( raceSeriesStatusCode == RaceSeriesStatusCode.RESULT ) {
									raceUI.StartPartyResult();
								} else {
									// 連戦準備OKを他プレイヤーに通知する
									if( !isMultiReady ) {
										SoundManager.Instance.PlaySe( "se00" );
										AnnouncePacketRaceResultEnd packet = new AnnouncePacketRaceResultEnd(raceManager.GetUserPlayer().PlayerId);
										raceManager.SendPacket(packet);
										isMultiReady = true;
									}
									break;
								}
							}else{
								// パーティでゲームオーバー時の処理
								if(raceManager.IsNoContinue){
									raceUI.StartGameOver();
								}else if(raceManager.IsOwnerActive){
									// レースオーナーが生きてる場合はスキップ対象
									if (!isGameOverReady) {
										AnnouncePacketRaceGameOverReady packet = new AnnouncePacketRaceGameOverReady(raceManager.GetUserPlayer().PlayerId);
										raceManager.SendPacket(packet);
										commonUIManager.IndicatorUI.Show();
										isGameOverReady = true;
									}
								}else{
									raceUI.StartGameOver();
								}
							}
							SoundManager.Instance.PlaySe( "se00" );
							mode = Mode.Invalid;
							break;
					}
					break;
			}
		}

		// -----------------------------------------------
		//
		// -----------------------------------------------
		public void OnHideIndicator()
		{
			// Hides the indicator shown when the game-over ready packet is sent from Update or
			// TapNextProc.
			commonUIManager.IndicatorUI.Hide();
		}
	}
}
