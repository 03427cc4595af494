/*
 * Animates the alpha of a fade sprite between transparent and opaque over a given time, advanced
 * frame by frame in Update. When a fade ends, it sends OnFinishedFadeIn or OnFinishedFadeOut to an
 * optional target object. Callers set NotifyObj before starting a fade so the message reaches the
 * right receiver.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Common {
	public class FadeUI : MonoBehaviour {

		private float duration 			= 0.25f;

		[SerializeField]
		private GameObject notifyObj;
		public GameObject NotifyObj {
			get { return notifyObj; }
			set { notifyObj		= value; }
		}

		[SerializeField]
		private UISprite fadeSprite;

		private float endTime			= 0f;
		private float time 				= 0f;
		private bool isFade				= false;
		private bool isOut;

		void Start () {
		}

		void Update () {
			if (isFade) {
				time +=  Time.deltaTime;
				if (isOut) {
					if(time >= endTime) {
						fadeSprite.alpha  = 1f;
						isFade = false;
						if(NotifyObj != null) {
							NotifyObj.SendMessage("OnFinishedFadeOut", SendMessageOptions.DontRequireReceiver);
						}
					}
					else {
						// The alpha ramps linearly: FadeOut(0.5) gives alpha 0.5 after 0.25 s, and
						// an end time of 0 completes on the first frame.
						fadeSprite.alpha = time / endTime;
					}
				}
				else {
					if(time >= endTime) {
						fadeSprite.alpha = 0f;
						isFade = false;
						if(NotifyObj != null) {
							NotifyObj.SendMessage("OnFinishedFadeIn", SendMessageOptions.DontRequireReceiver);
						}
					}
					else {
						fadeSprite.alpha = 1f - (time / endTime);
					}
				}
			}
		}

		/// <summary>
		/// Fades from opaque to transparent over _time seconds. Because of the early return below,
		/// callers who want a visible fade and its OnFinishedFadeIn message must first make the
		/// sprite non-transparent, as BlackOut does.
		/// </summary>
		public void FadeIn(float _time) {
			// すでに透明になっていたらリターン
			if(fadeSprite.alpha == 0f)
				return;
			
			isFade		= true;
			endTime 	= _time;
			time		= 0f;
			isOut		= false;

			// 透明度を1.0に設定
			fadeSprite.alpha			= 1f;
		}
	
		public void FadeOut(float _time) {
			// すでに不透明になっていたらリターン
			if(fadeSprite.alpha == 1f)
				return;
			
			isFade		= true;
			endTime 	= _time;
			time		= 0f;
			isOut		= true;
			
			// 透明度を0に設定
			fadeSprite.alpha			= 0f;
		}

		public void BlackOut() {
			fadeSprite.alpha			= 1f;
		}

		public bool IsFade() {
			return isFade;
		}

		/** フェード用のスプライトの色を変更する */
		public void SetFadeSpriteColor(Color _color) {
			fadeSprite.color = _color;
		}

		/** フェード用のスプライトの色をリセットする */
		public void ResetFadeSpriteColor() {
			fadeSprite.color = Color.black;
			fadeSprite.alpha = 0f;
		}
	}
}
