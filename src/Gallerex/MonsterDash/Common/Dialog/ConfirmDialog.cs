using UnityEngine;

using Gallerex.MonsterDash.Menu.Common;

using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Common.Dialog
{
	/// <summary>
	/// 確認ダイアログクラス
	/// </summary>
	public class ConfirmDialog : CommonDialog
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
		/// 左ボタンLabel
		/// </summary>
		[SerializeField] private UILabel leftBtnLabel;

		/// <summary>
		/// 右ボタンLabel
		/// </summary>
		[SerializeField] private UILabel rightBtnLabel;
		
		#endregion

		#region property
		/// <summary>
		/// 左ボタンLabel
		/// </summary>
		public UILabel LeftBtnLabel
		{
			get { return this.leftBtnLabel; }
		}

		/// <summary>
		/// 右ボタンLabel
		/// </summary>
		public UILabel RightBtnLabel
		{
			get { return this.rightBtnLabel; }
		}
		#endregion

		#region method
		/// <summary>
		/// 初期化（左右ボタンを表示する場合）
		/// </summary>
		/// <param name='title'>
		/// タイトル
		/// </param>
		/// <param name='detail'>
		/// 詳細
		/// </param>
		/// <param name='leftTxt'>
		/// 左ボタン文言
		/// </param>
		/// <param name="rightTxt">
		/// 右ボタン文言
		/// </param>
		public void initWithBtn(int positionY, int width, int height, string title, string detail, string leftTxt, string rightTxt)
		{
			// Position, size, title and detail are handled by the base init; only the two button
			// labels are set here.
			this.init(positionY, width, height, title, detail);

			// Null or empty text falls back to the localized "Common_YES" text, so the left button
			// is the affirmative one.
			if (leftTxt != null && leftTxt.Length > 0)
			{
				this.LeftBtnLabel.text = leftTxt;
			}
			else
			{
				// 「はい」
				this.LeftBtnLabel.text = ExLocalization.Get("Common_YES");
			}

			// Null or empty text falls back to the localized "Common_NO" text for the right
			// button.
			if (rightTxt != null && rightTxt.Length > 0)
			{
				this.RightBtnLabel.text = rightTxt;
			}
			else
			{
				// 「いいえ」
				this.RightBtnLabel.text = ExLocalization.Get("Common_NO");
			}
		}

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
		#endregion
	}
}
