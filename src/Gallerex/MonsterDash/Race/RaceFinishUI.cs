/*
 * Shows the end-of-race banner. PlayFinishAnimation displays the text for a zero-based rank and
 * turns on particle effects for first place only, while PlayTimeOverAnimation shows a time-over
 * banner instead. Each Play method has a Stop method that hides its objects and the shared root.
 */
using UnityEngine;
using Gallerex.MonsterDash.Race.Event;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Common.Data;

namespace Gallerex.MonsterDash.Race
{
	public class RaceFinishUI : MonoBehaviour
	{
		[SerializeField]
		private GameObject rootObject;
		[SerializeField]
		private GameObject finishEffectObject;
		[SerializeField]
		private GameObject[] rankTextObjects;
		[SerializeField]
		private ParticleSystem[] effects;
		[SerializeField]
		private Animation finishAnimation;
		[SerializeField]
		private GameObject timeOverObject;
		[SerializeField]
		private Animation timeOverAnimation;

		// Use this for initialization
		void Start()
		{
			this.finishEffectObject.SetActive(false);
			this.timeOverObject.SetActive(false);
		}
		
		// Update is called once per frame
		void Update()
		{
		}
		
		public void PlayFinishAnimation(int rank)
		{
			this.rootObject.SetActive(true);

			// Only the entry whose index equals rank stays active, so rank 2 shows
			// rankTextObjects[2]. A rank outside the array hides all of them.
			for (int i = 0; i < this.rankTextObjects.Length; i++) {
				if (rank == i) {
					this.rankTextObjects[i].SetActive(true);
				}
				else {
					this.rankTextObjects[i].SetActive(false);
				}
			}

			this.finishEffectObject.SetActive(true);
			if (rank == 0) {
				foreach (ParticleSystem effect in this.effects) {
					effect.gameObject.SetActive(true);
				}
			}
			else {
				foreach (ParticleSystem effect in this.effects) {
					effect.gameObject.SetActive(false);
				}
			}
			this.finishAnimation.Play();
		}

		public void StopFinishAnimation()
		{
			foreach (ParticleSystem effect in this.effects) {
				// Stops every particle system, even ones that were never switched on, before
				// hiding the effect and the root.
				effect.Stop();
			}
			this.finishEffectObject.SetActive(false);
			this.rootObject.SetActive(false);
		}

		public void PlayTimeOverAnimation()
		{
			this.rootObject.SetActive(true);
			this.timeOverObject.SetActive(true);
			this.timeOverAnimation.Play();
		}
		
		public void StopTimeOverAnimation()
		{
			this.timeOverObject.SetActive(false);
			this.rootObject.SetActive(false);
		}
	}
}
