/*
 * Shows the detail screen for one monster. Each of the four public Initialize entry points copies
 * level, power-ups, skill level and dash values from its own source into fields, then calls
 * InitializeCommon. InitializeCommon fills the labels, rarity sprites, attribute matches,
 * background effects, speed and stamina panels and skills, and requests the texture and Spine
 * skeleton data from ResourceManager. Update polls those requests each frame and applies each
 * asset once its state reaches END. The fade callbacks turn tap handling and the Android back key
 * on and off, and OnTapProc handles back, lock toggling and animation cycling.
 */
using UnityEngine;
using System.Collections.Generic;

using Gallerex.Sdk.NguiEx;
using Gallerex.MonsterDash.Network;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Manager;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Documents.PacketEntity;
using static Gallerex.MonsterDash.Documents.RewardEntity;
using Gallerex.MonsterDash.Menu.Common;
using Gallerex.MonsterDash.Menu.Common.Data;
using Gallerex.MonsterDash.Menu.Monster;
using Gallerex.MonsterDash.Menu.Monster.Data;
using Gallerex.MonsterDash.Race;
using Gallerex.Sdk.Common;

namespace Gallerex.MonsterDash.Common {
	public class MonsterDetailUI : MonoBehaviour {
		/// <summary>
		/// Layer number given to the Spine base object when Update creates it.
		/// </summary>
		private const int LAYER_MONSTER_DETAIL_UI = 11;

		/// <summary>
		/// Alpha for attribute-match labels: POOR matches are drawn at 0.4, every other match at
		/// full alpha.
		/// </summary>
		private const float ATTRIBUTE_ALPHA_DEFAULT = 1.0f;
		private const float ATTRIBUTE_ALPHA_POOR    = 0.4f;

		[SerializeField]
		private Object prefabSpineBaseObject = null;
		[SerializeField]
		private GameObject notifyObj = null;
		[SerializeField]
		private FadeUI fadeUI = null;
		[SerializeField]
		private GameObject cameraObj = null;
		[SerializeField]
		private UISprite fadeSprite = null;
	
		[SerializeField]
		private UISprite mainAttribute = null;

		[SerializeField]
		private UILabel monsterIDLabel = null;
		[SerializeField]
		private UILabel monsterNameLabel = null;
	
		[SerializeField]
		private GameObject[] raritySpriteObjList = null;

		[SerializeField]
		private UILabel[] attributeMatchValueList = null;
	
		[SerializeField]
		private GameObject lockBtnObj = null;
		[SerializeField]
		private GameObject lockOffObj = null;
		[SerializeField]
		private GameObject lockOnObj = null;
	
		[SerializeField]
		private UILabel currentLevelLabel = null;
		[SerializeField]
		private UILabel maxLevelLabel = null;

		[SerializeField]
		private DashLevelValue dashLevelValue = null;
		[SerializeField]
		private SpeedInfo monsterSpeedInfo = null;
		[SerializeField]
		private StaminaInfo monsterStaminaInfo = null;
		[SerializeField]
		private UITexture monsterTexture = null;
	
		[SerializeField]
		private GameObject[] passiveSkillBtnObjList = null;
		[SerializeField]
		private GameObject[] passiveSkillDetailObjList = null;
		[SerializeField]
		private UILabel actionSkillTitleLabel = null;
		[SerializeField]
		private UISprite actionSkillSprite = null;
		[SerializeField]
		private UILabel actionSkillDetailLabel = null;
		[SerializeField]
		private UILabel actionSkillLevelLabel = null;
		[SerializeField]
		private UILabel actionSkillMaxLevelLabel = null;
		[SerializeField]
		private UILabel actionSkillCoolDownTimeLabel = null;
		[SerializeField]
		private UILabel leaderSkillTitleLabel = null;
		[SerializeField]
		private UISprite leaderSkillSprite = null;
		[SerializeField]
		private UILabel leaderSkillDetailLabel = null;

		[SerializeField]
		private UIGrid passiveSkillGrid = null;
	
		[SerializeField]
		private GameObject noticeLockObj = null;
	
		[SerializeField]
		private GameObject skeletonAnimationParent = null;
		/// <summary>
		/// Scale applied once to the SkeletonAnimation transform, the first time Update finds that
		/// component.
		/// </summary>
		[SerializeField]
		private Vector3 skeletonAnimationScale = new Vector3(40.0f, 40.0f, 0.0f);

		[SerializeField]
		private UILabel monsterTypeLabel = null;

		/// <summary>
		/// These three lists are indexed by (int)AttributeTypeCode in InitializeCommon, so each
		/// needs an entry at every attribute's integer value. A null list is skipped.
		/// </summary>
		[SerializeField]
		private List<GameObject> highRareMonsterBGEffectList = null;
		[SerializeField]
		private List<GameObject> middleRareMonsterBGEffectList = null;
		[SerializeField]
		private List<GameObject> lowRareMonsterBGEffectList = null;
	
		[SerializeField]
		private UIPanel panelFront = null;


		/// <summary>
		/// Mode currently playing. Update resets it to IDLE when new skeleton data is applied, and
		/// ChangeAnimationBtn advances it only after the new animation is set.
		/// </summary>
		private MONSTER_ANIMATION_MODE monsterAnimationMode = MONSTER_ANIMATION_MODE.IDLE;
		/// <summary>
		/// INVALID maps to null, but OnTapProc filters out INVALID, so null is never passed to
		/// SetAnimation from the tap path.
		/// </summary>
		private Dictionary<MONSTER_ANIMATION_MODE, string> MonsterAnimationModeDictionary = new Dictionary<MONSTER_ANIMATION_MODE, string>(){
				{ MONSTER_ANIMATION_MODE.INVALID,	null },
				{ MONSTER_ANIMATION_MODE.IDLE,		Race.Player.RUNNER_ANIMATION_IDLE },
				{ MONSTER_ANIMATION_MODE.RUN1,		Race.Player.RUNNER_ANIMATION_RUN1 },
				{ MONSTER_ANIMATION_MODE.RUN2,		Race.Player.RUNNER_ANIMATION_RUN2 }
			};

