/*
 * A menu row that shows a title and, when OnOpen runs, opens its URL through Application.OpenURL.
 */
using UnityEngine;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Common.Data;

namespace Gallerex.MonsterDash.Menu.Other
{
		/**
		 *	@brief	その他トップ画面のメニュー項目
		 */
		public class OtherTopMenuItem : MonoBehaviour
		{
				[SerializeField]
				private UILabel label;

				private string url;

				public void Initialize(string title, string url)
				{
						this.label.text = title;
						this.url        = url;
				}

				public void OnOpen()
				{
						// Only null is rejected. An empty url still plays the sound and is passed
						// on.
						if (this.url == null) {
								Debug.LogError("url is Null");
								return;
						}

						Singleton<SoundManager>.Instance.PlaySe("se00", false, 1.0f);
						Application.OpenURL(this.url);
				}
		}
}
