/*
 * Drives one gacha result icon. Init fills it from master data, stores whether the monster is new
 * and its muid, and picks an idle animation by rarity. Show later plays the new or already-owned
 * reveal. Taps and holds are passed to GachaRunManager with the stored muid.
 */
using UnityEngine;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Menu.Gacha
{
	public class GachaResultIcon : MonoBehaviour
	{
		[SerializeField] private MonsterIcon monsterIcon;
		[SerializeField] private GameObject mask;
		[SerializeField] private Animator animator;
		[SerializeField] private GachaRunManager uiManager;
		private bool isNew = false;
		/// <summary>
		/// Stays -1 until Init runs, and GachaRunManager ignores holds that report -1.
		/// </summary>
		private long muid = -1;
		// Use this for initialization
		void Start()
		{
		}

		// Update is called once per frame
		void Update()
		{
		}

		public void Init(MonsterMasterPacket monsterMasterPacket, bool isNew, long muid)
		{
			monsterIcon.InitializeFromMonsterMasterPacket(monsterMasterPacket, 1, 1);
			this.isNew = isNew;
			this.muid = muid;

			if ((int)monsterMasterPacket.rareCode > 2)
				animator.Play("gachaMonsterIconWait2");
			else
				animator.Play("gachaMonsterIconWait1");
		}

		public void Show()
		{
			if (isNew)
				animator.Play("gachaMonsterIconNew");
			else
				animator.Play("gachaMonsterIconExist");
		}

		public void HideMask()
		{
			animator.Play("gachaMonsterIconHideMask");
		}

		public void OnTapMonsterIcon()
		{
			uiManager.OnTapMonsterIcon(muid);
		}
		public void OnHoldMonsterIcon()
		{
			uiManager.OnHoldMonsterIcon(muid);
		}
	}
}
