/*
 * Shows the home race button's default look or its notice look: Start marks the button enabled
 * only if the menu dictionary holds a HOME_RACE entry whose status is ENABLE, then calls
 * UpdateNotice once.
 */
using UnityEngine;
using System.Collections.Generic;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Menu.Home
{
	public class RaceButton : MonoBehaviour {
		[SerializeField]
		private GameObject defaultObj;
		[SerializeField]
		private GameObject defaultAddtiveObj;
		[SerializeField]
		private GameObject guerrillaObj;

		private MenuUIManager menuUIManager;
		private bool isEnabled;

		// Use this for initialization
		void Start () {
			menuUIManager = MenuUIManager.Instance;
			Dictionary<ButtonNameDefine.BUTTON, MenuPacket> MenuDictionary = MenuUIInfo.getInstance().MenuDictionary;
			if(MenuDictionary.ContainsKey(ButtonNameDefine.BUTTON.HOME_RACE))
			{
				MenuPacket packet = MenuDictionary[ButtonNameDefine.BUTTON.HOME_RACE];
				if(packet.menuStatusCode == MenuStatusCode.ENABLE) {
					isEnabled = true;
				}
			}
			UpdateNotice();
		}

		/// <summary>
		/// When enabled, MenuUIManager.IsRaceNoticeShow shows exactly one of the default and
		/// guerrilla objects and leaves defaultAddtiveObj untouched; when disabled, only the
		/// default object is shown.
		/// </summary>
		private void UpdateNotice() {
			if(isEnabled) {
				defaultObj.SetActive(!menuUIManager.IsRaceNoticeShow);
				guerrillaObj.SetActive(menuUIManager.IsRaceNoticeShow);
			} else {
				defaultObj.SetActive(true);
				defaultAddtiveObj.SetActive(false);
				guerrillaObj.SetActive(false);
			}
		} 
	}
}
