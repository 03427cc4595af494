/*
 * Fills the ranking record detail dialog from one TimeAttackRankingData entry. It sets the title,
 * uses the player's name as the dialog target, and writes a centered record line built from the
 * rank and the converted series time. It also sets up the player's team display. Taps go to
 * DialogParentObj after button taps are re-enabled.
 */
using UnityEngine;

using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Race;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Documents.MonsterEntity;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Manager;
using System;

namespace Gallerex.MonsterDash.Menu.TimeAttack {
	/// <summary>
	///  「タイムアタックランキング/記録詳細ダイアログ」クラス
	/// </summary>
	public class TimeAttackRankingRecordDialog : CommonDialog {
		public const int DEFAULT_WIDTH = 608;
		public const int DEFAULT_HEIGHT = 432;
		[SerializeField] UILabel recordLabel;
		[SerializeField] TimeAttackRankingRecordTeamInfo timeAttackrankingRecordTeamInfo;							//タイムアタック記録スクリプト
		
		public void initDialog(TimeAttackRankingData data) {
			string title = ExLocalization.Get("Menu_Home_Time_Attack_Ranking_Record_Dialog_Title");
			string target = data.timeAttackRankingPacket.playerName;
			init(0, DEFAULT_WIDTH, DEFAULT_HEIGHT, title, target);
			DetailLabel.alignment = NGUIText.Alignment.Center;
			// The text is built in two steps: [TimeAttackRanking] in the localized text becomes
			// the rank, then [TimeAttackRecord] in that result becomes the time string from
			// LapTime.ConverLapTime.
			String rankText = ReplaceTagText.ReplaceKey("Menu_Home_Time_Attack_Ranking_Record_Dialog_Record", "[TimeAttackRanking]", data.timeAttackRankingPacket.rank.ToString());
			recordLabel.text = ReplaceTagText.ReplaceText(rankText, "[TimeAttackRecord]" , LapTime.ConverLapTime(data.timeAttackRankingPacket.raceSeriesRecord));
			
			// チームの設定
			timeAttackrankingRecordTeamInfo.init(data.timeAttackRankingPacket.playerTeamEntity);
		}
		
		/// <summary>
		/// タップイベント
		/// </summary>
		/// <param name="btnName">ボタン名称</param>
		public void OnTapProc(ButtonName btnName) {
			// Taps are set back to enabled before the message, so a receiver that checks the flag
			// acts on this tap.
			if (DialogParentObj != null) {
				MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
				menuUIInfo.IsButtonTapEnabled = true;

				DialogParentObj.SendMessage("OnTapDialogProc", btnName, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
