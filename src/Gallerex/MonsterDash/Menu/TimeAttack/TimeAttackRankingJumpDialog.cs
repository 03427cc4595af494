/*
 * Builds the ranking jump dialog from three kinds of button: a "my ranking" button, a "first
 * place" button, and a serialized pool of jump buttons filled from a list of ranks. Each
 * TimeAttackRankingJumpButton stores its target rank in jumpRank and sets its label from localized
 * text. initDialog sizes and titles the dialog, sets up every button and hides the pool entries it
 * does not need. Taps go to DialogParentObj by SendMessage; jump taps send the button's jumpRank.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Documents.MonsterEntity;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Race;
using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Menu.Card;

namespace Gallerex.MonsterDash.Menu.TimeAttack {
	
	/// <summary>
	///  「タイムアタックランキング/ジャンプダイアログ」ボタンクラス、管理用
	/// </summary>
	public class TimeAttackRankingJumpButton : MonoBehaviour {
		[SerializeField] UILabel label;										/// <summary>ボタンのラベル</summary>
		[HideInInspector] public int jumpRank;								/// <summary>ジャンプするランキング</summary>
		
		/// <summary>ボタン</summary>
		[SerializeField] UIButton button;
		/// <summary>アクション用のコライダー</summary>
		[SerializeField] BoxCollider2D collider;
		
		/// <summary>
		/// マイランキングボタンを設定
		/// </summary>
		/// <param name="myRank">マイランキング</param>
		public void SetMyRankingButton(int myRank) {
			label.text = ExLocalization.Get("Menu_Home_Time_Attack_Ranking_Jump_Dialog_MyRanking_Btn");
			jumpRank = myRank;
			// ランキング内でなければボタンを使えなくする
			if (myRank == -1) {
				button.SetState(UIButtonColor.State.Disabled, true);
				collider.enabled = false;
				label.color = Color.gray;
			}
			else {
				button.SetState(UIButtonColor.State.Normal, true);
				collider.enabled = true;
				label.color = Color.white;
			}
		}
		
		/// <summary>
		/// 1位のボタンを設定
		/// </summary>
		public void Set1stRankingButton() {
			// Unlike the my-ranking button, this method never changes the button's enabled state.
			label.text = ExLocalization.Get("Menu_Home_Time_Attack_Ranking_Jump_Dialog_Ranking1st_Btn");
			jumpRank = 1;
		}
		
		/// <summary>
		/// ジャンプボタンを設定
		/// </summary>
		/// <param name="targetRank">ジャンプ先のランキング</param>
		public void SetRankingJumpButton(int targetRank) {
			// The [TimeAttackRanking] tag in the localized text is replaced with the rank. For
			// example, 100 puts "100" into the label.
			label.text = ReplaceTagText.ReplaceKey("Menu_Home_Time_Attack_Ranking_Jump_Dialog_Ranking_Btn", "[TimeAttackRanking]", targetRank.ToString());
			jumpRank = targetRank;
		}
	}
	
	/// <summary>
	///  「タイムアタックランキング/ジャンプダイアログ」クラス、管理用
	/// </summary>
	public class TimeAttackRankingJumpDialog : CommonDialog {
		public const int DEFAULT_WIDTH = 616;
		public const int DEFAULT_HEIGHT = 554;
		[SerializeField] TimeAttackRankingJumpButton myRankingButton;										// マイランキングジャンプ
		[SerializeField] TimeAttackRankingJumpButton firstRankingButton;									// 1位ランキングジャンプ
		[SerializeField] UILabel cancelBtnLabel;															// キャンセルボタン
		[SerializeField] List<TimeAttackRankingJumpButton> buttonList = new List<TimeAttackRankingJumpButton>();	//ランキングジャンプボタン
		
		
		/// <summary>
		/// ダイアログ初期化
		/// </summary>
		/// <param name="myRank">自分のランキング</param>
		/// <param name="targetRankList">対象のランキングリスト</param>
		public void initDialog(int myRank, List<int> targetRankList) {
			string title	= ExLocalization.Get("Menu_Home_Time_Attack_Ranking_Jump_Dialog_Title");
			init(0, DEFAULT_WIDTH, DEFAULT_HEIGHT, title, null);
			
			// ジャンプボタンを生成
			myRankingButton.SetMyRankingButton(myRank);
			firstRankingButton.Set1stRankingButton();
			int i = 0;
			// Pool buttons are matched to targetRankList by index. With 5 buttons and ranks {10,
			// 50, 100}, buttons 0 to 2 show those ranks and buttons 3 and 4 are hidden. Ranks
			// beyond the pool size get no button.
			foreach(var button in buttonList) {
				if (i < targetRankList.Count) {
					button.gameObject.SetActive(true);
					button.SetRankingJumpButton(targetRankList[i]);
				}
				else {
					button.gameObject.SetActive(false);
				}
				i++;
			}
			
			// ダイアログボタンラベル文言
			cancelBtnLabel.text = ExLocalization.Get("Common_Cancel");
		}
		
		/// <summary>
		/// タップイベント
		/// </summary>
		/// <param name="btnName">ボタン名称</param>
		public void OnTapProc(ButtonName btnName) {
			// Taps are re-enabled before forwarding, so a receiver that checks the flag (as
			// TimeAttackRewardUIManager.OnTapDialogProc does) acts on this tap.
			if (DialogParentObj != null) {
				MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
				menuUIInfo.IsButtonTapEnabled = true;

				DialogParentObj.SendMessage("OnTapDialogProc", btnName, SendMessageOptions.DontRequireReceiver);
			}
		}
		
		/// <summary>
		/// ジャンプボタンタップイベント
		/// </summary>
		/// <param name="button">ジャンプボタン</param>
		public void OnTapJumpButton(TimeAttackRankingJumpButton button) {
			// Sends only the button's jumpRank as the message argument, and leaves the tap flag as
			// it is, unlike OnTapProc.
			DialogParentObj.SendMessage("OnTapJumpButton", button.jumpRank, SendMessageOptions.DontRequireReceiver);
		}
	}
}
