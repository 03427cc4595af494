/*
 * Shows and hides a single indicator object, starting hidden because Awake deactivates it.
 */
using UnityEngine;

namespace Gallerex.MonsterDash.Common {
	public class IndicatorUI : MonoBehaviour {
		[SerializeField]
		private GameObject IndicatorObject;

		void Awake () {
			Hide();
		}

		void Start () {
		}

		void Update () {
		}

		public void Show() {
			IndicatorObject.SetActive(true);
		}

		public void Hide() {
			IndicatorObject.SetActive(false);
		}
	}
}
