using UnityEngine;

namespace Gallerex.MonsterDash.Race
{
	/// <summary>
	/// Ready text effect.
	/// </summary>
	public class ReadyTextEffect : MonoBehaviour
	{
		[SerializeField]
		private TweenScale tweenScale;
		[SerializeField]
		private TweenAlpha tweenAlpha;

		/// <summary>
		/// Play this instance.
		/// </summary>
		public void Play()
		{
			// Rewinding before enabling makes Play restart both tweens from their first frame,
			// even if an earlier run finished or is still mid-way.
			tweenScale.ResetToBeginning();
			tweenScale.enabled = true;
			tweenScale.PlayForward();
			
			tweenAlpha.ResetToBeginning();
			tweenAlpha.enabled = true;
			tweenAlpha.PlayForward();
		}
		
		/// <summary>
		/// Raises the finished event.
		/// </summary>
		public void OnFinished()
		{
		}
	}
}
