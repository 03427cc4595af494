/*
 * Displays one passive skill slot, either locked with its unlock level or unlocked with a name,
 * text and an icon chosen from the skill's effect type code.
 */
using UnityEngine;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Common {
	public class MonsterDetailPassiveSkillInfo : MonoBehaviour {

		public UISprite SkillSummarySprite;
		public UISprite SkillDetailSprite;
		public int SkillIndex;
		public UILabel SkillTitle;
		public UILabel SkillText;

		public GameObject lockObj;
		public UILabel unlockLv;

		// 詳細スプライト名の接頭辞
		private const string SPRITE_NAME_PREFIX = "AttributeIcon_";
		// ロック時の詳細スプライト名
		private const string SPRITE_NAME_LOCK	= "AttributeIcon_lock";

		private string spriteName;

		private void Update() {
			// Reapplies the chosen icon every frame while unlocked; when locked, the lock object
			// is active, so the icons are left unchanged.
			if(!lockObj.activeSelf && spriteName != null) {
				SkillSummarySprite.spriteName	= spriteName;
				SkillDetailSprite.spriteName	= spriteName;
			}
		}

		/** 初期化を行う */
		public void Initialize(PassiveSkillMasterPacket passiveSkillMaster, bool isLock, int passiveSkillLevel) {
			if(isLock) {
				lockObj.SetActive(true);
				unlockLv.text			= string.Format("Lv.{0}", passiveSkillLevel);
				spriteName				= SPRITE_NAME_LOCK;
			} else {
				lockObj.SetActive(false);
				SkillTitle.text			= passiveSkillMaster.passiveSkillName;
				SkillText.text 			= passiveSkillMaster.passiveSkillText;
				// The code is padded to two digits, so code 3 gives AttributeIcon_03.
				spriteName 				= SPRITE_NAME_PREFIX + string.Format("{0:D2}", (int)passiveSkillMaster.passiveSkillEffectTypeCode);
			}
		}
	}
}
