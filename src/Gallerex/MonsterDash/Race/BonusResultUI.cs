/*
 * Plays the reward reveal that follows a race for the local player. Initialize takes that player's
 * entry from the cached series end result and fills in the labels. Single or party play shows gold
 * and exp, and multi play shows medal and honor. It also builds one icon per reward box and starts
 * the intro animation. After that, OnStartEffectEndEvent, OnResultBonusIconEnd, OnMultiStreakEnd
 * and OnRewardEndEvent each read the mode field to pick the next reveal. The chain ends in
 * RewardCheck, which queues the first-clear and first-gold rewards before setting Wait, and
 * TapNextProc acts only in Wait to hand control back to raceUI.
 */
namespace Gallerex.MonsterDash.Race {
	using UnityEngine;
	using System;
	using System.Collections.Generic;
	using Gallerex.MonsterDash.Common.Data;
	using Gallerex.MonsterDash.Packet;
	using Gallerex.MonsterDash.Codes;
	using Gallerex.MonsterDash.Search.Dialog;
	using Gallerex.MonsterDash.Manager;
	using Gallerex.Sdk.NguiEx;

	public class BonusResultUI : MonoBehaviour {
		/// <summary>
		/// Steps of the reveal sequence. In Invalid nothing is in progress, so TapNextProc,
		/// OnResultBonusIconEnd and OnRewardEndEvent do nothing.
		/// </summary>
		public enum Mode
		{
			Invalid = -1,

			Start,
			OpenSingleClear,
			OpenSingleTime,
			OpenMultiRank,
			MultiStreak,
			OpenBonus,
			FirstClear,
			FirstGold,
			Wait,
		}

		[SerializeField]
		private RaceUI				raceUI = null;

		[SerializeField]
		private GameObject			SingleObject	= null;		//1P=Single（バトル履歴表示用）
		[SerializeField]
		private GameObject			MultiObject		= null;		//2P/3P=Multi（バトル履歴表示用）

		[SerializeField]
		private UILabel				goldParam		= null;		//ゴールド表示
		[SerializeField]
		private UILabel				goldUpParam		= null;		//取得金額表示
		[SerializeField]
		private UILabel				expParam		= null;		//経験値表示
		[SerializeField]
		private UILabel				expUpParam		= null;		//取得経験値表示
		[SerializeField]
		private UILabel				medalParam		= null;		//メダル表示
		[SerializeField]
		private UILabel				medalUpParam	= null;		//取得メダル表示
		[SerializeField]
		private UILabel				honorParam		= null;		//名誉ポイント表示
		[SerializeField]
		private UILabel				honorUpParam	= null;		//取得名誉ポイント

		[SerializeField]
		private GameObject			bonusListParentObject	= null;		//ボーナス付与リストの親
		[SerializeField]
		private UIGrid				bonusListGrid			= null;		//ボーナスリスト表示グリッド
		[SerializeField]
		private GameObject			partsBonusIconObject	= null;		//ボーナスリスト表示用プレファブ

		[SerializeField]
		private Animator			startAnimator			= null;		//バトル開始アニメーター
		[SerializeField]
		private Animator			multiStreakAnimator		= null;		//バトル連勝アニメーター
		[SerializeField]
		private GameObject			multiLimitStreakObject	= null;		//マルチバトル上限連勝数リミット表示

		[SerializeField]
		private ResultBonusIcon		singleClearBonus			= null;	//1P固定報酬	
		[SerializeField]
		private ResultBonusIcon[]	singleTimeClearBonusList	= null;	//1Pタイム報酬

		[SerializeField]
		private UILabel				multiClearRankParam			= null;	//マルチ順位表示
		[SerializeField]
		private ResultBonusIcon[]	multiClearBonusList			= null;	//マルチクリア報酬一覧


		[SerializeField]
		private GameObject			tapNextObject			= null;		//タップ促進

		[SerializeField]	
		private RewardResult		rewardResult			= null;			//報酬時

