/*
 * A labelled volume slider that applies its starting value only after its dialog has scaled open.
 * Initialize stores the value, and Update applies it once the dialog is at least half scaled.
 * OnValueChange stays silent until SetInitializeFlag(true) is called.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Common
{
	/// <summary>
	/// Slider
	/// </summary>
	public class Slider : MonoBehaviour
	{
		[SerializeField] UILabel label;
		[SerializeField] GameObject dialogObj;
		[SerializeField] GameObject thumbObj;

		public SLIDER_KIND SliderKind;
		public enum SLIDER_KIND
		{
			SLIDER_1,
			SLIDER_2,
		}

		/// <summary>
		/// Thumb position used when the value is zero; x is -160 in local space.
		/// </summary>
		Vector3 MIN_THUMB_POSITION = new Vector3(-160f, 0f, 0f);

		private bool isSetValue;
		private bool isInitialized;
		private string VOLUME_SPRITE_ON = "Volume_on";
		private string VOLUME_SPRITE_OFF = "Volume_off";
		[SerializeField] UISprite volumeSprite;
		[SerializeField] GameObject slider;
		private float sliderValue;

		// Use this for initialization
		void Start () {}
		
		// Update is called once per frame
		void Update () {
			if(isSetValue && dialogObj.activeSelf)
			{
				// Waits until the dialog's x scale reaches 0.5, since the dialog opens from zero
				// scale. The pending value is applied only once.
				if(dialogObj.transform.localScale.x >= 0.5f)
				{
					Value = sliderValue;
					isSetValue = false;
					if(Value > 0.0f)
					{
						volumeSprite.spriteName = VOLUME_SPRITE_ON;
					}
					else
					{
						// At zero the thumb is also snapped to MIN_THUMB_POSITION, in addition to
						// showing the off sprite.
						thumbObj.transform.localPosition = MIN_THUMB_POSITION;
						volumeSprite.spriteName = VOLUME_SPRITE_OFF;
					}
				}
			}
		}
		
		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="text">表示文字</param>
		/// <param name="value">値</param>
		public void Initialize(string text, float value)
		{
			label.text = text;
			this.sliderValue = value;
			isSetValue = true;
		}

		public void SetInitializeFlag(bool flag)
		{
			isInitialized = flag;
		}

		/// <summary>
		/// スライダーの値
		/// </summary>
		/// <value>値</value>
		public float Value {
			get { return slider.GetComponent<UISlider>().value; }
			set { slider.GetComponent<UISlider>().value = value; }
		}

		/// <summary>
		/// スライダーの値変更時の処理
		/// </summary>
		public void OnValueChange()
		{
			// Ignored until the manager sets the flag when opening completes, so value changes
			// made during opening send no volume message.
			if(isInitialized)
			{
				if(volumeSprite != null)
				{
					if(Value > 0.0f)
					{
						volumeSprite.spriteName = VOLUME_SPRITE_ON;
					}
					else
					{
						volumeSprite.spriteName = VOLUME_SPRITE_OFF;
					}
				}

				// DontRequireReceiver lets the message go unhandled without an error.
				if(dialogObj != null)
				{
					//Volume調整
                    dialogObj.SendMessage("OnSliderValueChange", SliderKind, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
	}
}