		/// <summary>
		/// Asset name and pending flag that Update polls until the texture load reaches END.
		/// </summary>
		private string monsterTextureName = string.Empty;
		private bool isLoadMonsterTexture = false;

		/// <summary>
		/// Asset name and pending flag for the Spine skeleton data, also polled by Update.
		/// </summary>
		private string skeletonAnimationName = string.Empty;
		private bool isLoadSkeletonAnimation = false;

		private ResourceManager resMng = null;

		/// <summary>
		/// Only InitializeFromPlayerMonsterPacket sets this to a non-null value. While it is null,
		/// the lock icons stay hidden and LockBtn does nothing.
		/// </summary>
		private PlayerMonsterPacket playerMonster = null;
		/// <summary>
		/// Level is used as a 1-based index into the per-level speed and stamina lists, so it must
		/// lie between 1 and their Count.
		/// </summary>
		private int level = 1;
		private float staminaPowerUp = 0.0f;
		private float speedPowerUp = 0.0f;

		private int actionSkillLevel = -1;
		private int dashLevel = -1;
		private int dash = -1;
		private bool isShowDetail = false;
		/// <summary>
		/// Both Spine objects are created on the first skeleton load and then reused for each later
		/// monster; only the data asset is swapped.
		/// </summary>
		private SkeletonAnimation skeletonAnimation = null;
		private GameObject spineBaseObj = null;
		/// <summary>
		/// 通知を送るGameObjectを設定
		/// </summary>
		public GameObject NotifyObj {
			get {return notifyObj;}
			set {notifyObj = value;}
		}
		/// <summary>
		/// カメラのアクセサ
		/// </summary>
		public GameObject CameraObj {
			get { return cameraObj; }
		}
	
		private void Awake() {
			// Cached here so Update and the Initialize methods can use it. Both rely on Awake
			// having run first.
			resMng = Singleton<ResourceManager>.Instance;
		}
	
		// Use this for initialization
		private void Start() {
		}
	
		// Update is called once per frame
		private void Update() {
			// バックキー判定
			if (Application.platform == RuntimePlatform.Android) {
				// Back key works only after fade-in has finished. It goes through OnTapProc like
				// the back button. That call turns taps off, so holding the key (GetKey is true
				// every frame) does not repeat the action.
				if (isShowDetail) {
					if (Input.GetKey(KeyCode.Escape)) {
						ButtonName btnName = new ButtonName { button = ButtonNameDefine.BUTTON.BACK_SCENE };
						OnTapProc(btnName);
						return;
					}
				}
			}
		
			// キャラクターのロード判定
			if (isLoadMonsterTexture) {
				// A null name drops the pending load instead of polling forever.
				if (monsterTextureName != null) {
					if (resMng.GetLoadState(monsterTextureName) == ResourceManager.LoadState.END) {
						resMng.ReleaseAssetBundle(monsterTextureName);
						// Texture is set only once the load state is END, then tinted white.
						monsterTexture.mainTexture = resMng.GetTexture(monsterTextureName);
						monsterTexture.color = Color.white;

						isLoadMonsterTexture = false;
					}
				} else {
					// Without a name there is nothing to poll, so the flag is simply cleared.
					isLoadMonsterTexture = false;
				}
			}

			// アニメーションのロード判定
			if (isLoadSkeletonAnimation) {
				if (skeletonAnimationName != null) {
					if (resMng.GetLoadState(skeletonAnimationName) == ResourceManager.LoadState.END) {
						resMng.ReleaseAssetBundle(skeletonAnimationName);
					
						// Spineのベースオブジェクトを生成
						if (spineBaseObj == null) {
							// Created only on the first load. It is parented under
							// skeletonAnimationParent with a -60 vertical offset and put on the
							// detail layer.
							spineBaseObj = Instantiate(prefabSpineBaseObject, Vector3.zero, Quaternion.identity) as GameObject;
							spineBaseObj.transform.parent = skeletonAnimationParent.transform;
							spineBaseObj.transform.localPosition = new Vector3(0.0f, -60.0f, 0.0f);
							spineBaseObj.layer = LAYER_MONSTER_DETAIL_UI;
						}

						// SkeletonAnimationコンポーネントのGetはここで行う(SkeletonAnimationComponentが設定されるのは、Prefabのインスタンス化(GameObject.Instantiate)してから1フレーム後)
						if (skeletonAnimation == null) {
							skeletonAnimation = spineBaseObj.GetComponentInChildren<SkeletonAnimation>();
							// Scale and SortingOrderModifier are applied only once, when the
							// component is first found, so later monsters reuse them.
							skeletonAnimation.gameObject.transform.localScale = skeletonAnimationScale;
							Gallerex.Sdk.NguiEx.SortingOrderModifier spineRenderer = skeletonAnimation.gameObject.AddComponent<Gallerex.Sdk.NguiEx.SortingOrderModifier>();
							spineRenderer.Target = panelFront;
						}
						// The object is hidden while its data is replaced and shown again after
						// one Update. The mode goes back to IDLE, so cycling starts from IDLE for
						// each monster.
						spineBaseObj.SetActive(false);
						monsterAnimationMode = MONSTER_ANIMATION_MODE.IDLE;

					
						// データ差し替え
						skeletonAnimation.skeletonDataAsset = resMng.GetObject(skeletonAnimationName) as SkeletonDataAsset;
						// セットアップモード(Aoimationで設定したTransfromで初期化)
						skeletonAnimation.Reset();
						// デフォルトのアニメーションをセット
						skeletonAnimation.state.SetAnimation(0, MonsterAnimationModeDictionary[monsterAnimationMode], true);
						// Applies the newly set animation once before the object is made active
						// again.
						skeletonAnimation.Update();

						spineBaseObj.SetActive(true);

						// Cleared only after the data is applied. Until then, each frame re-checks
						// the load state.
						isLoadSkeletonAnimation = false;
					}
				} else {
					// A null skeleton name likewise ends the pending skeleton load.
					isLoadSkeletonAnimation = false;
				}
			}
		}

