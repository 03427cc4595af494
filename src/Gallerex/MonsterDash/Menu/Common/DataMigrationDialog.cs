/*
 * Shows a fixed-size 608 by 600 window with a title and detail, plus two DataMigration rows that
 * each have a title label and a value label. initDataMigration fills the frame first and then both
 * rows. Callers reach the rows through DataMigration1 and DataMigration2 to read or replace their
 * values after display.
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
	/// データ引き継ぎダイアログウィンドウ
	/// </summary>
	public class DataMigrationDialog : CommonDialog
	{
		public const int DEFAULT_WIDTH = 608;
		public const int DEFAULT_HEIGHT = 600;

        /// <summary>
        /// Per the parameter docs, row 1 is the destination of the transfer and row 2 the source,
        /// and the initDataMigration arguments follow that pairing.
        /// </summary>
        [SerializeField] DataMigration dataMigration1;
		[SerializeField] DataMigration dataMigration2;
        
        // Use this for initialization
		void Start () {}
		
		// Update is called once per frame
		void Update () {}
		
		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="positionY">ダイアログ中心からの高低差</param>
		/// <param name="title">タイトル</param>
		/// <param name="detail">内容</param>
		/// <param name="migration1Title">引継ぎ先表示文字</param>
		/// <param name="migration1Detail">値</param>
		/// <param name="migration2Title">移行元表示文字</param>
		/// <param name="migration2Detail">値</param>
		public void initDataMigration(int positionY, string title, string detail, string migration1Title, string migration1Detail, string migration2Title, string migration2Detail)
		{
			// Unlike the checkbox and slider dialogs, the vertical offset comes from the caller
			// rather than being 0.
			base.init(positionY, DEFAULT_WIDTH, DEFAULT_HEIGHT, title, detail);
            dataMigration1.Initialize(migration1Title, migration1Detail);
			dataMigration2.Initialize(migration2Title, migration2Detail);
		}

        /// <summary>
        /// 引継ぎ先
        /// </summary>
        /// <value>引継ぎ先</value>
        public DataMigration DataMigration1
        {
            // Exposes the row component itself, so setting its Value changes the shown detail text
            // directly.
            get { return dataMigration1; }
        }

        /// <summary>
        /// 移行元
        /// </summary>
        /// <value>移行元</value>
        public DataMigration DataMigration2
        {
            get { return dataMigration2; }
        }
		
	}
	
}
