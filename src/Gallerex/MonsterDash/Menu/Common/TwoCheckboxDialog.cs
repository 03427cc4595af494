/*
 * Shows two independent Checkbox controls in a fixed 608 by 400 frame with a title and no detail
 * text. initCheckboxDialog lays out the frame, then sets each checkbox's caption and starting
 * state in order. Callers read each choice separately through Checkbox1 and Checkbox2.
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
	/// チェックボックス２件ダイアログウィンドウ
	/// </summary>
	public class TwoCheckboxDialog : CommonDialog
	{
		public const int DEFAULT_WIDTH = 608;
		public const int DEFAULT_HEIGHT = 400;

		/// <summary>
		/// Both must be assigned in the scene, since initCheckboxDialog calls into each one.
		/// </summary>
		[SerializeField] Checkbox checkbox1;
		[SerializeField] Checkbox checkbox2;

		// Use this for initialization
		void Start () {}
		
		// Update is called once per frame
		void Update () {}
		
		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="title">タイトル</param>
		/// <param name="checkbox1Label">チェックボックス１の表示文言</param>
		/// <param name="checkbox1Enabled">チェックボックス１の値</param>
		/// <param name="checkbox2Label">チェックボックス２の表示文言</param>
		/// <param name="checkbox2Enabled">チェックボックス２の値</param>
		public void initCheckboxDialog(string title, string checkbox1Label, bool checkbox1Enabled, string checkbox2Label, bool checkbox2Enabled)
		{
			// Vertical offset is 0 and detail is null; the frame is 80 units taller than
			// CheckboxDialog's 320.
			base.init(0, DEFAULT_WIDTH, DEFAULT_HEIGHT, title, null);
			checkbox1.Initialize(checkbox1Label, checkbox1Enabled);
			checkbox2.Initialize(checkbox2Label, checkbox2Enabled);
		}

		/// <summary>
		/// 入力をセットするチェックボックス1
		/// </summary>
		/// <value>入力された値</value>
		public Checkbox Checkbox1
		{
			// Returns the component itself. Its Value is the checkmark's active state, so it
			// changes with every tap.
			get { return checkbox1; }
		}

		/// <summary>
		/// 入力をセットするチェックボックス2
		/// </summary>
		/// <value>入力された値</value>
		public Checkbox Checkbox2
		{
			get { return checkbox2; }
		}
		
	}
	
}