		/// <summary>
		/// フェードインが終了した時の処理
		/// </summary>
		public void OnFinishedFadeIn() {
			// Re-enables button taps and marks the screen as shown, so the Android back key is
			// handled from now on.
			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			menuUIInfo.IsButtonTapEnabled = true;
			isShowDetail = true;
		}
		
		/// <summary>
		/// フェードアウトが終了したときの処理
		/// </summary>
		public void OnFinishedFadeOut() {
			// Switches back to the menu camera and hides the Spine model. The event is forwarded
			// to NotifyObj; DontRequireReceiver avoids an error when that object has no handler.
			cameraObj.SetActive(false);

			if (MenuUIManager.Instance != null) {
				MenuUIManager.Instance.MenuCameraObj.SetActive(true);
			}

			isShowDetail = false;

			if (spineBaseObj != null) {
				spineBaseObj.SetActive(false);
			}

			if (NotifyObj != null) {
				NotifyObj.SendMessage("OnFinishedFadeOut", SendMessageOptions.DontRequireReceiver);
			}
		}

		/// <summary>
		/// MUIDからモンスター情報を初期化
		/// </summary>
		/// <param name="muId">対象モンスターのMuId</param>
		public void InitializeFromMuId(long muId) {
			Debug.Log("MonsterDetailUI.InitializeFromMuId(" + muId + ")");
			Dictionary<long, PlayerMonsterPacket> PlayerMonsterDictionary = PlayerObject.getInstance().PlayerMonsterDictionary;
			// The dictionary indexer throws KeyNotFoundException if muId is not in the player's
			// monsters.
			PlayerMonsterPacket playerMonster = PlayerMonsterDictionary[muId];

			InitializeFromPlayerMonsterPacket(playerMonster);
		}

		/// <summary>
		/// プレイヤーモンスターパケットからモンスター情報を初期化
		/// </summary>
		/// <param name="playerMonster">プレイヤーモンスター情報</param>
		public void InitializeFromPlayerMonsterPacket(PlayerMonsterPacket playerMonster) {
			Debug.Log("MonsterDetailUI.InitializeFromPlayerMonsterPacket()");
			Dictionary<int, MonsterMasterPacket> MonsterMasterDictionary = MasterDataContainer.GetInstance().MonsterMasterDictionary;
			// Same lookup rule: an unknown monsterId throws.
			MonsterMasterPacket monsterMasterPacket = MonsterMasterDictionary[playerMonster.monsterId];

			// This is the only entry point that keeps the packet, so it is the only one that shows
			// the lock button and allows locking.
			this.playerMonster = playerMonster;
			this.level = playerMonster.level;
			this.staminaPowerUp = playerMonster.staminaPowerUp;
			this.speedPowerUp = playerMonster.speedPowerUp;
			this.actionSkillLevel = playerMonster.actionSkillLevel;
			this.dashLevel = playerMonster.dashLevel;
			this.dash = playerMonster.dash;

			lockBtnObj.SetActive(true);
			InitializeCommon(monsterMasterPacket);
		}

		/// <summary>
		/// ボスミッションなどでレベルが選択できないときに使用する
		/// </summary>
		/// <param name="monsterMaster">モンスターマスターパケット</param>
		public void InitializeFromMonsterMasterPacket(MonsterMasterPacket monsterMaster, float speedPowerUp = 0.0f, float staminaPowerUp = 0.0f, int actionSkillLevel = 1, int dashLevel = 1, int dash = 1)
		{
			Debug.Log("MonsterDetailUI.InitializeFromMonsterMasterPacket()");

			 
			// Level is fixed at 1, so speed and stamina come from element 0 of the per-level
			// lists. The other values come from the defaulted parameters.
			playerMonster = null;
			this.level = 1;
			this.staminaPowerUp = staminaPowerUp;
			this.speedPowerUp = speedPowerUp;
			this.actionSkillLevel = actionSkillLevel;
			this.dashLevel = dashLevel;
			this.dash = dash;

			// No player packet here, so the lock button is hidden.
			lockBtnObj.SetActive(false);
			InitializeCommon(monsterMaster);
		}

