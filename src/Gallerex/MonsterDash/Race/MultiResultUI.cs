/*
 * Shows the multi-play standings after a race. Initialize joins the cached race, race end and
 * series end data by playerId and fills one PlayerRank row per player. It also replaces the local
 * player's status and records the player's own rank. A chain of animation events then plays the
 * intro, the result panel and the rank animation, and finally enables taps. TapNextProc passes
 * control to raceUI.StartBonusResult.
 */
namespace Gallerex.MonsterDash.Race {
	using UnityEngine;
	using System;
	using System.Collections.Generic;
	using Gallerex.MonsterDash.Codes;
	using Gallerex.MonsterDash.Common;
	using Gallerex.MonsterDash.Common.Data;
	using Gallerex.MonsterDash.Packet;
	using Gallerex.MonsterDash.Manager;
	using Gallerex.Sdk.NguiEx;

	public class MultiResultUI : MonoBehaviour {
		public enum Mode
		{
			Invalid = -1,
			
			Wait,			//タップリザルト待機中
			Start,			//マルチ称号起動演出
			Effect,			//マルチ称号存在演出
		}

		[SerializeField]
		private RaceUI					raceUI				= null;

		[SerializeField]
		private GameObject				playerRankListObject= null;				//プレイヤー情報親
		[SerializeField]
		private List<PlayerRank>		playerRankList		= null;				//プレイヤー情報

		[SerializeField]
		private Animator				animator			= null;					//結果表示
		[SerializeField]
		private Animator				rankAnimator		= null;					//順位演出
		[SerializeField]
		private GameObject				tapNextObject		= null;					//タップ促
		
		[SerializeField]
		private RaceResultCode			raceResultCode		= RaceResultCode.RANK_1;	//自身の順位

		private Mode					mode				= Mode.Invalid;			//現モード


		void Awake()
		{
			this.mode = Mode.Invalid;
		}
		
		void Start()
		{
		}
		
		void Update()
		{

		}

		//初期化（結果の取得とか行う（マルチ））
		public void Initialize()
		{
			var raceMgr = RaceManager.Instance;

			//自分の結果を取得
			RaceSeriesEndResultDetailPacket			resultPacket		= null;
			RaceSeriesResultEntity					sResultPacket		= null;
			List<RaceSeriesEndResultDetailPacket>	detailResultList	= RaceDataCache.GetInstance().RaceSeriesEndResult.raceSeriesEndResultDetailPacketList;
			RaceEndResultPacket						raceEndResultPacket	= RaceDataCache.GetInstance().RaceEndResult;
			RaceEndResultDetailPacket				raceResultPacket	= raceEndResultPacket.GetRaceEndResultDetailPacket(PlayerObject.getInstance().PlayerId);
			RacePacket								racePacket			= Gallerex.MonsterDash.Common.Data.RaceDataCache.GetInstance().Race;
			List<RaceTeamPacket>					raceTeamResultList	= racePacket.raceTeamPacketList;
			List<RaceResultPacket>					raceResultPacketList= raceResultPacket.raceResultPacketList;

			//before
			List<RaceSeriesResultEntity>			raceBeforeResultList= raceEndResultPacket.beforeRaceSeriesResultEntityList;
			
			//after
			List<RaceSeriesResultEntity>			raceAfterResultList = raceEndResultPacket.afterRaceSeriesResultEntityList;

			//結果セット
			foreach ( var detailResult in detailResultList )
			{
				if ( detailResult.playerId == PlayerObject.getInstance().PlayerId )
				{
					resultPacket = detailResult;
					sResultPacket = detailResult.raceSeriesResultEntity;
				}
			}

			//ステータスの更新（熟練度の表示のため）
			PlayerObject.getInstance().PlayerStatus = resultPacket.playerStatusPacket;
			
			//レース順に並び替え
			raceAfterResultList.Sort( (a, b) => a.raceResultCode - b.raceResultCode );

			// Row i of playerRankList gets the i-th sorted result, so the list needs at least as
			// many rows as there are results. Team and race entries are matched by playerId and
			// are null when absent. The before-race entry is null when the before list is null or
			// has no match.
			for ( int i = 0; i < raceAfterResultList.Count; ++i )
			{
				RaceTeamPacket raceTeam				= raceTeamResultList.Find(x => x.playerId == raceAfterResultList[i].playerId);
				RaceResultPacket racePacketSet		= raceResultPacketList.Find(x => x.playerId == raceAfterResultList[i].playerId);
				RaceSeriesResultEntity bResultPacket = null;
				
				//レース前の結果を取得
				if ( raceBeforeResultList != null )
				{
					bResultPacket = raceBeforeResultList.Find(x => x.playerId == raceAfterResultList[i].playerId);
				}
				
				//プレイヤー情報の初期化
				playerRankList[i].Initialize(PlayTypeCode.MULTI, racePacketSet, bResultPacket, raceAfterResultList[i], raceTeam, true);
				
				//自身の順位を保持
				if ( raceAfterResultList[i].playerId == raceMgr.GetUserPlayer().PlayerId )
				{
					this.raceResultCode = raceAfterResultList[i].raceResultCode;
				}
			}
			
			this.tapNextObject.SetActive(false);
			
			this.gameObject.SetActive(true);
			this.animator.Play("multiResultStart");
			Singleton<SoundManager>.Instance.PlaySe("se56", false, 1.0f);

			this.mode = Mode.Start;
		}

		//「演出開始終了」（アニメーションイベント）
		public void OnStartEffectEndEvent()
		{
			this.mode = Mode.Effect;
			this.animator.Play("multiResultIn");
		}

		//「結果演出開始」（アニメーションイベント）
		public void OnResultInEndEvent()
		{
			// Uses the integer value of the own rank code, so a value of 2 plays
			// "multiResultRank2".
			this.rankAnimator.Play("multiResultRank" + (int)raceResultCode);
		}

		//「アニメーションイベント」
		public void OnResultRankEffectEndEvent()
		{
			//タップ促進
			this.tapNextObject.SetActive( true );
			//タップ可能状態にする
			mode = Mode.Wait;
		}

		//タップ進行
		public void TapNextProc()
		{
			// Runs once: the mode returns to Invalid right after handing off, so later taps do
			// nothing.
			if ( this.mode == Mode.Wait )
			{
				Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);

				//次に進む
				raceUI.StartBonusResult();
				this.mode = Mode.Invalid;
			}
		}
	}
}