		/// <summary>
		/// These inspector defaults are overwritten by Initialize from the result packet, each only
		/// for the play type that uses it.
		/// </summary>
		[SerializeField]
		private RaceSeriesTrophyCode	raceSeriesTrophyCode	= RaceSeriesTrophyCode.GOLD;
		[SerializeField]
		private RaceResultCode			raceResultCode			= RaceResultCode.RANK_1;
		[SerializeField]
		private int						raceWinningStreak		= 5;	//連勝数
		[SerializeField]
		private PlayTypeCode			playType;		//プレイタイプ
		[SerializeField]
		private bool					isRewardWin				= false;
		[SerializeField]
		private bool					isRewardFirstClear		= false;
		[SerializeField]
		private bool					isRewardGoldClear		= false;

		/// <summary>
		/// Set only when the player placed first, is not in a friend match, and the streak display
		/// was parked at a "Wait" state. A later step then plays the full "winningStreak" animation
		/// for the current count.
		/// </summary>
		private bool					isWinEffect				= false;		//連勝エフェクトフラグ
		/// <summary>
		/// True while a reward jingle plays with the BGM lowered to 0.3. Update polls
		/// jinglePlayName every frame and restores volume 1 once the sound manager reports that it
		/// stopped.
		/// </summary>
		private bool					isJinglePlaying			= false;
		private string					jinglePlayName			= null;
		private bool					isFriend				= false;

		/// <summary>
		/// Streak cap for the display. A streak of 5 or more plays "winningStreakEndWait" instead
		/// of a numbered animation, and on first place without a win reward box it skips the streak
		/// step.
		/// </summary>
		private readonly int			WIN_BONUS_STREAK		= 5;			//連勝ボーナスここまで

		private Mode mode = Mode.Invalid;

		List<GameObject>		bonusList						= null;		//ボーナスリスト一覧
		/// <summary>
		/// Index in bonusList of the icon being opened. The OpenBonus step advances it until it
		/// reaches the list count.
		/// </summary>
		int						openBonusCount					= 0;		//表示カウンタ
		private RaceSeriesPlayerRewardPacket	resultPlayerRewardPacket		= null;		//結果報酬
		private RaceSeriesEndResultDetailPacket	resultPlayerDetailPacket		= null;		//結果特殊報酬

		private SoundManager						soundManager					= null;
		private CommonDialogUIManager				commonDialogUIManager			= null;

		void Awake()
		{
			this.mode = Mode.Invalid;
		}

		void Start()
		{
			this.commonDialogUIManager = Singleton<CommonDialogUIManager>.Instance;
			this.soundManager		   = Singleton<SoundManager>.Instance;
		}

		void Update()
		{
			//再生中かどうか？
			if ( isJinglePlaying && soundManager.CheckPlayingSe(jinglePlayName) == false )
			{
				isJinglePlaying = false;
				soundManager.SetBgmPlayVolume(1f);
			}

			switch ( mode )
			{
				case Mode.Invalid:			//演出前
				{
					break;
				}
				case Mode.Wait:				//待機中
				{
					break;
				}
				case Mode.OpenBonus:		//報酬表示部分
				{
					break;
				}
			}
		}