		/// <summary>
		/// 助っ人モンスターパケットからモンスター情報を初期化
		/// </summary>
		/// <param name="helperMonster">助っ人モンスター情報</param>
		public void InitializeFromHelperMonsterPacket(PlayerSnapshotPacket helperMonster) {
			Debug.Log("MonsterDetailUI.InitializeFromHelperMonsterPacket()");
			Dictionary<int, MonsterMasterPacket> MonsterMasterDictionary = MasterDataContainer.GetInstance().MonsterMasterDictionary;
			MonsterMasterPacket monsterMasterPacket = MonsterMasterDictionary[helperMonster.playerMonsterSnapshot.monsterId];
			
			// A helper snapshot has no packet of its own, so the lock button is hidden and the
			// lock features stay off.
			playerMonster = null;
			this.level = helperMonster.playerMonsterSnapshot.level;
			this.staminaPowerUp = helperMonster.playerMonsterSnapshot.staminaPowerUp;
			this.speedPowerUp = helperMonster.playerMonsterSnapshot.speedPowerUp;
			this.actionSkillLevel = helperMonster.playerMonsterSnapshot.actionSkillLevel;
			this.dashLevel = helperMonster.playerMonsterSnapshot.dashLevel;
			this.dash = helperMonster.playerMonsterSnapshot.dash;
			
			lockBtnObj.SetActive(false);
			InitializeCommon(monsterMasterPacket);
		}
		
		/// <summary>
		/// 報酬モンスターから初期化
		/// </summary>
		/// <param name="rewardMonster">報酬モンスター</param>
		public void InitializeFromRewardMonster(RewardMonster rewardMonster) {
			Debug.Log("MonsterDetailUI.InitializeFromRewardMonster");
			Dictionary<int, MonsterMasterPacket> MonsterMasterDictionary = MasterDataContainer.GetInstance().MonsterMasterDictionary;
			MonsterMasterPacket monsterMasterPacket = MonsterMasterDictionary[rewardMonster.monsterId];

			// Reward monsters are also shown without lock controls.
			playerMonster = null;
			this.level = rewardMonster.level;
			this.staminaPowerUp = rewardMonster.staminaPowerUp;
			this.speedPowerUp = rewardMonster.speedPowerUp;
			this.actionSkillLevel = rewardMonster.actionSkillLevel;
			this.dashLevel = rewardMonster.dashLevel;
			this.dash = rewardMonster.dash;
			
			lockBtnObj.SetActive(false);
			InitializeCommon(monsterMasterPacket);
		}

