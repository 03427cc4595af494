/*
 * Confirmation window with a title and body text at a fixed 608 by 400 size. Initialize is its
 * only behavior beyond what the shared dialog base provides.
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
	/// その他の確認ダイアログウィンドウ（YesとNoとCancel）
	/// </summary>
	public class YesNoCancelDialog : CommonDialog
	{
		public const int DEFAULT_WIDTH = 608;
		public const int DEFAULT_HEIGHT = 400;
	
		// Use this for initialization
		void Start () {}
		
		// Update is called once per frame
		void Update () {}
		
		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="title">タイトル</param>
		/// <param name="detail">内容</param>
		public void Initialize(string title, string detail)
		{
			// Always centered: the vertical offset is 0, unlike InputDialog and
			// DataMigrationDialog, which take it from the caller.
			base.init(0, DEFAULT_WIDTH, DEFAULT_HEIGHT, title, detail);
		}

	}
	
}