        // 初期化
        public void Initialize()
        {
			var raceMgr = RaceManager.Instance;   
				
			// Hide the tap prompt and clear the reward flags, so the prompt appears only when the
			// sequence later reaches Wait.
			this.tapNextObject.SetActive(false);
			this.isRewardWin		  = false;
			this.isRewardFirstClear   = false;
			this.isRewardGoldClear    = false;
			this.isWinEffect		  = false;

			// 自分の結果を取得
			List<RaceSeriesEndResultDetailPacket> detailResultList = Gallerex.MonsterDash.Common.Data.RaceDataCache.GetInstance().RaceSeriesEndResult.raceSeriesEndResultDetailPacketList;
			// Keeps the first entry whose playerId matches the local player. Everything read below
			// comes from that entry, so the list must contain one.
			foreach ( var detailResult in detailResultList )
			{
				if ( detailResult.playerId == PlayerObject.getInstance().PlayerId )
				{
					resultPlayerDetailPacket = detailResult;
					break;
				}
			}

			//ボーナスリストの作成
			List<RaceSeriesRewardBoxPacket> resultPlayerRewardBox = resultPlayerDetailPacket.rewardBoxPacketList;
			// bonusList is replaced on every call with one icon per reward box. Icons are named
			// BonusIcon00, BonusIcon01 and so on from the D2 format, then the grid lays them out.
			bonusList = new List<GameObject>();
			for ( int i = 0; i < resultPlayerRewardBox.Count; ++i ) 
			{
				GameObject bonusObj = NGUITools.AddChild(bonusListParentObject, partsBonusIconObject);
				bonusObj.transform.localPosition = Vector3.zero;
				bonusObj.name = string.Format("BonusIcon{0:D2}", i);
				bonusObj.GetComponent<ResultBonusIcon>().Initialize(resultPlayerRewardBox[i], true);
				bonusList.Add(bonusObj);
			}
			this.bonusListGrid.repositionNow = true;
			this.bonusListGrid.Reposition();

			// The icon reveal starts again from the first icon.
			this.openBonusCount = 0;

			this.resultPlayerRewardPacket = resultPlayerDetailPacket.raceSeriesPlayerRewardPacket;
			Debug.Log("isFinalRaceSeiresFirstClear:" + resultPlayerDetailPacket.isFinalRaceSeiresFirstClear);
			// These two flags decide what RewardCheck plays after the icons have opened.
			if ( resultPlayerDetailPacket.isFinalRaceSeiresFirstClear == true )
			{
				this.isRewardFirstClear = true;
			}
			if ( resultPlayerDetailPacket.isFirstGoldTrophy == true )
			{
				this.isRewardGoldClear = true;
			}
			this.isFriend = RaceDataCache.GetInstance().RaceSeriesStartResult.isFriend;

			//結果特殊報酬情報
			RaceRewardEffectEntity raceRewardEffectEntity = resultPlayerDetailPacket.raceRewardEffectEntity;

			this.playType = raceMgr.PlayType;
			switch ( playType )
			{
				case PlayTypeCode.SINGLE:		//1P（バトル報酬）
				case PlayTypeCode.PARTY:		//THE1P
				{
					// A missing effect entity counts as a multiplier of 1. Only a multiplier above
					// 1 is shown: a gold value of 1.5 becomes "(x1.50)", while 1.0 leaves the
					// label empty.
					float exp  = raceRewardEffectEntity == null ? 1.0f : raceRewardEffectEntity.exp;
					float gold = raceRewardEffectEntity == null ? 1.0f : raceRewardEffectEntity.gold;

					//購入報酬
					if ( gold > 1.0f )
					{
						this.goldUpParam.text = "(x" + gold.ToString("f2") + ")";
					}
					else
					{
						this.goldUpParam.text = string.Empty;
					}
					if ( exp > 1.0f )
					{
						this.expUpParam.text = "(x" + exp.ToString("f2") + ")";
					}
					else
					{
						this.expUpParam.text = string.Empty;
					}

					Debug.Log("exp:" + exp + " , gold:" + gold);
					
					//金額表示
					this.goldParam.text = string.Empty + resultPlayerRewardPacket.gold;
					this.expParam.text	= string.Empty + resultPlayerRewardPacket.exp;
					
					//トロフィー配置
					this.raceSeriesTrophyCode = resultPlayerDetailPacket.raceSeriesResultEntity.raceSeriesTrophyCode;

					//SingleClearBonus表示
					this.singleClearBonus.Initialize(resultPlayerDetailPacket.rankingRaceSeriesRewardBoxPacket, false);

					//SingleTimeBonus表示切替設定
					foreach ( var timeBonus in singleTimeClearBonusList )
					{
						if(timeBonus != null )
						{
							timeBonus.gameObject.SetActive(false);
						}
					}
					// A trophy code above NONE is used directly as an array index, so the array
					// needs an element at the integer value of every trophy code that can arrive.
					if ( raceSeriesTrophyCode > RaceSeriesTrophyCode.NONE )
					{
						singleTimeClearBonusList[(int)raceSeriesTrophyCode].Initialize(resultPlayerDetailPacket.tropyRaceSeriesRewardBoxPacket, false);
						singleTimeClearBonusList[(int)raceSeriesTrophyCode].gameObject.SetActive(true);
					}

					this.SingleObject.SetActive(true);
					this.MultiObject.SetActive(false);
					break;
				}
				case PlayTypeCode.MULTI:		//2P/3P（バトル報酬）
				{
					//倍率の取得
					float medal      = raceRewardEffectEntity == null ? 1.0f : raceRewardEffectEntity.medal;
					float honorPoint = raceRewardEffectEntity == null ? 1.0f : raceRewardEffectEntity.honorPoint;
					
					//購入報酬
					if ( honorPoint > 1.0f )
					{
						this.honorUpParam.text = "(x" + honorPoint.ToString("f2") + ")";
					}
					else
					{
						this.honorUpParam.text = string.Empty;
					}
					if ( medal > 1.0f )
					{
						this.medalUpParam.text = "(x" + medal.ToString("f2") + ")";
					}
					else
					{
						this.medalUpParam.text = string.Empty;
					}

					//金額表示
					this.medalParam.text = string.Empty + resultPlayerRewardPacket.medal;
					this.honorParam.text = string.Empty + resultPlayerRewardPacket.honorPoint;
					
					//順位リミット
					this.raceResultCode = resultPlayerDetailPacket.raceSeriesResultEntity.raceResultCode;

					//MultiRankBonus表示切替設定
					foreach ( var rankBonus in multiClearBonusList )
					{
						if (rankBonus != null )
						{
							rankBonus.gameObject.SetActive(false);
						}
					}

					//連勝数の取得
					this.raceWinningStreak = resultPlayerDetailPacket.multiWinCount;
					
					//順位が圏外の場合は表示しない
					if ( raceResultCode == RaceResultCode.RETIRE )
					{
						this.multiClearRankParam.text = string.Empty;
					}
					else
					{
						//該当順位のものを表示
						multiClearBonusList[(int)raceResultCode-1].Initialize(resultPlayerDetailPacket.rankingRaceSeriesRewardBoxPacket, false);
						multiClearBonusList[(int)raceResultCode-1].gameObject.SetActive(true);

						//LocalizeSheetから取得
						int resultCode = (int)raceResultCode;
						string replaceText	= ExLocalization.Get("Race_Result_RankingBonus");
						replaceText			= ReplaceTagText.ReplaceText(replaceText, "[RaceRanking]", resultCode.ToString());//変換後順位
						this.multiClearRankParam.text = replaceText;
					}

					this.SingleObject.SetActive(false);
					this.MultiObject.SetActive(true);
					break;
				}
			}

			// Mode stays Start until OnStartEffectEndEvent moves the sequence on.
			this.mode = Mode.Start;
			this.gameObject.SetActive(true);

			switch ( playType )
			{
				//1P(バトル報酬演出)
				case PlayTypeCode.SINGLE:
				case PlayTypeCode.PARTY:
				{
					this.startAnimator.Play("bonusResultSingleStart");
					break;
				}
				//2P/3P（バトル報酬演出）
				case PlayTypeCode.MULTI:
				{
					this.startAnimator.Play("bonusResultMultiStart");
					// Friend matches show no streak, and isWinEffect stays false, so the streak
					// step is skipped later.
					if ( this.isFriend == true )
					{
						this.multiStreakAnimator.Play("winningStreakNone");
						this.multiLimitStreakObject.SetActive(false);			//連勝数リミット表示を消す
					}
					else
					{
						//1位
						if ( raceResultCode == RaceResultCode.RANK_1 )
						{
							if ( resultPlayerDetailPacket.multiWinRaceSeriesRewardBoxPacket != null )
							{
								this.isRewardWin = true;
								//連勝数ボーナス-1勝勝利で入る（上限丁度でも入るので奇麗に止まる）
								this.multiStreakAnimator.Play("winningStreak" + (raceWinningStreak-1) + "Wait");
								this.isWinEffect = true;

							}
							else
							{
								//上限に満たない勝利なら
								if ( raceWinningStreak < WIN_BONUS_STREAK )
								{
									//連勝数ボーナス-1勝秒ストップ（1はなし）
									this.multiStreakAnimator.Play("winningStreak" + (raceWinningStreak-1) + "Wait");
									this.isWinEffect = true;
								}
								else
								{
									//上限に達した勝利ならストップ
									this.multiStreakAnimator.Play("winningStreakEndWait");
								}
							}
						}
						else
						{
							//連勝数０なら何もしない
							if ( raceWinningStreak == 0 )
							{
								;
							}
							else
							{
								//上限の連勝数に満たないなら
								if ( raceWinningStreak < WIN_BONUS_STREAK )
								{
									this.multiStreakAnimator.Play("winningStreak" + raceWinningStreak + "Wait");
								}
								else
								{
									this.multiStreakAnimator.Play("winningStreakEndWait");
								}
							}
						}
						this.multiStreakAnimator.Play("Wait");
						this.multiLimitStreakObject.SetActive(false);			//上限連勝数を消す
					}
					break;
				}
			}
		}