		/// <summary>
		/// 共通の初期化
		/// </summary>
		private void InitializeCommon(MonsterMasterPacket monsterMasterPacket) {
			MenuUIManager menuUIManager = MenuUIManager.Instance;
			MasterDataContainer masterDataContainer = MasterDataContainer.GetInstance();
		
			// ここからデータの初期化
			int index = 0;

			// 属性
			SetMainAttribute(monsterMasterPacket.attributeTypeCode);
		
			// モンスターID
			monsterIDLabel.text = string.Format("{0}", monsterMasterPacket.monsterId);
			// モンスター名
			monsterNameLabel.text = monsterMasterPacket.monsterName;
		
			// レアリティ
			RareCode rareCode = monsterMasterPacket.rareCode;
			// Highest rarity reachable through evolution, found by GetMaxRareCode.
			RareCode maxRareCode = GetMaxRareCode(monsterMasterPacket);
			int i = 0;
			// Example: if (int)rareCode is 2 and (int)maxRareCode is 4, sprites 0–2 are white, 3–4
			// are gray (reachable by evolving) and 5 onward are hidden.
			foreach (GameObject rarirySpriteObj in raritySpriteObjList) {
				UISprite sprite = rarirySpriteObj.GetComponent<UISprite>();
				if (i <= (int)rareCode) {
					rarirySpriteObj.gameObject.SetActive(true);
					sprite.color = Color.white;
				} else if (i <= (int)maxRareCode) {
					rarirySpriteObj.gameObject.SetActive(true);
					sprite.color = Color.gray;
				} else {
					rarirySpriteObj.gameObject.SetActive(false);
				}
				++i;
			}
		
			// ロックボタンの初期化判定
			UpdateLockButtonInfo();
		
			// ロックボタン通知の初期化
			noticeLockObj.GetComponent<UISprite>().alpha = 0.0f;
			// The lock notice is hidden and its tween stopped. LockBtn restarts it later.
			noticeLockObj.GetComponent<TweenAlpha>().enabled = false;

			// 属性相性
			index = 0;
			// Walks FIRE..DARK inclusive by incrementing the enum, which relies on contiguous
			// values. attributeMatchValueList needs one label per attribute, and the map indexer
			// throws if an attribute is missing.
			for (AttributeTypeCode attributeTypeCode = AttributeTypeCode.FIRE; attributeTypeCode <= AttributeTypeCode.DARK; attributeTypeCode++) {
				AttributeMatchCode matchCode = monsterMasterPacket.attributeMatchCodeMap[attributeTypeCode];
				// Shows the match code plus one, so a code with value 0 is shown as "1".
				attributeMatchValueList[index].text = string.Format("{0}", ((int)matchCode) + 1);
				switch (matchCode) {
				// 相性クリティカル
				case AttributeMatchCode.POOR:
					attributeMatchValueList[index].alpha = ATTRIBUTE_ALPHA_POOR;
					break;
				default:
					attributeMatchValueList[index].alpha = ATTRIBUTE_ALPHA_DEFAULT;
					break;
				}
				++index;
			}
		
			// モンスタータイプ
			MonsterTypeCode monsterTypeCode = monsterMasterPacket.monsterTypeCode;
			// Only ACCELERATE and HIGH_SPEED get a localized label. Any other type leaves it
			// empty.
			switch (monsterTypeCode) {
			case MonsterTypeCode.ACCELERATE:
				// 加速型
				monsterTypeLabel.text = ExLocalization.Get("Common_MonsterDetail_MonsterType_Accelerate");
				break;
			case MonsterTypeCode.HIGH_SPEED:
				// 高速型
				monsterTypeLabel.text = ExLocalization.Get("Common_MonsterDetail_MonsterType_HighSpeed");
				break;
			default:
				monsterTypeLabel.text = string.Empty;
				break;
			}
		
			// モンスター画像の初期化
			monsterTextureName = "md" + monsterMasterPacket.modelId.ToString("00000");
			if (resMng.GetLoadState(monsterTextureName) == ResourceManager.LoadState.END) {
				monsterTexture.mainTexture = resMng.GetTexture(monsterTextureName);
				monsterTexture.color = Color.white;
				isLoadMonsterTexture = false;
			} else {
				// ローディング要求
				resMng.LoadAssetBundleData("data/", monsterTextureName);
				// Empty path with the asset name used for both the name and key arguments.
				resMng.LoadTexture(string.Empty, monsterTextureName, monsterTextureName);
				monsterTexture.mainTexture = null;
				isLoadMonsterTexture = true;
			}
			
			// 全BG系エフェクトを無効化する
			if (highRareMonsterBGEffectList != null) {
				highRareMonsterBGEffectList.ForEach(obj =>
				{
					obj.SetActive(false);
				});
			}
			
			if (middleRareMonsterBGEffectList != null) {
				middleRareMonsterBGEffectList.ForEach(obj =>
				{
					obj.SetActive(false);
				});
			}
			
			if (lowRareMonsterBGEffectList != null) {
				lowRareMonsterBGEffectList.ForEach(obj =>
				{
					obj.SetActive(false);
				});
			}
			
			// モンスターに見合ったエフェクトを表示する
			AttributeTypeCode attributeType = monsterMasterPacket.attributeTypeCode;
			// Tiers: RARE_4 and above use high, RARE_2..RARE_3 use middle, and anything lower uses
			// low. Within a tier, the attribute's integer value picks the effect.
			if (rareCode >= RareCode.RARE_4) {
				if (highRareMonsterBGEffectList != null) {
					highRareMonsterBGEffectList[(int)attributeType].SetActive(true);
				}
			} else if (rareCode >= RareCode.RARE_2 && monsterMasterPacket.rareCode <= RareCode.RARE_3) {
				if (middleRareMonsterBGEffectList != null) {
					middleRareMonsterBGEffectList[(int)attributeType].SetActive(true);
				}
			} else {
				if (lowRareMonsterBGEffectList != null) {
					lowRareMonsterBGEffectList[(int)attributeType].SetActive(true);
				}
			}
		
			// アニメーション素材の初期化
			LoadMonsterAnimation(monsterMasterPacket);

			// スピードテーブルのセット
			float speed = monsterMasterPacket.speedEachLevelList[level - 1];
			monsterSpeedInfo.Initialize(monsterMasterPacket.monsterId, speed, speedPowerUp, false, 0.0f, 0.0f);
		
			// スタミナテーブルのセット
			float stamina = monsterMasterPacket.staminaEachLevelList[level - 1];
			monsterStaminaInfo.Initialize(monsterMasterPacket.monsterId, stamina, staminaPowerUp, false, 0.0f, 0.0f);
		
			// レベル表示
			if (level == monsterMasterPacket.speedEachLevelList.Count) {
				currentLevelLabel.text = "[ffff00]MAX[-]";
			} else {
				currentLevelLabel.text = string.Format("{0}", level);
			}
			maxLevelLabel.text = string.Format("{0}", monsterMasterPacket.speedEachLevelList.Count);

			// メダル
			if (dashLevelValue != null){
				// This panel is optional and is skipped when not assigned.
				dashLevelValue.SetValue(dashLevel, dash);
			}

			// パッシブスキルスライド初期化
			foreach (GameObject btnObj in passiveSkillBtnObjList) {
				btnObj.SetActive(false);
			}
			foreach (GameObject detailObj in passiveSkillDetailObjList) {
				detailObj.SetActive(false);
			}

			// パッシブスキル
			index = 0;
			MonsterDetailPassiveSkillInfo monsterPassiveSkillInfo = null;
			PassiveSkillMasterPacket passiveSkillMasterPacket = null;
			foreach (MonsterPassiveSkillPacket passiveSkillPacket in monsterMasterPacket.passiveSkillPacketList) {
				passiveSkillBtnObjList[index].SetActive(true);
				passiveSkillBtnObjList[index].GetComponent<UIButton>().enabled = true;
				monsterPassiveSkillInfo = passiveSkillBtnObjList[index].GetComponent<MonsterDetailPassiveSkillInfo>();
				passiveSkillMasterPacket = masterDataContainer.PassiveSkillDictionary[passiveSkillPacket.passiveSkillId];
				// Example: at level 10, a skill needing level 12 gives 11 < 12, so its button is
				// disabled and the info gets true. A skill needing level 11 gives 11 < 11, which
				// is false, so its button stays enabled.
				if (level + 1 < passiveSkillPacket.level) {
					Debug.Log("level [" + level + "], passiveSkill.level [" + passiveSkillPacket.level + "]");
					passiveSkillBtnObjList[index].GetComponent<UIButton>().enabled = false;
					monsterPassiveSkillInfo.Initialize(passiveSkillMasterPacket, true, passiveSkillPacket.level);
					++index;
				} else {
					monsterPassiveSkillInfo.Initialize(passiveSkillMasterPacket, false, passiveSkillPacket.level);
					++index;
				}
			}
		
			// スキンの領域再計算のフラグ建て
			passiveSkillGrid.repositionNow = true;
			// Grid is re-laid out after its children were shown or hidden.
			passiveSkillGrid.Reposition();

			// アクションスキル
			int actionSkillId = monsterMasterPacket.actionSkillId;
			// -1 means no action skill, and every field shows "-". Example: effect type 7 gives
			// sprite name "skill007".
			if (actionSkillId != -1) {
				ActionSkillMasterPacket actionSkillMasterPacket = masterDataContainer.ActionSkillDictionary[actionSkillId];
				actionSkillTitleLabel.text = actionSkillMasterPacket.actionSkillName;
				if (actionSkillSprite != null) {
					actionSkillSprite.enabled = true;
					actionSkillSprite.spriteName = string.Format("skill{0:D3}", (int)actionSkillMasterPacket.actionSkillEffectTypeCode);
				}
				actionSkillDetailLabel.text = actionSkillMasterPacket.actionSkillText;
				// At max level the label shows "MAX" and the "/max" text is blanked. Example:
				// level 3 of 5 shows "3" and "/5"; the format strings ignore their extra
				// arguments.
				if (actionSkillMasterPacket.maxLevel == actionSkillLevel) {
					actionSkillLevelLabel.text = "[ffff00]MAX[-]";
					actionSkillMaxLevelLabel.text = string.Empty;
				} else {
					actionSkillLevelLabel.text = string.Format("{0}", actionSkillLevel, actionSkillLevel);
					actionSkillMaxLevelLabel.text = string.Format("/{1}", actionSkillLevel, actionSkillMasterPacket.maxLevel);
				}
	
				// Example: 4.2 seconds shows "5". Zero or less shows "-" and blanks the max level
				// text.
				float coolDownTime = ActionSkillUtil.GetMaxCoolDownTime(actionSkillLevel, actionSkillMasterPacket);
				if (coolDownTime > 0) {
					// Unityは小数点以下を丸めるので、確実に小数点以下を切り上げるため
					actionSkillCoolDownTimeLabel.text = string.Format("{0}", Mathf.CeilToInt(coolDownTime));
				} else {
					actionSkillCoolDownTimeLabel.text = "-";
					actionSkillMaxLevelLabel.text = string.Empty;
				}
			} else {
				actionSkillTitleLabel.text = "-";
				if (actionSkillSprite != null) {
					actionSkillSprite.enabled = false;
				}
				actionSkillDetailLabel.text = "-";
				actionSkillLevelLabel.text = "-";
				actionSkillMaxLevelLabel.text = string.Empty;
				actionSkillCoolDownTimeLabel.text = "-";
			}

			// リーダースキル
			int leaderSkillId = monsterMasterPacket.leaderSkillId;
			// -1 means no leader skill; localized "none" title and description are shown instead.
			if (leaderSkillId != -1) {
				LeaderSkillMasterPacket leaderSkillMasterPacket = masterDataContainer.LeaderSkillDictionary[leaderSkillId];
				leaderSkillTitleLabel.text = leaderSkillMasterPacket.leaderSkillName;
				if (leaderSkillSprite != null) {
					leaderSkillSprite.enabled = true;
					leaderSkillSprite.spriteName = string.Format("skill{0:D3}", (int)leaderSkillMasterPacket.leaderSkillEffectTypeCode);
				}
				leaderSkillDetailLabel.text = leaderSkillMasterPacket.leaderSkillText;
			} else {
				leaderSkillTitleLabel.text = ExLocalization.Get("Menu_Commom_LeaderSkill_Title_None");
				if (leaderSkillSprite != null) {
					leaderSkillSprite.enabled = false;
				}
				leaderSkillDetailLabel.text = ExLocalization.Get("Menu_Commom_LeaderSkill_Description_None");
			}

		}

