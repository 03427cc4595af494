using UnityEngine;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Menu.Common
{
	/// <summary>
	/// Checkbox
	/// </summary>
	public class Checkbox : MonoBehaviour
	{
		[SerializeField] UILabel label;
		[SerializeField] GameObject checkmark;

		// Use this for initialization
		void Start () {}
		
		// Update is called once per frame
		void Update () {}
		
		/// <summary>
		/// チェックボタンの初期化
		/// </summary>
		/// <param name="text">表示文字</param>
		/// <param name="enabled">値</param>
		public void Initialize(string text, bool enabled)
		{
			label.text = text;

			//チェックの透過を元に戻す
			UISprite updateImage = checkmark.GetComponent<UISprite> ();
			// Alpha is forced back to 1 every time, so an earlier fade on this sprite never
			// carries over into a new initialization.
			updateImage.alpha = 1f;
			
			//値をセット
			checkmark.SetActive(enabled);
		}
		
		/// <summary>
		/// チェックボタンの値
		/// </summary>
		/// <value>値</value>
		public bool Value {
			// The checkmark's active state is the stored value; there is no separate field, so
			// anything that activates the checkmark changes Value.
			get { return checkmark.activeSelf; }
			set { checkmark.SetActive(value); }
		}
		
		/// <summary>
		/// ボタンタップ時の挙動
		/// </summary>
		void OnTapCheckbox()
		{
			//SE再生
			SoundManager.Instance.PlaySe("se03", false, 1.0f);
						
			//値のon/off
			Value = !Value;
		}
		
	}
	
}
