/*
 * Sets up a screen's title bar with an optional back button and forwards taps on that button as a
 * message to a configured receiver object.
 */
using UnityEngine;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.Sdk.NguiEx;

namespace Gallerex.MonsterDash.Menu.Common
{
	public class TitleArea : MonoBehaviour
	{
		//-----------------------------------------------------------------------
		//	メンバ変数
		//-----------------------------------------------------------------------
		
		/** NGUI通知先 */
		public GameObject notifyObj;

		/** 戻るボタンオブジェクト */
		[SerializeField]
		private GameObject backSceneBtnObj;

		/** タイトルラベル */
		[SerializeField]
		private UILabel titleLabel;

		
		//-----------------------------------------------------------------------
		//	メソッド
		//-----------------------------------------------------------------------
		


		/**
		 * 初期化
		 */
		public void Initialize(string title, bool isShowBackSceneBtn)
		{
			// With the back button shown, the title moves right to x=100 and narrows to width 300
			// to make room for it; without the button, it sits at x=8 with width 400.
			if (isShowBackSceneBtn)
			{
				this.backSceneBtnObj.SetActive(true);
				this.titleLabel.gameObject.transform.localPosition = new Vector3(100f, 0, 0);
				this.titleLabel.width = 300;
			}
			else
			{
				this.backSceneBtnObj.SetActive(false);
				this.titleLabel.gameObject.transform.localPosition = new Vector3(8f, 0, 0);
				this.titleLabel.width = 400;
			}

			this.titleLabel.text = title;
		}

		/**
		 *  戻るボタンタップ時
		 */
		public void OnTapBackSceneBtn()
		{
			// Taps are dropped while the button is hidden or no receiver is set; each case only
			// logs.
			if (!this.backSceneBtnObj.activeSelf)
			{
				Debug.Log("TitleArea.OnTapBackSceneBtn() : backSceneBtnObj.activeSelf [" + this.backSceneBtnObj.activeSelf + "]");
				return;
			}

			if (this.notifyObj == null)
			{
				Debug.Log("TitleArea.OnTapBackSceneBtn() : notifyObj == null" );
				return;
			}

			// SendMessage calls a method named OnTapBackSceneBtn on the scripts attached to
			// notifyObj.
			this.notifyObj.SendMessage("OnTapBackSceneBtn");
		}
	}
}