		/// <summary>
		/// 進化を再帰的にたどって、最大のレアコードを返す
		/// </summary>
		/// <returns>最大のレアコード</returns>
		/// <param name="monsterMasterPacket">モンスターマスタパケット</param>
		private RareCode GetMaxRareCode(MonsterMasterPacket monsterMasterPacket) {
			// Starts from the monster's own rarity and recurses depth-first through each evolution
			// target found in the master dictionary; targets that are missing are skipped. The
			// evolution data must not loop, since there is no visited set.
			RareCode maxRareCode = monsterMasterPacket.rareCode;
			MasterDataContainer masterDataContainer = MasterDataContainer.GetInstance();
			Dictionary<int, MonsterMasterPacket> MonsterMasterDictionary = masterDataContainer.MonsterMasterDictionary;
		
			if (monsterMasterPacket.monsterEvolutionEntityList != null) {
				foreach (MonsterEvolutionEntity evolutionInfo in monsterMasterPacket.monsterEvolutionEntityList) {
					int evolutionMonsterId = evolutionInfo.evolutionMonsterId;
					if (MonsterMasterDictionary.ContainsKey(evolutionMonsterId)) {
						RareCode currentRareCode = GetMaxRareCode(MonsterMasterDictionary[evolutionMonsterId]);
						if (maxRareCode < currentRareCode) {
							maxRareCode = currentRareCode;
						}
					}
				}
			}
		
			return maxRareCode;
		}
	
		/// <summary>
		/// モンスターの移動アニメーションをロードする
		/// </summary>
		/// <param name="monsterMaster">Monster master.</param>
		private void LoadMonsterAnimation(MonsterMasterPacket monsterMaster) {
			// Cleared first so Update cannot act on the previous name mid-change. It is set true
			// at the end in both branches, so a cached skeleton is applied on the next frame.
			isLoadSkeletonAnimation = false;

			// アニメーション素材
			string name = "m" + monsterMaster.modelId.ToString("D5");
			skeletonAnimationName = name + "_SkeletonData";
			if (resMng.GetLoadState(skeletonAnimationName) == ResourceManager.LoadState.END) {
				// ロードがスキップされたので何もしない
			} else {
				resMng.LoadAssetBundleData("data/", skeletonAnimationName);
				resMng.LoadData(string.Empty, skeletonAnimationName, skeletonAnimationName);
			}

			isLoadSkeletonAnimation = true;
		}
	
