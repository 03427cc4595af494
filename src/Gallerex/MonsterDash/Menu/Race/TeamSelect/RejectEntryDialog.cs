/*
 * Builds the dialog that explains why a race entry was rejected. The title is localized, the
 * message is the entry rule text, and the detail label stacks one localized line per failed check
 * (player level, player rank, monsters), joined with newlines. Rejected team monsters fill the
 * serialized icon list first, the helper takes the next free icon, and leftover icons are hidden.
 * The grid and table are then re-laid out, and taps are forwarded to the parent after menu taps
 * are re-enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Packet;

using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.Race.TeamSelect
{
	/// <summary>
	/// 参加拒否ダイアログ.
	/// </summary>
	public class RejectEntryDialog : CommonDialog
	{
		/// <summary>
		/// 初期表示用の幅.
		/// </summary>
		public const int DEFAULT_WIDTH = 608;	

		/// <summary>
		/// 初期表示用の高さ.
		/// </summary>
		public const int DEFAULT_HEIGHT = 550;	
		
		/// <summary>
		/// 拒否されたダイアログのタイトル表示用ラベル.
		/// </summary>
		[SerializeField]
		private UILabel detailTitleLabel;	
		
		/// <summary>
		/// 拒否されたダイアログのテーブル.
		/// </summary>
		[SerializeField]
		private UITable rejectDetailTable;
		
		/// <summary>
		/// 拒否されたダイアログの詳細.
		/// </summary>
		[SerializeField]
		private UILabel rejectDetailLabel;
		
		/// <summary>
		/// 拒否されたモンスターのグリッド.
		/// </summary>
		[SerializeField]
		private UIGrid rejectMonsterGrid;
		
		/// <summary>
		/// 拒否状態の選手モンスリスト.
		/// </summary>
		[SerializeField]
		private List<MonsterIcon> monsterIconList;
		
		/// <summary>
		/// OKボタン.
		/// </summary>
		[SerializeField]
		private UIButton okBtn;
		
		/// <summary>
		/// OKボタンのラベル.
		/// </summary>
		[SerializeField]
		private UILabel okBtnLabel;

		/// <summary>
		/// OKボタンラベル.
		/// </summary>
		public UILabel OkBtnLabel {
			// Exposes the OK label so its text can be read or changed from outside the dialog.
			get { return this.okBtnLabel; }
		}
		
        /// <summary>
        /// 参加拒否ダイアログ初期化.
        /// </summary>
		/// <param name="result">エラー詳細</param>
		/// <param name="okTxt">OKボタン名称</param>
        public void initRejectEntry(RaceEntryRuleCheckUtil.RejectEntryRuleResult result, string okTxt)
        {
			string title = ExLocalization.Get ("Menu_Race_Reject_Entry_Dialog_Title");
			string message = result.entryRule.entryRuleText;
			
			// The base dialog is initialized first with a fixed size, the title and the rule text.
			// The detail section below is filled in after that.
			base.init (0, DEFAULT_WIDTH, DEFAULT_HEIGHT, title, message);

			// 詳細を表示するラベル.
			string txt = ExLocalization.Get ("Menu_Race_Reject_Entry_Dialog_Detail_Title");
			// Starts empty, and each failed check appends one line. If no check fails, the empty
			// string hides the detail label later on.
			string detailLabelTxt = string.Empty;
			if (result.isInvalidPlayerLevel) {
				detailLabelTxt = ExLocalization.Get ("Menu_Race_Reject_Entry_Dialog_Level");
			}
			if (result.isInvalidPlayerRank) {
				if (string.IsNullOrEmpty(detailLabelTxt)) {
					detailLabelTxt = ExLocalization.Get ("Menu_Race_Reject_Entry_Dialog_Rank");
				}
				else {
					// For example, if both level and rank fail, the text becomes the level line, a
					// newline, then the rank line.
					detailLabelTxt = detailLabelTxt + "\n" + ExLocalization.Get ("Menu_Race_Reject_Entry_Dialog_Rank");
				}
			}
			// The monster section appears when at least one team monster was rejected or when a
			// helper monster is present.
			if ((result.rejectPlayerMonsterList != null && result.rejectPlayerMonsterList.Count > 0) || result.helperMonster != null)
			{
				// 通常の出場者、ヘルパー含めて不出場のモンスターを表示する.
				if (string.IsNullOrEmpty(detailLabelTxt)) {
					detailLabelTxt = ExLocalization.Get ("Menu_Race_Reject_Entry_Dialog_Monster");
				}
				else {
					detailLabelTxt = detailLabelTxt + "\n" + ExLocalization.Get ("Menu_Race_Reject_Entry_Dialog_Monster");
				}

				// 不出場のモンスターを表示
				this.rejectMonsterGrid.gameObject.SetActive(true);
				int rejectMonsterIndex = 0;
				bool isChangeHelperIcon = false;
				// Icons are filled in order: rejected monsters first, then the helper once. For
				// example, with two rejected monsters, a helper and four icons, icons 0 and 1 show
				// the rejected monsters, icon 2 shows the helper and icon 3 is hidden. If the
				// rejected monsters use up every icon, neither the extra monsters nor the helper
				// are shown.
				foreach (MonsterIcon icon in monsterIconList)
				{
					if (result.rejectPlayerMonsterList != null && result.rejectPlayerMonsterList.Count > rejectMonsterIndex) {
						// 不出場のモンスターが設定されている場合
						icon.gameObject.SetActive(true);
						icon.InitializeFromMonsterId(result.rejectPlayerMonsterList[rejectMonsterIndex]);
						rejectMonsterIndex++;
					}
					else if (result.helperMonster != null && !isChangeHelperIcon) {
						// ヘルパーモンスターが設定されている場合
						icon.gameObject.SetActive(true);
						icon.InitializeFromMonsterId(result.helperMonster.monsterId);
						// The flag ensures the helper occupies only the first icon left after the
						// rejected monsters.
						isChangeHelperIcon = true;
					}
					else {
						icon.gameObject.SetActive(false);
					}
				}
			}
			else
			{
				// 不出場のモンスター表示を非表示にする.
				this.rejectMonsterGrid.gameObject.SetActive(false);
			}
			// If no check produced a line, the detail label is hidden so it takes no space in the
			// table.
			if (string.IsNullOrEmpty(detailLabelTxt)) {
				// 不出場に関する文言
				this.rejectDetailLabel.gameObject.SetActive(false);
			}
			else {
				// 不出場に関する文言
				this.rejectDetailLabel.gameObject.SetActive(true);
				this.rejectDetailLabel.text = detailLabelTxt;
			}
			
			// OKボタン.
			if (okTxt != null && okTxt.Length > 0)
			{
				// A null or empty okTxt falls back to the localized common OK text.
				this.OkBtnLabel.text = okTxt;
			}
			else
			{
				this.OkBtnLabel.text = ExLocalization.Get("Common_OK");
			}

			// DetailLabel comes from the base dialog and holds the rule text set by base.init.
			DetailLabel.alignment = NGUIText.Alignment.Center;
			
			// 子供を含めて再度描画する.
			if (rejectMonsterGrid.gameObject.activeSelf)
			{
				// When the grid finishes repositioning, its callback makes the table lay itself
				// out again. The table therefore places its rows using the grid's final size.
				this.rejectMonsterGrid.onReposition = this.rejectDetailTable.Reposition;
				this.rejectDetailTable.repositionNow = true;
				this.rejectMonsterGrid.repositionNow = true;
				this.rejectMonsterGrid.Reposition();
			}
			else
			{
				// Without the grid, only the table needs a new layout.
				this.rejectDetailTable.Reposition();
				this.rejectDetailTable.repositionNow = true;
			}
        }
		/// <summary>
		/// ダイアログを表示する.
		/// </summary>
		public override void OnOpenDialog()
		{
	        // 拡縮演出.
	        this.gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
	        // The dialog grows from 1% to full size in x and y over dialogOpenCloseTime, and
	        // CompleteOpenHandler is called when the growth finishes.
	        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", dialogOpenCloseTime, "oncomplete", "CompleteOpenHandler"));
	
	        // 背景黒塗りつぶし演出.
	        FadePanel fadePanel = this.gameObject.GetComponent<FadePanel>();
	        if (fadePanel != null)
	        {
	            // The black-out and fade-in run only if a FadePanel is attached to this dialog.
	            fadePanel.ExecuteBlackOut();
	            fadePanel.ExecuteFadeIn();
	        }
		}
		
		/// <summary>
		/// ハンドル1閉じる通知.
		/// </summary>
		/// <param name="btnName">ボタン名称</param>
		public void OnTapProc(ButtonName btnName)
		{
			// Taps are forwarded only when a parent is set. Menu taps are re-enabled before the
			// parent's OnTapDialogProc runs, and DontRequireReceiver avoids an error if the parent
			// has no such method.
			if (this.DialogParentObj != null)
			{
				MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
				menuUIInfo.IsButtonTapEnabled = true;
				this.DialogParentObj.SendMessage("OnTapDialogProc", btnName, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
