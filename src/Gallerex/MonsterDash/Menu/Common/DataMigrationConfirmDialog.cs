/*
 * Shows a confirmation window whose position, size, title, body and button caption all come from
 * the caller. The sibling dialogs pass their own fixed size to the base init instead.
 */
using UnityEngine;
using Gallerex.MonsterDash.Common.Dialog;
using Gallerex.MonsterDash.Entity.Happening;
using Gallerex.MonsterDash.Entity;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.DataDefine;
using Gallerex.MonsterDash.Menu.Monster.Data;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Definition;
using Gallerex.MonsterDash.Menu.Friend.Data;
using Gallerex.MonsterDash.Entity.Scene;
using Gallerex.MonsterDash.Menu.Dictionary.Data;
using Gallerex.Sdk.NguiEx;

using ServerResMypage = Gallerex.MonsterDash.Entity.ServerResMypage;


namespace Gallerex.MonsterDash.Menu.Common
{
	/// <summary>
	/// データ引き継ぎ確認ダイアログウィンドウ
	/// </summary>
	public class DataMigrationConfirmDialog : CommonDialog
	{
		public const int DEFAULT_WIDTH = 608;
		public const int DEFAULT_HEIGHT = 600;

        [SerializeField] UILabel btnLabel;

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="positionY">ダイアログ中心からの高低差</param>
		/// <param name="title">タイトル</param>
		/// <param name="detail">内容</param>
		public void initDataMigrationConfirmDialog(int positionY, int width, int height, string title, string detail, string btnTxt)
		{
			// The base dialog lays out the frame before the button caption is set. Width and
			// height here are the caller's, not DEFAULT_WIDTH and DEFAULT_HEIGHT.
			base.init(positionY, width, height, title, detail);

            btnLabel.text = btnTxt;
		}
	}
	
}