		/// <summary>
		/// ボタンタッチ後のプロシージャ。
		/// </summary>
		/// <param name="btnName">ボタン名</param>
		public void OnTapProc(ButtonName btnName) {
			// Buttons are matched by their string name. Every action is ignored while taps are
			// disabled.
			string name = btnName.getButtonName();


			MenuUIInfo menuUIInfo = MenuUIInfo.getInstance();
			Debug.Log("MonsterDetailUI.OnTapProc() : name [" + name + "], IsButtonTapEnabled [" + menuUIInfo.IsButtonTapEnabled + "]");
		
			// ボタンのタップ処理は無効か?
			if (!menuUIInfo.IsButtonTapEnabled) {
				return;
			}

			switch (name) {
			case "BackSceneBtn":
				// もしモンスターボックスでロックしていたら無きものにする
				List<long> muIdList = null;
				MonsterBoxUIManager monsterBoxUIManager = MonsterBoxUIManager.Instance;
				if (this.playerMonster != null && monsterBoxUIManager != null) {
					// PlayerPrefにあったらもう一度確認してあったら消してくる
					PlayerPrefsUtil playerPrefsUtil = new PlayerPrefsUtil();
					List<long> lockMonsterMuIdList = playerPrefsUtil.LockMonsterMuIdList;
					if (lockMonsterMuIdList.Contains(this.playerMonster.muid)) {
						if (monsterBoxUIManager.Status == MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MATERIAL_MONSTER) {
							muIdList = monsterBoxUIManager.MonsterFusionMaterialMuIdList;
						} else if (monsterBoxUIManager.Status == MenuConstants.MONSTER_BOX_STATUS.EVOLUTION_SELECT_MATERIAL_MONSTER) {
							muIdList = monsterBoxUIManager.MonsterEvolutionMaterialMuIdList;
						} else if (monsterBoxUIManager.Status == MenuConstants.MONSTER_BOX_STATUS.SALE) {
							muIdList = monsterBoxUIManager.MonsterSaleMuIdList;
						}
						
						if (muIdList != null && muIdList.Count > 0 && this.playerMonster.muid != -1L && muIdList.Contains(this.playerMonster.muid)) {
							muIdList.Remove(this.playerMonster.muid);

							if (monsterBoxUIManager.Status == MenuConstants.MONSTER_BOX_STATUS.FUSION_SELECT_MATERIAL_MONSTER) {
								monsterBoxUIManager.updateMonsterFusionMaterialBtnArea();
							} else if (monsterBoxUIManager.Status == MenuConstants.MONSTER_BOX_STATUS.EVOLUTION_SELECT_MATERIAL_MONSTER) {
								monsterBoxUIManager.updateMonsterEvolutionMaterialBtnArea();
							} else if (monsterBoxUIManager.Status == MenuConstants.MONSTER_BOX_STATUS.SALE) {
								monsterBoxUIManager.updateMonsterSaleBtnArea();
							}
						}
					}
				}

				// 長押し判定のフラグ建てを行う
				if (monsterBoxUIManager != null) {
					// Resets the flag on the box item whose detail opened this screen.
					MonsterBoxItem monsterBoxItem = monsterBoxUIManager.ShowDetailMonsterBoxItem;
					if (monsterBoxItem != null) {
						monsterBoxItem.isUpdatable = true;
						monsterBoxItem = null;
					}
				}

				// Taps stay off until OnFinishedFadeIn enables them again, which blocks double
				// back-presses during the fade.
				menuUIInfo.IsButtonTapEnabled = false;
				Singleton<SoundManager>.Instance.PlaySe("se01");
				fadeUI.FadeOut(MenuConstants.SCENE_FADE_TIME);
				break;
			
			// ロックの切り替え
			case "LockBtn":
				// Only the player's own monsters can be locked. Both the packet's block field and
				// the persisted muid list are toggled, and the list is written back through the
				// setter.
				if (this.playerMonster != null) {
					Singleton<SoundManager>.Instance.PlaySe("se00");
					// ロックの切り替え
					PlayerPrefsUtil playerPrefsUtil = new PlayerPrefsUtil();
					List<long> lockMonsterMuIdList = playerPrefsUtil.LockMonsterMuIdList;
					string notice;
					if (lockMonsterMuIdList.Contains(this.playerMonster.muid)) {
						this.playerMonster.block = false;
						// Remove(this.playerMonster.muid)かつまとめて消したいので
						lockMonsterMuIdList.RemoveAll(muid => muid == this.playerMonster.muid);
						notice = ExLocalization.Get("Common_MonsterDetail_LockOff");
					} else {
						this.playerMonster.block = true;
						lockMonsterMuIdList.Add(this.playerMonster.muid);
						notice = ExLocalization.Get("Common_MonsterDetail_LockOn");
					}
					playerPrefsUtil.LockMonsterMuIdList = lockMonsterMuIdList;

					// キャッシュにあればロックしたのでキャッシュ破棄
					MonsterDataCache monsterDataCache = MonsterDataCache.getInstance();
					// For the current evolution material page, the list under this monsterId is
					// rebuilt without this muid. This happens on both lock and unlock.
					if (monsterDataCache.MonsterEvolutionMaterialMuIdListDicDic != null && monsterDataCache.MonsterEvolutionMaterialMuIdListDicDic.ContainsKey(monsterDataCache.MonsterEvolutionMaterialPageNo)) {
						Dictionary<int, List<long>> dic = monsterDataCache.MonsterEvolutionMaterialMuIdListDicDic[monsterDataCache.MonsterEvolutionMaterialPageNo];
						if (dic.ContainsKey(this.playerMonster.monsterId)) {
							List<long> cacheList = new List<long>();
							foreach(long muid in dic[this.playerMonster.monsterId]) {
								if (muid != this.playerMonster.muid) {
									cacheList.Add(muid);
								}
							}
							dic[this.playerMonster.monsterId] = cacheList;
						}	
					}

					// 通知ラベルのテキスト変更
					noticeLockObj.GetComponentInChildren<UILabel>().text = notice;
				
					noticeLockObj.GetComponent<TweenAlpha>().ResetToBeginning();
					noticeLockObj.GetComponent<TweenAlpha>().enabled = true;
				
					// ロックボタンの初期化判定
					UpdateLockButtonInfo();
				}
				break;
			
			// アニメーション切り替え
			case "ChangeAnimationBtn":
				// Cycles IDLE, RUN1, RUN2, then back to IDLE. The tap is ignored if no next mode
				// exists or the skeleton has not loaded yet.
				MONSTER_ANIMATION_MODE nextAnimationMode = GetNextMonsterAnimationMode();
				if (nextAnimationMode != MONSTER_ANIMATION_MODE.INVALID && skeletonAnimation != null) {
					// セットアップモード(Aoimationで設定したTransfromで初期化)
					skeletonAnimation.Reset();
					// デフォルトのアニメーションをセット
					skeletonAnimation.state.SetAnimation(0, MonsterAnimationModeDictionary[nextAnimationMode], true);
					skeletonAnimation.Update();
					monsterAnimationMode = nextAnimationMode;
				}
				break;
			
			default:
				break;
			}
		}
	