		//タップ進行
		public void TapNextProc()
		{
			// Runs only in Wait and then sets Invalid, so repeated taps cause a single transition.
			if ( this.mode == Mode.Wait )
			{
				this.soundManager.PlaySe("se00", false, 1.0f);

				//レベル、ページの進化、降格、友達もなければ次にいく
				if (resultPlayerRewardPacket.addLevel > 0 )
				{
					raceUI.StartResultUp();
				}
				else if ((int)PlayerObject.getInstance().PlayerStatus.PlayerSubRankCode > raceUI.OldSubRankCode)
				{
					raceUI.StartResultUp();
				}
				else if ( (int)PlayerObject.getInstance().PlayerStatus.PlayerSubRankCode < raceUI.OldSubRankCode )
				{
					raceUI.StartResultUp();
				}
				else if (resultPlayerDetailPacket.playerSnapshotPacketList.Count > 0 )
				{
					raceUI.StartFriendRequest();
				}
				else
				{
					raceUI.StartHomeMenu();
				}
				
				this.mode = Mode.Invalid;
			}
		}
		
		//リザルトスロットの表示終了
		public void OnResultBonusIconEnd()
		{
			// Each call moves one step forward from the current mode. The single path runs: fixed
			// clear icon, then the trophy time icon if a trophy was earned, then the reward icons,
			// then RewardCheck. The multi path runs: rank icon, then streak, then reward icons,
			// then RewardCheck. An empty bonusList skips the icon step.
			switch ( mode )
			{
				//演出開始終了、バトル固定クリア報酬演出
				case Mode.OpenSingleClear:
					{
						//トロフィー報酬があれば
						if ( raceSeriesTrophyCode > RaceSeriesTrophyCode.NONE )
						{
							mode = Mode.OpenSingleTime;
							singleTimeClearBonusList[(int)raceSeriesTrophyCode].PlayOpen();
						}
						else if (bonusList.Count > 0 )
						{
							mode = Mode.OpenBonus;
							bonusList[openBonusCount].GetComponent<ResultBonusIcon>().PlayOpen();
						}
						else
						{
							RewardCheck();
						}
						break;
					}
					//バトル固定報酬表示演出終了
				case Mode.OpenSingleTime:
					{
						if (bonusList.Count > 0 )
						{
							mode = Mode.OpenBonus;
							bonusList[openBonusCount].GetComponent<ResultBonusIcon>().PlayOpen();
						}
						else
						{
							RewardCheck();
						}
						break;
					}
					//演出開始終了、マルチ順位報酬演出
				case Mode.OpenMultiRank:
					{
						//連勝が負けか引き分け以外でかつ上限以下かつフレンドでなければ連勝演出
						if ( isWinEffect == true && this.isFriend == false )
						{
							mode = Mode.MultiStreak;
							this.multiStreakAnimator.Play("winningStreak" + raceWinningStreak);
						}
						else if ( bonusList.Count > 0 )
						{
							mode = Mode.OpenBonus;
							bonusList[openBonusCount].GetComponent<ResultBonusIcon>().PlayOpen();
						}
						else
						{
							RewardCheck();
						}
						break;
					}
					//報酬表示演出終了
				case Mode.OpenBonus:
					{
						// With 3 icons, the first two end calls open index 1 and then index 2. The
						// third end call brings the count to 3 and goes to RewardCheck.
						openBonusCount++;
						if ( openBonusCount >= bonusList.Count)
						{
							//何もなければ操作可能状態に
							RewardCheck();
						}
						else
						{
							bonusList[openBonusCount].GetComponent<ResultBonusIcon>().PlayOpen();
						}
						break;
					}
			}
		}

