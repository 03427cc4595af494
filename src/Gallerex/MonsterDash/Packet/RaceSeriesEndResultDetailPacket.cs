/*
 * Per-player result of a finished race series. It holds the play result entity, flags for first
 * final clear, new record and first gold trophy, several optional reward boxes, a reward box list,
 * series reward totals, updated status, snapshots and effect values. OnDeserialized forwards the
 * hook to every nested packet that is present, null-checking each one, so omitted rewards are
 * skipped.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using Gallerex.Sdk.Core.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * レースシリーズ終了結果詳細パケット
	 * リザルトとレースシリーズの数だけこのパケットが返る
	 */
	public class RaceSeriesEndResultDetailPacket: ApiPacket
	{
		/*
		 * リザルトを受け取るプレイヤーID
		 * マルチプレイの場合は複数のリザルトパケットが返る
		 * この値が0以上の場合は有効とする
		 */
		public int playerId { get; set;}

		/*
		 * プレイヤーのレースシリーズリザルトプレイモード
		 */
		public RaceSeriesResultEntity raceSeriesResultEntity { get; set;}

		/*
		 * 最終レースシリーズの初クリアフラグ
		 */
		public bool isFinalRaceSeiresFirstClear { get; set;} 

		/*
		 * 所要時間の記録が更新されたフラグ
		 */
		public bool isNewRecord { get; set;}

		/*
		 * 初めて金トロフィーを獲得した報酬パケット
		 */
		public RaceSeriesRewardBoxPacket firstGoldTrophyRewardBoxPacket { get; set;}

		/*
		 * 初めて金トロフィーを獲得したフラグ
		 * trueならfirstGoldTrophyRewardBoxPacketに初金トロフィー報酬の内容が入っています。
		 */
		public bool isFirstGoldTrophy { get; set;}

		/*
		 * レースシリーズ内で必ず手に入る報酬パケット
		 */
		public RaceSeriesRewardBoxPacket tropyRaceSeriesRewardBoxPacket { get; set;}

		/*
		 * ランキングを獲得したときに報酬を獲得した報酬パケット
		 * 獲得していなければnull
		 */
		public RaceSeriesRewardBoxPacket rankingRaceSeriesRewardBoxPacket { get; set;}

		/*
		 * 連勝カウント
		 */
		public int multiWinCount { get; set;}

		/*
		 * 連勝ごとにもらえる報酬パケット
		 * 獲得していなければnull
		 */
		public RaceSeriesRewardBoxPacket multiWinRaceSeriesRewardBoxPacket { get; set;}

		/*
		 * 獲得した報酬パケットリスト
		 * レースシリーズ一覧
		 */
		public List<RaceSeriesRewardBoxPacket> rewardBoxPacketList {get; set;}

		/*
		 * レースシリーズ報酬．
		 */
		public RaceSeriesPlayerRewardPacket raceSeriesPlayerRewardPacket { get; set;}

		/*
		 * プレイヤーステータス
		 */
		public PlayerStatusPacket playerStatusPacket { get; set;}

		/*
		 * 強行突破パケット
		 */
		public List<PlayerSnapshotPacket> playerSnapshotPacketList { get; set;}

		/*
		 * レースシリーズに関する演出場報酬パケット
		 */
		public RaceRewardEffectEntity raceRewardEffectEntity { get; set;}


		/// <summary>
		/// raceSeriesResultEntity and raceRewardEffectEntity are plain classes without a hook, so
		/// they are not visited here.
		/// </summary>
		public override void OnDeserialized()
		{
			// Lists are null-checked before iterating, so a missing list is allowed, and an empty
			// list runs no hooks.
			if( rewardBoxPacketList != null )
			{
				rewardBoxPacketList.ForEach( delegate( RaceSeriesRewardBoxPacket raceSeriesRewardBoxPacket ){
					raceSeriesRewardBoxPacket.OnDeserialized();
				} );
			}

			// Single reward boxes are processed in this order: trophy, ranking, first gold trophy,
			// then multi-win.
			if( tropyRaceSeriesRewardBoxPacket != null )
			{
				tropyRaceSeriesRewardBoxPacket.OnDeserialized();
			}

			if( rankingRaceSeriesRewardBoxPacket != null )
			{
				rankingRaceSeriesRewardBoxPacket.OnDeserialized();
			}

			// The first gold trophy box is processed whenever it is present, whatever the value of
			// isFirstGoldTrophy.
			if( firstGoldTrophyRewardBoxPacket != null )
			{
				firstGoldTrophyRewardBoxPacket.OnDeserialized();
			}

			if( multiWinRaceSeriesRewardBoxPacket != null )
			{
				multiWinRaceSeriesRewardBoxPacket.OnDeserialized();
			}

			if( raceSeriesPlayerRewardPacket != null )
			{
				raceSeriesPlayerRewardPacket.OnDeserialized();
			}

			if( playerStatusPacket != null )
			{
				playerStatusPacket.OnDeserialized();
			}

			if( playerSnapshotPacketList != null )
			{
				playerSnapshotPacketList.ForEach( delegate( PlayerSnapshotPacket playerSnapshotPacket ){
					playerSnapshotPacket.OnDeserialized();
				} );
			}
		}
	}
}
