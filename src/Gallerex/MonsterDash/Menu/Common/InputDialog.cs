/*
 * Asks for one line of text and greys the OK button until the input is long enough for the current
 * menu scene. Update re-checks the text every frame and recolors the button. The result is only
 * stored in a flag, which callers read through IsOkBtnEnabled to decide whether to accept the text
 * returned by GetInputText.
 */
using UnityEngine;
using Gallerex.MonsterDash.Common.Dialog;
using Entity;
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
using DungeonExclamationMark = Gallerex.MonsterDash.Entity.Dungeon.ExclamationMark;
using HappeningManager = Gallerex.MonsterDash.Manager.HappeningManager;

namespace Gallerex.MonsterDash.Menu.Common
{
	/// <summary>
	/// 入力ダイアログウィンドウ
	/// </summary>
	public class InputDialog : CommonDialog
	{
		public const int DEFAULT_WIDTH = 608;
		public const int DEFAULT_HEIGHT = 400;

		[SerializeField] UILabel noticeLabel;
		[SerializeField] UIInput uiInput;
		[SerializeField] UILabel inputLabel;
		[SerializeField] UIButton okBtn;
        [SerializeField] UILabel okBtnLabel;

        /// <summary>
        /// Starts false, and keeps its last value in any scene other than the two that Update
        /// checks.
        /// </summary>
        bool isOKBtnEnabled;

        public UILabel NoticeLabel
        {
            get { return noticeLabel;}
        }

        public UIInput UIInput
        {
            get { return uiInput; }
        }

        public UILabel OkBtnLabel
        {
            get { return okBtnLabel; }
        }

        public bool IsOkBtnEnabled
        {
            get { return isOKBtnEnabled; }
        }

		// Use this for initialization
		void Start () {}
		
		// Update is called once per frame
		void Update () {
            // The rule depends on the scene. In friend search at least 9 characters are needed: 8
            // typed characters stay gray and the 9th turns the button white. The other-menu sub
            // scene accepts any non-empty text.
            MenuUIInfo info = MenuUIInfo.getInstance();
            if (info.NowScene == SceneNameDefine.SCENE.MAIN_FRIEND_SEARCH)
            {
                if (GetInputText().Length >= 9)
                {
                    isOKBtnEnabled = true;
                }
                else
                {
                    isOKBtnEnabled = false;
                }
            }
            else if (info.NowScene == SceneNameDefine.SCENE.MAIN_OTHER_SUB)
            {
                if (GetInputText().Length > 0)
                {
                    isOKBtnEnabled = true;
                }
                else
                {
                    isOKBtnEnabled = false;
                }
            }

            // Only colors change here: the normal, hover and pressed states and the label. Nothing
            // in this class disables the button itself.
            if (isOKBtnEnabled)
            {
                okBtn.defaultColor = Color.white;
                okBtn.hover = Color.white;
                okBtn.pressed = Color.white;
                OkBtnLabel.color = Color.white;
            }
            else
            {
                okBtn.defaultColor = Color.gray;
                okBtn.hover = Color.gray;
                okBtn.pressed = Color.gray;
                OkBtnLabel.color = Color.gray;
            }
        }
		
		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="positionY">ダイアログ中心からの高低差</param>
		/// <param name="title">タイトル</param>
		/// <param name="detail">内容	</param>
		/// <param name="notice">注意事項</param>
        public void initInputDialog(int positionY, string title, string detail, string notice, string okTxt)
		{
			// Lays out the frame at the fixed 608 by 400 size with the caller's vertical offset,
			// then fills the notice.
			base.init(positionY, DEFAULT_WIDTH, DEFAULT_HEIGHT, title, detail);
			noticeLabel.text = notice;
            // A null or empty okTxt falls back to the localized text stored under the Common_OK
            // key.
            if((okTxt != null) && (0 < okTxt.Length))
            {
                OkBtnLabel.text = okTxt;
            }
            else
            {
                OkBtnLabel.text = ExLocalization.Get("Common_OK");
            }
		}
		
		/// <summary>
		/// 入力された値の取得
		/// </summary>
		/// <returns>入力された値</returns>
		public string GetInputText()
		{
			// Reads the display label rather than the UIInput component, so Update and callers see
			// whatever text the label currently shows.
			return inputLabel.text;
		}

	}
	
}
