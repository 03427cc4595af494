/*
 * Shows two Slider controls in a fixed 608 by 400 frame and relays their volume-change messages
 * upward. initSliderDialog lays out the frame and gives each slider its label and starting value.
 * The sliders send OnSliderValueChange with their kind to their dialog object, and this class
 * passes the kind on to DialogParentObj under the same message name.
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
	/// スライダー２件ダイアログウィンドウ
	/// </summary>
	public class TwoSliderDialog : CommonDialog
	{
		public const int DEFAULT_WIDTH = 608;
		public const int DEFAULT_HEIGHT = 400;

		/// <summary>
		/// Each slider needs a distinct SliderKind set in the scene, because the kind is the only
		/// thing the relayed message carries.
		/// </summary>
		[SerializeField] Slider slider1;
		[SerializeField] Slider slider2;

		// Use this for initialization
		void Start () {}
		
		// Update is called once per frame
		void Update () {}
		
		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="title">タイトル</param>
		/// <param name="slider1Label">スライダー1の表示文言</param>
		/// <param name="slider1Value">スライダー1の値</param>
		/// <param name="slider2Label">スライダー2の表示文言</param>
		/// <param name="slider2Value">スライダー2の値</param>
		public void initSliderDialog(string title, string slider1Label, float slider1Value, string slider2Label, float slider2Value)
		{
			base.init(0, DEFAULT_WIDTH, DEFAULT_HEIGHT, title, null);
			slider1.Initialize(slider1Label, slider1Value);
			slider2.Initialize(slider2Label, slider2Value);
		}
		
		/// <summary>
		/// 入力をセットするスライダー1
		/// </summary>
		/// <value>入力された値</value>
		public Slider Slider1
		{
			get { return slider1; }
		}

		/// <summary>
		/// 入力をセットするスライダー2
		/// </summary>
		/// <value>入力された値</value>
		public Slider Slider2
		{
			get { return slider2; }
		}

		/// <summary>
		/// スライダーの値変更時の処理
		/// </summary>
		public void OnSliderValueChange(Slider.SLIDER_KIND sliderKind)
		{
			// Without a parent object the change is dropped silently. With one, a missing receiver
			// is also tolerated.
			if(DialogParentObj != null)
			{
				//Volume調整
				DialogParentObj.SendMessage("OnSliderValueChange", sliderKind, SendMessageOptions.DontRequireReceiver);
			}
		}
		
	}
	
}
