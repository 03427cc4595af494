/*
 * Plays two short effects on a player status panel: a flash built from a scale tween and an alpha
 * tween on a separate object, and a damage movement built from a position tween. Each Play method
 * restarts its tweens from the beginning, and the matching On...Finish method switches them off
 * again.
 */
using UnityEngine;
using Gallerex.MonsterDash.Manager;

namespace Gallerex.MonsterDash.Race
{
	public class PlayerStatusSkillEffect : MonoBehaviour
	{
		// Use this for initialization
		void Awake()
		{
			this.flashTweenScale.enabled = false;
			this.flashTweenAlpha.enabled = false;
			this.flashEffectObject.SetActive(false);
			this.damageTweenPosition.enabled = false;
			// Remember the rest position so every damage effect starts and ends there.
			Vector3 basePos = this.damageTweenPosition.transform.localPosition;
			basePosition = new Vector3(basePos.x, basePos.y, basePos.z);
		}
		
		// Use this for initialization
		void Start()
		{
		}
		
		// Update is called once per frame
		void Update()
		{
		}

		public void PlayFlash()
		{
			this.flashTweenScale.enabled = true;
			this.flashTweenAlpha.enabled = true;
			this.flashEffectObject.SetActive(true);
			this.flashTweenScale.ResetToBeginning();
			this.flashTweenScale.PlayForward();
			this.flashTweenAlpha.ResetToBeginning();
			this.flashTweenAlpha.PlayForward();
		}
		
		public void OnFlashEffectFinish()
		{
			this.flashTweenScale.enabled = false;
			this.flashTweenAlpha.enabled = false;
			this.flashEffectObject.SetActive(false);
		}
		
		public void PlayDamage()
		{
			// Snap back to the rest position first, so a damage effect interrupted mid-way does
			// not start from an offset.
			this.damageTweenPosition.transform.localPosition = new Vector3(this.basePosition.x, this.basePosition.y, this.basePosition.z);
			this.damageTweenPosition.enabled = true;
			this.damageTweenPosition.ResetToBeginning();
			this.damageTweenPosition.PlayForward();
		}
		
		public void OnDamageEffectFinish()
		{
			this.damageTweenPosition.enabled = false;
			this.damageTweenPosition.transform.localPosition = new Vector3(this.basePosition.x, this.basePosition.y, this.basePosition.z);
		}
		
		[SerializeField]
		private GameObject flashEffectObject;
		[SerializeField]
		private TweenScale flashTweenScale;
		[SerializeField]
		private TweenAlpha flashTweenAlpha;
		[SerializeField]
		private TweenPosition damageTweenPosition;

		private Vector3 basePosition;
	}
}