		/// <summary>
		/// The first-clear reward comes before first gold. When both are earned, gold is chained
		/// from the FirstClear case of OnRewardEndEvent. Each reward lowers the BGM to 0.3 and
		/// records its jingle so Update can restore the volume. With neither flag set, the mode
		/// goes straight to Wait with the tap prompt.
		/// </summary>
		private void RewardCheck()
		{
			//初回報酬がある場合
			if ( isRewardFirstClear == true )
			{
				this.mode = Mode.FirstClear;
				this.rewardResult.Play(RewardResult.RewardType.FirstClear);

				this.soundManager.PlaySe("jg09", false, 1.0f);
				this.soundManager.SetBgmPlayVolume(0.3f);
				this.jinglePlayName		= "jg09";
				this.isJinglePlaying	= true;
			}
			else if ( this.isRewardGoldClear == true )
			{
				this.mode = Mode.FirstGold;
				this.rewardResult.Play(RewardResult.RewardType.FirstGold);

				this.soundManager.PlaySe("jg10", false, 1.0f);
				this.soundManager.SetBgmPlayVolume(0.3f);
				this.jinglePlayName		= "jg10";
				this.isJinglePlaying	= true;
			}
			else
			{
				//何もなければ操作可能状態に
				mode = Mode.Wait;
				tapNextObject.SetActive(true);
			}
		}

