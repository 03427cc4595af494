/*
 * Fades this GameObject's alpha through TweenAlpha. ExecuteBlackOut hides it at once with a
 * zero-length tween, and fade-in and fade-out run over fadeTime seconds, a value the inspector can
 * override from the MenuConstants default.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Menu.Common
{
	/// <summary>
	/// このGameObjectのパネル(UIRect)のアルファをフェードさせる
	/// </summary>
	public class FadePanel : MonoBehaviour
	{
		[SerializeField]
		private float fadeTime = MenuConstants.FADE_PANEL_FADE_TIME;

		/// <summary>
		/// すぐに見えなくする
		/// </summary>
		public void ExecuteBlackOut()
		{
			TweenAlpha.Begin(gameObject, 0f, 0f);
		}

		/// <summary>
		/// 見えるようにフェードする
		/// </summary>
		public void ExecuteFadeIn()
		{
			TweenAlpha.Begin(gameObject, fadeTime, 1f);
		}

		/// <summary>
		/// 見えなくなるようにフェードする
		/// </summary>
		public void ExecuteFadeOut()
		{
			TweenAlpha.Begin(gameObject, fadeTime, 0f);
		}
	}
}
