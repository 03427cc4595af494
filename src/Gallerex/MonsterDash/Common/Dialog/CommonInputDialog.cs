using UnityEngine;

using Gallerex.MonsterDash.Menu.Common;

using Gallerex.MonsterDash.Menu.Common.Data;

using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Common.Dialog
{
	/// <summary>
	/// 共通インプットダイアログ
	/// </summary>
	public class CommonInputDialog : CommonDialog
	{
		#region field
		/// <summary>
		/// デフォルトWIDTH
		/// </summary>
		public const int DEFAULT_WIDTH = 608;

		/// <summary>
		/// デフォルトHEIGHT
		/// </summary>
		public const int DEFAULT_HEIGHT = 400;

		/// <summary>
		/// デフォルトの最大インプットチャー
		/// </summary>
		private const int DEFAULT_MAX_INPUT_LENGTH = 12;

		/// <summary>
		/// UIInput
		/// </summary>
		[SerializeField] private UIInput uiInput;

		/// <summary>
		/// 入力フィールド
		/// </summary>
		[SerializeField] private UILabel inputLabel;

		/// <summary>
		/// OKボタン
		/// </summary>
		[SerializeField] private UIButton okBtn;

		/// <summary>
		/// OKボタンのラベル
		/// </summary>
		[SerializeField] private UILabel okBtnLabel;

		/// <summary>
		/// OKボタンの有効/無効
		/// </summary>
		private bool isOKBtnEnabled = false;

		/// <summary>
		/// キャンセルボタン
		/// </summary>
		[SerializeField] private UIButton cancelBtn;

		/// <summary>
		/// キャンセルボタンのラベル
		/// </summary>
		[SerializeField] private UILabel cancelBtnLabel;

		/// <summary>
		/// 入力できる最大文字数
		/// </summary>
		private int maxInputLength = CommonInputDialog.DEFAULT_MAX_INPUT_LENGTH;

		#endregion

		#region property
		/// <summary>
		/// UIInputの取得
		/// </summary>
		public UIInput UIInput
		{
			get
			{
				return this.uiInput;
			}
		}

		/// <summary>
		/// OKボタンのラベル取得
		/// </summary>
		public UILabel OkBtnLabel
		{
			get
			{
				return this.okBtnLabel;
			}
		}

		/// <summary>
		/// OKボタンの有効/無効
		/// </summary>
		public bool IsOkBtnEnabled
		{
			get{ return this.isOKBtnEnabled; }
		}
		
		/// <summary>
		/// キャンセルボタンのラベル取得
		/// </summary>
		public UILabel CancelBtnLabel
		{
			get
			{
				return this.cancelBtnLabel;
			}
		}

		#endregion

		#region method
		/// <summary>
		/// Update is called once per frame
		/// </summary>
		void Update ()
		{
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();

			// 入力文字数が最大を超えたらOKボタン無効
			if(this.GetInputText().Length > maxInputLength)
			{
				// Runs every frame, so the flag follows the text as it is typed; below, only the
				// colours change, and the flag is exposed through IsOkBtnEnabled.
				isOKBtnEnabled = false;
			}
			else
			{
				isOKBtnEnabled = true;
			}

			// OKボタンの有効/無効
			if(isOKBtnEnabled == true)
			{
				// Default, hover and pressed are all set so the button does not switch colour when
				// touched.
				this.okBtn.defaultColor = Color.white;
				this.okBtn.hover = Color.white;
				this.okBtn.pressed = Color.white;
				this.OkBtnLabel.color = Color.white;
			}
			else
			{
				this.okBtn.defaultColor = Color.gray;
				this.okBtn.hover = Color.gray;
				this.okBtn.pressed = Color.gray;
				this.OkBtnLabel.color = Color.gray;
			}
		}

		/// <summary>
		/// 初期化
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
		/// <param name='cancelTxt'>
		/// キャンセルボタン文言
		/// </param>
		public void initInputDialog(string title, string detail, string notice, string input, string okTxt, string cancelTxt, int maxChars = 0)
		{
			// Input dialogs always use the default position and size; the caller sets only the
			// texts.
			this.init(CommonDialog.DEFAULT_POSITION_Y, CommonInputDialog.DEFAULT_WIDTH, CommonInputDialog.DEFAULT_HEIGHT, title, detail);

			// OKボタンテキスト
			if (okTxt != null && okTxt.Length > 0)
			{
				this.OkBtnLabel.text = okTxt;
			}
			else
			{
				// Null or empty okTxt falls back to the localized "Common_OK" text.
				this.OkBtnLabel.text = ExLocalization.Get("Common_OK");
			}

			// キャンセルボタンテキスト
			if(cancelTxt != null && cancelTxt.Length > 0)
			{
				this.cancelBtnLabel.text = cancelTxt;
			}
			else
			{
				this.cancelBtnLabel.text = ExLocalization.Get("Common_Cancel");
			}

			// 入力フィールドにデフォルト名を設定
			this.inputLabel.text = input;

			// Must come after init, because init resets the detail alignment to left.
			this.DetailLabel.alignment = NGUIText.Alignment.Center;

			// インプットできる新の文字数
			if(maxChars > 0)
			{
				// maxChars of 0 or less keeps the current limit: 12 on first use, or whatever an
				// earlier call set, since the field is not reset.
				this.maxInputLength = maxChars;
			}
			// The limit is applied before the initial value is assigned below.
			this.uiInput.characterLimit = this.maxInputLength;

			// 入力フィールドの初期文字設定
			this.uiInput.value = input;
		}

		/// <summary>
		/// 入力された文字を格納したテキストを取得する
		/// </summary>
		public string GetInputText()
		{
			// Update compares the length of this label text with maxInputLength.
			return inputLabel.text;
		}

		#endregion
	}
}