		//（アニメーションイベント）
		public void OnStartEffectEndEvent()
		{
			// Single and party play open the fixed clear icon first. In multi play, RETIRE has no
			// rank icon and goes straight to the streak, the icons or RewardCheck. Other ranks
			// open the rank icon at the same index Initialize chose.
			switch ( playType )
			{
				//１Pはトロフィー報酬表示
				case PlayTypeCode.SINGLE:
				case PlayTypeCode.PARTY:
				{
					mode = Mode.OpenSingleClear;
					singleClearBonus.PlayOpen();
					break;
				}
				//マルチバトル演出
				case PlayTypeCode.MULTI:
				{
					//圏外なら
					if ( raceResultCode == RaceResultCode.RETIRE )
					{
						//連勝が負けか引き分け以外でかつ上限以下かつフレンドでなければ連勝演出
						if ( isWinEffect == true && this.isFriend == false )
						{
							mode = Mode.MultiStreak;
							this.multiStreakAnimator.Play("winningStreak" + raceWinningStreak);
						}
						else if ( bonusList.Count > 0 )
						{
							mode = Mode.OpenBonus;
							bonusList[openBonusCount].GetComponent<ResultBonusIcon>().PlayOpen();
						}
						else
						{
							RewardCheck();
						}
					}
					else
					{
						mode = Mode.OpenMultiRank;
						//順位表示
						multiClearBonusList[(int)raceResultCode-1].PlayOpen();
					}
					break;
				}
			}
		}

		//マルチ連勝演出終了
		public void OnMultiStreakEnd()
		{
			//自分が報酬対象なら
			if ( this.isRewardWin == true )
			{
				rewardResult.Play(RewardResult.RewardType.Win);

				this.soundManager.PlaySe("jg10", false, 1.0f);
				this.soundManager.SetBgmPlayVolume(0.3f);
				this.jinglePlayName		= "jg10";
				this.isJinglePlaying	= true;
			}
			else if ( bonusList.Count > 0 )
			{
				mode = Mode.OpenBonus;
				bonusList[openBonusCount].GetComponent<ResultBonusIcon>().PlayOpen();
			}
			else
			{
				RewardCheck();
			}
		}
		
		//リワード演出終了
		public void OnRewardEndEvent()
		{
			// FirstClear chains to FirstGold when both were earned, and FirstGold ends in Wait.
			// Modes without a case here are ignored.
			switch ( mode )
			{
				//マルチ報酬演出中
				case Mode.MultiStreak:
					{
						if ( bonusList.Count > 0 )
						{
							mode = Mode.OpenBonus;
							bonusList[openBonusCount].GetComponent<ResultBonusIcon>().PlayOpen();
						}
						else
						{
							RewardCheck();
						}
						break;
					}
				//初回報酬演出中
				case Mode.FirstClear:
					{
						if( this.isRewardGoldClear == true )
						{
							mode = Mode.FirstGold;
							rewardResult.Play(RewardResult.RewardType.FirstGold);
							this.soundManager.PlaySe("jg10", false, 1.0f);
							this.soundManager.SetBgmPlayVolume(0.3f);
							this.jinglePlayName		= "jg10";
							this.isJinglePlaying	= true;
						}
						else
						{
							mode = Mode.Wait;
							tapNextObject.SetActive(true);
						}
						break;
					}
				//初回ゴールド演出中
				case Mode.FirstGold:
					{
						//操作可能に
						mode = Mode.Wait;
						tapNextObject.SetActive(true);
						break;
					}
			}
		}
	}
}
