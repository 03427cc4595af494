/*
 * Builds one OtherTopMenuItem row under this object for each OtherMenuMasterPacket, in list order.
 */
using UnityEngine;
using Gallerex.MonsterDash.Packet;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Menu.Other
{
		/**
		 *	@brief	その他トップ画面のメニュー項目を管理するクラス
		 */
		public class OtherTopMenuRoot : MonoBehaviour
		{
				[SerializeField]
				private GameObject prefab;

				/// <summary>
				/// メニューの項目を求め、Initializeします
				/// </summary>
				/// <param name="list">List.</param>
				public void Initialize(List<OtherMenuMasterPacket> list)
				{
						if(null == list)
						{
								Debug.LogError("List is Null");
								return;
						}

						// Existing children are kept, so a second Initialize adds a second set of
						// rows. Each row is activated after it is parented, so the prefab may be
						// inactive.
						for(int i=0; i<list.Count; i++)
						{
								OtherMenuMasterPacket item = list[i];

								GameObject obj = Instantiate(this.prefab, Vector3.zero, Quaternion.identity) as GameObject;
								OtherTopMenuItem menuItem = obj.GetComponent<OtherTopMenuItem>();
								menuItem.Initialize(item.title, item.url);
								obj.transform.parent = this.gameObject.transform;
								obj.transform.localScale = Vector3.one;
								obj.SetActive(true);
						}
				}
		}
}
