/*
 * Shows one monster in a menu icon. It finds the master entry by monster ID and sets the icon
 * texture, the attribute frame sprite and an optional level label, or blanks the icon when there
 * is no monster. If ResourceManager has not loaded the texture yet, a load is started and Update
 * checks every frame until the load state is END, then assigns the texture. The other public
 * setters only switch marker objects on or off.
 */
using UnityEngine;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Common.Data;

namespace Gallerex.MonsterDash.Common.Monster {

	/// <summary>
	/// メニューのモンスターアイコン(アイコン画像・属性枠・レベルと各種マーク)
	/// </summary>
	public class MonsterIcon : MonoBehaviour {

		private const string ATTRIBUTE_FRAME_SPRITE_NAME = "Ficon_frame";

		[SerializeField]
		private UITexture monsterTexture;

		public UISprite attributeFrameSprite;

		public UILabel levelLabel;

		public GameObject backgroundObj;

		public GameObject extensionMonsterBoxBtnObj;

		public GameObject releaseBtnObj;

		[SerializeField]
		private GameObject lockObj;

		[SerializeField]
		private GameObject newObj;

		[SerializeField]
		private GameObject targetObj;

		[SerializeField]
		private GameObject useObj;

		[SerializeField]
		private GameObject infoObj;

		[SerializeField]
		private GameObject perfectSilverObj;

		[SerializeField]
		private GameObject perfectGoldObj;

		/// <summary>
		/// マスターから作るアイコンにもレベルを出す
		/// </summary>
		public bool forceDisplayLevel;

		/// <summary>
		/// True while waiting for monsterTextureName to finish loading; it is cleared once the
		/// texture is assigned or the icon is blanked.
		/// </summary>
		private bool isLoad;

		/// <summary>
		/// Name of the texture currently wanted; changing it during a pending load makes Update
		/// wait for the new name instead.
		/// </summary>
		private string monsterTextureName = string.Empty;

		void Update () {
			ResourceManager resMng = Singleton<ResourceManager>.Instance;
			if (isLoad && resMng.GetLoadState(monsterTextureName) == ResourceManager.LoadState.END) {
				monsterTexture.mainTexture = resMng.GetTexture(monsterTextureName);
				isLoad = false;
			}
		}

		/// <summary>
		/// 所持モンスターのアイコン。nullなら空のアイコン
		/// </summary>
		public void Initialize(PlayerMonsterPacket packet) {
			if (packet == null) {
				SetBlank();
				return;
			}
			// Owned monsters always show their level.
			SetMonster(GetMaster(packet.monsterId), packet.level, true);
		}

		/// <summary>
		/// モンスターIDのアイコン(レベルなし)
		/// </summary>
		public void InitializeFromMonsterId(int monsterId) {
			// Passes level 1 with display off, so the level label stays empty.
			SetMonster(GetMaster(monsterId), 1, false);
		}

		/// <summary>
		/// 図鑑のアイコン(レベルなし)
		/// </summary>
		public void InitializeForBeastiary(int monsterId) {
			SetMonster(GetMaster(monsterId), 1, false);
		}

		/// <summary>
		/// マスターのアイコン。レベルはforceDisplayLevelのときだけ出す
		/// </summary>
		public void InitializeFromMonsterMasterPacket(MonsterMasterPacket master, int level, int dashLevel = 1) {
			// The level shows only when forceDisplayLevel is set on this component.
			SetMonster(master, level, forceDisplayLevel);
		}

		/// <summary>
		/// 助っ人のモンスターのアイコン。いなければ空のアイコン
		/// </summary>
		public void InitializeFromHelper(PlayerSnapshotPacket helper) {
			if (helper == null || helper.playerMonsterSnapshot == null) {
				SetBlank();
				return;
			}
			PlayerMonsterSnapshot snapshot = helper.playerMonsterSnapshot;
			SetMonster(GetMaster(snapshot.monsterId), snapshot.level, true);
		}

		/// <summary>
		/// フレンドのモンスターのアイコン
		/// </summary>
		public void InitializeFromFriend(PlayerSnapshotPacket friend) {
			// Friends and helpers share one packet type and the same display.
			InitializeFromHelper(friend);
		}

		private MonsterMasterPacket GetMaster(int monsterId) {
			MonsterMasterPacket master;
			// An unknown ID leaves master null, which SetMonster turns into a blank icon.
			MasterDataContainer.GetInstance().MonsterMasterDictionary.TryGetValue(monsterId, out master);
			return master;
		}

		private void SetMonster(MonsterMasterPacket master, int level, bool isDisplayLevel) {
			if (master == null) {
				SetBlank();
				return;
			}

			ResourceManager resMng = Singleton<ResourceManager>.Instance;
			// The texture name is "mi" plus the icon ID padded to five digits; for example, iconId
			// 42 gives "mi00042".
			monsterTextureName = "mi" + master.iconId.ToString("00000");
			if (resMng.GetLoadState(monsterTextureName) == ResourceManager.LoadState.END) {
				monsterTexture.mainTexture = resMng.GetTexture(monsterTextureName);
				isLoad = false;
			} else {
				resMng.LoadTexture(string.Empty, monsterTextureName, "Icon", 0);
				// Clears the old texture while loading, so a reused icon does not keep showing the
				// previous monster.
				monsterTexture.mainTexture = null;
				isLoad = true;
			}
			monsterTexture.gameObject.SetActive(true);

			// The frame sprite name adds the attribute code as two digits; for example, code 3
			// gives "Ficon_frame03".
			attributeFrameSprite.spriteName = ATTRIBUTE_FRAME_SPRITE_NAME + ((int)master.attributeTypeCode).ToString("00");
			// For example, level 12 shows "Lv.12"; with display off the label is empty.
			levelLabel.text = isDisplayLevel ? "Lv." + level : string.Empty;
		}

		private void SetBlank() {
			monsterTextureName = string.Empty;
			isLoad = false;
			monsterTexture.mainTexture = null;
			// Hides only the texture object; the frame sprite and the marker objects keep their
			// current state.
			monsterTexture.gameObject.SetActive(false);
			levelLabel.text = string.Empty;
		}

		/// <summary>
		/// アイコン画像と属性枠の色
		/// </summary>
		public void SetColor(Color color) {
			monsterTexture.color = color;
			attributeFrameSprite.color = color;
		}

		public void SetObjectActiveLock(bool active) {
			lockObj.SetActive(active);
		}

		public void SetObjectActiveNew(bool active) {
			newObj.SetActive(active);
		}

		public void SetObjectActiveTarget(bool active) {
			targetObj.SetActive(active);
		}

		public void SetObjectActiveUse(bool active) {
			useObj.SetActive(active);
		}

		public void SetObjectActiveInfo(bool active) {
			infoObj.SetActive(active);
		}

		public void SetObjectActivePerfectSilver(bool active) {
			perfectSilverObj.SetActive(active);
		}

		public void SetObjectActivePerfectGold(bool active) {
			perfectGoldObj.SetActive(active);
		}

		public void SetObjectActiveLevel(bool active) {
			levelLabel.gameObject.SetActive(active);
		}
	}
}
