using UnityEngine;

using Gallerex.MonsterDash.Menu.Common;

using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Common.Dialog
{
	/// <summary>
	/// エラー確認ダイアログクラス
	/// </summary>
	public class ErrorDialog : CommonDialog
	{
		#region field

		/// <summary>
		/// デフォルト幅
		/// </summary>
		public const int DEFAULT_WIDTH = 608;
		
		/// <summary>
		/// デフォルト高さ
		/// </summary>
		public const int DEFAULT_HEIGHT = 320;

		/// <summary>
		/// OKボタンLabel
		/// </summary>
		[SerializeField] private UILabel okBtnLabel;
		
		#endregion
		
		#region property

		/// <summary>
		/// OKボタンLabel
		/// </summary>
		public UILabel OkBtnLabel
		{
			get { return this.okBtnLabel; }
		}

		#endregion
		
		#region method
		/// <summary>
		/// Use this for initialization
		/// </summary>
		void Start ()
		{
		}
		
		/// <summary>
		/// Update is called once per frame
		/// </summary>
		void Update ()
		{
		}

		/// <summary>
		/// 初期化（OKボタンのみ表示する場合）
		/// </summary>
		/// <param name='title'>
		/// タイトル
		/// </param>
		/// <param name='detail'>
		/// 詳細
		/// </param>
		/// <param name='okTxt'>
		/// OKボタン文言
		/// </param>
		public void initWithOKBtn(int positionY, int width, int height, string title, string detail, string okTxt)
		{
			// Position, size, title and detail go through the base init; only the single OK label
			// is set here.
			this.init(positionY, width, height, title, detail);
			
			// Null or empty okTxt falls back to the localized "Common_OK" text.
			if (okTxt != null && okTxt.Length > 0)
			{
				this.OkBtnLabel.text = okTxt;
			}
			else
			{
				// 「OK」
				this.OkBtnLabel.text = ExLocalization.Get("Common_OK");
			}
		}
		#endregion
	}
}