		/// <summary>
		/// アニメーションのモードを取得する
		/// </summary>
		/// <returns>The next monster animation mode.</returns>
		private MONSTER_ANIMATION_MODE GetNextMonsterAnimationMode() {
			// Any mode outside the cycle, including INVALID, yields INVALID.
			MONSTER_ANIMATION_MODE mode = MONSTER_ANIMATION_MODE.INVALID;
			switch (monsterAnimationMode) {
			case MONSTER_ANIMATION_MODE.IDLE:
				mode = MONSTER_ANIMATION_MODE.RUN1;
				break;

			case MONSTER_ANIMATION_MODE.RUN1:
				mode = MONSTER_ANIMATION_MODE.RUN2;
				break;

			case MONSTER_ANIMATION_MODE.RUN2:
				mode = MONSTER_ANIMATION_MODE.IDLE;
				break;
			
			default:
				break;
			}

			return mode;
		}

		/// <summary>
		/// パッシブスキルボタンタップ時に呼ばれるメソッド
		/// </summary>
		/// <param name="skillIndex">スキルインデックス</param>
		public void OnPressPassiveSkillBtn(int skillIndex) {
			// Shows only the detail at skillIndex. An out-of-range index hides all of them.
			Singleton<SoundManager>.Instance.PlaySe("se03");
			for (int i = 0; i < passiveSkillDetailObjList.Length; i++) {
				bool isActive = skillIndex == i;
				passiveSkillDetailObjList[i].SetActive(isActive);
			}
		}
	
		/// <summary>
		/// パッシブスキルボタンタップを離した時に呼ばれるメソッド
		/// </summary>
		public void OnReleasePassiveSkillBtn() {
			// Hides every detail panel when the press ends.
			for (int i = 0; i < passiveSkillDetailObjList.Length; i++) {
				passiveSkillDetailObjList[i].SetActive(false);
			}
		}
	
		/// <summary>
		/// メインアトリビュートのセット
		/// </summary>
		/// <param name="attributeTypeCode">アトリビュート種別</param>
		private void SetMainAttribute(AttributeTypeCode attributeTypeCode) {
			// Only FIRE..DARK get an icon, for example value 3 gives "icon03". Any other value
			// clears the sprite name.
			if (attributeTypeCode >= AttributeTypeCode.FIRE && attributeTypeCode <= AttributeTypeCode.DARK) {
				// 使われているアイコンのフォルダは"spriteName = icon00"
				mainAttribute.spriteName = string.Format("icon{0:00}", (int)attributeTypeCode);
			} else {
				// アイコンを非表示にするため
				mainAttribute.spriteName = null;
			}
		}
	
		/// <summary>
		/// ロックボタンの初期化を行う
		/// </summary>
		private void UpdateLockButtonInfo() {
			// Lock state is read from the persisted muid list, not from the packet's block field.
			if (this.playerMonster == null) {
				// プレイヤーモンスターのパケットはnull判定
				lockOffObj.SetActive(false);
				lockOnObj.SetActive(false);
			} else {
				// ロックオン/オフの判定
				PlayerPrefsUtil playerPrefsUtil = new PlayerPrefsUtil();
				List<long> lockMonsterMuIdList = playerPrefsUtil.LockMonsterMuIdList;
				if (lockMonsterMuIdList.Contains(this.playerMonster.muid)) {
					lockOffObj.SetActive(false);
					lockOnObj.SetActive(true);
				} else {
					lockOffObj.SetActive(true);
					lockOnObj.SetActive(false);
				}
			}
		}

		/// <summary>
		/// モンスターアニメーションのモード
		/// </summary>
		private enum MONSTER_ANIMATION_MODE {
			/// <summary>
			/// INVALID is the sentinel for "no next mode" and maps to no animation name.
			/// </summary>
			INVALID = 0,
			IDLE = 1,
			RUN1 = 2,
			RUN2 = 3,
		}
	}
}
